using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using BrainCloud.JsonFx.Json;
using UI;
using Common;

using System.Linq;
using UnityEngine;

public class BrainCloudStats : BrainCloudDataReceiver
{

    #region properties

    private bool bundle_isTestMode = false;
    private bool bundle_testSpeed = false;
    private string bundle_urlSource1 = string.Empty;
    private string bundle_urlSource2 = string.Empty;
    private string bundle_urlSource3 = string.Empty;
    private int bundle_primary = 1;
    private int max_source_count = 3;
    private string bundle_test_name = "unknown";

    private string more_games_android = string.Empty;
    private string more_games_ios = string.Empty;

    private int app_version = 1000;
    private string platformName = "ios";

    bool assetBundleInitialized = false;
    [SerializeField]
    List<string> inHouseAdsNames = new List<string>();

    static BrainCloudStats instance;
    public static BrainCloudStats Instance
    {
        get
        {
            if (instance == null)
            {
                instance = GameObject.FindObjectOfType<BrainCloudStats>();
                if (instance == null)
                {
                    instance = new GameObject("BrainCloudStats").AddComponent<BrainCloudStats>();
                }
                DontDestroyOnLoad(instance.gameObject);
            }
            return instance;
        }
    }


    public class Stat
    {
        public string m_statName { get; set; }
        public int m_statValue { get; set; }

        public Stat(string aName, int aValue)
        {
            m_statName = aName;
            m_statValue = aValue;
        }
    }

    #endregion

    #region init

    public void ReadGlobalProperties()
    {
        BrainCloudAnalytics.reportReadPropertiesTry();
        BrainCloudWrapper.GetBC().GlobalAppService.ReadProperties(PropertiesSuccess_Callback, PropertiesFailure_Callback, null);
    }

    void Awake()
    {
        assetBundleInitialized = false;
        DontDestroyOnLoad(this.gameObject);
        ReadDataFromPrefs();
    }

    private void ReadDataFromPrefs()
    {
        GlobalURLs.OTHER_GAMES_LINK = PrefsKeysBackend.getIOSMoreGamesLink(GlobalURLs.OTHER_GAMES_LINK);
        more_games_ios = GlobalURLs.OTHER_GAMES_LINK;

        GlobalURLs.OTHER_GAMES_LINK_GP = PrefsKeysBackend.getAndroidMoreGamesLink(GlobalURLs.OTHER_GAMES_LINK_GP);
        more_games_android = GlobalURLs.OTHER_GAMES_LINK_GP;
    }

    void SetAppVersionAndPlatformName()
    {
        app_version = PrefsKeysMain.getCurrentVersion();

        platformName = "ios";
#if UNITY_ANDROID && !UNITY_EDITOR
        platformName = "android";
#elif UNITY_WINRT && !UNITY_EDITOR
        platformName = "wp8";
#elif UNITY_WEBPLAYER && !UNITY_EDITOR
        platformName = "webplayer";
#endif
    }

    #endregion
    #region ReadBrainCloudProperties

    void PropertiesSuccess_Callback(string responseData, object cbObject)
    {
        BrainCloudAnalytics.reportReadPropertiesSuccess();
        Debug.Log("propertiess Success");
        JsonData resultsJson = JsonMapper.ToObject(responseData);

        if (!BrainCloudJsonHelper.JsonDataContainsKey(resultsJson, "data"))
        {
            if (Application.loadedLevelName == SceneManager.backendConnector)
                BrainCloudConnect.Instance.loadNextSceneAfterConnector();
            return;
        }

        JsonData propertiessJson = resultsJson["data"];
        responseJsonData = propertiessJson;
        IDictionary propertiesDictionary = BrainCloudJsonHelper.getDictionaryFromJsonData(propertiessJson);
        responseDictionary = propertiesDictionary;


        SetAppVersionAndPlatformName();
        BraincloudPrefsManager.readABTestSettingsFromPrefs();
        CustomABTestController.ApplyActiveCustomTests();
        readMultipleABtests();

        //OTHER GAMES LINKS
        string ios_MoreGamesKeyID = "more_games_link_ios";
        string android_MoreGamesKeyID = "more_games_link_android";
        more_games_ios = getPropertyIfKeyExists(ios_MoreGamesKeyID, GlobalURLs.OTHER_GAMES_LINK);
        more_games_android = getPropertyIfKeyExists(android_MoreGamesKeyID, GlobalURLs.OTHER_GAMES_LINK_GP);
        setOtherGamesLinks();

        //In house ads
        string inHouseAdsKeyID = "in_house_ads_active_names_" + platformName;
        if (BrainCloudJsonHelper.tDictionaryContainsKey(propertiesDictionary, inHouseAdsKeyID))
        {
            setInHouseAdsUrls(propertiessJson[inHouseAdsKeyID]["value"].ToString());
        }

        BraincloudPrefsManager.readInappValuesFromPrefs();
        readInappValues();

        BraincloudPrefsManager.readInappVerificationFromPrefs();
        readInappVerification();

        BraincloudPrefsManager.readFirstInapOfferSettingsFromPrefs();
        readFirstInappOffer();

        BraincloudPrefsManager.readDailyBonusSettingsFromPrefs();
        readDailyBonusSettings();

        BraincloudPrefsManager.readGlobalSettingsFromPrefs();
        readGlobalSettings();

        BraincloudPrefsManager.readAdSettingsFromPrefs();
        readAdSettings();

        BraincloudPrefsManager.readRaterSettingsFromPrefs();
        readRaterSettings();

        BraincloudPrefsManager.readMultiplayerSettingsFromPrefs();
        readMultiplayerSettings();

        BraincloudPrefsManager.readAnalyticsSettingsFromPrefs();
        readAnalyticsSettings();

        BraincloudPrefsManager.readAllCharactersData();
        readAllCharactersData();

        readLevelsSettingsIfPossible();


        if (CloudPrefsManager.Instance != null)
        {
            CloudPrefsManager.Instance.updateAttributesAfterReadProperties();
        }

        AchievementsController.Instance.UpdateWithEmailAuthenticated();

        if (Application.loadedLevelName == SceneManager.backendConnector)
            BrainCloudConnect.Instance.loadNextSceneAfterConnector();
    }


