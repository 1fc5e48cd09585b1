using UnityEngine;

/// <summary>
/// Each saved key is written only when missing, so stored player choices survive later launches.
/// The public fields are the first-launch defaults.
/// </summary>
public class MainPrefsInitializer : MonoBehaviour {
	private const int SALT_DONT_EVER_CHANGE_THIS = 74632543;
	public bool testPlayerPrefs;
	public int currentVersion = 1000;
	public bool ADS_ENABLED = true;
	public bool ALWAYS_OVERRIDE_ADS;
	//main video settings
	public int replaysMinimumQualityAndroid = 2;
	public int replaysMinimumQualityIOS = 1;
	public int replaysMinimumQualityOther = 123;
	public QualityInitializer qualityInit;
	
	public bool musicOn;
	public bool soundOn;
	public float musicVolume;
	public float soundVolume;
	public bool faceCamOn;
	public int GOLD;
	public int GEMS;
	/// <summary>
	/// Steps run in a fixed order. Volumes are clamped to 0..1 first, so an out-of-range inspector
	/// value is never saved as a default.
	/// </summary>
	public void initializeAll() {
		//prevent invalid sound level values
		if (musicVolume < 0) { musicVolume = 0;	} else if (musicVolume > 1) { musicVolume = 1; };
		if (soundVolume < 0) { soundVolume = 0;	} else if (soundVolume > 1) { soundVolume = 1; };
		
		// This wipes every stored key, so each step below rewrites its value from the defaults, as
		// on a fresh install.
		if (testPlayerPrefs) {
			PlayerPrefs.DeleteAll();
		}
		
		initializeSettings();
		initializeMainPrefs();
		initializeGeneralStatistics();
		initializeGeneralPlayerKeys();
	}

	public void initializeMainPrefs() {
		// This only logs an error. Initialization still continues with the version as it is.
		if (currentVersion > 9999) {	Debug.LogError("Current version cannot be over 10.000 or there will be some issues with braincloud");	}
		
		if (!SimpleCrypt.HasKey(PrefsKeysMain.isFirstLaunch)) {
			PrefsKeysMain.setFirstLaunch(true);
		}
		
		//application versions pref keys
		if (!SimpleCrypt.HasKey(PrefsKeysMain.lastVersion)) { //never launched before
			PrefsKeysMain.setLastVersion(0);
			PrefsKeysMain.setFirstVersion(currentVersion);
		} else {
			// Reads the current version saved by the previous launch before line 55 overwrites it.
			// For example, a stored 1400 with currentVersion 1600 gives last 1400 and current
			// 1600.
			PrefsKeysMain.setLastVersion(PrefsKeysMain.getCurrentVersion(0));
		}
		PrefsKeysMain.setCurrentVersion(currentVersion);
		
		if (PrefsKeysMain.getFirstVersion() == 0) {
			PrefsKeysMain.setFirstVersion(-1); //for older versions (no first time launch pref)
		}

		//application launchdate pref keys
		if (!SimpleCrypt.HasKey(PrefsKeysMain.lastLaunchTime)) { //never launched before
			PrefsKeysMain.saveLastLaunchTime("0");
		} else {
			// Same order rule as versions: the previous launch time moves to last, then the new
			// one is saved. "0" marks no earlier launch.
			PrefsKeysMain.saveLastLaunchTime(PrefsKeysMain.getCurrentLaunchTime("0"));
		}
		PrefsKeysMain.saveCurrentLaunchTime();
		
		// With the override set, the inspector value replaces the stored choice on every launch.
		if (!SimpleCrypt.HasKey(PrefsKeysMain.adsEnabled) || ALWAYS_OVERRIDE_ADS) {
			PrefsKeysMain.setAdsEnabled(ADS_ENABLED);
		}
		
		if (!SimpleCrypt.HasKey(PrefsKeysMain.notificationAsked)) {
			PrefsKeysMain.setNotificationAsked(false);
		}
	}
	
