/*
 * Decides when to show a full-screen ad. It prefers a Unity Ads video and falls back to an AdMob
 * interstitial, with each gated by seconds elapsed since a stored realtimeSinceStartup stamp.
 * showAd picks a threshold pair, and tryToShowAd then opens a video if its gate is open and Unity
 * Ads is ready, or otherwise an interstitial if that gate is open. ad_time_stamp and
 * video_time_stamp are shared by every gate and are updated by the result callbacks of both
 * networks and by SaveAdShown. Init starts both SDKs and timers that keep reloading ads. Most
 * outcomes end in videoNotifyExternalSingletons, which sends feedback to LoadingController.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class AdvancedAds : MonoBehaviour {

    static AdvancedAds instance;
    public static bool debug_logs_enabled = false;
    /// <summary>
    /// Set by the AdMob loaded event and cleared when an interstitial opens, closes or fails to
    /// load. showInterstitial displays an ad only while this is true.
    /// </summary>
    bool admob_intestitial_loaded;
    bool chartboost_intestitial_loaded;
    bool chartboost_video_loaded;
    /// <summary>
    /// Set once the interstitial branch is taken. showAd reads it afterwards: if it is true,
    /// feedback comes from showInterstitial or the AdMob callbacks instead of from showAd.
    /// </summary>
    bool try_show_admob = false;
    /// <summary>
    /// Stays true until the first ad of this session is completed or opened, and selects the
    /// start-of-session thresholds over the normal ones.
    /// </summary>
    bool first_impression = true;
    float video_time_stamp;
    float ad_time_stamp;

    /// <summary>
    /// Looks for an existing component first, then for an object named AdvancedAds, and otherwise
    /// creates one. The result is kept across scene loads. Adding the component runs Awake, which
    /// in turn calls Init.
    /// </summary>
    public static AdvancedAds Instance {
        get {
            if (instance == null) {
                instance = FindObjectOfType<AdvancedAds>();
                if (instance == null)
                {
                    GameObject go = GameObject.Find("AdvancedAds");
                    if (go != null)
                    {
                        instance = go.GetComponent<AdvancedAds>();
                    }
                }
                if (instance == null)
                {
                    GameObject go = new GameObject("AdvancedAds");
                    instance = go.AddComponent<AdvancedAds>();
                }
                if(instance != null)
                    DontDestroyOnLoad(instance.gameObject);
            }
            return instance;
        }
    }
    /// <summary>
    /// Returns true only when ConnectionChecker reports a connection and the stored ads preference
    /// is on. showAd does not check this itself.
    /// </summary>
    public static bool getAdsEnabled()
    {
        if (ConnectionChecker.isConnectedToInternet() && PrefsKeysMain.getAdsEnabled())
        {
            return true;
        }
        return false;
    }
    public void showAd()
    {
        // Returns without any feedback until both minimums are met. Example: with 20 played
        // against a min_gameplay_time of 30, nothing is shown and LoadingController is not
        // notified.
        if (PrefsKeysMain.getTotalTimePlayed() < AdSettings.min_gameplay_time ||
            PrefsKeysMain.getLevelsLoaded() < AdSettings.min_level_count)
        {
            return;
        }

        bool firstTime = PrefsKeysMain.getFirstLaunch();
        
        try_show_admob = false;
        float video_threshold = 9000f;
        float inter_threshold = 9000f;
        showDebugLog("show ad method");
        if (firstTime && first_impression)
        {
            video_threshold = AdSettings.threshold_start_first_video_android;
            inter_threshold = AdSettings.threshold_start_first_inter_android;
        }
        // Example with the shown settings: on the first try of a session, a video needs 45 seconds
        // since video_time_stamp and an interstitial needs 45 seconds since ad_time_stamp.
        if (first_impression)
        {
            video_threshold = AdSettings.threshold_start_next_video_android;
            inter_threshold = AdSettings.threshold_start_next_inter_android;
        }
        else
        {
            video_threshold = AdSettings.threshold_normal_video_android;
            inter_threshold = AdSettings.threshold_normal_inter_android;
        }
        tryToShowAd(video_threshold, inter_threshold);

        // If no interstitial was tried (a video started, or no gate was open), feedback is sent
        // right away.
        if (!try_show_admob)
        {
            videoNotifyExternalSingletons();
        }

    }
    /// <summary>
    /// Video takes priority, and an interstitial is tried only when the video gate is shut or Unity
    /// Ads is not ready. Example: 50 seconds after both stamps, with thresholds of 60 for video and
    /// 45 for interstitial, the video gate is shut and the interstitial gate is open, so an
    /// interstitial is tried.
    /// </summary>
    void tryToShowAd(float videoThreshold, float interstitialThreshold)
    {
        showDebugLog("tryShowAd videothreshold : " + videoThreshold + " inter: " + interstitialThreshold + " time: " + Time.realtimeSinceStartup + " ad_time_stamp: " + ad_time_stamp + "video_time_stamp: " + video_time_stamp);
        if (checkThresholdAndShowVideo(videoThreshold))
        {

        }
        else if(Time.realtimeSinceStartup - ad_time_stamp > interstitialThreshold)//refresh time stamp and check a normal one if video is notready
        {
            try_show_admob = true;           
            showInterstitial();
        }

    }
    /// <summary>
    /// Returns true only when the gate is open and showVideo started an ad. The stamps are updated
    /// later, in the result callback, not here.
    /// </summary>
    bool checkThresholdAndShowVideo(float threshold)
    {
        showDebugLog("checkThresholdVideo");
        bool result = false;
        if (Time.realtimeSinceStartup - video_time_stamp > threshold)
        {
            showDebugLog("checkThresholdVideo. threshold correct");
            result = showVideo();
            if (!result)
            {
                showDebugLog("checkThresholdVideo. wrond result - show interstitial");
                return false;
            }
            else
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// When an interstitial is loaded it is shown, and the closed or failed callbacks send the
    /// feedback. Otherwise it sends feedback at once, and requests an ad first if hard_admob_ads is
    /// set. The Unity failure callback also reaches this method.
    /// </summary>
    void showInterstitial()
    {
        try_show_admob = true;
        if (admob_intestitial_loaded)
        {
            showDebugLog("try show admob interstitial loaded");
            GoogleMobileAd.ShowInterstitialAd();
        }
        else
        {
            if (AdSettings.hard_admob_ads)
            {
                GoogleMobileAd.StartInterstitialAd();
            }
            videoNotifyExternalSingletons(); 
        }

    }
    /// <summary>
    /// Returns true as soon as a show is requested. The outcome arrives later in showUnityAd's
    /// callback.
    /// </summary>
    bool showVideo()
    {
        showDebugLog("show video method");
        if (Advertisement.isReady())
        {
            showDebugLog("unity ad is ready");
            showUnityAd();
            return true;
        }
        
        return false;
    }
     void showUnityAd()
    {
        ShowOptions options = new ShowOptions();
        options.pause = true;
        // A failed video falls back to an interstitial. Any other result, such as finished or
        // skipped, resets both stamps and ends the first-impression phase.
        options.resultCallback = result => {
            if (result == ShowResult.Failed)
            {
                showInterstitial(); 
            }
            else
            {
                video_time_stamp = Time.realtimeSinceStartup;
                ad_time_stamp = Time.realtimeSinceStartup;
                first_impression = false;
                videoNotifyExternalSingletons(); 
            }
            showDebugLog("UnityAd response LOG " + result.ToString());
        };

        Advertisement.Show(null, options);
    }

    void videoNotifyExternalSingletons()
    {
        // Feedback is skipped in multiplayer mode and when no LoadingController exists.
        if (LoadingController.Instance != null && !GameState.MultiplayerMode)
        {
            LoadingController.Instance.adsFeedBack();
        }
    }

    /// <summary>
    /// Called every 25 seconds by Init's timer, and requests an AdMob interstitial while none is
    /// loaded.
    /// </summary>
    void tryToLoadAdMobInterstitial()
    {
        if (!admob_intestitial_loaded)
        {
            initAdmobAds();
        }
    }

    /// <summary>
    /// Called every 30 seconds, and re-runs Unity Ads initialisation, which only logs once the SDK
    /// is initialised.
    /// </summary>
    void tryToLoadUnityAd()
    {
        initUnityAds();
    }

    void Awake()
    {
        // Initialises immediately, so a component created by the Instance getter is already set up
        // when the getter returns.
        DontDestroyOnLoad(this);
        Init();
    }
    void OnEnable()
    {

    }
    public void Init()
    {
        // Both stamps start at the current time, so no gate opens until its threshold has passed
        // since Init. The reload timers start after 10 and 20 seconds.
        ad_time_stamp = Time.realtimeSinceStartup;
        video_time_stamp = Time.realtimeSinceStartup;
        initAdmob();
        initUnityAds();
        InvokeRepeating("tryToLoadAdMobInterstitial", 10f, 25f);
        InvokeRepeating("tryToLoadUnityAd", 20f, 30f);
    }
    void initAdmob()
    {
        admob_intestitial_loaded = false;
        initAdmobAds();
    }
    /// <summary>
    /// The first call initialises the SDK, registers the four interstitial listeners and requests
    /// an ad. Later calls only request an ad while none is loaded, so the listeners are registered
    /// once per SDK initialisation.
    /// </summary>
    void initAdmobAds()
    {
        if (!GoogleMobileAd.IsInited)
        {
            GoogleMobileAd.Init();

            GoogleMobileAd.controller.addEventListener("on_interstitial_ad_loaded", OnAdMobInterstisialsLoaded);
            GoogleMobileAd.controller.addEventListener("on_interstitial_ad_opened", OnAdMobInterstisialsOpen);
            GoogleMobileAd.controller.addEventListener("on_interstitial_ad_closed", OnAdMobInterstisialsClosed);
            GoogleMobileAd.controller.addEventListener("on_interstitial_ad_failed_loading", OnAdMobInterstisialsFailedLoading);
        
            GoogleMobileAd.LoadInterstitialAd();
        }
        else if (!admob_intestitial_loaded)
        {
            GoogleMobileAd.LoadInterstitialAd();
        }
    }

    private void initUnityAds()
    {
        showDebugLog("Unity ads initUnityAds");
        // Enables precaching and initialises with the game ID on the first call, and later calls
        // only log. On unsupported platforms it does nothing beyond logging.
        if (Advertisement.isSupported)
        {
            Advertisement.allowPrecache = true;
            if (!Advertisement.isInitialized)
            {
                Advertisement.Initialize(AdSettings.unity_ads_android);
                return;
            }
            showDebugLog("Unity ads initUnityAds : ads is initialized");
            return;
        }
        showDebugLog("Platform not supported");
    }

    void OnAdMobInterstisialsLoaded()
    {
        admob_intestitial_loaded = true;
        showDebugLog("admob interstitial loaded");
    }
    void OnAdMobInterstisialsOpen()
    {
        // An opened interstitial counts as a shown ad: ad_time_stamp resets but video_time_stamp
        // does not. Clearing the loaded flag lets the repeating loader request the next ad.
        if (LoadingController.Instance != null)
        {
            LoadingController.Instance.adsFeedbackAdmobPressed();
        }
        ad_time_stamp = Time.realtimeSinceStartup;
        admob_intestitial_loaded = false;
        first_impression = false;
        showDebugLog("admob interstitial open");
    }
    void OnAdMobInterstisialsClosed()
    {
        if (LoadingController.Instance != null)
        {
            LoadingController.Instance.adsFeedbackAdmobClosed();
        }
        // Both closing and failing to load send the usual feedback and clear the flag, so the
        // 25-second loader requests a replacement.
        videoNotifyExternalSingletons();
        admob_intestitial_loaded = false;
        showDebugLog("admob interstitial closed");
    }
    void OnAdMobInterstisialsFailedLoading()
    {
        videoNotifyExternalSingletons();
        admob_intestitial_loaded = false;
        showDebugLog("admob interstitial failed loading");
    }

    void showDebugLog(string message)
    {
        if (debug_logs_enabled) Debug.Log(message);
    }

    /// <summary>
    /// Lets other code record an ad shown elsewhere. An interstitial resets only the shared stamp,
    /// while a video resets both stamps and so also delays the next video.
    /// </summary>
    public void SaveAdShown(bool isVideo)
    {
        ad_time_stamp = Time.realtimeSinceStartup;
        if(isVideo)
            video_time_stamp = Time.realtimeSinceStartup; 
    }
}
