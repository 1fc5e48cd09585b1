using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The game's GameAnalytics events: progression, design, business and resource events, each tagged
/// with the custom dimensions (the active A/B test variants). The GameAnalytics service can't be
/// reached here, so every event is kept in sentEvents and logged.
/// </summary>
public static class GameAnalyticsController
{
	/// <summary>
	/// One event as it would be sent: its event id, its value, and the custom dimensions set at that time.
	/// </summary>
	public class GAEvent
	{
		public string eventId;
		public float value;
		public string dimensions;
	}

	public static readonly List<GAEvent> sentEvents = new List<GAEvent>();
	private static readonly SortedDictionary<int, string> customDimensions = new SortedDictionary<int, string>();

	/// <summary>
	/// A dimension below 0 belongs to no slot and is ignored.
	/// </summary>
	public static void setCustomDimension(int dimension, string variant)
	{
		if (dimension < 0)
		{
			return;
		}
		customDimensions[dimension] = variant;
	}

	public static void reportSceneLaunched(string sceneName)
	{
		send("Design", "Scene:Launched:" + sceneName, 1);
	}

	public static void reportLevelLaunched(string levelName)
	{
		send("Progression", "Start:" + levelName, 0);
	}

	public static void reportItemBought(string itemName, string category, int gold, int gems)
	{
		if (gold > 0)
		{
			send("Resource", "Sink:gold:" + category + ":" + itemName, gold);
		}
		if (gems > 0)
		{
			send("Resource", "Sink:gems:" + category + ":" + itemName, gems);
		}
	}

	public static void reportFirstPurchaseAfterInapp(string itemName, string category, float lastInappValue)
	{
		send("Design", "FirstPurchaseAfterInapp:" + category + ":" + itemName, lastInappValue);
	}

	public static void reportTimeMilestone(string milestoneName, float multiplayerTimeRatio, bool isPayer)
	{
		send("Design", "TimeMilestone:" + milestoneName + ":" + (isPayer ? "Payer" : "NonPayer"), multiplayerTimeRatio);
	}

	/// <summary>
	/// A business event in USD cents, e.g. 4.99 gives 499.
	/// </summary>
	public static void reportVerifiedInapp(float price, string itemName, string receipt)
	{
		send("Business", "USD:inapp:" + itemName, Mathf.RoundToInt(price * 100f));
	}

	public static void reportResourcesReceived(string sourceCategory, string sourceName, int gold, int gems)
	{
		if (gold > 0)
		{
			send("Resource", "Source:gold:" + sourceCategory + ":" + sourceName, gold);
		}
		if (gems > 0)
		{
			send("Resource", "Source:gems:" + sourceCategory + ":" + sourceName, gems);
		}
	}

	public static void reportTimeChallenge(string level, bool started, bool achievedOneStar, int score)
	{
		string status = started ? "Start" : (achievedOneStar ? "Complete" : "Fail");
		send("Progression", status + ":TimeChallenge:" + level, score);
	}

	public static void reportSpecialStep(bool once, string specialName, string step, float totalTimePlayed)
	{
		send("Design", "Special:" + specialName + (once ? "Once:" : ":") + step, totalTimePlayed);
	}

	public static void reportAdDisplayed(string network, int displayCount)
	{
		send("Design", "Ads:Displayed:" + network, displayCount);
	}

	public static void reportAdCompleted(string network, int displayCount)
	{
		send("Design", "Ads:Completed:" + network, displayCount);
	}

	private static void send(string kind, string eventId, float value)
	{
		GAEvent e = new GAEvent();
		e.eventId = eventId;
		e.value = value;
		List<string> dims = new List<string>();
		foreach (KeyValuePair<int, string> d in customDimensions)
		{
			dims.Add(d.Key + "=" + d.Value);
		}
		e.dimensions = string.Join(",", dims.ToArray());
		sentEvents.Add(e);
		Debug.Log("GameAnalytics " + kind + " " + eventId + " " + value + (e.dimensions.Length > 0 ? " [" + e.dimensions + "]" : string.Empty));
	}
}
