/*
 * Typed getters and setters over saved keys, covering version and launch data, play statistics,
 * gold and gems, running totals, in-app purchase figures, the special offer and settings. Bools
 * are stored as the int 1 or 0 through getBool and setBool. The class holds no state; each add
 * method reads the stored value and writes the sum back in one call, so a later getter sees the
 * new total.
 */
using System;
using UnityEngine;

/// <summary>
/// The main saved values: app version, launches, gold and gems, totals, in-app counters, the
/// special offer, ads, sound, quality and replays. MainPrefsInitializer writes the first-launch
/// defaults under the public key names. All but gold and gems go through SimpleCrypt.
/// </summary>
public static class PrefsKeysMain
{
	/// <summary>
	/// Where gold or gems came from.
	/// </summary>
	public enum ResourcesSource { None, Combo, Interaction, Multiplayer, SocialReward }

	/// <summary>
	/// What gems were spent on.
	/// </summary>
	public enum PurchaseCategory { Level }

	/// <summary>
	/// These values are the stored key names themselves, so renaming one leaves saved data under
	/// the old key.
	/// </summary>
	public const string isFirstLaunch = "isFirstLaunch";
	public const string lastVersion = "lastVersion";
	public const string lastLaunchTime = "lastLaunchTime";
	public const string adsEnabled = "adsEnabled";
	public const string notificationAsked = "notificationAsked";
	public const string launchCnt = "launchCnt";
	public const string totalTimePlayed = "totalTimePlayed";
	public const string totalTimeApplicationActive = "totalTimeApplicationActive";
	public const string totalLevelsLoaded = "totalLevelsLoaded";
	public const string totalScenesLoaded = "totalScenesLoaded";
	public const string totalApplicationActivations = "totalApplicationActivations";
	public const string totalGemsBought = "totalGemsBought";
	public const string totalGemsCollected = "totalGemsCollected";
	public const string totalGoldBought = "totalGoldBought";
	public const string totalGoldCollected = "totalGoldCollected";
	public const string musicOn = "musicOn";
	public const string soundOn = "soundOn";
	public const string musicVolume = "musicVolume";
	public const string soundVolume = "soundVolume";
	public const string defaultQuality = "defaultQuality";
	public const string quality = "quality";
	public const string replaysOn = "replaysOn";
	public const string faceCamOn = "faceCamOn";
	public const string unlockAllLevels = "unlockAllLevels";
	/// <summary>
	/// GemSpawner reads the gems directly with PlayerPrefs.GetInt("GEMS"), so gold and gems are
	/// plain ints, not SimpleCrypt strings.
	/// </summary>
	public const string gold = "GOLD";
	public const string gems = "GEMS";

	/// <summary>
	/// Private keys are reached only through the methods below.
	/// </summary>
	private const string currentVersion = "currentVersion";
	private const string firstVersion = "firstVersion";
	private const string currentLaunchTime = "currentLaunchTime";
	private const string totalGemsSpent = "totalGemsSpent";
	private const string totalGoldSpent = "totalGoldSpent";
	private const string inapsBought = "inapsBought";
	private const string inapsValue = "inapsValue";
	private const string lastInappValue = "lastInappValue";
	private const string lastInappGameplayTime = "lastInappGameplayTime";
	private const string inapsVerifiedBought = "inapsVerifiedBought";
	private const string inapsVerifiedValue = "inapsVerifiedValue";
	private const string lastInappVerifiedValue = "lastInappVerifiedValue";
	private const string lastInappVerifiedGameplayTime = "lastInappVerifiedGameplayTime";
	private const string purchaseMadeSinceLastInapp = "purchaseMadeSinceLastInapp";
	private const string purchaseMadeSinceLastInappVerified = "purchaseMadeSinceLastInappVerified";
	private const string inappSpecialOffer = "inappSpecialOffer";
	private const string inappSpecialOfferBought = "inappSpecialOfferBought";
	private const string inappSpecialOfferDisplayed = "inappSpecialOfferDisplayed";
	private const string inappSpecialOfferIsCheaper = "inappSpecialOfferIsCheaper";
	private const string inappSpecialOfferValueSet = "inappSpecialOfferValueSet";
	private const string firstSpecialOfferTime = "firstSpecialOfferTime";
	private const string specialOfferGems = "specialOfferGems";
	private const string specialOfferGold = "specialOfferGold";
	/// <summary>
	/// This key is "timeMilestone" itself. PrefsKeysAnalytics prefixes its own timeMilestone with
	/// "analytics_", so the two do not share a value.
	/// </summary>
	private const string timeMilestone = "timeMilestone";
	private const string rewardedFBShares = "rewardedFBShares";
	private const string successFBShares = "successFBShares";

