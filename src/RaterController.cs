using UnityEngine;

/// <summary>
/// When the rate-the-game popup may be shown. Remote config (BrainCloudStats) and its prefs cache
/// (BraincloudPrefsManager) overwrite these defaults.
/// </summary>
public static class RaterController
{
	public static int requiredLevelLoadsFirstTime = 5;
	public static int requiredLevelLoadsNextTime = 10;
	public static int maxAskCount = 3;
	public static bool recordRequired = true;
	public static int starsRequired = 2;
	public static bool showRaterInMenu = true;

	public static int requiredMultiRoundsFirstTime = 3;
	public static int requiredMultiWinsFirstTime = 1;
	public static int requiredMultiRoundsNextTime = 10;
	public static int requiredMultiWinsNextTime = 3;
}