    void setInHouseAdsUrls(string activeCampaigns)
    {
        if (activeCampaigns == null || activeCampaigns == string.Empty || activeCampaigns == "NONE" || activeCampaigns == "none")
            return;

        string[] activeCampaignsSplit = activeCampaigns.Split(new char[] { ',' });
        if (activeCampaignsSplit.Length > 0)
        {
            for (int i = 0; i < activeCampaignsSplit.Length; i++)
            {
                if (!activeCampaignsSplit[i].Contains("."))
                {
                    activeCampaignsSplit[i] += ".txt";
                }
                inHouseAdsNames.Add(activeCampaignsSplit[i]);
            }
            InHouseAdController.Instance.loadAdDataNames(inHouseAdsNames);
        }
    }

    void setOtherGamesLinks()
    {
        if (more_games_android != string.Empty && more_games_android != "-")
        {
            GlobalURLs.OTHER_GAMES_LINK_GP = more_games_android;
            PrefsKeysBackend.setAndroidMoreGamesLink(more_games_android);
        }

        if (more_games_ios != string.Empty && more_games_ios != "-")
        {
            GlobalURLs.OTHER_GAMES_LINK = more_games_ios;
            PrefsKeysBackend.setIOSMoreGamesLink(more_games_ios);
        }
    }

    void readGlobalSettings()
    {
        ConfigData.GEM_PROBABILITY_MULTIPLIER = getPropertyIfKeyExistsAndCache("global_GEM_PROBABILITY_MULTIPLIER", ConfigData.GEM_PROBABILITY_MULTIPLIER);

        ConfigData.GOLD_PROBABILITY_MULTIPLIER = getPropertyIfKeyExistsAndCache("global_GOLD_PROBABILITY_MULTIPLIER", ConfigData.GOLD_PROBABILITY_MULTIPLIER);

        ConfigData.MULTIPLAYER_ENABLED = getPropertyIfKeyExistsAndCache("global_MULTIPLAYER_ENABLED", "global_MULTIPLAYER_ENABLED_" + platformName + "_" + app_version, ConfigData.MULTIPLAYER_ENABLED);

        ConfigData.USE_CLOUD_LOGIN = getPropertyIfKeyExistsAndCache("global_USE_CLOUD_LOGIN", "global_USE_CLOUD_LOGIN_" + platformName + "_" + app_version, ConfigData.USE_CLOUD_LOGIN);

        ConfigData.GLOBAL_POINTS_MULTIPLIER = getPropertyIfKeyExistsAndCache("global_GLOBAL_POINTS_MULTIPLIER", ConfigData.GLOBAL_POINTS_MULTIPLIER);

        ConfigData.LOCAL_NOTIFICATION_ENABLED = getPropertyIfKeyExistsAndCache("global_LOCAL_NOTIFICATION_ENABLED", ConfigData.LOCAL_NOTIFICATION_ENABLED);

        ConfigData.SKIP_CUSTOMIZATION_FIRST_LAUNCH = getPropertyIfKeyExistsAndCache("global_SKIP_CUSTOMIZATION_FIRST_LAUNCH", ConfigData.SKIP_CUSTOMIZATION_FIRST_LAUNCH);

    }

    void readAdSettings()
    {
        AdSettings.threshold_start_first_inter_IOS = getPropertyIfKeyExistsAndCache("ads_threshold_start_first_inter_IOS", AdSettings.threshold_start_first_inter_IOS);
        AdSettings.threshold_start_next_inter_IOS = getPropertyIfKeyExistsAndCache("ads_threshold_start_next_inter_IOS", AdSettings.threshold_start_next_inter_IOS);
        AdSettings.threshold_normal_inter_IOS = getPropertyIfKeyExistsAndCache("ads_threshold_normal_inter_IOS", AdSettings.threshold_normal_inter_IOS);

        AdSettings.threshold_start_first_video_IOS = getPropertyIfKeyExistsAndCache("ads_threshold_start_first_video_IOS", AdSettings.threshold_start_first_video_IOS);
        AdSettings.threshold_start_next_video_IOS = getPropertyIfKeyExistsAndCache("ads_threshold_start_next_video_IOS", AdSettings.threshold_start_next_video_IOS);
        AdSettings.threshold_normal_video_IOS = getPropertyIfKeyExistsAndCache("ads_threshold_normal_video_IOS", AdSettings.threshold_normal_video_IOS);

        AdSettings.threshold_start_first_inter_android = getPropertyIfKeyExistsAndCache("ads_threshold_start_first_inter_android", AdSettings.threshold_start_first_inter_android);
        AdSettings.threshold_start_next_inter_android = getPropertyIfKeyExistsAndCache("ads_threshold_start_next_inter_android", AdSettings.threshold_start_next_inter_android);
        AdSettings.threshold_normal_inter_android = getPropertyIfKeyExistsAndCache("ads_threshold_normal_inter_android", AdSettings.threshold_normal_inter_android);

        AdSettings.threshold_start_first_video_android = getPropertyIfKeyExistsAndCache("ads_threshold_start_first_video_android", AdSettings.threshold_start_first_video_android);
        AdSettings.threshold_start_next_video_android = getPropertyIfKeyExistsAndCache("ads_threshold_start_next_video_android", AdSettings.threshold_start_next_video_android);
        AdSettings.threshold_normal_video_android = getPropertyIfKeyExistsAndCache("ads_threshold_normal_video_android", AdSettings.threshold_normal_video_android);

        AdSettings.hard_admob_ads = getPropertyIfKeyExists("ads_hard_admob_ads", AdSettings.hard_admob_ads);

        AdSettings.min_level_count = getPropertyIfKeyExists("ads_min_level_count", AdSettings.min_level_count);
        AdSettings.min_gameplay_time = getPropertyIfKeyExists("ads_min_gameplay_time", AdSettings.min_gameplay_time);
    }

