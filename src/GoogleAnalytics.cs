using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The game's Google Analytics component. Its Client sends event, social and transaction hits;
/// the WithDimensions hits carry the active A/B tests' variants as custom dimensions. The Google
/// Analytics service can't be reached here, so the Client keeps every hit in hits and logs it.
/// </summary>
public class GoogleAnalytics : MonoBehaviour
{
	/// <summary>
	/// One hit: its type ("event", "social", "transaction"), the fields that type sends, and the
	/// custom dimensions by index.
	/// </summary>
	public class Hit
	{
		public string type;
		public string category;
		public string action;
		public string label;
		public float value;
		public string currency;
		public Dictionary<int, string> dimensions = new Dictionary<int, string>();
	}

	public class HitClient
	{
		public readonly List<Hit> hits = new List<Hit>();

		public void SendEventHit(string category, string action, string label, int value)
		{
			send(eventHit(category, action, label, value));
		}

		public void SendEventHitWithDimensions(string category, string action, string label, int value, List<ABTest> tests)
		{
			Hit hit = eventHit(category, action, label, value);
			addDimensions(hit, tests);
			send(hit);
		}

		public void SendSocialHit(string action, string network, string target)
		{
			Hit hit = new Hit();
			hit.type = "social";
			hit.category = network;
			hit.action = action;
			hit.label = target;
			send(hit);
		}

		public void SendTransactionHit(string transactionId, string affiliation, string currency, float revenue, float tax, float shipping)
		{
			send(transactionHit(transactionId, affiliation, currency, revenue));
		}

		public void SendTransactionHitWithDimensions(string transactionId, string affiliation, string currency, float revenue, float tax, float shipping, List<ABTest> tests)
		{
			Hit hit = transactionHit(transactionId, affiliation, currency, revenue);
			addDimensions(hit, tests);
			send(hit);
		}

		private Hit eventHit(string category, string action, string label, int value)
		{
			Hit hit = new Hit();
			hit.type = "event";
			hit.category = category;
			hit.action = action;
			hit.label = label;
			hit.value = value;
			return hit;
		}

		private Hit transactionHit(string transactionId, string affiliation, string currency, float revenue)
		{
			Hit hit = new Hit();
			hit.type = "transaction";
			hit.category = affiliation;
			hit.action = transactionId;
			hit.currency = currency;
			hit.value = revenue;
			return hit;
		}

		/// <summary>
		/// Only active tests with a dimension index (0 or more) are sent.
		/// </summary>
		private void addDimensions(Hit hit, List<ABTest> tests)
		{
			if (tests == null)
			{
				return;
			}
			for (int i = 0; i < tests.Count; i++)
			{
				if (tests[i].isActive && tests[i].dimension >= 0)
				{
					hit.dimensions[tests[i].dimension] = tests[i].variant;
				}
			}
		}

		private void send(Hit hit)
		{
			hits.Add(hit);
			string dims = string.Empty;
			foreach (KeyValuePair<int, string> d in hit.dimensions)
			{
				dims += " cd" + d.Key + "=" + d.Value;
			}
			Debug.Log("GoogleAnalytics " + hit.type + " hit: " + hit.category + " / " + hit.action + " / " + hit.label + " / " + hit.value + (hit.currency != null ? " " + hit.currency : string.Empty) + dims);
		}
	}

	private static HitClient client;

	public static HitClient Client
	{
		get
		{
			if (client == null)
			{
				client = new HitClient();
			}
			return client;
		}
	}
}
