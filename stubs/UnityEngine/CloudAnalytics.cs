// Stand-in for legacy Unity Analytics (UnityEngine.Cloud.Analytics): events are kept and logged, not sent.
using System.Collections.Generic;

namespace UnityEngine.Cloud.Analytics
{
	public enum AnalyticsResult
	{
		Ok,
		NotInitialized
	}

	public enum Gender
	{
		Female
	}

	public static class UnityAnalytics
	{
		static string projectId;

		// What the game reported, one line each, in order.
		public static readonly List<string> Reported = new List<string>();

		public static AnalyticsResult StartSDK(string appId)
		{
			projectId = appId;
			return Keep("StartSDK " + appId);
		}

		public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
		{
			string line = "CustomEvent " + customEventName;
			if (eventData != null)
			{
				foreach (KeyValuePair<string, object> pair in eventData)
				{
					line += " " + pair.Key + "=" + pair.Value;
				}
			}
			return Keep(line);
		}

		public static AnalyticsResult Transaction(string productId, decimal amount, string currency, string receiptPurchaseData = null, string signature = null)
		{
			return Keep("Transaction " + productId + " " + amount + " " + currency);
		}

		public static AnalyticsResult SetUserGender(Gender gender)
		{
			return Keep("SetUserGender " + gender);
		}

		public static AnalyticsResult SetUserBirthYear(int birthYear)
		{
			return Keep("SetUserBirthYear " + birthYear);
		}

		static AnalyticsResult Keep(string line)
		{
			if (projectId == null)
			{
				Debug.Log("UnityAnalytics (not started) " + line);
				return AnalyticsResult.NotInitialized;
			}
			// Kept in Reported and logged; nothing is sent to Unity's servers.
			Reported.Add(line);
			Debug.Log("UnityAnalytics " + line);
			return AnalyticsResult.Ok;
		}
	}
}