    public void readAnalyticsSettings()
    {
        AnalyticsSettings.REPORTING_ENABLED = getPropertyIfKeyExistsAndCache("ANALYTICS_REPORTING_ENABLED", AnalyticsSettings.REPORTING_ENABLED);
        AnalyticsSettings.REPORT_BRAINCLOUD = getPropertyIfKeyExistsAndCache("ANALYTICS_REPORT_BRAINCLOUD", AnalyticsSettings.REPORT_BRAINCLOUD);
        AnalyticsSettings.REPORT_STARS = getPropertyIfKeyExistsAndCache("ANALYTICS_REPORT_STARS", AnalyticsSettings.REPORT_STARS);
        AnalyticsSettings.REPORT_SCENES = getPropertyIfKeyExistsAndCache("ANALYTICS_REPORT_SCENES", AnalyticsSettings.REPORT_SCENES);
        AnalyticsSettings.REPORT_SOCIAL = getPropertyIfKeyExistsAndCache("ANALYTICS_REPORT_SOCIAL", AnalyticsSettings.REPORT_SOCIAL);
        AnalyticsSettings.REPORT_GAMEFLOW = getPropertyIfKeyExistsAndCache("ANALYTICS_REPORT_GAMEFLOW", AnalyticsSettings.REPORT_GAMEFLOW);
        AnalyticsSettings.REPORT_BUNDLE = getPropertyIfKeyExistsAndCache("ANALYTICS_REPORT_BUNDLE", AnalyticsSettings.REPORT_BUNDLE);
        AnalyticsSettings.REPORT_SCORE = getPropertyIfKeyExistsAndCache("ANALYTICS_REPORT_SCORE", AnalyticsSettings.REPORT_SCORE);
        AnalyticsSettings.REPORT_INAPPS = getPropertyIfKeyExistsAndCache("ANALYTICS_REPORT_INAPPS", AnalyticsSettings.REPORT_INAPPS);
        AnalyticsSettings.REPORT_BUY = getPropertyIfKeyExistsAndCache("ANALYTICS_REPORT_BUY", AnalyticsSettings.REPORT_BUY);
        AnalyticsSettings.REPORT_INTERACTIONS = getPropertyIfKeyExistsAndCache("ANALYTICS_REPORT_INTERACTIONS", AnalyticsSettings.REPORT_INTERACTIONS);
        AnalyticsSettings.REPORT_ADS = getPropertyIfKeyExistsAndCache("ANALYTICS_REPORT_ADS", AnalyticsSettings.REPORT_ADS);
        AnalyticsSettings.REPORT_TIME_MILESTONE = getPropertyIfKeyExistsAndCache("ANALYTICS_REPORT_TIME_MILESTONE", AnalyticsSettings.REPORT_TIME_MILESTONE);
        AnalyticsSettings.REPORT_RATER = getPropertyIfKeyExistsAndCache("ANALYTICS_REPORT_RATER", AnalyticsSettings.REPORT_RATER);
        AnalyticsSettings.REPORT_PHOTON = getPropertyIfKeyExistsAndCache("ANALYTICS_REPORT_PHOTON", AnalyticsSettings.REPORT_PHOTON);
        AnalyticsSettings.REPORT_MULTIPLAYER = getPropertyIfKeyExistsAndCache("ANALYTICS_REPORT_MULTIPLAYER", AnalyticsSettings.REPORT_MULTIPLAYER);
        AnalyticsSettings.REPORT_VERIFIED_INAPPS = getPropertyIfKeyExistsAndCache("ANALYTICS_REPORT_VERIFIED_INAPPS", AnalyticsSettings.REPORT_VERIFIED_INAPPS);
        AnalyticsSettings.REPORT_MULTIPLAYER_REGIONS = getPropertyIfKeyExistsAndCache("ANALYTICS_REPORT_MULTIPLAYER_REGIONS", AnalyticsSettings.REPORT_MULTIPLAYER_REGIONS);
        AnalyticsSettings.REPORT_MULTIPLAYER_DETAILS = getPropertyIfKeyExistsAndCache("ANALYTICS_REPORT_MULTIPLAYER_DETAILS", AnalyticsSettings.REPORT_MULTIPLAYER_DETAILS);
        AnalyticsSettings.REPORT_MULTIPLAYER_LEVELS = getPropertyIfKeyExistsAndCache("ANALYTICS_REPORT_MULTIPLAYER_LEVELS", AnalyticsSettings.REPORT_MULTIPLAYER_LEVELS);
        AnalyticsSettings.REPORT_MULTIPLAYER_ERRORS = getPropertyIfKeyExistsAndCache("ANALYTICS_REPORT_MULTIPLAYER_ERROS", AnalyticsSettings.REPORT_MULTIPLAYER_ERRORS);
        AnalyticsSettings.REPORT_BRAINCLOUD_NEXT_ATTEMPTS = getPropertyIfKeyExistsAndCache("ANALYTICS_REPORT_BRAINCLOUD_NEXT_ATTEMPTS", AnalyticsSettings.REPORT_BRAINCLOUD_NEXT_ATTEMPTS);
        AnalyticsSettings.REPORT_BRAINCLOUD_ERRORS = getPropertyIfKeyExistsAndCache("ANALYTICS_REPORT_BRAINCLOUD_ERRORS", AnalyticsSettings.REPORT_BRAINCLOUD_ERRORS);
        AnalyticsSettings.REPORT_UPGRADE_AND_NIGHTMODE = getPropertyIfKeyExistsAndCache("ANALYTICS_REPORT_UPGRADE_AND_NIGHTMODE", AnalyticsSettings.REPORT_UPGRADE_AND_NIGHTMODE);
        AnalyticsSettings.REPORT_FIRST_OFFER = getPropertyIfKeyExistsAndCache("ANALYTICS_REPORT_FIRST_OFFER", AnalyticsSettings.REPORT_FIRST_OFFER);
        AnalyticsSettings.REPORT_ACHIEVEMENTS = getPropertyIfKeyExistsAndCache("ANALYTICS_REPORT_ACHIEVEMENTS", AnalyticsSettings.REPORT_ACHIEVEMENTS);
        AnalyticsSettings.REPORT_RESOURCES_PARTIAL = getPropertyIfKeyExistsAndCache("ANALYTICS_REPORT_RESOURCES_PARTIAL", AnalyticsSettings.REPORT_RESOURCES_PARTIAL);
        AnalyticsSettings.REPORT_RESOURCES_GAMEPLAY = getPropertyIfKeyExistsAndCache("ANALYTICS_REPORT_RESOURCES_GAMEPLAY", AnalyticsSettings.REPORT_RESOURCES_GAMEPLAY);
    }

