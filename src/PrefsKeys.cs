/*
 * Builds string keys for game progress and reads or writes them through SimpleCrypt. The class
 * holds no state of its own, so every value lives in the store and each getter reads it again.
 * Level values are keyed by getLevelMainKey plus a LevelKey name, and loadLevelData and
 * saveLevelData move a whole LevelPrefs one field at a time, in matching order. Stuff keys come
 * from getStuffKey and spawn keys from getSpawnKey. Door and selected levels are split into three
 * int keys by saveLevelParams. Adding counters (spawns, points) read the old value and write the
 * sum back in the same call.
 */
using UnityEngine;

/// <summary>
/// Player progress kept through SimpleCrypt: per-level values, worn stuff, the selected level and
/// door points, spawn counters and the time-to-upgrade flags. Level keys start with
/// getLevelMainKey, so "House_2_1_Record" holds the record of House level 2, part 1.
/// </summary>
public static class PrefsKeys
{
	/// <summary>
	/// LevelType is stored in two ways: its int by saveLevelParams (None is 0, Garden is 2) and its
	/// name inside level keys. Reordering the values changes what loadLevelParams reads back, and
	/// renaming one orphans every level key that carries the old name.
	/// </summary>
	public enum LevelType { None, House, Garden, Map }

	/// <summary>
	/// Cat is another name for Character (TimeToUpgradeController, CloudEntity and
	/// FirstInappOfferConfig use it), so Cat is stored under the Character keys.
	/// </summary>
	public enum StuffType { Character, Hat, Glasses, Collar, Shoes, Cat }

	/// <summary>
	/// Each name becomes the last part of a stuff key through ToString, so renaming a value makes
	/// its saved flags read as false.
	/// </summary>
	public enum StuffKey { Visible, Unlocked, Purchased, Used }

	/// <summary>
	/// One key per LevelPrefs field.
	/// </summary>
	public enum LevelKey
	{
		/// <summary>
		/// Each name is appended as the key suffix, e.g. "House_2_1_Stars". A renamed value reads
		/// as 0 or false until it is saved again.
		/// </summary>
		Initialized, Unlocked, Purchased, Played, LastPlayedTime, Record, Stars, TimesPlayed, TotalTime,
		TimeChallengesStarted, TimeChallengesFinished, LastNewStarAchievedTCFinished,
		MultiGamesStarted, MultiRoundsStarted, MultiRoundsFinished, MultiRoundsWon
	}

	/// <summary>
	/// These strings are the stored key names or key prefixes. Changing one leaves existing data
	/// under the old name, where nothing here reads it.
	/// </summary>
	private const string doorFrom = "doorFrom";
	private const string doorTo = "doorTo";
	private const string levelSelected = "levelSelected";
	private const string levelPreviousPlayed = "levelPreviousPlayed";
	private const string doorDisplayed = "doorDisplayed_";
	private const string timeChallengeActive = "timeChallengeActive";
	private const string selectedStuff = "selected_";
	private const string stuffBase = "stuff_";
	private const string spawnCount = "spawnCount_";
	private const string spawnEventCount = "spawnEventCount_";
	private const string totalPointsFreePlay = "totalPointsFreePlay";
	private const string totalPointsTimeChallenge = "totalPointsTimeChallenge";
	private const string timeToUpgradeShown = "timeToUpgradeShown";
	private const string forceingCharacterUpgrade = "forceingCharacterUpgrade";
	private const string characterForceToBuyIndex = "characterForceToBuyIndex";
	private const string collectLevelLaunchedAfterTimeToUpgrade = "collectLevelLaunchedAfterTimeToUpgrade";
	private const string boughtNotPlayed = "boughtNotPlayed";

	#region LEVELS
	/// <summary>
	/// The same text as LevelParams.makeString: House, 2, 1 gives "House_2_1".
	/// </summary>
	public static string getLevelMainKey(LevelType type, int number, int partNumber)
	{
		// Ints are joined with their default text form, so a part number of 0 still appears:
		// House, 1, 0 gives "House_1_0".
		return type.ToString() + "_" + number + "_" + partNumber;
	}

