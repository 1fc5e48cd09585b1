/*
 * Holds matchmaking tier thresholds and on/off switches for tiers 1 and 3. A per-region setting,
 * once stored, overrides the global flag for that region.
 */
using UnityEngine;
using System.Collections.Generic;

public static class MatchmakingConfigData
{
	
	public static bool tier1enabled = false;
	/// <summary>
	/// Region keys are compared exactly. A region never set falls back to tier1enabled.
	/// </summary>
	private static Dictionary<string, bool> tier1enabledPerRegion = new Dictionary<string, bool>();
	
	public static bool tier3enabled = false; 
	private static Dictionary<string, bool> tier3enabledPerRegion = new Dictionary<string, bool>();
	
	public static int maxGamesWonTier1A = 3;
	public static float maxCharacterPowerTier1A = 2000.0f;
	
	public static int maxGamesWonTier1B = 15;
	public static float maxCharacterPowerTier1B = 500.0f;
	
	public static float minCharacterPowerTier3 = 800.0f;
	
	
	public static void SetTier1Enabled(string region, bool value) {
		tier1enabledPerRegion[region] = value; 
	}
	
	/// <summary>
	/// Example: after SetTier1Enabled("eu", true) with tier1enabled false, "eu" returns true and
	/// every other region returns false.
	/// </summary>
	public static bool GetTier1Enabled(string region) {
		if (tier1enabledPerRegion.ContainsKey(region)) {
			return tier1enabledPerRegion[region];
		}
		else {
			return tier1enabled;
		}
	}
	
	public static void SetTier3Enabled(string region, bool value) {
		tier3enabledPerRegion[region] = value; 
	}
	
	public static bool GetTier3Enabled(string region) {
		if (tier3enabledPerRegion.ContainsKey(region)) {
			return tier3enabledPerRegion[region];
		}
		else {
			return tier3enabled;
		} 
	}
}