    public void readRaterSettings()
    {
        RaterController.requiredLevelLoadsFirstTime = getPropertyIfKeyExistsAndCache("rater_requiredLevelLoadsFirstTime", RaterController.requiredLevelLoadsFirstTime);
        RaterController.requiredLevelLoadsNextTime = getPropertyIfKeyExistsAndCache("rater_requiredLevelLoadsNextTime", RaterController.requiredLevelLoadsNextTime);
        RaterController.maxAskCount = getPropertyIfKeyExistsAndCache("rater_maxAskCount", RaterController.maxAskCount);
        RaterController.recordRequired = getPropertyIfKeyExistsAndCache("rater_recordRequired", RaterController.recordRequired);
        RaterController.starsRequired = getPropertyIfKeyExistsAndCache("rater_starsRequired", RaterController.starsRequired);
        RaterController.showRaterInMenu = getPropertyIfKeyExistsAndCache("rater_showRaterInMenu", RaterController.showRaterInMenu);

        RaterController.requiredMultiRoundsFirstTime = getPropertyIfKeyExistsAndCache("rater_requiredMultiRoundsFirstTime", RaterController.requiredMultiRoundsFirstTime);
        RaterController.requiredMultiWinsFirstTime = getPropertyIfKeyExistsAndCache("rater_requiredMultiWinsFirstTime", RaterController.requiredMultiWinsFirstTime);
        RaterController.requiredMultiRoundsNextTime = getPropertyIfKeyExistsAndCache("rater_requiredMultiRoundsNextTime", RaterController.requiredMultiRoundsNextTime);
        RaterController.requiredMultiWinsNextTime = getPropertyIfKeyExistsAndCache("rater_requiredMultiWinsNextTime", RaterController.requiredMultiWinsNextTime);
    }

    public void readMultiplayerSettings()
    {
        MultiplayerConfigData.SendRate = getPropertyIfKeyExistsAndCache("multiplayer_sendRate", MultiplayerConfigData.SendRate);
        MultiplayerConfigData.versionsForceingUpdate = getPropertyIfKeyExistsAndCache("multiplayer_versionsForceingUpdate", MultiplayerConfigData.versionsForceingUpdate);
        MultiplayerConfigData.autokickForPing = getPropertyIfKeyExistsAndCache("multiplayer_autokickForPing", MultiplayerConfigData.autokickForPing);
        MultiplayerConfigData.MinPingToKick = getPropertyIfKeyExistsAndCache("multiplayer_minPingToKick", MultiplayerConfigData.MinPingToKick);

        MultiplayerConfigData.MinPingAvgFactor = getPropertyIfKeyExistsAndCache("multiplayer_minPingAvgFactor", MultiplayerConfigData.MinPingAvgFactor);

        MultiplayerConfigData.MinTimeToKick = getPropertyIfKeyExistsAndCache("multiplayer_minTimeToKick", MultiplayerConfigData.MinTimeToKick);

        MultiplayerGameRewards.goldPerPlayer = getPropertyIfKeyExistsAndCache("multiplayer_goldPerPlayer", MultiplayerGameRewards.goldPerPlayer);

        MultiplayerGameRewards.goldPerGem = getPropertyIfKeyExistsAndCache("multiplayer_goldPerGem", MultiplayerGameRewards.goldPerGem);

        MultiplayerGameRewards.gemsProbability = getPropertyIfKeyExistsAndCache("multiplayer_gemsProbability", MultiplayerGameRewards.gemsProbability);

        MultiplayerGameRewards.minPlayersForGems = getPropertyIfKeyExistsAndCache("multiplayer_minPlayersForGems", MultiplayerGameRewards.minPlayersForGems);

        MatchmakingConfigData.tier1enabled = getPropertyIfKeyExistsAndCache("multiplayer_tier1enabled", MatchmakingConfigData.tier1enabled);

        MatchmakingConfigData.tier3enabled = getPropertyIfKeyExistsAndCache("multiplayer_tier3enabled", MatchmakingConfigData.tier3enabled);

        MatchmakingConfigData.maxGamesWonTier1A = getPropertyIfKeyExistsAndCache("multiplayer_maxGamesWonTier1A", MatchmakingConfigData.maxGamesWonTier1A);

        MatchmakingConfigData.maxCharacterPowerTier1A = getPropertyIfKeyExistsAndCache("multiplayer_maxCharacterPowerTier1A", MatchmakingConfigData.maxCharacterPowerTier1A);

        MatchmakingConfigData.maxGamesWonTier1B = getPropertyIfKeyExistsAndCache("multiplayer_maxGamesWonTier1B", MatchmakingConfigData.maxGamesWonTier1B);

        MatchmakingConfigData.maxCharacterPowerTier1B = getPropertyIfKeyExistsAndCache("multiplayer_maxCharacterPowerTier1B", MatchmakingConfigData.maxCharacterPowerTier1B);

        MatchmakingConfigData.minCharacterPowerTier3 = getPropertyIfKeyExistsAndCache("multiplayer_minCharacterPowerTier3", MatchmakingConfigData.minCharacterPowerTier3);

        MultiplayerConfigData.privateGamesEnabled = getPropertyIfKeyExistsAndCache("multiplayer_privateGamesEnabled", MultiplayerConfigData.privateGamesEnabled);
        MultiplayerConfigData.freePlayEnabled = getPropertyIfKeyExistsAndCache("multiplayer_freePlayEnabled", MultiplayerConfigData.freePlayEnabled);
        MultiplayerConfigData.customGamesEnabled = getPropertyIfKeyExistsAndCache("multiplayer_customGamesEnabled", MultiplayerConfigData.customGamesEnabled);
        MultiplayerConfigData.modifyRegions = getPropertyIfKeyExistsAndCache("multiplayer_modifyRegions", MultiplayerConfigData.modifyRegions);
        if (MultiplayerConfigData.modifyRegions)
        {
            NetworkRegionManager.SetAvailableRegions(getPropertyIfKeyExistsAndCache("multiplayer_regionFlag", NetworkRegionManager.GetAvailableRegions()));
        }
        MultiplayerConfigData.CanConnectToLockedLevels = getPropertyIfKeyExistsAndCache("multiplayer_canConnectToLockedLevels", MultiplayerConfigData.CanConnectToLockedLevels);
        MultiplayerConfigData.RoundTime = getPropertyIfKeyExistsAndCache("multiplayer_roundTime", MultiplayerConfigData.RoundTime);
        MultiplayerConfigData.idleTimeToKick = getPropertyIfKeyExistsAndCache("multiplayer_idleTimeToKick", MultiplayerConfigData.idleTimeToKick);

        readRegionSettings("eu");
        readRegionSettings("us");
        readRegionSettings("jp");
        readRegionSettings("au");
        readRegionSettings("asia");
    }