	private static string getLevelKey(LevelParams level, LevelKey key)
	{
		return getLevelMainKey(level.type, level.number, level.partNumber) + "_" + key.ToString();
	}

	/// <summary>
	/// A level that was never saved reads 0 for every int key.
	/// </summary>
	public static int getLevelKeyInt(LevelParams level, LevelKey key)
	{
		return SimpleCrypt.GetInt(getLevelKey(level, key), 0);
	}

	public static void setLevelKeyInt(LevelParams level, LevelKey key, int value)
	{
		SimpleCrypt.SetInt(getLevelKey(level, key), value);
	}

	/// <summary>
	/// Bools are stored as the int 1 or 0, and any stored value other than 1 reads as false.
	/// </summary>
	private static bool getLevelKeyBool(LevelParams level, LevelKey key)
	{
		return SimpleCrypt.GetInt(getLevelKey(level, key), 0) == 1;
	}

	public static void setLevelKeyBool(LevelParams level, LevelKey key, bool value)
	{
		SimpleCrypt.SetInt(getLevelKey(level, key), value ? 1 : 0);
	}

	/// <summary>
	/// A level reads as unlocked when its key says so, when all levels are unlocked, or when the
	/// catalogue marks it unlockedByDefault (nothing else reads that flag).
	/// </summary>
	public static LevelPrefs loadLevelData(LevelParams level)
	{
		LevelPrefs prefs = new LevelPrefs();
		prefs.initialized = getLevelKeyBool(level, LevelKey.Initialized);
		// loadLevelData puts the combined result into prefs.unlocked, and saveLevelData writes
		// that field back. So if the same LevelPrefs is saved, a level that read as unlocked only
		// because of unlockAllLevels or unlockedByDefault gets its own Unlocked key set to 1.
		prefs.unlocked = getLevelKeyBool(level, LevelKey.Unlocked) || PrefsKeysMain.getUnlockAllLevels()
			|| (Levels.Instance != null && Levels.Instance.getLevelData(level).unlockedByDefault);
		prefs.purchased = getLevelKeyBool(level, LevelKey.Purchased);
		prefs.played = getLevelKeyBool(level, LevelKey.Played);
		// lastPlayedTime is a long and totalTime a float, and each is read with the matching
		// SimpleCrypt getter. saveLevelData has to use the same typed setters for these keys.
		prefs.lastPlayedTime = SimpleCrypt.GetLong(getLevelKey(level, LevelKey.LastPlayedTime), 0);
		prefs.record = getLevelKeyInt(level, LevelKey.Record);
		prefs.stars = getLevelKeyInt(level, LevelKey.Stars);
		prefs.timesPlayed = getLevelKeyInt(level, LevelKey.TimesPlayed);
		prefs.totalTime = SimpleCrypt.GetFloat(getLevelKey(level, LevelKey.TotalTime), 0);
		prefs.timeChallengesStarted = getLevelKeyInt(level, LevelKey.TimeChallengesStarted);
		prefs.timeChallengesFinished = getLevelKeyInt(level, LevelKey.TimeChallengesFinished);
		prefs.lastNewStarAchievedTCFinished = getLevelKeyInt(level, LevelKey.LastNewStarAchievedTCFinished);
		prefs.gamesStartedMultiplayer = getLevelKeyInt(level, LevelKey.MultiGamesStarted);
		prefs.roundsStartedMultiplayer = getLevelKeyInt(level, LevelKey.MultiRoundsStarted);
		prefs.roundsFinishedMultiplayer = getLevelKeyInt(level, LevelKey.MultiRoundsFinished);
		prefs.roundsWonMultiplayer = getLevelKeyInt(level, LevelKey.MultiRoundsWon);
		return prefs;
	}

