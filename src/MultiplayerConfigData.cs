using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Multiplayer tuning that remote config overwrites: Photon rates and version, kick rules, round
/// time, and the game modes, with per-region overrides that fall back to the global switch.
/// </summary>
public static class MultiplayerConfigData
{
	public static int SendRate = 15;
	public static string Version = "1.0";
	/// <summary>
	/// Seconds between a lost Photon connection and the next attempt.
	/// </summary>
	public static float ReconnectDelay = 3f;
	public static float RoundTime = 60f;
	/// <summary>
	/// Seconds without activity before a player is kicked; below 0.1 turns the idle kick off.
	/// </summary>
	public static float idleTimeToKick = 30f;

	/// <summary>
	/// Comma-separated app versions that must update before playing online; empty means none.
	/// </summary>
	public static string versionsForceingUpdate = string.Empty;

	public static bool autokickForPing = true;
	public static int MinPingToKick = 400;
	public static float MinPingAvgFactor = 2.5f;
	public static float MinTimeToKick = 10f;

	public static bool modifyRegions = false;

	public static bool CanConnectToLockedLevels = true;
	private static Dictionary<string, bool> canConnectToLockedLevelsPerRegion = new Dictionary<string, bool>();

	public static bool privateGamesEnabled = true;
	private static Dictionary<string, bool> privateGamesEnabledPerRegion = new Dictionary<string, bool>();

	public static bool freePlayEnabled = true;
	private static Dictionary<string, bool> freePlayEnabledPerRegion = new Dictionary<string, bool>();

	public static bool customGamesEnabled = true;
	private static Dictionary<string, bool> customGamesEnabledPerRegion = new Dictionary<string, bool>();

	public static void SetCanConnectToLockedLevels(string region, bool value)
	{
		canConnectToLockedLevelsPerRegion[region] = value;
	}

	public static bool GetCanConnectToLockedLevels(string region)
	{
		return getForRegion(canConnectToLockedLevelsPerRegion, region, CanConnectToLockedLevels);
	}

	public static void SetPrivateGamesEnabled(string region, bool value)
	{
		privateGamesEnabledPerRegion[region] = value;
	}

	public static bool GetPrivateGamesEnabled(string region)
	{
		return getForRegion(privateGamesEnabledPerRegion, region, privateGamesEnabled);
	}

	public static void SetFreePlayEnabled(string region, bool value)
	{
		freePlayEnabledPerRegion[region] = value;
	}

	public static bool GetFreePlayEnabled(string region)
	{
		return getForRegion(freePlayEnabledPerRegion, region, freePlayEnabled);
	}

	public static void SetCustomGamesEnabled(string region, bool value)
	{
		customGamesEnabledPerRegion[region] = value;
	}

	public static bool GetCustomGamesEnabled(string region)
	{
		return getForRegion(customGamesEnabledPerRegion, region, customGamesEnabled);
	}

	/// <summary>
	/// A region set once keeps its own value; other regions follow the global switch.
	/// </summary>
	private static bool getForRegion(Dictionary<string, bool> perRegion, string region, bool global)
	{
		bool value;
		if (region != null && perRegion.TryGetValue(region, out value))
		{
			return value;
		}
		return global;
	}
}