	public void initializeGeneralStatistics() {
		//launch count
		if (!SimpleCrypt.HasKey(PrefsKeysMain.launchCnt)) {
			PrefsKeysMain.setLaunchCnt(0);
		}
		// Counts every call, so the first launch stores 1.
		PrefsKeysMain.setLaunchCnt(PrefsKeysMain.getLaunchCnt(0) + 1);
		
		//total time played
		if (!SimpleCrypt.HasKey(PrefsKeysMain.totalTimePlayed)) {
			PrefsKeysMain.setTotalTimePlayed(0);
		}
		
		if (!SimpleCrypt.HasKey(PrefsKeysMain.totalTimeApplicationActive)) {
			PrefsKeysMain.setTotalTimeAppActive(0);
		}
		
		if (!SimpleCrypt.HasKey(PrefsKeysMain.totalLevelsLoaded)) {
			PrefsKeysMain.setLevelsLoaded(0);
		}
		
		if (!SimpleCrypt.HasKey(PrefsKeysMain.totalScenesLoaded)) {
			PrefsKeysMain.setScenesLoaded(0);
		}
		
		if (!SimpleCrypt.HasKey(PrefsKeysMain.totalApplicationActivations)) {
			PrefsKeysMain.setTotalAppActiveCnt(0);
		}
		
		//economy
		if (!SimpleCrypt.HasKey(PrefsKeysMain.totalGemsBought)) {
			PrefsKeysMain.setTotalGemsBought(0);
		}
		
		if (!SimpleCrypt.HasKey(PrefsKeysMain.totalGemsCollected)) {
			PrefsKeysMain.setTotalGemsCollected(0);
		}
		
		if (!SimpleCrypt.HasKey(PrefsKeysMain.totalGoldBought)) {
			PrefsKeysMain.setTotalGoldBought(0);
		}
		
		if (!SimpleCrypt.HasKey(PrefsKeysMain.totalGoldCollected)) {
			PrefsKeysMain.setTotalGoldCollected(0);
		}
		
	}
	
	/// <summary>
	/// Returns 0 when no QualityInitializer is assigned.
	/// </summary>
	public int getDefaultQuality() {
		if (qualityInit != null) {
			return qualityInit.getDeviceQuality();
		}
		return 0;
	}

	public void initializeSettings() {
		if (!SimpleCrypt.HasKey(PrefsKeysMain.musicOn)) {
			PrefsKeysMain.setMusicOn(musicOn);
		}
		if (!SimpleCrypt.HasKey(PrefsKeysMain.soundOn)) {
			PrefsKeysMain.setSoundOn(soundOn);
		}
		//music level
		if (!SimpleCrypt.HasKey(PrefsKeysMain.musicVolume))
		{
			PrefsKeysMain.setMusicVolume(musicVolume);
		}
		//sound level
		if (!SimpleCrypt.HasKey(PrefsKeysMain.soundVolume)) {
			PrefsKeysMain.setSoundVolume(soundVolume);
		}
		
		//quality setttings
		bool replaysVar = false;
		// This stays 0 unless both quality keys were missing, so any quality level passes the
		// replay check.
		int minQualityValue = 0;
		if (!SimpleCrypt.HasKey(PrefsKeysMain.defaultQuality)) {
			//set default and all other to default quality
			int currentDeviceQuality = getDefaultQuality();
			
			PrefsKeysMain.setDefaultQuality(currentDeviceQuality);
			if (!SimpleCrypt.HasKey(PrefsKeysMain.quality)) {
				PrefsKeysMain.setQuality(currentDeviceQuality);
				
				//before setting quality to default, min quality for replays is defined as default qaulity (unity sets quality settings to default, if we change it to default value before), but resets it only if default quality is changed later in code (which is)
				if (qualityInit != null) {
					qualityInit.applyQualityIfDifferent(currentDeviceQuality);
				}
				// The Android minimum is used here on every platform.
				minQualityValue = replaysMinimumQualityAndroid; //Android became default
			}
		}
		
		//replays settings
		//default replay settings depend on default quality and platform (after this it will update in update analytics cycle - and after going in higher graphicsSettings
		if (QualitySettings.GetQualityLevel() >= minQualityValue) {
			replaysVar = true;
		}
		if (!SimpleCrypt.HasKey(PrefsKeysMain.replaysOn)) {
			PrefsKeysMain.setReplaysOn(replaysVar);
		}
		
		//faceCam
		if (!SimpleCrypt.HasKey(PrefsKeysMain.faceCamOn)) {
			PrefsKeysMain.setFaceCamOn(faceCamOn);
		}
	}
	
	public void initializeGeneralPlayerKeys() {
		if (!SimpleCrypt.HasKey(PrefsKeysMain.unlockAllLevels)) {
			PrefsKeysMain.setUnlockAllLevels(false); //by default no worlds are unlocked
		}
		
		if (!SimpleCrypt.HasKey(PrefsKeysMain.gold)) {
			PrefsKeysMain.setGold(GOLD);
		}
		if (!SimpleCrypt.HasKey(PrefsKeysMain.gems)) {
			PrefsKeysMain.setGems(GEMS);
		}
	}
}