	/// <summary>
	/// Mirrors loadLevelData one key at a time. A new LevelKey needs a line both here and there, or
	/// its value is either never saved or never loaded.
	/// </summary>
	public static void saveLevelData(LevelData data)
	{
		LevelParams level = data.levelParams;
		LevelPrefs prefs = data.levelPrefs;
		setLevelKeyBool(level, LevelKey.Initialized, prefs.initialized);
		setLevelKeyBool(level, LevelKey.Unlocked, prefs.unlocked);
		setLevelKeyBool(level, LevelKey.Purchased, prefs.purchased);
		setLevelKeyBool(level, LevelKey.Played, prefs.played);
		SimpleCrypt.SetLong(getLevelKey(level, LevelKey.LastPlayedTime), prefs.lastPlayedTime);
		setLevelKeyInt(level, LevelKey.Record, prefs.record);
		setLevelKeyInt(level, LevelKey.Stars, prefs.stars);
		setLevelKeyInt(level, LevelKey.TimesPlayed, prefs.timesPlayed);
		SimpleCrypt.SetFloat(getLevelKey(level, LevelKey.TotalTime), prefs.totalTime);
		setLevelKeyInt(level, LevelKey.TimeChallengesStarted, prefs.timeChallengesStarted);
		setLevelKeyInt(level, LevelKey.TimeChallengesFinished, prefs.timeChallengesFinished);
		setLevelKeyInt(level, LevelKey.LastNewStarAchievedTCFinished, prefs.lastNewStarAchievedTCFinished);
		setLevelKeyInt(level, LevelKey.MultiGamesStarted, prefs.gamesStartedMultiplayer);
		setLevelKeyInt(level, LevelKey.MultiRoundsStarted, prefs.roundsStartedMultiplayer);
		setLevelKeyInt(level, LevelKey.MultiRoundsFinished, prefs.roundsFinishedMultiplayer);
		setLevelKeyInt(level, LevelKey.MultiRoundsWon, prefs.roundsWonMultiplayer);
	}

	/// <summary>
	/// Sums the saved counts of every level in the catalogue; 0 without one.
	/// </summary>
	private static int sumOverLevels(LevelKey key)
	{
		// Levels with no saved value add 0. For example, three levels holding 2, nothing and 5
		// give 7.
		int sum = 0;
		if (Levels.Instance != null && Levels.Instance.levels != null)
		{
			for (int i = 0; i < Levels.Instance.levels.Count; i++)
			{
				sum += getLevelKeyInt(Levels.Instance.levels[i].levelParams, key);
			}
		}
		return sum;
	}

	public static int getTimeChallengesStarted()
	{
		return sumOverLevels(LevelKey.TimeChallengesStarted);
	}

	public static int getTimeChallengesFinished()
	{
		return sumOverLevels(LevelKey.TimeChallengesFinished);
	}

	/// <summary>
	/// A level is kept as its type, number and part under key + "_type", "_number", "_part".
	/// Nothing saved reads as None 0 0.
	/// </summary>
	private static void saveLevelParams(string key, LevelParams level)
	{
		// The type is stored as its enum int, so the saved value depends on the order of
		// LevelType.
		SimpleCrypt.SetInt(key + "_type", (int)level.type);
		SimpleCrypt.SetInt(key + "_number", level.number);
		SimpleCrypt.SetInt(key + "_part", level.partNumber);
	}

	private static LevelParams loadLevelParams(string key)
	{
		// When nothing is saved, each GetInt returns 0, which gives LevelType.None, number 0, part
		// 0.
		return new LevelParams((LevelType)SimpleCrypt.GetInt(key + "_type", 0), SimpleCrypt.GetInt(key + "_number", 0), SimpleCrypt.GetInt(key + "_part", 0));
	}

	public static void setDoorPointFrom(LevelParams level)
	{
		saveLevelParams(doorFrom, level);
	}

	public static LevelParams getDoorFrom()
	{
		return loadLevelParams(doorFrom);
	}

	public static void setDoorPointTo(LevelParams level)
	{
		saveLevelParams(doorTo, level);
	}

	public static void setLevelSelected(LevelParams level)
	{
		saveLevelParams(levelSelected, level);
	}

	public static LevelParams getLevelSelected()
	{
		return loadLevelParams(levelSelected);
	}

	public static void setLevelPreviousPlayed(LevelParams level)
	{
		saveLevelParams(levelPreviousPlayed, level);
	}

	public static LevelParams getLevelPreviousPlayed()
	{
		return loadLevelParams(levelPreviousPlayed);
	}

