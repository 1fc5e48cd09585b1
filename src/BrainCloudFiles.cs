/*
 * Keeps one persistent component that fetches the game's file list from the brainCloud S3 handling
 * service, turns each returned file entry into a BCFileData, and answers lookups of a file's
 * download URL by name. getAllFiles starts the request and raises filesDownloading; the success or
 * failure callback then sets exactly one of filesDownloaded or filesFailed. Callers poll
 * filesDownloaded before calling getFileUrlFromName, which returns an empty string until the list
 * has arrived.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using BrainCloud;
using LitJson;

public class BrainCloudFiles : MonoBehaviour
{
    private static BrainCloudFiles instance;
    
    /// <summary>
    /// Lazily resolves the singleton: reuses a component already in the scene or creates one on a
    /// new GameObject, and marks it to survive scene loads. Flags and list are reset only on this
    /// first resolution, so a scene-placed component's serialized list is replaced by an empty one.
    /// </summary>
    public static BrainCloudFiles Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<BrainCloudFiles>();
                if (instance == null)
                {
                    instance = new GameObject("BrainCloudFiles").AddComponent<BrainCloudFiles>();
                }
                DontDestroyOnLoad(instance.gameObject);

                instance.filesDownloading = false;
                instance.filesDownloaded = false;
                instance.filesFailed = false;

                instance.files = new List<BCFileData>();
            }
            return instance;
        }
    }

    public List<BCFileData> files;
    public bool filesDownloading = false;
    public bool filesDownloaded = false;
    public bool filesFailed = false;


    /// <summary>
    /// Results arrive only through the two callbacks, so filesDownloading stays true until one of
    /// them runs.
    /// </summary>
    public void getAllFiles()
    {
        filesDownloading = true;
        BrainCloudAnalytics.reportReadFilesTry();
        BrainCloudWrapper.GetBC().S3HandlingService.GetFileList(null, FilesSuccess_Callback, FilesFailure_Callback, null);
    }

    private void FilesSuccess_Callback(string responseData, object cbObject)
    {
        BrainCloudAnalytics.reportReadFilesSuccess();

        // Flags switch to downloaded before parsing, so the list counts as downloaded even when
        // the response holds no data or no file entries.
        filesDownloading = false;
        filesDownloaded = true;
        filesFailed = false;
        
        JsonData jsonObj = JsonMapper.ToObject(responseData);
        // Without a data object no entries are added; the only follow-up is leaving the backend
        // connector scene when that scene is the one loaded.
        if (!BrainCloudJsonHelper.JsonDataContainsKey(jsonObj, "data"))
        {
            if (Application.loadedLevelName == SceneManager.backendConnector)
            {
                BrainCloudConnect.Instance.loadNextSceneAfterConnector();
            }
            
            return;
        }
        
        JsonData data = jsonObj["data"];
        IDictionary tDictionary = BrainCloudJsonHelper.getDictionaryFromJsonData(data);
        
        // Each fileDetails element is converted and appended; existing entries are kept, so the
        // list grows with every successful response.
        if (BrainCloudJsonHelper.JsonDataContainsKey(data, "fileDetails"))
        {
            JsonData fileDetails = data["fileDetails"];
            int count = fileDetails.Count;
            if (count > 0)
            {
                for (int i = 0; i < count; i++)
                {
                    JsonData currDataJson = fileDetails[i];

                    files.Add(makeFileDataFromJson(currDataJson));
                }
            }
        }
    }

    private void FilesFailure_Callback(int statusCode, int reasonCode, string jsonError, object cbObject)
    {
        BrainCloudAnalytics.reportReadFilesError(statusCode, reasonCode);
        filesDownloading = false;
        filesDownloaded = false;
        filesFailed = true;
    }

    /// <summary>
    /// Starts from a default BCFileData and overwrites a field only when its key is present and
    /// usable; each call binds to the overload matching that field's type.
    /// </summary>
    private BCFileData makeFileDataFromJson(JsonData data)
    {
        IDictionary tDictionary = BrainCloudJsonHelper.getDictionaryFromJsonData(data);
        BCFileData tempData = new BCFileData();

        tempData.gameId = getValueIfKeyExists("gameId", data, tempData.gameId);
        tempData.fileId = getValueIfKeyExists("fileId", data, tempData.fileId);
        tempData.shortName = getValueIfKeyExists("shortName", data, tempData.shortName);
        tempData.fileName = getValueIfKeyExists("fileName", data, tempData.fileName);
        tempData.type = getValueIfKeyExists("type", data, tempData.type);
        tempData.subType = getValueIfKeyExists("subType", data, tempData.subType);
        tempData.category = getValueIfKeyExists("category", data, tempData.category);
        tempData.fileSize = getValueIfKeyExists("fileSize", data, tempData.fileSize);
        tempData.dateUploaded = getValueIfKeyExists("dateUploaded", data, tempData.dateUploaded);
        tempData.relativeUrl = getValueIfKeyExists("relativeUrl", data, tempData.relativeUrl);
        tempData.absoluteUrl = getValueIfKeyExists("absoluteUrl", data, tempData.absoluteUrl);
        tempData.md5Hash = getValueIfKeyExists("md5Hash", data, tempData.md5Hash);

        return tempData;
    }

    /// <summary>
    /// Returns the value's text when the key exists and is non-null, otherwise the default passed
    /// in.
    /// </summary>
    private string getValueIfKeyExists(string key, JsonData tDictionary, string valueToReplace)
    {
        if (BrainCloudJsonHelper.JsonDataContainsKey(tDictionary, key))
        {
            if (tDictionary[key] != null)
            {
                valueToReplace = tDictionary[key].ToString();
            }
        }
        return valueToReplace;
    }

    /// <summary>
    /// The text must parse as an int: 12.5 or 3000000000 fail TryParse, so the default is kept.
    /// </summary>
    private int getValueIfKeyExists(string key, JsonData tDictionary, int valueToReplace)
    {
        if (BrainCloudJsonHelper.JsonDataContainsKey(tDictionary, key))
        {
            if (tDictionary[key] != null)
            {
                string tempString = tDictionary[key].ToString();
                int result = 0;
                if (int.TryParse(tempString, out result))
                {
                    return result;
                }
            }
        }
        return valueToReplace;
    }

    /// <summary>
    /// Long variant, so 3000000000 parses here where the int overload would keep the default.
    /// </summary>
    private long getValueIfKeyExists(string key, JsonData tDictionary, long valueToReplace)
    {
        if (BrainCloudJsonHelper.JsonDataContainsKey(tDictionary, key))
        {
            if (tDictionary[key] != null)
            {
                string tempString = tDictionary[key].ToString();
                long result = 0;
                if (long.TryParse(tempString, out result))
                {
                    return result;
                }
            }
        }
        return valueToReplace;
    }

    /// <summary>
    /// Returns the first entry whose fileName equals filename exactly (case-sensitive); an empty
    /// string, never null, means not downloaded, empty list or no match.
    /// </summary>
    public string getFileUrlFromName(string filename)
    {
        if (!filesDownloaded || files.Count < 1)
        {
            return string.Empty;    
        }

        int amount = files.Count;
        for(int i = 0 ; i < amount ; ++i)
        {
            if (files[i].fileName == filename)
            {
                string pictureUrl = files[i].absoluteUrl;
                if (pictureUrl.Contains("http://") && !pictureUrl.Contains("https://"))
                {
                    pictureUrl = pictureUrl.Replace("http://", "https://");
                }
                return pictureUrl;
            }
        }

        return string.Empty;

    }

}