	private static bool getBool(string key, bool defaultValue)
	{
		// The default is passed to GetInt as 1 or 0, so an unsaved key reads as defaultValue, and
		// any stored value other than 1 reads as false.
		return SimpleCrypt.GetInt(key, defaultValue ? 1 : 0) == 1;
	}

	private static void setBool(string key, bool value)
	{
		SimpleCrypt.SetInt(key, value ? 1 : 0);
	}

	#region VERSION_AND_LAUNCHES
	public static int getCurrentVersion(int defaultValue = 0)
	{
		return SimpleCrypt.GetInt(currentVersion, defaultValue);
	}

	public static void setCurrentVersion(int version)
	{
		SimpleCrypt.SetInt(currentVersion, version);
	}

	/// <summary>
	/// 0 when never set; MainPrefsInitializer turns that into -1 for installs older than the key.
	/// </summary>
	public static int getFirstVersion()
	{
		return SimpleCrypt.GetInt(firstVersion, 0);
	}

	public static void setFirstVersion(int version)
	{
		SimpleCrypt.SetInt(firstVersion, version);
	}

	/// <summary>
	/// The version of the previous launch; 0 on the first launch.
	/// </summary>
	public static int getLastVersion(int defaultValue = 0)
	{
		// defaultValue is returned only when no last version has been saved.
		return SimpleCrypt.GetInt(lastVersion, defaultValue);
	}

	public static void setLastVersion(int version)
	{
		SimpleCrypt.SetInt(lastVersion, version);
	}

	/// <summary>
	/// True until something sets it false.
	/// </summary>
	public static bool getFirstLaunch()
	{
		// An unsaved key reads as true, so the flag stays true until setFirstLaunch(false) is
		// stored.
		return getBool(isFirstLaunch, true);
	}

	public static void setFirstLaunch(bool value)
	{
		setBool(isFirstLaunch, value);
	}

	/// <summary>
	/// Launch times are DateTime ticks as text; "0" marks no earlier launch.
	/// </summary>
	public static string getCurrentLaunchTime(string defaultValue)
	{
		// defaultValue is returned as given when nothing is saved.
		return SimpleCrypt.GetString(currentLaunchTime, defaultValue);
	}

	public static void saveCurrentLaunchTime()
	{
		// DateTime.Now.Ticks counts 100-nanosecond steps of local time, written as decimal text.
		// Each call overwrites the stored value, so a caller that wants the old value as the last
		// launch must read it first and pass it to saveLastLaunchTime.
		SimpleCrypt.SetString(currentLaunchTime, DateTime.Now.Ticks.ToString());
	}

	public static void saveLastLaunchTime(string time)
	{
		SimpleCrypt.SetString(lastLaunchTime, time);
	}

	public static int getLaunchCnt(int defaultValue = 0)
	{
		// defaultValue applies only before any count is saved.
		return SimpleCrypt.GetInt(launchCnt, defaultValue);
	}

	public static void setLaunchCnt(int value)
	{
		SimpleCrypt.SetInt(launchCnt, value);
	}

	public static void setNotificationAsked(bool value)
	{
		setBool(notificationAsked, value);
	}
	#endregion

	#region STATISTICS
	/// <summary>
	/// Seconds of play.
	/// </summary>
	public static float getTotalTimePlayed(float defaultValue = 0f)
	{
		// A float of seconds, read with GetFloat. It must be written with SetFloat, not an int
		// setter.
		return SimpleCrypt.GetFloat(totalTimePlayed, defaultValue);
	}

	public static void setTotalTimePlayed(float value)
	{
		SimpleCrypt.SetFloat(totalTimePlayed, value);
	}

	/// <summary>
	/// Seconds the app has been active, menus and pauses included.
	/// </summary>
	public static float getTotalTimeAppActive(float defaultValue = 0f)
	{
		return SimpleCrypt.GetFloat(totalTimeApplicationActive, defaultValue);
	}

	public static void setTotalTimeAppActive(float value)
	{
		SimpleCrypt.SetFloat(totalTimeApplicationActive, value);
	}

	public static int getTotalAppActiveCnt()
	{
		return SimpleCrypt.GetInt(totalApplicationActivations, 0);
	}

