/*
 * Holds the field names used for per-level cloud data. Each is a public static string equal to its
 * own member name, so other code can build and read level records without repeating literals.
 */
using UnityEngine;

public class CloudLevelKeys : MonoBehaviour {

	public static string initialized = "initialized";
	public static string unlocked = "unlocked";
	public static string purchased = "purchased";
	public static string played = "played";
	public static string lastPlayedTime = "lastPlayedTime";
	public static string record = "record";
	public static string stars = "stars";
	public static string timesPlayed = "timesPlayed";
	public static string totalTime = "totalTime";
	public static string timeChallengesStarted = "timeChallengesStarted";
	public static string timeChallengesFinished = "timeChallengesFinished";
	public static string lastNewStarAchievedTCFinished = "lastNewStarAchievedTCFinished";
	public static string levelType = "levelType";
	public static string levelNumber = "levelNumber";
	public static string levelPartNumber = "levelPartNumber";
}