    public void readRegionSettings(string region)
    {
        MultiplayerConfigData.SetCanConnectToLockedLevels(region, getPropertyIfKeyExists("multiplayer_canConnectToLockedLevels_" + region, MultiplayerConfigData.GetCanConnectToLockedLevels(region)));
        MatchmakingConfigData.SetTier1Enabled(region, getPropertyIfKeyExists("multiplayer_tier1enabled_" + region, MatchmakingConfigData.GetTier1Enabled(region)));
        MatchmakingConfigData.SetTier3Enabled(region, getPropertyIfKeyExists("multiplayer_tier3enabled_" + region, MatchmakingConfigData.GetTier3Enabled(region)));
        MultiplayerConfigData.SetCustomGamesEnabled(region, getPropertyIfKeyExists("multiplayer_customGamesEnabled_" + region, MultiplayerConfigData.GetCustomGamesEnabled(region)));
        MultiplayerConfigData.SetFreePlayEnabled(region, getPropertyIfKeyExists("multiplayer_freePlayEnabled_" + region, MultiplayerConfigData.GetFreePlayEnabled(region)));
        MultiplayerConfigData.SetPrivateGamesEnabled(region, getPropertyIfKeyExists("multiplayer_privateGamesEnabled_" + region, MultiplayerConfigData.GetPrivateGamesEnabled(region)));
    }

    public void readLevelSettings(LevelParams level)
    {
        string prefix = BraincloudPrefsManager.getPrefsPrefixForLevel(level);
        int i = Levels.Instance.getLevelIndex(level);
        if (i < 0 || i > Levels.Instance.levels.Count)
            return;

        Levels.Instance.levels[i].pointMultiplier = getPropertyIfKeyExistsAndCache(prefix + "pointMultiplier", Levels.Instance.levels[i].pointMultiplier);

        Levels.Instance.levels[i].pointsForOneGold = getPropertyIfKeyExistsAndCache(prefix + "pointsForOneGold", Levels.Instance.levels[i].pointsForOneGold);

        //gold and gems stars
        Levels.Instance.levels[i].gemsOneStar = getPropertyIfKeyExistsAndCache(prefix + "gemsOneStar", Levels.Instance.levels[i].gemsOneStar);
        Levels.Instance.levels[i].gemsTwoStar = getPropertyIfKeyExistsAndCache(prefix + "gemsTwoStar", Levels.Instance.levels[i].gemsTwoStar);
        Levels.Instance.levels[i].gemsThreeStar = getPropertyIfKeyExistsAndCache(prefix + "gemsThreeStar", Levels.Instance.levels[i].gemsThreeStar);

        //points stars
        Levels.Instance.levels[i].pointsOneStar = getPropertyIfKeyExistsAndCache(prefix + "pointsOneStar", Levels.Instance.levels[i].pointsOneStar);
        Levels.Instance.levels[i].pointsTwoStar = getPropertyIfKeyExistsAndCache(prefix + "pointsTwoStar", Levels.Instance.levels[i].pointsTwoStar);
        Levels.Instance.levels[i].pointsThreeStar = getPropertyIfKeyExistsAndCache(prefix + "pointsThreeStar", Levels.Instance.levels[i].pointsThreeStar);

        //gold and gems levels
        Levels.Instance.levels[i].gold = getPropertyIfKeyExistsAndCache(prefix + "gold", Levels.Instance.levels[i].gold);
        Levels.Instance.levels[i].gems = getPropertyIfKeyExistsAndCache(prefix + "gems", Levels.Instance.levels[i].gems);

        //DisplayName
        Levels.Instance.levels[i].displayName = getPropertyIfKeyExistsAndCache(prefix + "displayName", Levels.Instance.levels[i].displayName);

        //Multiplayer
        Levels.Instance.levels[i].multiplayerParams.availableInMultiplayer = getPropertyIfKeyExistsAndCache(prefix + "availableInMultiplayer", Levels.Instance.levels[i].multiplayerParams.availableInMultiplayer);

        Levels.Instance.levels[i].multiplayerParams.randomRoomProbability = getPropertyIfKeyExistsAndCache(prefix + "randomRoomProbability", Levels.Instance.levels[i].multiplayerParams.randomRoomProbability);

        Levels.Instance.levels[i].multiplayerParams.pointRewardForHit = getPropertyIfKeyExistsAndCache(prefix + "pointRewardForHit", Levels.Instance.levels[i].multiplayerParams.pointRewardForHit);

        Levels.Instance.levels[i].multiplayerParams.pointsRequiredToGetReward = getPropertyIfKeyExistsAndCache(prefix + "pointsRequiredToGetReward", Levels.Instance.levels[i].multiplayerParams.pointsRequiredToGetReward);

        Levels.Instance.levels[i].multiplayerParams.MaxRoomSize = getPropertyIfKeyExistsAndCache(prefix + "maxRoomSize", Levels.Instance.levels[i].multiplayerParams.maxRoomSize);
    }