	public static void setTotalAppActiveCnt(int value)
	{
		SimpleCrypt.SetInt(totalApplicationActivations, value);
	}

	public static int getLevelsLoaded()
	{
		return SimpleCrypt.GetInt(totalLevelsLoaded, 0);
	}

	public static void setLevelsLoaded(int value)
	{
		SimpleCrypt.SetInt(totalLevelsLoaded, value);
	}

	public static void setScenesLoaded(int value)
	{
		SimpleCrypt.SetInt(totalScenesLoaded, value);
	}

	public static int getTimeMilestone()
	{
		// -1: no milestone reached yet.
		return SimpleCrypt.GetInt(timeMilestone, -1);
	}

	/// <summary>
	/// Overwrites the stored index rather than adding to it.
	/// </summary>
	public static void setTimeMilestone(int index)
	{
		SimpleCrypt.SetInt(timeMilestone, index);
	}

	public static int getRewardedFBShares()
	{
		return SimpleCrypt.GetInt(rewardedFBShares, 0);
	}

	public static void addRewardedFBShares()
	{
		// Reads the count, adds one and writes it back: 0 becomes 1 on the first reward.
		SimpleCrypt.SetInt(rewardedFBShares, getRewardedFBShares() + 1);
	}

	public static void addSuccessFBShares()
	{
		// Reads the count inline with a default of 0, then writes it back increased by one.
		SimpleCrypt.SetInt(successFBShares, SimpleCrypt.GetInt(successFBShares, 0) + 1);
	}
	#endregion

	#region GOLD_AND_GEMS
	public static int getGold(int defaultValue = 0)
	{
		// A plain PlayerPrefs int, so it is stored separately from every SimpleCrypt key in this
		// class.
		return PlayerPrefs.GetInt(gold, defaultValue);
	}

	public static void setGold(int value)
	{
		PlayerPrefs.SetInt(gold, value);
	}

	/// <summary>
	/// A negative value spends gold.
	/// </summary>
	public static void addGold(int value)
	{
		// Adds to whatever is stored and writes the result. Nothing here keeps gold from going
		// below 0: 10 plus -25 stores -15.
		setGold(getGold() + value);
	}

	/// <summary>
	/// Ignores values of 0 or less.
	/// </summary>
	public static void addGoldPositive(int value)
	{
		// 0 and negative values are dropped: -5 leaves gold unchanged, 5 adds 5.
		if (value > 0)
		{
			addGold(value);
		}
	}

	public static int getGems(int defaultValue = 0)
	{
		return PlayerPrefs.GetInt(gems, defaultValue);
	}

	public static void setGems(int value)
	{
		PlayerPrefs.SetInt(gems, value);
	}

	public static void addGems(int value)
	{
		// Same read-add-write as addGold, on the gems key.
		setGems(getGems() + value);
	}

	public static void addGemsPositive(int value)
	{
		// Only values above 0 reach addGems.
		if (value > 0)
		{
			addGems(value);
		}
	}

	public static bool getUnlockAllLevels()
	{
		// loadLevelData reads this, so turning it on makes every level load as unlocked.
		return getBool(unlockAllLevels, false);
	}

	public static void setUnlockAllLevels(bool value)
	{
		setBool(unlockAllLevels, value);
	}
	#endregion

	#region TOTALS
	public static void setTotalGemsBought(int value)
	{
		SimpleCrypt.SetInt(totalGemsBought, value);
	}

	public static void addTotalGemsBought(int value)
	{
		// Starts from 0 when unsaved and adds value. setTotalGemsBought overwrites the same key.
		SimpleCrypt.SetInt(totalGemsBought, SimpleCrypt.GetInt(totalGemsBought, 0) + value);
	}

	public static int getTotalGemsCollected()
	{
		return SimpleCrypt.GetInt(totalGemsCollected, 0);
	}

	public static void setTotalGemsCollected(int value)
	{
		SimpleCrypt.SetInt(totalGemsCollected, value);
	}

	/// <summary>
	/// Only the total is kept, whatever the source.
	/// </summary>
	public static void addTotalGemsCollected(int value, ResourcesSource source)
	{
		setTotalGemsCollected(getTotalGemsCollected() + value);
	}

	public static int getTotalGemsSpent()
	{
		return SimpleCrypt.GetInt(totalGemsSpent, 0);
	}

	public static void addTotalGemsSpent(int value)
	{
		// Adds value to the running spent total: 30 spent on top of 100 stores 130.
		SimpleCrypt.SetInt(totalGemsSpent, getTotalGemsSpent() + value);
	}

