/*
 * Flags a player as a cheater by comparing stored gold and gem balances and total play time
 * against ceilings taken from the InApp_7 pack, and keeps the verdict in the multiplayer prefs.
 * detetecIfIsHacker returns at once if the stored flag is already set. Otherwise it loads the
 * static fields from prefs and then calls resourcesHacker, which reads those fields, so they must
 * be loaded first.
 */
using UnityEngine;


public static class HackerDetector 
{
	private static float minTimePlayedRequired = 3600;//in seconds

	private static float maxGemsPerPlayer;
	private static float maxGoldPerPlayer;
	private static int currentGold;
	private static int currentGems;
	private static float timePlayed;
	private static float gemsForHighiestInapp;
	private static float goldForHighiestInapp;

	private static bool playerIsHacker = false;
	private static bool playerIsHackerInPrefs = false;


	public static bool detetecIfIsHacker()
	{
		// no need to check if already determined as hacker
		playerIsHackerInPrefs = getIsHackerPrefs();
		if(playerIsHackerInPrefs)
		{
			return true;
		}
		currentGems = PrefsKeysMain.getGems();
		currentGold = PrefsKeysMain.getGold();
		timePlayed = PrefsKeysMain.getTotalTimePlayed();
		gemsForHighiestInapp = InAppValues.getGems(InAppValues.InAppType.InApp_7);
		goldForHighiestInapp = InAppValues.getGold(InAppValues.InAppType.InApp_7);

		// If InApp_7 gives 1000 gems and 500 gold, the ceilings are 3000 gems and 2000 gold.
		maxGemsPerPlayer = (gemsForHighiestInapp * 3f);
		maxGoldPerPlayer = (goldForHighiestInapp * 4f);


		playerIsHacker = false;

		//Check resources against highiest iap , if theoretically he cannot have spent more gold/gems he should not have that balance
		if(resourcesHacker())
			playerIsHacker = true;

		if(playerIsHacker)
		{
			setPlayerIsHacker();
		}

		return playerIsHacker;
	}
	
	public static void setPlayerIsNotHacker()
	{
		setIsHackerPrefs(false);
	}

	/// <summary>
	/// The stored flag is read before it is written, so analytics can tell a new flag from a
	/// repeat; fromInapp is passed through to the report unchanged.
	/// </summary>
	public static void setPlayerIsHacker(bool fromInapp = false)
	{
		bool isHackerPrefs = getIsHackerPrefs();
		AnalyticsController.reportHacker(true, !isHackerPrefs, fromInapp);
		setIsHackerPrefs(true);
	}

	private static bool getIsHackerPrefs()
	{
		return PrefsKeysMultiplayer.getIsHacker();
	}
	private static void setIsHackerPrefs(bool isHacker)
	{
		PrefsKeysMultiplayer.setIsHacker(isHacker);
	}
	

	private static bool resourcesHacker()
	{
		if(currentGold > maxGoldPerPlayer || currentGems > maxGemsPerPlayer)
		{
			return true;
		}
		else if(currentGold > maxGoldPerPlayer / 2f || currentGems > maxGemsPerPlayer / 1.5f)
		{
			if(timePlayed < minTimePlayedRequired)
			{
				return true;
			}
		}
		
		
		return false;
	}
}
