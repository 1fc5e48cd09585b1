/*
 * Stores one cloud entity id per category as a string, plus a 1-or-0 changed flag for some
 * categories, all through SimpleCrypt. The class holds no state of its own, and each id is read
 * and written independently.
 */
using UnityEngine;

/// <summary>
/// The ids of the player's cloud entities, one per category ("levels", "characters", "stuff",
/// "playerKeys", "multipleABTests"), and whether local data changed since the entity was sent.
/// Stored through SimpleCrypt as "cloudEntityId_levels", "cloudEntityChanged_levels", ...
/// </summary>
public static class PrefsKeysCloudEntities
{
	/// <summary>
	/// Id keys hold strings, read and written with GetString and SetString. Changed keys hold the
	/// int 1 or 0.
	/// </summary>
	private const string idBase = "cloudEntityId_";
	private const string changedBase = "cloudEntityChanged_";

	private const string levels = "levels";
	private const string characters = "characters";
	private const string stuff = "stuff";
	private const string playerKeys = "playerKeys";
	private const string multipleABTests = "multipleABTests";

	public static string getLevelsCloudEntityId(string defaultValue)
	{
		// defaultValue comes back untouched when no id has been saved, so the caller decides what
		// "no entity yet" reads as.
		return SimpleCrypt.GetString(idBase + levels, defaultValue);
	}

	public static void setLevelsCloudEntityId(string id)
	{
		SimpleCrypt.SetString(idBase + levels, id);
	}

	public static void setlevelsCloudEntityChanged(bool changed)
	{
		// Of the five categories, only levels, characters and stuff have a changed setter here.
		// playerKeys and multipleABTests have ids only.
		SimpleCrypt.SetInt(changedBase + levels, changed ? 1 : 0);
	}

	public static string getCharactersCloudEntityId(string defaultValue)
	{
		return SimpleCrypt.GetString(idBase + characters, defaultValue);
	}

	public static void setCharactersCloudEntityId(string id)
	{
		SimpleCrypt.SetString(idBase + characters, id);
	}

	public static void setCharactersCloudEntityChanged(bool changed)
	{
		SimpleCrypt.SetInt(changedBase + characters, changed ? 1 : 0);
	}

	public static string getStuffCloudEntityId(string defaultValue)
	{
		return SimpleCrypt.GetString(idBase + stuff, defaultValue);
	}

	public static void setStuffCloudEntityId(string id)
	{
		SimpleCrypt.SetString(idBase + stuff, id);
	}

	public static void setStuffCloudEntityChanged(bool changed)
	{
		SimpleCrypt.SetInt(changedBase + stuff, changed ? 1 : 0);
	}

	public static string getPlayerKeysCloudEntityId(string defaultValue)
	{
		return SimpleCrypt.GetString(idBase + playerKeys, defaultValue);
	}

	public static void setPlayerKeysCloudEntityId(string id)
	{
		SimpleCrypt.SetString(idBase + playerKeys, id);
	}

	public static string getMultipleABTestsCloudEntityId(string defaultValue)
	{
		return SimpleCrypt.GetString(idBase + multipleABTests, defaultValue);
	}

	public static void setMultipleABTestsCloudEntityId(string id)
	{
		SimpleCrypt.SetString(idBase + multipleABTests, id);
	}
}
