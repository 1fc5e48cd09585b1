/*
 * Holds sound and sound-group names as public static strings, which are not readonly, so any code
 * can read them and also reassign them at runtime.
 */
using UnityEngine;

public static class GAMESounds
{
	public static string partialCombo = "ascending_cut";
	public static string completedCombo = "ascending";
	/// <summary>
	/// The three footstep group names differ only by their surface suffix.
	/// </summary>
	public static string footstepsFloorGroup = "FootstepsFloor";
	public static string footstepsGroundGroup = "FootstepsGround";
	public static string footstepsGrassGroup = "FootstepsGrass";
	public static string CAPPED_ID = "gameSounds";
	public static string goldSound = "gold_sound";
	public static string gemSound = "collectible_2";
}
