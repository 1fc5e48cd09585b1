// Stand-in for UnionAssets' GoogleMobileAd (AdMob): an interstitial loads, is shown blank and closes at once.
using UnityEngine;

public class GoogleMobileAdController : SA_Singleton<GoogleMobileAdController>
{
}

public static class GoogleMobileAd
{
	static bool inited;
	static bool interstitialLoaded;

	public static bool IsInited
	{
		get { return inited; }
	}

	public static GoogleMobileAdController controller
	{
		get { return GoogleMobileAdController.instance; }
	}

	public static void Init()
	{
		inited = true;
		Debug.Log("GoogleMobileAd.Init");
	}

	public static void LoadInterstitialAd()
	{
		if (!inited)
		{
			controller.dispatch("on_interstitial_ad_failed_loading");
			return;
		}
		interstitialLoaded = true;
		controller.dispatch("on_interstitial_ad_loaded");
	}

	public static void ShowInterstitialAd()
	{
		if (!interstitialLoaded)
		{
			Debug.Log("GoogleMobileAd: no interstitial loaded");
			return;
		}
		// No ad appears; opened and closed fire at once, while a real interstitial closes when
		// dismissed.
		interstitialLoaded = false;
		Debug.Log("GoogleMobileAd: interstitial shown blank and closed");
		controller.dispatch("on_interstitial_ad_opened");
		controller.dispatch("on_interstitial_ad_closed");
	}

	public static void StartInterstitialAd()
	{
		LoadInterstitialAd();
		ShowInterstitialAd();
	}
}
