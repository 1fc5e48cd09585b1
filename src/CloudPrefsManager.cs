/*
 * Keeps the player's local prefs in step with cloud storage, driven by BrainCloudConnect login
 * events and by explicit calls from gameplay code. The Instance getter finds or creates one
 * persistent component. initConnectEvents subscribes the handlers. Registration pushes all local
 * data with "initial" commands. A first login on this device reads every category from the cloud
 * and resets local selections. Later logins push local data with "update" commands. Gameplay hooks
 * such as purchases, time challenges and A/B tests check shouldSyncCloudData and then push only
 * the categories they change, while duringFirstLogin links the sign-in OK button to the loading
 * bar until the cloud read succeeds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using SimpleJSON;

public class CloudPrefsManager : MonoBehaviour
{
    /// <summary>
    /// Category keys name the cloud entities; each holds JSON built by CloudEntity and is sent as a
    /// string. All five are read on first login, but the A/B test entity is sent only through
    /// updateMultipleABTests.
    /// </summary>
    public const string BCLevelsEntityCategoryKey= "levels";
    public const string BCCharactersEntityCategoryKey= "characters";
    public const string BCStuffEntityCategoryKey= "stuff";
    public const string BCPlayerKeysCategoryKey = "playerKeys";
    public const string BCMultipleABTestsCategoryKey = "multipleABTests";

    static CloudPrefsManager instance;

    /// <summary>
    /// Set by OnLoginFirstTimeCompleted and cleared by readFromCloudSuccess; while true, the OK
    /// button after sign-in shows the loading bar.
    /// </summary>
    bool duringFirstLogin = false;
    /// <summary>
    /// Without this guard, a second call would subscribe each handler again and every login event
    /// would run its handler twice.
    /// </summary>
    bool areEventsInitliazed = false;

    /// <summary>
    /// Created in Awake when null, which also covers a component added by the Instance getter,
    /// since AddComponent runs Awake.
    /// </summary>
    CloudAttributes cloudAttributes;
    CloudStatistics cloudStatistics;

	/// <summary>
	/// Lazy lookup: reuses a scene instance if one exists, otherwise creates a GameObject named
	/// "CloudPrefsManager" with this component; DontDestroyOnLoad keeps it across scene loads.
	/// </summary>
	public static CloudPrefsManager Instance {
		get {
			if (null == instance) {
				instance = FindObjectOfType(typeof(CloudPrefsManager)) as CloudPrefsManager;
				if (instance == null) {
					GameObject gc = new GameObject ("CloudPrefsManager");
					gc.AddComponent<CloudPrefsManager> ();
					instance = gc.GetComponent<CloudPrefsManager> ();
				}
				DontDestroyOnLoad (instance.gameObject);
			}
			return instance;
		}
	}

	/// <summary>
	/// Marking persistence here too keeps a scene-placed instance alive even if Instance is never
	/// read.
	/// </summary>
	void Awake()
	{
		DontDestroyOnLoad(gameObject);

        if (cloudAttributes == null)
            cloudAttributes = new CloudAttributes();
        if (cloudStatistics == null)
            cloudStatistics = new CloudStatistics();
	}

    /// <summary>
    /// Must run before any login for the handlers below to react; the handlers are never
    /// unsubscribed.
    /// </summary>
    public void initConnectEvents()
    {
        if (areEventsInitliazed)
            return;

        BrainCloudConnect.Instance.OnRegistrationCompletedEvent += OnRegistrationCompleted;
        BrainCloudConnect.Instance.OnLoginFirstTimeCompletedEvent += OnLoginFirstTimeCompleted;
        BrainCloudConnect.Instance.OnLoginNextTimeCompletedEvent += OnLoginNextTimeCompleted;
        areEventsInitliazed = true;
    }

    void OnRegistrationCompleted()
    {
        if (!ConfigData.USE_CLOUD_LOGIN)
            return;

        sendAllUserDataToCloud();
    }

    /// <summary>
    /// The used-login flag and analytics change run before the USE_CLOUD_LOGIN check, so they
    /// happen even with cloud login off.
    /// </summary>
    void OnLoginFirstTimeCompleted()
    {
        duringFirstLogin = true;

        PrefsKeysCloudFlags.setUsedLogin(true);
        AnalyticsController.disableAnalyticsBeforeLogin();

        if (!ConfigData.USE_CLOUD_LOGIN)
            return;

        readAllUserDataFromCloud();
        // Sets the selected character to 0 and collar, glasses and hat to -1, clears the
        // forced-upgrade state and pending purchase verifications, and stops the retry coroutine.
        clearTemporaryPrefs();
    }

    void OnLoginNextTimeCompleted()
    {
        if (!ConfigData.USE_CLOUD_LOGIN)
            return;

        // On later logins local data is pushed over the cloud copy rather than read from it.
        updateAllData();
    }

    public void updateAttributesAfterReadProperties()
    {
        if (!shouldSyncCloudData())
            return;

        updateAttributes();
    }

    /// <summary>
    /// All three must hold: email-authenticated, online and cloud login enabled. The login handlers
    /// above check only USE_CLOUD_LOGIN.
    /// </summary>
    bool shouldSyncCloudData()
    {
        if (!BrainCloudConnect.Instance.IsEmailAuthenticated())
            return false;

        if (!ConnectionChecker.isConnectedToInternet())
            return false;

        if (!ConfigData.USE_CLOUD_LOGIN)
            return false;

        return true;
    }

    /// <summary>
    /// Issues reads for all five entities, then statistics, then attributes; readFromCloudSuccess
    /// and cloudReadError are the public outcome callbacks.
    /// </summary>
    void readAllUserDataFromCloud()
    {
        CloudPrefsSender.readInitialEntity(BCLevelsEntityCategoryKey);
        CloudPrefsSender.readInitialEntity(BCCharactersEntityCategoryKey);
        CloudPrefsSender.readInitialEntity(BCStuffEntityCategoryKey);
        CloudPrefsSender.readInitialEntity(BCPlayerKeysCategoryKey);
        CloudPrefsSender.readInitialEntity(BCMultipleABTestsCategoryKey);
        CloudPrefsSender.readInitialStatistics();
        CloudPrefsSender.readInitialAttributes();
    }

    void clearTemporaryPrefs()
    {
        PrefsKeys.setSelectedStuff(PrefsKeys.StuffType.Character, 0);
        PrefsKeys.setSelectedStuff(PrefsKeys.StuffType.Collar, -1);
        PrefsKeys.setSelectedStuff(PrefsKeys.StuffType.Glasses, -1);
        PrefsKeys.setSelectedStuff(PrefsKeys.StuffType.Hat, -1);
        PrefsKeys.setForceingCharacterUpgrade(false);
        PrefsKeys.setCharacterForceToBuyIndex(-1);
        PurchasesToVerify.clearAllPurchasesToVerify();
        IapVerifyRetrier.Instance.stopRetryCoroutine();
        FirstInappOfferConfig.handleFirstTimeLogin();
    }


    /// <summary>
    /// Entities and statistics use the "initial" commands, but attributes go through the same
    /// sendAttributes path as every later update.
    /// </summary>
    void sendAllUserDataToCloud()
    {
        sendAllCurrentEntities();
        updateAttributes();
        sendAllCurrentStatistics();
    }

    void sendAllCurrentEntities()
    {
        CloudPrefsSender.sendInitialEntity(CloudEntity.loadAllLevelsFromPrefs().ToString(), BCLevelsEntityCategoryKey);
        CloudPrefsSender.sendInitialEntity(CloudEntity.loadAllCharactersFromPrefs().ToString(), BCCharactersEntityCategoryKey);
        CloudPrefsSender.sendInitialEntity(CloudEntity.loadAllStuffFromPrefs().ToString(), BCStuffEntityCategoryKey);
        CloudPrefsSender.sendInitialEntity(CloudEntity.loadAllPlayerKeysFromPrefs().ToString(), BCPlayerKeysCategoryKey);
    }

    public void timeChallengeEnd()
    {
        if (!shouldSyncCloudData())
            return;
        
        updateAllData();
    }

    // Using "Update Entity" because in some cases we overwrite local entity data with cloud entity data.
    // In that case we CAN'T use the "Initial" commands, because those only work if the entity doesn't exist in
    // the cloud. So, we use the "Update" commands.
    void updateAllData()
    {
        CloudPrefsSender.updateEntity(CloudEntity.loadAllLevelsFromPrefs().ToString(), BCLevelsEntityCategoryKey);
        CloudPrefsSender.updateEntity(CloudEntity.loadAllCharactersFromPrefs().ToString(), BCCharactersEntityCategoryKey);
        CloudPrefsSender.updateEntity(CloudEntity.loadAllStuffFromPrefs().ToString(), BCStuffEntityCategoryKey);
        CloudPrefsSender.updateEntity(CloudEntity.loadAllPlayerKeysFromPrefs().ToString(), BCPlayerKeysCategoryKey);
        updateStatistics();
        updateAttributes();
    }

    public void updateMultipleABTests(List<ABTest> abtests)
    {
        if (!shouldSyncCloudData())
            return;

        CloudPrefsSender.updateEntity(CloudEntity.parseABTestsToJson(abtests).ToString(), BCMultipleABTestsCategoryKey);
    }

    /// <summary>
    /// Shows the loading bar, with 60f passed to it, only while the first-login read is pending.
    /// </summary>
    public void okButtonClickedAfterSuccessfulSingIn()
    {
        if (duringFirstLogin)
        {
            InfoFeedback.Instance.showLoadingBar(60f);
        }
    }

    public void readFromCloudSuccess()
    {
        duringFirstLogin = false;

        AnalyticsController.disableAnalyticsAfterLogin();
        InfoFeedback.Instance.hideLoading();
    }

    public void cloudReadError()
    {
    }

    // Called on successfull IAP completion
    public void inAppCompleted()
    {
        if (!shouldSyncCloudData())
            return;
        // A completed in-app purchase changes player keys and attributes, so only those are
        // pushed.
        CloudPrefsSender.updateEntity(CloudEntity.loadAllPlayerKeysFromPrefs().ToString(), BCPlayerKeysCategoryKey);
        updateAttributes();
    }

    // Called on successfull purchase of a stuff
    public void stuffBought()
    {
        if (!shouldSyncCloudData())
            return;
        // A stuff purchase can change characters, stuff and player keys, so all three entities are
        // pushed.
        CloudPrefsSender.updateEntity(CloudEntity.loadAllCharactersFromPrefs().ToString(), BCCharactersEntityCategoryKey);
        CloudPrefsSender.updateEntity(CloudEntity.loadAllStuffFromPrefs().ToString(), BCStuffEntityCategoryKey);
        CloudPrefsSender.updateEntity(CloudEntity.loadAllPlayerKeysFromPrefs().ToString(), BCPlayerKeysCategoryKey);
    }

    // Called on successfull purchase of a level
    public void levelBought()
    {
        if (!shouldSyncCloudData())
            return;
        CloudPrefsSender.updateEntity(CloudEntity.loadAllLevelsFromPrefs().ToString(), BCLevelsEntityCategoryKey);
        CloudPrefsSender.updateEntity(CloudEntity.loadAllPlayerKeysFromPrefs().ToString(), BCPlayerKeysCategoryKey);
    }

    void updateAttributes()
    {
        // Attributes are rebuilt from current prefs on every call rather than cached.
        JsonData data = cloudAttributes.loadFromCurrentPrefs();
        CloudPrefsSender.sendAttributes(data.ToString());
    }

    void updateStatistics()
    {
        // Unlike sendAllCurrentStatistics, this delegates fully to CloudPrefsSender without using
        // cloudStatistics.
        CloudPrefsSender.updateStatistics();
    }

    /// <summary>
    /// Returns the string form of what cloudStatistics computes against the given cloud statistics.
    /// </summary>
    public string getStatsIncrementValues(IDictionary cloudStats)
    {
        return cloudStatistics.getIncrementValues(cloudStats).ToString();
    }

    void sendAllCurrentStatistics()
    {
        // Must run before toJson so the JSON reflects the current prefs.
        cloudStatistics.loadFromCurrentPrefs();
        CloudPrefsSender.sendInitialStatistics(cloudStatistics.toJson().ToString());
    }

    public void attributesSentSuccess()
    {
    }

    /// <summary>
    /// These setters accept a value and do nothing with it.
    /// </summary>
    public void setFirstLaunch(bool isFirst) { }
    public void setLastVersion(int val) {  }
    public void setCurrentVersion(int val) {  }
    public void setFirstVersion(int val) {  }
    public void setAdsEnabled(bool isEnabled) {  }
    public void setQuality(int val) {   }
    public void setDefaultQuality(int val) {  }
}
