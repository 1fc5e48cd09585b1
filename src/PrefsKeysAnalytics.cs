using UnityEngine;

/// <summary>
/// Analytics switches and per-event counters, through SimpleCrypt. Each reporting group has two
/// switches: the one read with unity=false gates the Google Analytics hits, the one read with
/// unity=true the Unity Analytics calls ("analytics_gameflow" and "analytics_gameflow_unity").
/// A switch that was never set reads as off.
/// </summary>
public static class PrefsKeysAnalytics
{
	private const string prefix = "analytics_";
	private const string unitySuffix = "_unity";
	private const string eventsReported = "eventsReported_";

	private const string stars = "stars";
	private const string starsV2 = "starsV2";
	private const string scene = "scene";
	private const string gameflow = "gameflow";
	private const string social = "social";
	private const string leaderboards = "leaderboards";
	private const string firstInaps = "firstInaps";
	private const string behaviour = "behaviour";
	private const string timeMilestone = "timeMilestone";

	private static bool getEnabled(string group, bool unity)
	{
		return SimpleCrypt.GetInt(prefix + group + (unity ? unitySuffix : ""), 0) == 1;
	}

	private static void setEnabled(string group, bool enabled, bool unity)
	{
		SimpleCrypt.SetInt(prefix + group + (unity ? unitySuffix : ""), enabled ? 1 : 0);
	}

	/// <summary>
	/// Adds value to the count kept for key and returns the new count, so a first report of 1
	/// returns 1.
	/// </summary>
	public static int addEventsReported(string key, int value = 1)
	{
		int count = getEventsReported(key) + value;
		SimpleCrypt.SetInt(eventsReported + key, count);
		return count;
	}

	/// <summary>
	/// unity=true reads the Unity Analytics set of counters, as the switches do; only the other
	/// set is counted by addEventsReported.
	/// </summary>
	public static int getEventsReported(string key, bool unity = false)
	{
		return SimpleCrypt.GetInt(eventsReported + key + (unity ? unitySuffix : ""), 0);
	}

	public static bool GetStarsReportingEnabled(bool unity = false)
	{
		return getEnabled(stars, unity);
	}

	public static void SetStarsReportingEnabled(bool enabled, bool unity = false)
	{
		setEnabled(stars, enabled, unity);
	}

	public static bool GetStarsReportingEnabledV2()
	{
		return getEnabled(starsV2, false);
	}

	public static void SetStarsReportingEnabledV2(bool enabled)
	{
		setEnabled(starsV2, enabled, false);
	}

	public static bool GetSceneReportingEnabled(bool unity = false)
	{
		return getEnabled(scene, unity);
	}

	public static void SetSceneReportingEnabled(bool enabled, bool unity = false)
	{
		setEnabled(scene, enabled, unity);
	}

	public static bool GetGameflowReportingEnabled(bool unity = false)
	{
		return getEnabled(gameflow, unity);
	}

	public static void SetGameflowReportingEnabled(bool enabled, bool unity = false)
	{
		setEnabled(gameflow, enabled, unity);
	}

	public static bool GetSocialReportingEnabled()
	{
		return getEnabled(social, false);
	}

	public static void SetSocialReportingEnabled(bool enabled)
	{
		setEnabled(social, enabled, false);
	}

	public static bool GetLeaderboardsReportingEnabled(bool unity = false)
	{
		return getEnabled(leaderboards, unity);
	}

	public static void SetLeaderboardsReportingEnabled(bool enabled, bool unity = false)
	{
		setEnabled(leaderboards, enabled, unity);
	}

	public static bool GetFirstInapsReportingEnabled(bool unity = false)
	{
		return getEnabled(firstInaps, unity);
	}

	public static void SetFirstInapsReportingEnabled(bool enabled, bool unity = false)
	{
		setEnabled(firstInaps, enabled, unity);
	}

	public static bool GetBehaviourReportingEnabled(bool unity = false)
	{
		return getEnabled(behaviour, unity);
	}

	public static void SetBehaviourReportingEnabled(bool enabled, bool unity = false)
	{
		setEnabled(behaviour, enabled, unity);
	}

	/// <summary>
	/// The getter is spelt "Milestione" by its callers; both read and write "analytics_timeMilestone".
	/// </summary>
	public static bool GetTimeMilestioneReportingEnabled(bool unity = false)
	{
		return getEnabled(timeMilestone, unity);
	}

	public static void SetTimeMilestoneReportingEnabled(bool enabled, bool unity = false)
	{
		setEnabled(timeMilestone, enabled, unity);
	}
}