	/// <summary>
	/// One flag per pair of levels: "doorDisplayed_House_1_0_Garden_2_0".
	/// </summary>
	public static bool getDoorDisplayed(LevelParams inLevel, LevelParams toLevel, bool defaultValue)
	{
		// The key keeps the order of the two levels, so (House_1_0, Garden_2_0) and (Garden_2_0,
		// House_1_0) are separate flags. defaultValue only matters while no flag is saved.
		string key = doorDisplayed + inLevel.makeString() + "_" + toLevel.makeString();
		return SimpleCrypt.GetInt(key, defaultValue ? 1 : 0) == 1;
	}

	public static void setDoorDisplayed(LevelParams inLevel, LevelParams toLevel, bool value)
	{
		SimpleCrypt.SetInt(doorDisplayed + inLevel.makeString() + "_" + toLevel.makeString(), value ? 1 : 0);
	}

	public static void setTimeChallengeActive(bool value)
	{
		SimpleCrypt.SetInt(timeChallengeActive, value ? 1 : 0);
	}

	public static bool getTimeChallengeActive()
	{
		return SimpleCrypt.GetInt(timeChallengeActive, 0) == 1;
	}
	#endregion

	#region STUFF
	private static string getStuffKey(StuffType type, int number, StuffKey key)
	{
		// For example Hat, 3, Unlocked gives "stuff_Hat_3_Unlocked". Cat goes through
		// getStuffTypeName and becomes "stuff_Character_3_Unlocked".
		return stuffBase + getStuffTypeName(type) + "_" + number + "_" + key.ToString();
	}

	private static string getStuffTypeName(StuffType type)
	{
		// Mapping Cat to Character here means every stuff and selection key treats the two types
		// as one.
		return (type == StuffType.Cat ? StuffType.Character : type).ToString();
	}

	/// <summary>
	/// Nothing saved reads as hidden, locked, not purchased and not used. The id is the key base,
	/// e.g. "stuff_Hat_3".
	/// </summary>
	public static StuffParams getStuffParams(StuffType type, int number)
	{
		StuffParams par = new StuffParams(type, number,
			SimpleCrypt.GetInt(getStuffKey(type, number, StuffKey.Visible), 0) == 1,
			SimpleCrypt.GetInt(getStuffKey(type, number, StuffKey.Unlocked), 0) == 1,
			SimpleCrypt.GetInt(getStuffKey(type, number, StuffKey.Purchased), 0) == 1,
			SimpleCrypt.GetInt(getStuffKey(type, number, StuffKey.Used), 0) == 1);
		// id is assigned after construction and uses the same base as the keys, without the
		// StuffKey suffix.
		par.id = stuffBase + getStuffTypeName(type) + "_" + number;
		return par;
	}

	public static void saveStuff(StuffParams par)
	{
		// Writes the four flags as four separate keys. A StuffParams built with type Cat writes
		// over the Character keys of the same number.
		saveStuffKey(par.type, par.number, StuffKey.Visible, par.visible);
		saveStuffKey(par.type, par.number, StuffKey.Unlocked, par.unlocked);
		saveStuffKey(par.type, par.number, StuffKey.Purchased, par.purchased);
		saveStuffKey(par.type, par.number, StuffKey.Used, par.used);
	}

	public static void saveStuffKey(StuffType type, int number, StuffKey key, bool value)
	{
		SimpleCrypt.SetInt(getStuffKey(type, number, key), value ? 1 : 0);
	}

	/// <summary>
	/// -1 means nothing of that type is worn.
	/// </summary>
	public static int getSelectedStuff(StuffType type, int defaultValue = 0)
	{
		// The key is "selected_Character" for both Character and Cat. defaultValue is returned
		// only when nothing has been saved.
		return SimpleCrypt.GetInt(selectedStuff + getStuffTypeName(type), defaultValue);
	}

	public static void setSelectedStuff(StuffType type, int number)
	{
		SimpleCrypt.SetInt(selectedStuff + getStuffTypeName(type), number);
	}
	#endregion

