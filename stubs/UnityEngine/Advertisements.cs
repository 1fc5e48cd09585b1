// Stand-in for Unity Ads 1.x (UnityEngine.Advertisements): an ad is shown blank and closes at once, finished.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult
	{
		Failed,
		Finished
	}

	public class ShowOptions
	{
		public bool pause;
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		static string gameId;
		static int shown;

		public static bool isSupported
		{
			get { return true; }
		}

		public static bool isInitialized
		{
			get { return gameId != null; }
		}

		public static bool allowPrecache { get; set; }

		// How many ads were shown (each one blank, closed at once).
		public static int ShownCount
		{
			get { return shown; }
		}

		public static void Initialize(string appId)
		{
			gameId = appId;
			Debug.Log("Advertisement.Initialize " + appId);
		}

		public static bool isReady(string zoneId = null)
		{
			return isInitialized;
		}

		public static void Show(string zoneId = null, ShowOptions options = null)
		{
			ShowResult result = ShowResult.Failed;
			if (isReady(zoneId))
			{
				shown++;
				result = ShowResult.Finished;
			}
			Debug.Log("Advertisement.Show " + (zoneId ?? "default") + ": " + result);
			if (options != null && options.resultCallback != null)
			{
				options.resultCallback(result);
			}
		}
	}
}
