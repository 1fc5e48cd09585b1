/*
 * Gets the two special-offer images, first and next, onto the device and hands them to
 * FirstInappOfferConfig once both are loaded. LocateOrDownloadTexturesForOffer records a start
 * time, then for each image either loads the copy saved under the persistent data path or starts a
 * coroutine that waits for BrainCloudFiles' list, resolves the URL, downloads, saves and loads it.
 * Every loaded image goes through saveTextureAsReady, and the offer is configured only when both
 * slots hold a non-null texture.
 */
using UnityEngine;
using System.Collections;
using System.IO;

public class FirstInappBackendManager : MonoBehaviour
{
    private static FirstInappBackendManager instance;

    public static FirstInappBackendManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<FirstInappBackendManager>();

                if (instance == null)
                {
                    instance = new GameObject("FirstInappBackendManager").AddComponent<FirstInappBackendManager>();
                }

                if (instance != null)
                    DontDestroyOnLoad(instance.gameObject);
            }

            return instance;
        }
    }

    public Texture2D firstOfferTexture = null;
    public Texture2D nextOfferTexture = null;
    public bool firstReady = false;
    public bool nextReady = false;
    /// <summary>
    /// Start of the current attempt in real seconds; loadTexture waits at most 8 seconds past it.
    /// </summary>
    private float tryDownloadTime = 0f;

    private void locateOrDownloadGraphics()
    {
        string firstPictureName = FirstInapBackendConfig.firstTextureNameBase;
        string nextPictureName = FirstInapBackendConfig.nextTextureNameBase;
        if(checkIfPictureExists(firstPictureName))
        {
            StaticHelpers.Log("<color=orange>firstexist</color>");
            saveTextureAsReady(true, LoadImage(Application.persistentDataPath + "/" + firstPictureName));
        }
        else
        {
            StaticHelpers.Log("<color=orange>first not exist</color>");
            StartCoroutine(loadTexture(true));
        }

        if(checkIfPictureExists(nextPictureName))
        {

            saveTextureAsReady(false, LoadImage(Application.persistentDataPath + "/" + nextPictureName));
        }
        else
        {
            StartCoroutine(loadTexture(false));
        }
    }

    /// <summary>
    /// tryDownloadTime must be set before the lookups, because the coroutines they start measure
    /// their timeout from it.
    /// </summary>
    public void LocateOrDownloadTexturesForOffer()
    {
        StaticHelpers.Log("<color='orange'>LocateOrDownloadTexturesForOffer</color>");
        tryDownloadTime = Time.realtimeSinceStartup;
        locateOrDownloadGraphics();
    }

    /// <summary>
    /// Only waits; it does not request the file list itself. If called at 10.0s and the list is
    /// still missing at 18.0s, the coroutine ends and that slot never becomes ready.
    /// </summary>
    private IEnumerator loadTexture(bool isFirst)
    {
        string firstPictureName = FirstInapBackendConfig.firstTextureNameBase;
        string nextPictureName = FirstInapBackendConfig.nextTextureNameBase;

        while (!BrainCloudFiles.Instance.filesDownloaded && Time.realtimeSinceStartup < tryDownloadTime + 8f)
        {
            yield return null;
        }
        if (BrainCloudFiles.Instance.filesDownloaded)
        {
            if (isFirst)
            {
                downloadImgIfExists(firstPictureName, isFirst);
            }
            else
            {
                downloadImgIfExists(nextPictureName, isFirst);
            }
        }
    }

    private void saveTextureAsReady(bool isFirst, Texture2D texture)
    {
        StaticHelpers.Log("<color=red> saveTextureAsReady </color>");
        if(isFirst)
        {
            firstReady = true;
            firstOfferTexture = texture;
        }
        else
        {
            nextReady = true;
            nextOfferTexture = texture;
        }

        // A missing file makes LoadImage return null, which marks the slot ready without
        // triggering SetOffer.
        if(firstReady && nextReady && firstOfferTexture != null && nextOfferTexture != null)
        {
            StaticHelpers.Log("<color=red> SET OFFER !! </color>");
            SetOffer();
        }
    }

    /// <summary>
    /// Hides the offer while its values change, then takes visibility from the backend setting, so
    /// it stays hidden when that is false.
    /// </summary>
    private void SetOffer()
    {
        Debug.Log("<color=cyan> SetOffer </color>");

        FirstInappOfferConfig.showSpecialOffer = false;

        FirstInappOfferConfig.setInappOffers(
            firstOfferTexture, 
            FirstInapBackendConfig.firstGems, 
            FirstInapBackendConfig.firstGold,
            FirstInapBackendConfig.firstAddStuff,
            FirstInapBackendConfig.firstStuffType,
            FirstInapBackendConfig.firstStuffIndex,
            nextOfferTexture, 
            FirstInapBackendConfig.nextGems, 
            FirstInapBackendConfig.nextGold,
            FirstInapBackendConfig.nextAddStuff,
            FirstInapBackendConfig.nextStuffType,
            FirstInapBackendConfig.nextStuffIndex
        );

        FirstInappOfferConfig.showSpecialOffer = FirstInapBackendConfig.showSpecialOffer;
    }

    /// <summary>
    /// Exits without downloading when the list isn't ready or no file has this exact name.
    /// </summary>
    private void downloadImgIfExists(string pictureName, bool isFirst)
    {
        StaticHelpers.Log("<color='orange'>downloadImgIfExists</color>");
        if (!BrainCloudFiles.Instance.filesDownloaded)
        {
            return;
        }

        StaticHelpers.Log("<color='orange'>downloadImgIfExists 2</color>");
        
        string url = BrainCloudFiles.Instance.getFileUrlFromName(pictureName);
        if (url != null && url != string.Empty)
        {

            StaticHelpers.Log("<color='orange'>downloadImgIfExists 3</color>");

            StartCoroutine(downloadImg(url, pictureName, isFirst));
        }
    }

    /// <summary>
    /// Polls each frame. On success the bytes go to the path checkIfPictureExists checks, so later
    /// runs load locally; on error only a log line is written and the slot stays not ready.
    /// </summary>
    private IEnumerator downloadImg(string fullUrl, string pictureName, bool isFirst)
    {
        WWW www = new WWW(fullUrl);
        while (!www.isDone)
        {
            yield return null;
        }

        if (www.error == null)
        {
            string fullPath = Application.persistentDataPath + "/" + pictureName;
            File.WriteAllBytes(fullPath, www.bytes);
            disableIOSBackupFlag(fullPath);
            saveTextureAsReady(isFirst, LoadImage(fullPath));
            StaticHelpers.Log("<color='orange'>LOADED offer FROM WEB</color>");
        }
        else
        {
            StaticHelpers.Log("<color='orange'>Error downloading image: " + www.url + " error: </color>" + www.error);
        }
    }

    /// <summary>
    /// Returns null for an absent file; Texture2D.LoadImage replaces the 2x2 starting size with the
    /// decoded image's dimensions.
    /// </summary>
    public static Texture2D LoadImage(string filePath)
    {
        Texture2D texture = null;
        if (File.Exists(filePath))
        {
            byte[] fileData = File.ReadAllBytes(filePath);
            texture = new Texture2D(2, 2, TextureFormat.ARGB32, false);
            texture.LoadImage(fileData);
        }
        return texture;
    }

    public bool checkIfPictureExists(string pictureName)
    {
        string fullPath = Application.persistentDataPath + "/" + pictureName;
        return File.Exists(fullPath);
    }

    private void disableIOSBackupFlag(string path)
    {
    }
}
