/*
 * Downloads asset bundles in two phases and keeps the loaded bundles for lookup by name.
 * loadOrDownloadBundles starts the next unfinished phase and a coroutine that waits for
 * LoadScenePossibleFromBraincloud. Each downloadSingleBundle coroutine stores its bundle, swaps in
 * textures through MaterialChangerFromResources and moves the phase state on; the end of the
 * primary phase starts the secondary one. When both phases finish or the time limit passes,
 * bundleDownloadingSceneCompleted asks BrainCloudConnect to leave the connector scene, once. Pause
 * handling shifts the phase start times so reported durations leave out paused time.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class BundleDownloader : MonoBehaviour {

    private static int primaryVersion = 3;
    private static int secondaryVersion = 0;
    
	private static BundleDownloader instance;

    private bool callBrainCloud = false;
	
    /// <summary>
    /// Each download URL is this base, then the bundle name, then bundleSuffix. The field is
    /// public, so a value set in the Inspector replaces this default.
    /// </summary>
    public string bundleUrl = "https://cdn.example/DogSimulator/AssetBundle/IOS/2100_3/";

    public string bundleSuffix = ".assetBundle";
    /// <summary>
    /// Bundles are stored in the order their downloads finished. Lookups are linear by name, and
    /// phase completion compares this list's Count with the config list sizes.
    /// </summary>
    public List<BundleContainer> downloadedBundles = new List<BundleContainer>();
    public List<string> bundlesDownloading = new List<string>();

    public class BundleContainer
    {
        public string bundleName;
        public AssetBundle bundle;

        public BundleContainer()
        {
            bundleName = "ERROR";
        }

        public BundleContainer(string newname, AssetBundle newBundle)
        {
            bundleName = newname;
            bundle = newBundle;
        }
    }

    public float progressOfBundles = 0;
    /// <summary>
    /// Set by LoadScenePossibleFromBraincloud. checkIfTimeoutReached cannot finish until it is
    /// true, whatever the download state.
    /// </summary>
    public bool canLoadNextSceneFromBraincloud = false;

    /// <summary>
    /// Returns the cached instance, otherwise one found in the scene, otherwise a new GameObject
    /// holding one. In every case the object survives scene loads, so downloaded bundles stay
    /// available.
    /// </summary>
    public static BundleDownloader Instance
    {
        get
        {
            if (instance == null)
            {
                instance = (BundleDownloader)FindObjectOfType(typeof(BundleDownloader));
                if (instance == null)
                {
                    GameObject container = new GameObject("BundleDownloader");
                    instance = container.AddComponent<BundleDownloader>();
                    DontDestroyOnLoad(container);
                }
                else
                {
                    DontDestroyOnLoad(instance.gameObject);
                }
            }
            return instance;
        }
    }

    /// <summary>
    /// Returns null when the name is not among the downloaded bundles, since index -1 fails the
    /// range check. Otherwise it loads the named object from that bundle.
    /// </summary>
    public UnityEngine.Object getObjectFromBundle(string bundleName, string objectName)
    {
        int bundleIndex = getAssetBundleIndex(bundleName);
        if (bundleIndex < 0 || bundleIndex > downloadedBundles.Count - 1)
        {
            return null;
        }

        return downloadedBundles[bundleIndex].bundle.Load(objectName);
    }

    private int getAssetBundleIndex(string bundleName)
    {
        if (downloadedBundles == null || downloadedBundles.Count < 1)
        {
            return -1;
        }

        for (int i = 0; i < downloadedBundles.Count; i++)
        {
            if (downloadedBundles[i].bundleName == bundleName)
            {
                return i;
            }
        }

        return -1;
    }

    /// <summary>
    /// Starts only one phase: primary if it is not done, else secondary if that is not done. When
    /// both are done, only the timeout watcher runs.
    /// </summary>
    public void loadOrDownloadBundles(bool callBraincloud)
    {
        // The overall timeout in checkIfTimeoutReached is measured from this moment.
        timeStartedDownloadingBundles = Time.realtimeSinceStartup;

        if (!primaryDownloaded)
        {
            timeStartedDownloadingPrimary = Time.realtimeSinceStartup;
            downloadPrimaryBundles();
        }
        else if (!secondaryDownloaded)
        {
            timeStartedDownloadingSecondary = Time.realtimeSinceStartup;
            downloadSecondaryBundles();
        }

        StartCoroutine("checkIfTimeoutReached");
    }

    #region downloading
    public bool primaryDownloaded = false;
    public bool secondaryDownloaded = false;
    public bool primaryError = false;
    public bool secondaryError = false;
    public bool bundleDownloadSceneCompleted = false;

    /// <summary>
    /// Starts one coroutine for each primary bundle not listed in bundlesDownloading, up to the
    /// first 100 entries. countingPrimary is set first, so a pause during these downloads shifts
    /// the primary start time.
    /// </summary>
    private void downloadPrimaryBundles()
    {
        countingPrimary = true;

        int nrOfBundles = BundleConfig.PRIMARY_BUNDLES.Count;
        for (int index = 0; index < BundleConfig.PRIMARY_BUNDLES.Count && index < 100; index++)
        {
            if (!bundlesDownloading.Contains(BundleConfig.PRIMARY_BUNDLES[index].name))
            {
                StartCoroutine(downloadSingleBundle(BundleConfig.PRIMARY_BUNDLES[index].name, BundleConfig.PRIMARY_BUNDLES[index].version, true));

                AssetBundleAnalytics.reportBundleDownloadStarted(BundleConfig.PRIMARY_BUNDLES[index].name);
            }
        }
    }
    
    private void downloadSecondaryBundles()
    {
        countingSecondary = true;
        StaticHelpers.Log("downloadSecondaryBundles");
        foreach (BundleWithVersion bundleWithVersion in BundleConfig.SECONDARY_BUNDLES)
        {
            if (!bundlesDownloading.Contains(bundleWithVersion.name))
            {
                StartCoroutine(downloadSingleBundle(bundleWithVersion.name, bundleWithVersion.version, false));

                AssetBundleAnalytics.reportBundleDownloadStarted(bundleWithVersion.name);
            }
        }
    }

    public bool getIfBundleWasDownloaded(string bundleName)
    {
        if (downloadedBundles != null && downloadedBundles.Count > 0)
        {
            int count = downloadedBundles.Count;
            for (int i = 0; i < downloadedBundles.Count; i++)
            {
                if (downloadedBundles[i].bundleName == bundleName)
                {
                    return true;
                }
            }
        }
        return false;
    }

    public IEnumerator downloadSingleBundle(string name, int version, bool isPrimary)
    {
        string url = bundleUrl + name + bundleSuffix;

        // Wait for the Caching system to be ready
        while (!Caching.ready)
        {
            yield return null;
        }
        // Returns the cached copy when one with this version exists; otherwise it downloads the
        // bundle and caches it.
        WWW www = WWW.LoadFromCacheOrDownload(url, version);
        yield return www;

        StaticHelpers.Log("Loaded bundle: " + name);
        // The name is removed whether the download worked or failed, so a later phase start can
        // request it again.
        if (bundlesDownloading.Contains(name))
        {
            bundlesDownloading.Remove(name);
        }

        float tempTime = isPrimary ? Time.realtimeSinceStartup - timeStartedDownloadingPrimary : Time.realtimeSinceStartup - timeStartedDownloadingSecondary;

        // On failure nothing is stored and the phase flags stay unchanged. A failed primary bundle
        // still calls bundleDownloadingSceneCompleted, so the game can leave the connector scene
        // without that bundle.
        if (www.error != null) {
            Debug.LogError("WWW download had an error: " + www.error);

            AssetBundleAnalytics.reportBundleDownloadError(name, tempTime, www.error);

            if (isPrimary) {
                bundleDownloadingSceneCompleted();
            }
        } else {
            AssetBundle assetBundle = www.assetBundle;
            // Stops a second entry for the same name, which keeps the Count-based phase checks
            // from overshooting.
            if (!getIfBundleWasDownloaded(name)) {
                downloadedBundles.Add(new BundleContainer(name, assetBundle));
            }

            // Runs after the bundle is stored, because replaceMaterial reads textures from
            // downloadedBundles.
            MaterialChangerFromResources.replaceMaterialsInBundle(name);

            AssetBundleAnalytics.reportBundleDownloadFinished(name, tempTime);

            // Completion counts stored bundles, not names. With one primary and two secondary
            // bundles configured, the primary phase ends at Count 1 and starts the secondary
            // downloads, and the secondary phase ends at Count 3.
            if (!primaryDownloaded && downloadedBundles.Count >= BundleConfig.PRIMARY_BUNDLES.Count) {
                primaryDownloaded = true;
                countingPrimary = false;

                downloadSecondaryBundles();
            } else if (primaryDownloaded && !secondaryDownloaded && downloadedBundles.Count >= BundleConfig.PRIMARY_BUNDLES.Count + BundleConfig.SECONDARY_BUNDLES.Count) {
                secondaryDownloaded = true;
                countingSecondary = false;
            }
        }
    }

    private float timeStartedDownloadingBundles = 0;
    private float timeStartedDownloadingPrimary = 0;
    private float timeStartedDownloadingSecondary = 0;

    /// <summary>
    /// A phase's flag is true while its downloads run; OnApplicationPause shifts the start time
    /// only of flagged phases.
    /// </summary>
    public bool countingPrimary = false;
    public bool countingSecondary = false;

    /// <summary>
    /// Waits frame by frame until the go-ahead flag is set and either both phases are done or
    /// maxTimeForDownloadPrimary seconds have passed since timeStartedDownloadingBundles. Example:
    /// downloads start at 3.0 s with a 10 s limit; if the secondary phase is still running at 13.0
    /// s and the flag is set, the wait ends anyway.
    /// </summary>
    public IEnumerator checkIfTimeoutReached()
    {
        while (!canLoadNextSceneFromBraincloud || 
            (primaryDownloaded && !secondaryDownloaded && Time.realtimeSinceStartup < timeStartedDownloadingBundles + BundleConfig.maxTimeForDownloadPrimary) ||
            (!primaryDownloaded && Time.realtimeSinceStartup < timeStartedDownloadingBundles + BundleConfig.maxTimeForDownloadPrimary)) {
            yield return null;
        }

        bundleDownloadingSceneCompleted();
    }

    /// <summary>
    /// Acts only in the scene named SceneManager.backendConnector and only once; elsewhere, or on
    /// later calls, it only logs.
    /// </summary>
    public void bundleDownloadingSceneCompleted()
    {
        StaticHelpers.Log("<color='yellow'>bundleDownloadingSceneCompleted</color>");

        if (Application.loadedLevelName == SceneManager.backendConnector && !bundleDownloadSceneCompleted)
        {
            bundleDownloadSceneCompleted = true;
            BrainCloudConnect.Instance.actualLoadNextSceneAfterConnector();
        }
    }

    public void LoadScenePossibleFromBraincloud()
    {
        canLoadNextSceneFromBraincloud = true;
    }
    #endregion

    private float timePaused;
    
    /// <summary>
    /// On resume, adds the paused span to the start time of each active phase. Example: a phase
    /// starts at 15 s, pauses at 20 s and resumes at 25 s. Its start moves to 20 s, so at 30 s the
    /// elapsed time reads 10 s instead of 15 s.
    /// </summary>
    private void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            timePaused = Time.realtimeSinceStartup;
        } else {
            if (countingPrimary)
            {
                timeStartedDownloadingPrimary += Time.realtimeSinceStartup - timePaused;
            }

            if (countingSecondary)
            {
                timeStartedDownloadingSecondary += Time.realtimeSinceStartup - timePaused;
            }
        }
    }
}
