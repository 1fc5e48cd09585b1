using UnityEngine;

/// <summary>
/// Whether a combo was finished, through SimpleCrypt under "combo_" + id. With a level the key
/// also carries the level: "combo_jump" + "House_1_0".
/// </summary>
public static class PrefsKeysCombo
{
	private const string comboBase = "combo_";

	/// <summary>
	/// Only a stored 1 reads as finished.
	/// </summary>
	public static bool getComboFinished(string comboID, LevelParams level = null)
	{
		return SimpleCrypt.GetInt(getComboKey(comboID, level), 0) == 1;
	}

	public static void setComboFinished(string comboID, bool value, LevelParams level = null)
	{
		SimpleCrypt.SetInt(getComboKey(comboID, level), value ? 1 : 0);
	}

	private static string getComboKey(string comboID, LevelParams level)
	{
		if (level != null)
		{
			comboID += PrefsKeys.getLevelMainKey(level.type, level.number, level.partNumber);
		}
		return comboBase + comboID;
	}
}
