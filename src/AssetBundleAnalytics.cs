/*
 * Sends Google Analytics event hits, under the "AssetBundles" category, for asset bundle downloads
 * that start, finish or fail. Each method returns at once if AnalyticsSettings.REPORT_BUNDLE is
 * off. Otherwise it advances a stored counter in PrefsKeysAnalytics and, when that call returns 1,
 * first sends an extra "First" variant. It then sends the regular hit. Finish and error hits carry
 * the duration, rounded to whole seconds, as the value.
 */
using UnityEngine;
using System.Security.Cryptography;
using System.Xml.Serialization;

public class AssetBundleAnalytics : MonoBehaviour
{
	public static void reportBundleDownloadStarted(string bundleName)
	{
		if(!AnalyticsSettings.REPORT_BUNDLE)
			return;

		// The counter key joins the event name with the bundle name, so each bundle gets its own
		// first-time hit.
		if(PrefsKeysAnalytics.addEventsReported("AssetBundleDownloadStarted"+bundleName) == 1)
		{
			AnalyticsController.SendEventHitToGoogleAnalytics("AssetBundles","BundleDownloadStartedFirst",bundleName, 1);
		}
		AnalyticsController.SendEventHitToGoogleAnalytics("AssetBundles","BundleDownloadStarted",bundleName, 1);
	}

	public static void reportBundleDownloadFinished(string bundleName,float timeInSeconds)
	{
		if(!AnalyticsSettings.REPORT_BUNDLE)
			return;
		
		// Rounds to the nearest whole second, so 12.7 seconds is reported as 13.
		int time = Mathf.RoundToInt(timeInSeconds);

		if(PrefsKeysAnalytics.addEventsReported("AssetBundleDownloadFinished"+bundleName) == 1)
		{
			AnalyticsController.SendEventHitToGoogleAnalytics("AssetBundles","BundleDownloadFinishedFirst",bundleName, time);
		}
		AnalyticsController.SendEventHitToGoogleAnalytics("AssetBundles","BundleDownloadFinished",bundleName, time);
	}
	
	public static void reportBundleDownloadError(string bundleName,float timeInSeconds,string error)
	{
		if(!AnalyticsSettings.REPORT_BUNDLE)
			return;
		
		int time = Mathf.RoundToInt(timeInSeconds);

		if(PrefsKeysAnalytics.addEventsReported("AssetBundleDownloadError"+bundleName) == 1)
		{
			AnalyticsController.SendEventHitToGoogleAnalytics("AssetBundles","BundleDownloadErrorFirst",bundleName, time);
			// The error text is appended to the bundle name so that each error gets its own label;
			// bundle "maps" with error "timeout" gives "maps_timeout".
			AnalyticsController.SendEventHitToGoogleAnalytics("AssetBundles","BundleDownloadErrorcodesFirst",bundleName+"_"+error, time);
		}
		AnalyticsController.SendEventHitToGoogleAnalytics("AssetBundles","BundleDownloadError",bundleName, time);
		AnalyticsController.SendEventHitToGoogleAnalytics("AssetBundles","BundleDownloadErrorcodes",bundleName+"_"+error, time);
	}
}
