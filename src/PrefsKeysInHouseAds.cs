/*
 * Keeps per-ad click counts, display counts and last-shown indices as ints through SimpleCrypt.
 * The keys are built as "inHouse_" + ad ID + "interstitial" or "banner" + a suffix. Each add
 * method reads the current value, which defaults to 0, and writes it back plus one. Separately, it
 * keeps the lowest priority ever clicked for each game name.
 */
using System;
using UnityEngine;

using Random = UnityEngine.Random;

public class PrefsKeysInHouseAds : MonoBehaviour
{
	/// <summary>
	/// baseKey, always used as a prefix in setting and getting prefs
	/// </summary>
	private static string baseKey = "inHouse_";

	private static string banner = "banner";
	private static string interstitial = "interstitial";
	private static string clicked = "clickedCnt";
	private static string displayed = "displayedCnt";
	private static string lastShownIndex = "lastIndex";

private static string highestPriorityClicked="highestClickedPriority";

	public static void setAdClickedCnt(string ID, int value, bool isInterstitial)
	{
		// With ID "A7" and isInterstitial true, the key is "inHouse_A7interstitialclickedCnt". The
		// getter builds the same string, so both must keep the same order.
		SimpleCrypt.SetInt(baseKey + ID + (isInterstitial ? interstitial : banner) + clicked , value);
	}

	public static void addAdClickedCnt(string ID, bool isInterstitial)
	{
		setAdClickedCnt(ID, getAdClickedCnt(ID, isInterstitial) + 1, isInterstitial);
	}

	public static int getAdClickedCnt(string ID, bool isInterstitial)
	{
		return SimpleCrypt.GetInt(baseKey + ID + (isInterstitial ? interstitial : banner) + clicked , 0);
	}
	
	
	


	public static void setAdDisplayedCnt(string ID, int value, bool isInterstitial)
	{
		SimpleCrypt.SetInt(baseKey + ID + (isInterstitial ? interstitial : banner) + displayed , value);
	}

	public static void addAdDisplayedCnt(string ID, bool isInterstitial)
	{
		
		setAdDisplayedCnt(ID, getAdDisplayedCnt(ID, isInterstitial) + 1, isInterstitial);
	}

	public static int getAdDisplayedCnt(string ID, bool isInterstitial)
	{
		return SimpleCrypt.GetInt(baseKey + ID + (isInterstitial ? interstitial : banner) + displayed , 0);
	}
	
	
	

	public static void setLastShownIndex(string ID, int value, bool isInterstitial)
	{
		SimpleCrypt.SetInt(baseKey + ID + (isInterstitial ? interstitial : banner) + lastShownIndex , value);
	}



	public static int getLastShownIndex(string ID, bool isInterstitial)
	{
		// Returns -1 for a key that was never saved, which is the same "nothing shown yet" value
		// InHouseAdProcessedData starts with.
		return SimpleCrypt.GetInt(baseKey + ID + (isInterstitial ? interstitial : banner) + lastShownIndex , -1);
	}

/// <summary>
/// The key puts the game name after the fixed part, unlike the per-ad keys. A missing key reads as
/// 999999, so any smaller priority counts as lower.
/// </summary>
public static int getHighestPriorityClicked(string gameName){
	return SimpleCrypt.GetInt(baseKey+ highestPriorityClicked + gameName, 999999);
	
}

public static void setHighestPriorityClicked(string gameName, int value){
	SimpleCrypt.SetInt(baseKey+ highestPriorityClicked + gameName, value);	
}

/// <summary>
/// Stores the smaller of the new and stored values, so the saved number can only go down. With 1000
/// stored, a value of 500 replaces it, while 2000 leaves 1000 in place.
/// </summary>
public static void setHighestPriorityClickedIfPossible(string gameName, int value){
	SimpleCrypt.SetInt(baseKey+ highestPriorityClicked + gameName, Mathf.Min(value,getHighestPriorityClicked(gameName)));
}



}