    private void readLevelsSettingsIfPossible()
    {
        if (Levels.Instance == null || Levels.Instance.levels == null || Levels.Instance.levels.Count < 1)
            return;
        int n = Levels.Instance.levels.Count;
        for (int i = 0; i < n; i++)
        {
            BraincloudPrefsManager.readLevelDataFromPrefs(Levels.Instance.levels[i].levelParams);
            readLevelSettings(Levels.Instance.levels[i].levelParams);
        }
    }

    void PropertiesFailure_Callback(int statusCode, int reasonCode, string responseData, object cbObject)
    {
        StaticHelpers.Log("propertiess FAILURE");
        BrainCloudAnalytics.reportReadPropertiesError(statusCode, reasonCode);
        Debug.LogError(responseData);

        if (Application.loadedLevelName == SceneManager.backendConnector)
            BrainCloudConnect.Instance.loadNextSceneAfterConnector();
    }

    #endregion

    #region CharactersData

    public void readCharacterData(int index)
    {
        CharacterData ch = MainCharacters.Instance.characters[index];
        string prefix = "character";
        prefix += ch.prefsParams.number.ToString();
        prefix += "_";

        //Read Data From Cloud
        ch.Gold = getPropertyIfKeyExistsAndCache(prefix + "gold", ch.gold);

        ch.Gems = getPropertyIfKeyExistsAndCache(prefix + "gems", ch.gems);

        ch.Mass = getPropertyIfKeyExistsAndCache(prefix + "mass", ch.mass);


        ch.stats._RUN_SPEED = getPropertyIfKeyExistsAndCache(prefix + "RUN_SPEED", ch.stats.RUN_SPEED);

        ch.stats._ACCELERATION = getPropertyIfKeyExistsAndCache(prefix + "ACCELERATION", ch.stats.ACCELERATION);

        ch.stats._JUMP_SPEED = getPropertyIfKeyExistsAndCache(prefix + "JUMP_SPEED", ch.stats.JUMP_SPEED);

        ch.stats._ROTATE_SPEED = getPropertyIfKeyExistsAndCache(prefix + "ROTATE_SPEED", ch.stats.ROTATE_SPEED);


        ch.attackStats.Range = getPropertyIfKeyExistsAndCache(prefix + "range", ch.attackStats.range);

        ch.attackStats.Force = getPropertyIfKeyExistsAndCache(prefix + "force", ch.attackStats.force);

        ch.attackStats.AttackSphereRadius = getPropertyIfKeyExistsAndCache(prefix + "attackSphereRadius", ch.attackStats.attackSphereRadius);

        ch.attackStats.PlayAttackSound = getPropertyIfKeyExistsAndCache(prefix + "playAttackSound", ch.attackStats.playAttackSound);


        MainCharacters.Instance.characters[index] = ch;

    }

    public void readAllCharactersData()
    {
        int chCount = MainCharacters.Instance.characters.Count;
        for (int ch = 0; ch < chCount; ch++)
        {
            readCharacterData(ch);
        }
    }


    private void readMultipleABtests()
    {
        string abTestID_names = getPropertyIfKeyExists("ABtest_IDS_" + platformName, string.Empty);
        List<ABTest> abTests = new List<ABTest>();
        string[] testNamesArray = abTestID_names.Split(new char[] { ',' });
        for (int v = 0; v < testNamesArray.Length; v++)
        {
            ABTest t = readAbTest(testNamesArray[v]);
            if (t.id != "EMPTY_TEST" && !abTests.Contains(t))
                abTests.Add(t);
        }
        ABTestSettings.applyMultipleABTests(abTests);
    }