	public static int getTotalGoldBought()
	{
		return SimpleCrypt.GetInt(totalGoldBought, 0);
	}

	public static void setTotalGoldBought(int value)
	{
		SimpleCrypt.SetInt(totalGoldBought, value);
	}

	public static void addTotalGoldBought(int value)
	{
		setTotalGoldBought(getTotalGoldBought() + value);
	}

	public static int getTotalGoldCollected()
	{
		return SimpleCrypt.GetInt(totalGoldCollected, 0);
	}

	public static void setTotalGoldCollected(int value)
	{
		SimpleCrypt.SetInt(totalGoldCollected, value);
	}

	public static void addTotalGoldCollected(int value, ResourcesSource source)
	{
		// As with gems, the source is not stored.
		setTotalGoldCollected(getTotalGoldCollected() + value);
	}

	public static int getTotalGoldSpent()
	{
		return SimpleCrypt.GetInt(totalGoldSpent, 0);
	}
	#endregion

	#region INAPPS
	public static int getInapsBought(int defaultValue = 0)
	{
		return SimpleCrypt.GetInt(inapsBought, defaultValue);
	}

	public static void addInapsBought(int value)
	{
		// Counts purchases. Their money value is summed separately by addInapsValue.
		SimpleCrypt.SetInt(inapsBought, getInapsBought() + value);
	}

	public static float getInapsValue()
	{
		return SimpleCrypt.GetFloat(inapsValue, 0f);
	}

	public static void addInapsValue(float value)
	{
		// A float running sum, so two purchases of 0.99 and 4.99 store about 5.98, with float
		// rounding.
		SimpleCrypt.SetFloat(inapsValue, getInapsValue() + value);
	}

	public static float getLastInappValue()
	{
		return SimpleCrypt.GetFloat(lastInappValue, 0f);
	}

	public static void setLastInappValue(float value)
	{
		// Overwritten on each purchase, unlike the running totals above.
		SimpleCrypt.SetFloat(lastInappValue, value);
	}

	public static float getLastInappGameplayTime(float defaultValue)
	{
		return SimpleCrypt.GetFloat(lastInappGameplayTime, defaultValue);
	}

	public static void setLastInappGameplayTime(float value)
	{
		SimpleCrypt.SetFloat(lastInappGameplayTime, value);
	}

	public static int getinapsVerifiedBought(int defaultValue = 0)
	{
		return SimpleCrypt.GetInt(inapsVerifiedBought, defaultValue);
	}

	public static void addinapsVerifiedBought(int value)
	{
		// The verified figures use their own keys and the same read-add-write pattern as the
		// unverified ones.
		SimpleCrypt.SetInt(inapsVerifiedBought, getinapsVerifiedBought() + value);
	}

	public static float getinapsVerifiedValue()
	{
		return SimpleCrypt.GetFloat(inapsVerifiedValue, 0f);
	}

	public static void addinapsVerifiedValue(float value)
	{
		SimpleCrypt.SetFloat(inapsVerifiedValue, getinapsVerifiedValue() + value);
	}

	public static float getLastinappVerifiedValue()
	{
		return SimpleCrypt.GetFloat(lastInappVerifiedValue, 0f);
	}

	public static void setLastinappVerifiedValue(float value)
	{
		SimpleCrypt.SetFloat(lastInappVerifiedValue, value);
	}

	public static void setLastinappVerifiedGameplayTime(float value)
	{
		SimpleCrypt.SetFloat(lastInappVerifiedGameplayTime, value);
	}

	/// <summary>
	/// Whether a gold or gems purchase has been made since the last in-app purchase.
	/// </summary>
	public static bool getPurchaseMadeSinceLastInapp()
	{
		return getBool(purchaseMadeSinceLastInapp, false);
	}

	public static void setPurchaseMadeSinceLastInapp(bool value)
	{
		setBool(purchaseMadeSinceLastInapp, value);
	}

	public static bool getPurchaseMadeSinceLastinappVerified()
	{
		return getBool(purchaseMadeSinceLastInappVerified, false);
	}

	public static void setPurchaseMadeSinceLastInappVerified(bool value)
	{
		setBool(purchaseMadeSinceLastInappVerified, value);
	}
	#endregion

	#region SPECIAL_OFFER
	public static bool getInappSpecialOffer(bool defaultValue = false)
	{
		// The special-offer getters that take defaultValue return it only while their key is
		// unsaved.
		return getBool(inappSpecialOffer, defaultValue);
	}

