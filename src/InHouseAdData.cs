/*
 * Holds one in-house ad as two halves: the configuration received from the server and the
 * per-device state worked out from it at runtime. Every nested class is marked Serializable, so
 * Unity's serializer can fill and store them. The processed half starts inactive, with empty path
 * and download lists and -1 display indices, which means nothing has been shown yet.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[Serializable]
public class InHouseAdData
{
	[Serializable]
	public class InHouseAdServerData
	{
		public string targetGameName;
		public string ID;
		/// <summary>
		/// Defaults to 1000 when the serialized server data leaves this field out.
		/// </summary>
		public int priority= 1000;
		public bool allowMixingInterstitialWithLowerPriority;
		public bool allowMixingBannerWithLowerPriority;
		public string texturesBaseUrl;
		
		public List<string> textureInterstitialNames;
		public List<string> textureBannerNames;

		public List<string> scenesInterstitialAvailable;
		public List<string> scenesBannerAvailable;
		
		public bool showFreeUsers;
		public bool showPaidUsers;

		public string targetUrlIOS;
		public string targetUrlAndroid;
		
		public float timeFromAppLaunch;
		public float timeBetweenDisplays;
		
		public float timeFromAppLaunchBanner;
		public float timeBetweenDisplaysBanner;
				
		public bool saveTimeAsInterstitial;
		public float timeFromInterstitial;

		public int maxDisplayCountInterstitial;
		public int maxDisplayCountBanner;
		public int maxClickedCountBanner;
		public int maxClickedCountInterstitial;

		/// <summary>
		/// Extra limits on when the ad may appear, grouped in InHouseAdCondition below.
		/// </summary>
		public InHouseAdCondition conditions;

	}
	
	[Serializable]
	public class InHouseAdProcessedData
	{
		public bool isActive;
		public bool isInterstitialActive;
		public bool isBannerActive;
		
		public bool allGraphicsLoadedInterstitial;
		public bool allGraphicsLoadedBanner;
		
		/// <summary>
		/// Local paths of the textures that are ready to show. The name lists below hold the
		/// textures that still have to be fetched before the allGraphicsLoaded flags can be set.
		/// </summary>
		public List<string> textureInterstitialActivePaths;
		public List<string> textureBannerActivePaths;
		
		public List<string> textureInterstitialNamesToDownload;
		public List<string> texturesBannerNamesToDownload;
		
		
		/// <summary>
		/// A value of -1 means no texture of that kind has been displayed yet. This matches the -1
		/// that PrefsKeysInHouseAds.getLastShownIndex returns for a key that was never saved.
		/// </summary>
		public int lastDisplayedInterstitialIndex;
		public int lastDisplayedBannerIndex;
		public float lastDisplayTime;

		public int displayCountBanner;
		public int displayCountInterstitial;
		public int clickedCountInterstitial;
		public int clickedCountBanner;
		
		public InHouseAdProcessedData()
		{
			isActive = false;
			isInterstitialActive = false;
			isBannerActive = false;
			allGraphicsLoadedInterstitial = false;
			allGraphicsLoadedBanner = false;	
			textureInterstitialActivePaths = new List<string>();
			textureBannerActivePaths =  new List<string>();
			textureInterstitialNamesToDownload = new List<string>();
			texturesBannerNamesToDownload = new List<string>();
			lastDisplayedInterstitialIndex = -1;
			lastDisplayedBannerIndex = -1;
			lastDisplayTime = 0;
			displayCountInterstitial = 0;
			displayCountBanner = 0;
			clickedCountInterstitial = 0;
			clickedCountBanner = 0;
		}
	}
	
	
	public InHouseAdServerData	serverData;
	
	public InHouseAdProcessedData processedData;
	
	[Serializable]
	public class InHouseAdCondition {
		public float minTimeGameplay;
		public float maxTimeGameplay;
		
		public float minTimeSinceLastInapp;
		public float maxTimeSinceLastInapp;
		
		public float minVersion;
		public float maxVersion;
		
		public InHouseAdCondition() {
			minTimeGameplay = 0;
			maxTimeGameplay = 0;
			
			maxTimeSinceLastInapp = 0;
			minTimeSinceLastInapp = 0;
			
			minVersion = 0;
			maxVersion = 0;
		}
	}
}
