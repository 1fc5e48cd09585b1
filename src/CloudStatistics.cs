using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// The player statistics kept in brainCloud, named by CloudStatisticsKeys and read from the prefs
/// counters. brainCloud can only add to a statistic, so updates send how far each local counter is
/// ahead of the cloud one; a first login takes the cloud counters where they are higher.
/// Time played is counted in whole seconds.
/// </summary>
public class CloudStatistics
{
	private class Stat
	{
		public string key;
		public Func<float> get;
		public Action<int> set;

		public Stat(string key, Func<float> get, Action<int> set)
		{
			this.key = key;
			this.get = get;
			this.set = set;
		}
	}

	private static readonly Stat[] stats = {
		new Stat(CloudStatisticsKeys.launchCnt, () => PrefsKeysMain.getLaunchCnt(), v => PrefsKeysMain.setLaunchCnt(v)),
		new Stat(CloudStatisticsKeys.totalTimePlayed, () => PrefsKeysMain.getTotalTimePlayed(), v => PrefsKeysMain.setTotalTimePlayed(v)),
		new Stat(CloudStatisticsKeys.totalLevelsLoaded, () => PrefsKeysMain.getLevelsLoaded(), v => PrefsKeysMain.setLevelsLoaded(v)),
		new Stat(CloudStatisticsKeys.totalApplicationActivations, () => PrefsKeysMain.getTotalAppActiveCnt(), v => PrefsKeysMain.setTotalAppActiveCnt(v)),
		new Stat(CloudStatisticsKeys.totalGoldCollected, () => PrefsKeysMain.getTotalGoldCollected(), v => PrefsKeysMain.setTotalGoldCollected(v)),
		new Stat(CloudStatisticsKeys.totalGemsCollected, () => PrefsKeysMain.getTotalGemsCollected(), v => PrefsKeysMain.setTotalGemsCollected(v)),
		new Stat(CloudStatisticsKeys.totalGoldBought, () => PrefsKeysMain.getTotalGoldBought(), v => PrefsKeysMain.setTotalGoldBought(v)),
		new Stat(CloudStatisticsKeys.multiplayerGamesStarted, () => PrefsKeysMultiplayer.getMultiplayerGamesStarted(), v => PrefsKeysMultiplayer.setMultiplayerGamesStarted(v)),
		new Stat(CloudStatisticsKeys.multiplayerRoundsStarted, () => PrefsKeysMultiplayer.getMultiplayerRoundsStarted(), v => PrefsKeysMultiplayer.setMultiplayerRoundsStarted(v)),
		new Stat(CloudStatisticsKeys.multiplayerRoundsCompleted, () => PrefsKeysMultiplayer.getMultiplayerRoundsCompleted(), v => PrefsKeysMultiplayer.setMultiplayerRoundsCompleted(v)),
		new Stat(CloudStatisticsKeys.multiplayerRoundsWon, () => PrefsKeysMultiplayer.getMultiplayerRoundsWon(), v => PrefsKeysMultiplayer.setMultiplayerRoundsWon(v)),
		new Stat(CloudStatisticsKeys.multiplayerTotalTimePlayed, () => PrefsKeysMultiplayer.getMultiplayerTotalTimePlayed(), v => PrefsKeysMultiplayer.setMultiplayerTotalTimePlayed(v)),
		new Stat(CloudStatisticsKeys.totalPointsMultiplayer, () => PrefsKeysMultiplayer.getTotalPointsMultiplayer(), v => PrefsKeysMultiplayer.setTotalPointsMultiplayer(v)),
	};

	private Dictionary<string, int> values = new Dictionary<string, int>();

	public void loadFromCurrentPrefs()
	{
		values.Clear();
		for (int i = 0; i < stats.Length; i++)
		{
			values[stats[i].key] = Mathf.FloorToInt(stats[i].get());
		}
	}

	/// <summary>
	/// The loaded values as JSON text wrapped in a string JsonData, as CloudEntity's loaders do.
	/// </summary>
	public JsonData toJson()
	{
		JsonData data = newObject();
		foreach (KeyValuePair<string, int> v in values)
		{
			data[v.Key] = v.Value;
		}
		return data.ToJson();
	}

	/// <summary>
	/// Reloads the prefs and returns, as JSON text, each counter's lead over cloudStats (whose
	/// values are JsonData); e.g. cloud 7 and local 10 give 3. Counters not ahead are left out.
	/// </summary>
	public JsonData getIncrementValues(IDictionary cloudStats)
	{
		loadFromCurrentPrefs();
		JsonData data = newObject();
		foreach (KeyValuePair<string, int> v in values)
		{
			int increment = v.Value - cloudValue(cloudStats, v.Key);
			if (increment > 0)
			{
				data[v.Key] = increment;
			}
		}
		return data.ToJson();
	}

	/// <summary>
	/// Each local counter takes the cloud value when that is higher, so progress made on another
	/// device comes back and none made here is lost.
	/// </summary>
	public static void saveStatsFromCloudToPrefs(JsonData statistics)
	{
		IDictionary cloudStats = BrainCloudJsonHelper.getDictionaryFromJsonData(statistics);
		for (int i = 0; i < stats.Length; i++)
		{
			int cloud = cloudValue(cloudStats, stats[i].key);
			if (cloud > Mathf.FloorToInt(stats[i].get()))
			{
				stats[i].set(cloud);
			}
		}
	}

	private static int cloudValue(IDictionary cloudStats, string key)
	{
		double value;
		if (BrainCloudJsonHelper.tDictionaryContainsKey(cloudStats, key) && cloudStats[key] != null
			&& double.TryParse(cloudStats[key].ToString(), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out value))
		{
			return (int)Math.Floor(value);
		}
		return 0;
	}

	private static JsonData newObject()
	{
		JsonData data = new JsonData();
		data.SetJsonType(JsonType.Object);
		return data;
	}
}