	#region SPAWNS
	/// <summary>
	/// With a level the count is kept for that level only: "spawnCount_bone_House_1_0".
	/// </summary>
	private static string getSpawnKey(string baseKey, string id, LevelParams level)
	{
		// A null level gives one key shared by every level, e.g. "spawnCount_bone". A level adds
		// "_" and its makeString text.
		return baseKey + id + (level != null ? "_" + level.makeString() : "");
	}

	public static int getSpawnCount(string id, int defaultValue, LevelParams level = null)
	{
		return SimpleCrypt.GetInt(getSpawnKey(spawnCount, id, level), defaultValue);
	}

	public static void increaseSpawnCount(string id, int value, LevelParams level = null)
	{
		// The count that is read ignores any caller default and starts from 0. Adding 3 to a count
		// never saved stores 3, and a negative value lowers the count.
		SimpleCrypt.SetInt(getSpawnKey(spawnCount, id, level), getSpawnCount(id, 0, level) + value);
	}

	public static int getSpawnEventCount(string id, int defaultValue, LevelParams level = null)
	{
		return SimpleCrypt.GetInt(getSpawnKey(spawnEventCount, id, level), defaultValue);
	}

	public static void setSpawnEventCount(string id, int value, LevelParams level = null)
	{
		// Unlike the spawn count, the event count is overwritten, not added to.
		SimpleCrypt.SetInt(getSpawnKey(spawnEventCount, id, level), value);
	}
	#endregion

	#region POINTS
	public static int getTotalPointsFreePlay(int defaultValue)
	{
		return SimpleCrypt.GetInt(totalPointsFreePlay, defaultValue);
	}

	public static void addTotalPointsFreePlay(int value)
	{
		// The first add to an unsaved total starts from 0: adding 50 stores 50.
		SimpleCrypt.SetInt(totalPointsFreePlay, getTotalPointsFreePlay(0) + value);
	}

	public static int getTotalPointsTimeChallenge(int defaultValue)
	{
		return SimpleCrypt.GetInt(totalPointsTimeChallenge, defaultValue);
	}

	public static void addTotalPointsTimeChallenge(int value)
	{
		SimpleCrypt.SetInt(totalPointsTimeChallenge, getTotalPointsTimeChallenge(0) + value);
	}
	#endregion

	#region TIME_TO_UPGRADE
	public static bool getTimeToUpgradeShown()
	{
		return SimpleCrypt.GetInt(timeToUpgradeShown, 0) == 1;
	}

	public static bool getForceingCharacterUpgrade(int defaultValue = 0)
	{
		// Only a stored 1 reads true. Passing defaultValue 1 makes a flag that was never saved
		// read as true.
		return SimpleCrypt.GetInt(forceingCharacterUpgrade, defaultValue) == 1;
	}

	public static void setForceingCharacterUpgrade(bool value)
	{
		SimpleCrypt.SetInt(forceingCharacterUpgrade, value ? 1 : 0);
	}

	/// <summary>
	/// -1 means no character is being pushed.
	/// </summary>
	public static int getCharacterForceToBuyIndex(int defaultValue = -1)
	{
		return SimpleCrypt.GetInt(characterForceToBuyIndex, defaultValue);
	}

	public static void setCharacterForceToBuyIndex(int index)
	{
		SimpleCrypt.SetInt(characterForceToBuyIndex, index);
	}

	public static bool getcollectLevelLaunchedAfterTimeToUpgrade(bool defaultValue = false)
	{
		// defaultValue is turned into 1 or 0, so it only takes effect while the key is unsaved.
		return SimpleCrypt.GetInt(collectLevelLaunchedAfterTimeToUpgrade, defaultValue ? 1 : 0) == 1;
	}

	public static void setCollectLevelLaunchedAfterTimeToUpgrade(bool value)
	{
		SimpleCrypt.SetInt(collectLevelLaunchedAfterTimeToUpgrade, value ? 1 : 0);
	}

	public static bool getBoughtNotPlayed()
	{
		return SimpleCrypt.GetInt(boughtNotPlayed, 0) == 1;
	}

	public static void setBoughtNotPlayed(bool value)
	{
		SimpleCrypt.SetInt(boughtNotPlayed, value ? 1 : 0);
	}
	#endregion
}