    private ABTest readAbTest(string id)
    {
        ABTest ab = new ABTest();
        if (id != string.Empty && id != "-" && id != "NONE")
        {
            bool isActive = getPropertyIfKeyExists("ABtest_" + id + "_isActive", false);
            bool isActiveForNew = getPropertyIfKeyExists("ABtest_" + id + "_isActiveForNew", false);
            int dimensionIndex = getPropertyIfKeyExists("ABtest_" + id + "_dimensionIndex", -1);
            string variantsString = getPropertyIfKeyExists("ABtest_" + id + "_variantNames", string.Empty);
            int minVersion = -1;

            minVersion = getPropertyIfKeyExists("ABtest_" + id + "_minVersion_" + platformName, minVersion);
            if (PrefsKeysMain.getCurrentVersion() < minVersion)
            {
                isActive = false;
            }
            minVersion = getPropertyIfKeyExists("ABtest_" + id + "_minFirstVersion_" + platformName, -1);

            if (PrefsKeysMain.getFirstVersion() < minVersion)
            {
                isActive = false;
            }

            int maxVersion = 999999;
            maxVersion = getPropertyIfKeyExists("ABtest_" + id + "_maxVersion_" + platformName, maxVersion);
            if (PrefsKeysMain.getCurrentVersion() > maxVersion)
            {
                isActive = false;
            }

            maxVersion = getPropertyIfKeyExists("ABtest_" + id + "_maxFirstVersion_" + platformName, 999999);
            if (PrefsKeysMain.getFirstVersion() > maxVersion)
            {
                isActive = false;
            }

            string[] variantStringArray = variantsString.Split(new char[] { ',' });
            string variant = "inactive";
            List<ABVariant> abVariants = new List<ABVariant>();
            if (variantStringArray.Length > 0)
            {
                for (int v = 0; v < variantStringArray.Length; v++)
                {
                    float weight = getPropertyIfKeyExists("ABtest_" + id + "_" + variantStringArray[v] + "_weight", 1f);
                    if (variantStringArray[v] != string.Empty)
                    {
                        abVariants.Add(new ABVariant(variantStringArray[v], weight));
                        Debug.Log("<color='red'>abVariant:</color> " + variantStringArray[v] + "weight : " + weight);
                    }
                }
                if (abVariants.Count > 0)
                {
                    variant = ABTestSettings.pickVariant(abVariants);
                    Debug.Log("<color='red'>abVariants.Count:</color> " + abVariants.Count + " VARIANT : " + variant);
                    ab.id = id;
                    ab.dimension = dimensionIndex;
                    ab.variant = variant;
                    ab.isActive = isActive;
                    ab.isActiveForNew = isActiveForNew;
                }
            }
        }

        return ab;
    }

    #endregion


    #region InappValues

    public void readInappValues()
    {
        InAppValues.InApp_1_Gems = getPropertyIfKeyExistsAndCache("InApp_1_Gems", "InApp_1_Gems_" + platformName, InAppValues.InApp_1_Gems);
        InAppValues.InApp_1_Gold = getPropertyIfKeyExistsAndCache("InApp_1_Gold", "InApp_1_Gold_" + platformName, InAppValues.InApp_1_Gold);

        InAppValues.InApp_2_Gems = getPropertyIfKeyExistsAndCache("InApp_2_Gems", "InApp_2_Gems_" + platformName, InAppValues.InApp_2_Gems);
        InAppValues.InApp_2_Gold = getPropertyIfKeyExistsAndCache("InApp_2_Gold", "InApp_2_Gold_" + platformName, InAppValues.InApp_2_Gold);

        InAppValues.InApp_3_Gems = getPropertyIfKeyExistsAndCache("InApp_3_Gems", "InApp_3_Gems_" + platformName, InAppValues.InApp_3_Gems);
        InAppValues.InApp_3_Gold = getPropertyIfKeyExistsAndCache("InApp_3_Gold", "InApp_3_Gold_" + platformName, InAppValues.InApp_3_Gold);

        InAppValues.InApp_4_Gems = getPropertyIfKeyExistsAndCache("InApp_4_Gems", "InApp_4_Gems_" + platformName, InAppValues.InApp_4_Gems);
        InAppValues.InApp_4_Gold = getPropertyIfKeyExistsAndCache("InApp_4_Gold", "InApp_4_Gold_" + platformName, InAppValues.InApp_4_Gold);

        InAppValues.InApp_5_Gems = getPropertyIfKeyExistsAndCache("InApp_5_Gems", "InApp_5_Gems_" + platformName, InAppValues.InApp_5_Gems);
        InAppValues.InApp_5_Gold = getPropertyIfKeyExistsAndCache("InApp_5_Gold", "InApp_5_Gold_" + platformName, InAppValues.InApp_5_Gold);

        InAppValues.InApp_6_Gems = getPropertyIfKeyExistsAndCache("InApp_6_Gems", "InApp_6_Gems_" + platformName, InAppValues.InApp_6_Gems);
        InAppValues.InApp_6_Gold = getPropertyIfKeyExistsAndCache("InApp_6_Gold", "InApp_6_Gold_" + platformName, InAppValues.InApp_6_Gold);

        InAppValues.InApp_7_Gems = getPropertyIfKeyExistsAndCache("InApp_7_Gems", "InApp_7_Gems_" + platformName, InAppValues.InApp_7_Gems);
        InAppValues.InApp_7_Gold = getPropertyIfKeyExistsAndCache("InApp_7_Gold", "InApp_7_Gold_" + platformName, InAppValues.InApp_7_Gold);



    }