	public static void setInappSpecialOffer(bool value)
	{
		setBool(inappSpecialOffer, value);
	}

	public static bool getInappSpecialOfferBought(bool defaultValue = false)
	{
		return getBool(inappSpecialOfferBought, defaultValue);
	}

	public static void setInappSpecialOfferBought(bool value)
	{
		setBool(inappSpecialOfferBought, value);
	}

	public static bool getInappSpecialOfferDisplayed()
	{
		return getBool(inappSpecialOfferDisplayed, false);
	}

	public static void setInappSpecialOfferDisplayed(bool value)
	{
		setBool(inappSpecialOfferDisplayed, value);
	}

	public static bool getInappSpecialOfferIsCheaper(bool defaultValue = true)
	{
		// Unlike the other offer flags, an unsaved key reads as true by default.
		return getBool(inappSpecialOfferIsCheaper, defaultValue);
	}

	public static void setInappSpecialOfferIsCheaper(bool value)
	{
		setBool(inappSpecialOfferIsCheaper, value);
	}

	public static bool getInappSpecialOfferValueSet()
	{
		return getBool(inappSpecialOfferValueSet, false);
	}

	public static void setInappSpecialOfferValueSet(bool value)
	{
		setBool(inappSpecialOfferValueSet, value);
	}

	/// <summary>
	/// DateTime ticks of the first time the offer was shown.
	/// </summary>
	public static long getFirstSpecialOfferTime(long defaultValue)
	{
		// A long of DateTime ticks, read with GetLong. defaultValue stands for "not shown yet".
		return SimpleCrypt.GetLong(firstSpecialOfferTime, defaultValue);
	}

	public static void setFirstSpecialOfferTime(long ticks)
	{
		SimpleCrypt.SetLong(firstSpecialOfferTime, ticks);
	}

	public static int getSpecialOfferGems(int defaultValue)
	{
		return SimpleCrypt.GetInt(specialOfferGems, defaultValue);
	}

	public static void setSpecialOfferGems(int value)
	{
		SimpleCrypt.SetInt(specialOfferGems, value);
	}

	public static int getSpecialOfferGold(int defaultValue)
	{
		return SimpleCrypt.GetInt(specialOfferGold, defaultValue);
	}

	public static void setSpecialOfferGold(int value)
	{
		SimpleCrypt.SetInt(specialOfferGold, value);
	}
	#endregion

	#region SETTINGS
	/// <summary>
	/// Ads are shown until an in-app purchase turns them off.
	/// </summary>
	public static bool getAdsEnabled()
	{
		return getBool(adsEnabled, true);
	}

	public static void setAdsEnabled(bool value)
	{
		// Stored as 1 or 0. getAdsEnabled reads an unsaved key as true.
		setBool(adsEnabled, value);
	}

	public static void setMusicOn(bool value)
	{
		setBool(musicOn, value);
	}

	public static void setSoundOn(bool value)
	{
		setBool(soundOn, value);
	}

	public static float getMusicVolume(float defaultValue = 1f)
	{
		// An unsaved volume reads as 1 unless the caller passes another default.
		return SimpleCrypt.GetFloat(musicVolume, defaultValue);
	}

	public static void setMusicVolume(float value)
	{
		SimpleCrypt.SetFloat(musicVolume, value);
	}

	public static float getSoundVolume(float defaultValue = 1f)
	{
		return SimpleCrypt.GetFloat(soundVolume, defaultValue);
	}

	public static void setSoundVolume(float value)
	{
		SimpleCrypt.SetFloat(soundVolume, value);
	}

	public static void setDefaultQuality(int value)
	{
		SimpleCrypt.SetInt(defaultQuality, value);
	}

	public static int getQuality(int defaultValue)
	{
		// The caller supplies the quality used while none is saved. setDefaultQuality writes a
		// different key.
		return SimpleCrypt.GetInt(quality, defaultValue);
	}

	public static void setQuality(int value)
	{
		SimpleCrypt.SetInt(quality, value);
	}

	public static bool getReplaysOn(bool defaultValue = false)
	{
		// Replays read as off while the key is unsaved.
		return getBool(replaysOn, defaultValue);
	}

	public static void setReplaysOn(bool value)
	{
		setBool(replaysOn, value);
	}

	public static void setFaceCamOn(bool value)
	{
		setBool(faceCamOn, value);
	}
	#endregion
}