    public void readInappVerification()
    {
        VerifiedPurchaseConfigData.IAP_VERIFICATION_ENABLED = getPropertyIfKeyExistsAndCache("INAPPVERIVICATION_IAP_VERIFICATION_ENABLED", VerifiedPurchaseConfigData.IAP_VERIFICATION_ENABLED);

        VerifiedPurchaseConfigData.NO_RESPONSE_TIMEOUT = getPropertyIfKeyExistsAndCache("INAPPVERIVICATION_NO_RESPONSE_TIMEOUT", VerifiedPurchaseConfigData.NO_RESPONSE_TIMEOUT);

        VerifiedPurchaseConfigData.FRAUD_ADD_RESOURCES = getPropertyIfKeyExistsAndCache("INAPPVERIVICATION_FRAUD_ADD_RESOURCES", VerifiedPurchaseConfigData.FRAUD_ADD_RESOURCES);
        VerifiedPurchaseConfigData.FRAUD_MARK_AS_HACKER = getPropertyIfKeyExistsAndCache("INAPPVERIVICATION_FRAUD_MARK_AS_HACKER", VerifiedPurchaseConfigData.FRAUD_MARK_AS_HACKER);

        VerifiedPurchaseConfigData.BC_ERROR_ADD_RESOURCES = getPropertyIfKeyExistsAndCache("INAPPVERIVICATION_BC_ERROR_ADD_RESOURCES", VerifiedPurchaseConfigData.BC_ERROR_ADD_RESOURCES);

        VerifiedPurchaseConfigData.TREAT_ALL_UNKNOWN_ERRORS_AS_FRAUD = getPropertyIfKeyExistsAndCache("INAPPVERIVICATION_TREAT_ALL_UNKNOWN_ERRORS_AS_FRAUD", VerifiedPurchaseConfigData.TREAT_ALL_UNKNOWN_ERRORS_AS_FRAUD);

        VerifiedPurchaseConfigData.TREAT_TIMEOUT_AS_FRAUD = getPropertyIfKeyExistsAndCache("INAPPVERIVICATION_TREAT_TIMEOUT_AS_FRAUD", VerifiedPurchaseConfigData.TREAT_TIMEOUT_AS_FRAUD);

        VerifiedPurchaseConfigData.RETRY_AUTHENTICATE_TIMEOUT = getPropertyIfKeyExistsAndCache("INAPPVERIVICATION_RETRY_AUTHENTICATE_TIMEOUT", VerifiedPurchaseConfigData.RETRY_AUTHENTICATE_TIMEOUT);

        VerifiedPurchaseConfigData.MAX_VERIFICATION_RETRY_ATTEMPTS = getPropertyIfKeyExistsAndCache("INAPPVERIVICATION_MAX_VERIFICATION_RETRY_ATTEMPTS", VerifiedPurchaseConfigData.MAX_VERIFICATION_RETRY_ATTEMPTS);
    }

    public void readFirstInappOffer()
    {
        FirstInapBackendConfig.showSpecialOffer = getPropertyIfKeyExistsAndCache("FirstOffer_showSpecialOffer", FirstInapBackendConfig.showSpecialOffer);

        FirstInapBackendConfig.minTimePlayed = getPropertyIfKeyExistsAndCache("FirstOffer_minTimePlayed", FirstInapBackendConfig.minTimePlayed);
        FirstInappOfferConfig.minTimePlayed = FirstInapBackendConfig.minTimePlayed;

        FirstInapBackendConfig.excludedScenes = getPropertyIfKeyExistsAndCache("FirstOffer_excludedScenes", FirstInapBackendConfig.excludedScenes);
        FirstInappOfferConfig.excludedScenes = FirstInapBackendConfig.excludedScenes;

        FirstInapBackendConfig.firstTextureNameBase = getPropertyIfKeyExistsAndCache("FirstOffer_firstTextureNameBase", FirstInapBackendConfig.firstTextureNameBase);
        FirstInapBackendConfig.nextTextureNameBase = getPropertyIfKeyExistsAndCache("FirstOffer_nextTextureNameBase", FirstInapBackendConfig.nextTextureNameBase);

        FirstInapBackendConfig.firstGems = getPropertyIfKeyExistsAndCache("FirstOffer_firstGems", FirstInapBackendConfig.firstGems);
        FirstInapBackendConfig.nextGems = getPropertyIfKeyExistsAndCache("FirstOffer_nextGems", FirstInapBackendConfig.nextGems);

        FirstInapBackendConfig.firstGold = getPropertyIfKeyExistsAndCache("FirstOffer_firstGold", FirstInapBackendConfig.firstGold);
        FirstInapBackendConfig.nextGold = getPropertyIfKeyExistsAndCache("FirstOffer_nextGold", FirstInapBackendConfig.nextGold);

        FirstInapBackendConfig.firstAddStuff = getPropertyIfKeyExistsAndCache("FirstOffer_firstAddStuff", FirstInapBackendConfig.firstAddStuff);
        FirstInapBackendConfig.nextAddStuff = getPropertyIfKeyExistsAndCache("FirstOffer_nextAddStuff", FirstInapBackendConfig.nextAddStuff);

        FirstInapBackendConfig.firstStuffType = getPropertyIfKeyExistsAndCache("FirstOffer_firstStuffType", FirstInapBackendConfig.firstStuffType);
        FirstInapBackendConfig.nextStuffType = getPropertyIfKeyExistsAndCache("FirstOffer_nextStuffType", FirstInapBackendConfig.nextStuffType);

        FirstInapBackendConfig.firstStuffIndex = getPropertyIfKeyExistsAndCache("FirstOffer_firstStuffIndex", FirstInapBackendConfig.firstStuffIndex);
        FirstInapBackendConfig.nextStuffIndex = getPropertyIfKeyExistsAndCache("FirstOffer_nextStuffIndex", FirstInapBackendConfig.nextStuffIndex);

        if (FirstInapBackendConfig.showSpecialOffer)
        {
            FirstInappBackendManager.Instance.LocateOrDownloadTexturesForOffer();
        }
        else
        {
            FirstInappOfferConfig.showSpecialOffer = false;
        }
    }

    public void readDailyBonusSettings()
    {
        DailyBonusConfig.DAILY_BONUS_ENABLED = getPropertyIfKeyExistsAndCache("DAILY_BONUS_ENABLED", DailyBonusConfig.DAILY_BONUS_ENABLED);
        DailyBonusConfig.BASE_GEMS_REWARD = getPropertyIfKeyExistsAndCache("BASE_GEMS_REWARD", DailyBonusConfig.BASE_GEMS_REWARD);
        DailyBonusConfig.BASE_GOLD_REWARD = getPropertyIfKeyExistsAndCache("BASE_GOLD_REWARD", DailyBonusConfig.BASE_GOLD_REWARD);
        DailyBonusConfig.GOLD_PER_DAY = getPropertyIfKeyExistsAndCache("GOLD_PER_DAY", DailyBonusConfig.GOLD_PER_DAY);
    }
	#endregion
}
