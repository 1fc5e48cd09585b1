/*
 * Downloads in-house ad campaign descriptions as JSON. It filters them by purchase state, game
 * version, play time and click and display limits, stores their images under persistentDataPath,
 * and shows them as interstitials or banners through InfoFeedback. Data moves from loadAdDataNames
 * through downloadAdInfo, saveAdInfo, processAdData and the graphics steps to addActiveCampaign,
 * which puts campaign IDs into two priority-ordered queues and recomputes the next allowed display
 * times. A lazily created singleton runs checkIfShouldShowAd on a self-rescheduling Invoke, and
 * each check shows the head of a queue when the scene, timing and GUI allow it. The queues hold
 * IDs while inHouseAds holds the data by position, so entries are only appended or replaced, never
 * reordered. Per-ad counters and rotation indexes persist through PrefsKeysInHouseAds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using LitJson;
using System.Globalization;
using UnityEngine.SocialPlatforms;

public class InHouseAdController : MonoBehaviour 
{
	/// <summary>
	/// Backing field for Instance. disableAllAds sets it back to null, so the next access builds a
	/// new controller.
	/// </summary>
	private static InHouseAdController instance;
	/// <summary>
	/// Reuses a controller already in the scene, or creates a GameObject to hold one, and keeps it
	/// across scene loads. Touching Instance is what starts the ad loop, so nothing is checked or
	/// shown until some code reads it.
	/// </summary>
	public static InHouseAdController Instance
	{
		get
		{
			if(instance == null)
			{
				instance = FindObjectOfType(typeof(InHouseAdController)) as InHouseAdController;
				if(instance == null)
				{
					instance = new GameObject("InHouseAdController").AddComponent<InHouseAdController>();
				}
				if(instance != null)
				{
					DontDestroyOnLoad(instance.gameObject);
				}	
				// Runs only on the creation path, so the periodic check starts once for each new
				// controller.
				instance.StartInHouseAds();
			}
			return instance;
		}
	}


	public static bool TEST_SCENE = true; //this will check our test scene even if it's not on the list that we're downloading..
	public static string TEST_SCENE_NAME="TestInHouseAds";


	//ad data
	public List<InHouseAdData> inHouseAds;
	/// <summary>
	/// Queues of campaign IDs in display order: index 0 is the only entry checkIfShouldShowAd
	/// considers. addActiveCampaign fills them. recheckAllData, saveAdShown and desactivateAd
	/// remove entries.
	/// </summary>
	public List<string> activeInHouseAdsInterstitials=new List<string>();
	public List<string> activeInHouseAdsBanners=new List<string>();
	
	/// <summary>
	/// Holds the campaign object that saveAdInfo last worked on, including one it stopped filling
	/// at a missing field.
	/// </summary>
	public InHouseAdData tempAdData;


	//saving stuff
	public float timeLastAdShownInterstitial;
	/// <summary>
	/// Same as the interstitial time, but for banners, paired with timeFromAppLaunchBanner and
	/// timeBetweenDisplaysBanner.
	/// </summary>
	public float timeLastAdShownBanner; 
	/// <summary>
	/// Stamped by OnLevelWasLoaded so banners wait showBannerOnLeveloadedDelay seconds into each
	/// scene.
	/// </summary>
	public float timeLastLevelLoaded;
	public int interstitialShownCountThisLaunch; 
	public int bannerShownCountThisLaunch; 
	

	//timing stuff
	public float adCheckPeriod=1.5f; //if we miss a certain event somehow, we are going to repeat checking periodically
	public float timeBetweenDataChecks=60f; //how frequently could we recheck ad data
	/// <summary>
	/// recheckAllData runs on a level load only for these scene names, and only when more than
	/// timeBetweenDataChecks seconds have passed since the last recheck.
	/// </summary>
	public List<string> levelNamesWhenRecheckAdData= new List<string>() {"MainMenu", "CatCustomization", "ChooseLevel"};
	/// <summary>
	/// Starting at -999 makes the first level load pass the throttle: Time.time - (-999) is always
	/// above 60.
	/// </summary>
	private float lastRecheckTime=-999;
	public bool checkAdOnLevelLoaded=true;
	public float showBannerOnLeveloadedDelay=5f; //after how long we show banner after level is freshly loaded, in seconds
	public float showInterstitialOnLeveloadedDelay=1f;
	/// <summary>
	/// These large start values block any display until recheckTimingConditions computes real times
	/// from the queue heads.
	/// </summary>
	public float nextBannerDisplayPossibleTime=9999999f;
	public float nextInterstitialDisplayPossibleTime=9999999f;
	
	
	//display stuff
	public bool isDisplayingInterstitial;
	/// <summary>
	/// True when a banner click opened the interstitial. It selects the banner analytics report on
	/// click and is cleared on close.
	/// </summary>
	public bool isDisplayingInterstitialFromBanner=false;
	public bool isDisplayingBanner;
	/// <summary>
	/// Position in inHouseAds, not an ID, of the campaign last shown in each slot, or -1 before any
	/// show. saveAdShown sets it.
	/// </summary>
	public int currentlyShowingInterstitial=-1;
	public int currentlyShowingBanner=-1;
	/// <summary>
	/// Texture path relative to persistentDataPath, sent with every analytics report for the
	/// current display.
	/// </summary>
	public string currentlyShowingInterstitialTexture="unknown";
	public string currentlyShowingbannerTexture="unknown";
	
	//misc
	public bool adDisplayPossible=true;
	/// <summary>
	/// Real-time start of the ad-data name lookup, used to bound the 8 second wait in
	/// loadAdDataFiles.
	/// </summary>
	private float adDataTryDownloadTime;


	/// <summary>
	/// Cancels every pending Invoke on this component, runs a check at once, then schedules the
	/// next one. The immediate check runs before the -1 reset below, so it sees the field values
	/// from before the reset.
	/// </summary>
	public void StartInHouseAds() //called when instance is first accessed
	{
		CancelInvoke();
		checkIfShouldShowAd();

		// Marks both slots as never shown, so the first display waits for the app-launch delay
		// from the queue head's data.
		timeLastAdShownInterstitial = -1f;
		timeLastAdShownBanner = -1f;
		//start a periodic call of the check functions
		Invoke("checkIfShouldShowAd",adCheckPeriod);
	}
	
	/// <summary>
	/// The periodic heartbeat. It cancels its own pending call and reschedules only when online. It
	/// tries the interstitial first and then the banner, and the banner branch rechecks
	/// isDisplayingInterstitial, so an interstitial shown in this pass blocks a banner in the same
	/// pass.
	/// </summary>
	public void checkIfShouldShowAd()
	{
		CancelInvoke("checkIfShouldShowAd");
		// Returning before the reschedule stops the loop while offline. It restarts only when
		// OnLevelWasLoaded, OnApplicationPause(false) or another caller runs the check again.
		if(!ConnectionChecker.isConnectedToInternet())
		{
			//don't show it
			return;
		}
		Invoke("checkIfShouldShowAd",adCheckPeriod); //check every so often again

		// The loop keeps running while display is disabled, so showing resumes within
		// adCheckPeriod after the scene enables it again.
		if(!adDisplayPossible)
		{
			return;
		}

		//check if we should show interstitial
		if(!isDisplayingInterstitial && activeInHouseAdsInterstitials.Count>0 )
		{
			// Only the queue head is tried, so lower entries wait until the head leaves the queue.
			// The ID must exist in inHouseAds, because a -1 index from getAdDataIndexFromId would
			// throw here.
			InHouseAdData ad=inHouseAds[getAdDataIndexFromId(activeInHouseAdsInterstitials[0])];
			
			// The scene passes if it is listed by name, is the test scene with TEST_SCENE on, the
			// list holds "ALL", or the list holds the current special event name from
			// InHouseAdDisplaySettings.
			if(ad.processedData.isActive && ad.processedData.isInterstitialActive && 
			   (ad.serverData.scenesInterstitialAvailable.Contains(Application.loadedLevelName) || 
		    	(Application.loadedLevelName==TEST_SCENE_NAME && TEST_SCENE) ||
			    (ad.serverData.scenesInterstitialAvailable.Contains("ALL")) || 
			    (ad.serverData.scenesInterstitialAvailable.Contains(InHouseAdDisplaySettings.Instance.CurrentSpecialEvent))))
			{
				// Example: last interstitial closed at 100 s with timeBetweenDisplays 180 gives
				// 280, so nothing shows before Time.time 280.
				if(Time.time>=nextInterstitialDisplayPossibleTime)
				{
					// InfoFeedback draws the ad, so its GUI must be loaded and no special offer
					// may be on screen.
					if(InfoFeedback.Instance!=null && InfoFeedback.Instance.checkIfFeedbackGuiLoaded() && !InfoFeedback.Instance.isSpecialOfferVisible())
					{
						showInHouseAdInterstital(ad,false);
					}
				}
			}
		}
		
		//check if we should show banner
		if(!isDisplayingInterstitial && !isDisplayingBanner && activeInHouseAdsBanners.Count>0)
		{
			// The banner branch follows the interstitial logic, using the banner scene list, the
			// isBannerActive flag and the banner timing fields.
			InHouseAdData ad=inHouseAds[getAdDataIndexFromId(activeInHouseAdsBanners[0])];

			if(ad.processedData.isActive && ad.processedData.isBannerActive && 
			   (ad.serverData.scenesBannerAvailable.Contains(Application.loadedLevelName) || 
			 	(Application.loadedLevelName==TEST_SCENE_NAME && TEST_SCENE) || 
			 	(ad.serverData.scenesBannerAvailable.Contains("ALL")) ||
				(ad.serverData.scenesBannerAvailable.Contains(InHouseAdDisplaySettings.Instance.CurrentSpecialEvent))))
			{
				// A banner also waits after each scene load. Example: a load at 40 s with a 5 s
				// delay means no banner before 45 s, even if nextBannerDisplayPossibleTime has
				// passed.
				if(Time.time>=nextBannerDisplayPossibleTime && (Time.time>timeLastLevelLoaded+showBannerOnLeveloadedDelay))
				{
					if(InfoFeedback.Instance!=null && InfoFeedback.Instance.checkIfFeedbackGuiLoaded() && !InfoFeedback.Instance.isSpecialOfferVisible())
					{
						showInHouseAdBanner(ad,false);
					}
				}
			}
		}
	}

	/// <summary>
	/// Shows the next banner texture of a campaign in rotation and records it. It refuses to show
	/// offline, and while a forced character upgrade is active in the customization or level-choice
	/// scenes.
	/// </summary>
	private void showInHouseAdBanner(InHouseAdData adData, bool clickedFromBanner)
	{
		//won't show if no internet
		if(!ConnectionChecker.isConnectedToInternet() || (PrefsKeys.getForceingCharacterUpgrade(0) && (Application.loadedLevelName==SceneManager.catCustomization || Application.loadedLevelName==SceneManager.chooseLevel))) //latter catches when buying thru cat customization to keep it out of the screen..
		{return;}

		// The stored index plus one, wrapped by the number of ready paths. Example: stored 2 with
		// 3 paths gives 3 % 3 = 0, back to the first texture. Queued banners always have at least
		// one path, because checkIfAllGraphicsReady queues them only then, so the modulo never
		// divides by zero.
		int lastShownIndex=PrefsKeysInHouseAds.getLastShownIndex(adData.serverData.ID,false);
		lastShownIndex++;
		lastShownIndex%=adData.processedData.textureBannerActivePaths.Count;


		string tPath=getTexturePath(adData.processedData.textureBannerActivePaths, lastShownIndex);
		currentlyShowingbannerTexture=getTextureNameFromPath(tPath);
		// LoadImage returns null when the file is gone. Then nothing is shown or saved, and the
		// index is not advanced, so the next check retries the same texture.
		Texture2D textureToShow=LoadImage(tPath);
		if(textureToShow!=null)
		{
			actualShowBanner(textureToShow);
			saveAdShown(false, adData, lastShownIndex, currentlyShowingbannerTexture);
		}
	}

	/// <summary>
	/// Turns a full path built by saveTextureAsReady back into its picture name:
	/// "&lt;persistentDataPath&gt;/promo_a.png" becomes "promo_a.png".
	/// </summary>
	private string getTextureNameFromPath(string path)
	{
		path=path.Replace(Application.persistentDataPath+"/", string.Empty);
		return path;
	}

	/// <summary>
	/// Same rotation as the banner, for interstitial textures. clickedFromBanner goes on to
	/// saveAdShown, which uses it to choose the analytics report and to set
	/// isDisplayingInterstitialFromBanner.
	/// </summary>
	private void showInHouseAdInterstital(InHouseAdData adData, bool clickedFromBanner)
	{
		//won't show if no internet
		if(!ConnectionChecker.isConnectedToInternet() || (PrefsKeys.getForceingCharacterUpgrade(0) && (Application.loadedLevelName==SceneManager.catCustomization || Application.loadedLevelName==SceneManager.chooseLevel))) //latter catches when buying thru cat customization to keep it out of the screen..
		{return;}


		int lastShownIndex=PrefsKeysInHouseAds.getLastShownIndex(adData.serverData.ID,true);
		lastShownIndex++;
		lastShownIndex%=adData.processedData.textureInterstitialActivePaths.Count;

		string tPath=getTexturePath(adData.processedData.textureInterstitialActivePaths, lastShownIndex);
		currentlyShowingInterstitialTexture=getTextureNameFromPath(tPath);
		Texture2D textureToShow=LoadImage(tPath);
		if(textureToShow!=null)
		{
			actualShowInterstitial(textureToShow);
			saveAdShown(true, adData, lastShownIndex, currentlyShowingInterstitialTexture, clickedFromBanner);
			// The interstitial covers the screen, so any banner is closed. This also stamps
			// timeLastAdShownBanner and recomputes timing.
			if(isDisplayingBanner)
			{
				closeBanner(); //close the banner if there is one..
			}
		}
	}


	#region manual callbacks
	/// <summary>
	/// Opens the store link of the interstitial on screen and counts the click. It records the
	/// campaign's priority under its target game once the click limit is reached, reports
	/// analytics, then takes the campaign out of the queues and rebuilds them all.
	/// </summary>
	public void interstitialClicked() //called from infofeedback
	{
		// A negative index means no interstitial has been shown yet.
		if(currentlyShowingInterstitial<0 || currentlyShowingInterstitial>inHouseAds.Count)
		{
			return;
		}
		
		string pUrl=string.Empty;
		
		// iOS players get targetUrlIOS, and every other platform gets targetUrlAndroid.
		pUrl=Application.platform==RuntimePlatform.IPhonePlayer ? inHouseAds[currentlyShowingInterstitial].serverData.targetUrlIOS : inHouseAds[currentlyShowingInterstitial].serverData.targetUrlAndroid;
		Application.OpenURL(pUrl);
		PrefsKeysInHouseAds.addAdClickedCnt(inHouseAds[currentlyShowingInterstitial].serverData.ID,true);
		// maxClickedCountInterstitial is -1 for an unlimited campaign, because saveAdInfo maps
		// values below 1 to -1, so the >=0 test skips the priority record for those. The stored
		// priority is what processAdData compares against for every campaign of the same target
		// game.
		if(PrefsKeysInHouseAds.getAdClickedCnt(inHouseAds[currentlyShowingInterstitial].serverData.ID,true)>=inHouseAds[currentlyShowingInterstitial].serverData.maxClickedCountInterstitial && inHouseAds[currentlyShowingInterstitial].serverData.maxClickedCountInterstitial>=0)
		{
			PrefsKeysInHouseAds.setHighestPriorityClickedIfPossible(inHouseAds[currentlyShowingInterstitial].serverData.targetGameName, inHouseAds[currentlyShowingInterstitial].serverData.priority);
		}
		
		if(isDisplayingInterstitialFromBanner)
		{
			// An empty special event name is reported as "NONE".
			AnalyticsController.reportInHouseAdBanner(inHouseAds[currentlyShowingInterstitial].serverData.ID, inHouseAds[currentlyShowingInterstitial].serverData.targetGameName,true, true, currentlyShowingInterstitialTexture, InHouseAdDisplaySettings.Instance.CurrentSpecialEvent!=string.Empty ? InHouseAdDisplaySettings.Instance.CurrentSpecialEvent : "NONE");
		}
		else
		{
			AnalyticsController.reportInHouseAdInterstitial(inHouseAds[currentlyShowingInterstitial].serverData.ID, inHouseAds[currentlyShowingInterstitial].serverData.targetGameName,true, currentlyShowingInterstitialTexture, InHouseAdDisplaySettings.Instance.CurrentSpecialEvent!=string.Empty ? InHouseAdDisplaySettings.Instance.CurrentSpecialEvent : "NONE");  //first is interstitial, second was clicked
		}


		// The clicked campaign is dropped from both queues at once. The full recheck that follows
		// reprocesses every campaign, and this one is queued again only if its stored counts and
		// priorities still allow it.
		desactivateAd(inHouseAds[currentlyShowingInterstitial].serverData.ID);
		recheckAllData(); //let's recheck the indexes and the process the queue..
	}
	
	
	/// <summary>
	/// Clears both queues, then reprocesses each campaign in list order. Queues refill only as each
	/// campaign's graphics are found on disk or finish downloading. The time is stamped first so
	/// the OnLevelWasLoaded throttle counts from here.
	/// </summary>
	public void recheckAllData()
	{
		lastRecheckTime=Time.time;
		if(activeInHouseAdsBanners!=null)
		{
			activeInHouseAdsBanners.RemoveRange(0,activeInHouseAdsBanners.Count);
		}
		if(activeInHouseAdsInterstitials!=null)
		{
			activeInHouseAdsInterstitials.RemoveRange(0,activeInHouseAdsInterstitials.Count);
		}
		if(inHouseAds==null || inHouseAds.Count<1)
		{
			return;
		}
		
		for(int i=0; i<inHouseAds.Count;i++)
		{
			processAdData(i);
		}
	}
	
	/// <summary>
	/// Called when the interstitial is dismissed. Stamping the close time makes timeBetweenDisplays
	/// count from closing, not from opening.
	/// </summary>
	public void interstitialClosed()
	{
		isDisplayingInterstitial=false;
		isDisplayingInterstitialFromBanner=false;
		timeLastAdShownInterstitial=Time.time;
		recheckTimingConditions();
	}
	
	
	/// <summary>
	/// Closes the banner and counts the banner click, then opens the same campaign's interstitial.
	/// That interstitial path skips the scene lists and nextInterstitialDisplayPossibleTime checked
	/// in checkIfShouldShowAd.
	/// </summary>
	public void bannerClicked()
	{
		closeBanner();
		// Checked after closeBanner, so the banner is hidden even when no banner index is
		// recorded.
		if(currentlyShowingBanner<0 || currentlyShowingBanner>inHouseAds.Count)
		{
			return;
		}
		PrefsKeysInHouseAds.addAdClickedCnt(inHouseAds[currentlyShowingBanner].serverData.ID,false);


		AnalyticsController.reportInHouseAdBanner(inHouseAds[currentlyShowingBanner].serverData.ID, inHouseAds[currentlyShowingBanner].serverData.targetGameName,true,false,currentlyShowingbannerTexture, InHouseAdDisplaySettings.Instance.CurrentSpecialEvent!=string.Empty ? InHouseAdDisplaySettings.Instance.CurrentSpecialEvent : "NONE");  //first is interstitial, second was clicked
		
		showInHouseAdInterstital(inHouseAds[currentlyShowingBanner],true);
	}

	/// <summary>
	/// Does nothing when no banner is shown, so repeated calls are harmless. The close time stamped
	/// here starts the timeBetweenDisplaysBanner wait.
	/// </summary>
	public void closeBanner()
	{
		if(!isDisplayingBanner)
		{
			return;
		}
		isDisplayingBanner=false;

		if(InfoFeedback.Instance!=null && InfoFeedback.Instance.checkIfFeedbackGuiLoaded())
		{
			InfoFeedback.Instance.hideInHouseAd_Banner();
		}

		timeLastAdShownBanner=Time.time;
		recheckTimingConditions();
	}
	#endregion

	#region displaying interstitial/banner
	/// <summary>
	/// Persists the rotation index and display count, sets the display state, reports analytics and
	/// remembers which campaign is on screen. It then removes the campaign ID from both queues and
	/// reprocesses the campaign, so the updated counts decide whether it is queued again and where.
	/// </summary>
	private void saveAdShown(bool isInterstitial, InHouseAdData adData, int shownIndex, string texname, bool isInterstitialFromBanner=false)
	{
		PrefsKeysInHouseAds.setLastShownIndex(adData.serverData.ID,shownIndex, isInterstitial);

		PrefsKeysInHouseAds.addAdDisplayedCnt(adData.serverData.ID,isInterstitial);
		if(isInterstitial)
		{
			timeLastAdShownInterstitial=Time.time;
			// Campaigns flagged saveTimeAsInterstitial also pass the show on to
			// AdvancedAds.SaveAdShown.
			if(adData.serverData.saveTimeAsInterstitial)
			{
				AdvancedAds.Instance.SaveAdShown(false); //save the time
			}
			isDisplayingInterstitialFromBanner=isInterstitialFromBanner;
			isDisplayingInterstitial=true;

			if(isDisplayingInterstitialFromBanner)
			{
				AnalyticsController.reportInHouseAdBanner(adData.serverData.ID, adData.serverData.targetGameName,false,true, texname, InHouseAdDisplaySettings.Instance.CurrentSpecialEvent!=string.Empty ? InHouseAdDisplaySettings.Instance.CurrentSpecialEvent : "NONE");
			}
			else
			{
				AnalyticsController.reportInHouseAdInterstitial(adData.serverData.ID, adData.serverData.targetGameName,false, texname, InHouseAdDisplaySettings.Instance.CurrentSpecialEvent!=string.Empty ? InHouseAdDisplaySettings.Instance.CurrentSpecialEvent : "NONE");
			}

			// Must be set before the processAdData call below, because checkIfAllGraphicsReady
			// compares against currentlyShowingInterstitial to decide whether to place the
			// campaign at the end of the queue.
			currentlyShowingInterstitial=getAdDataIndexFromId(adData.serverData.ID);
		}
		else
		{
			timeLastAdShownBanner=Time.time;
			isDisplayingBanner=true;
			currentlyShowingBanner=getAdDataIndexFromId(adData.serverData.ID);

			AnalyticsController.reportInHouseAdBanner(adData.serverData.ID,adData.serverData.targetGameName,false,false,texname, InHouseAdDisplaySettings.Instance.CurrentSpecialEvent!=string.Empty ? InHouseAdDisplaySettings.Instance.CurrentSpecialEvent : "NONE");  //first is interstitial, second was clicked 
		}
		
		// Both queues lose the ID even when only one kind was shown. The reprocessing right after
		// queues it again for whichever kinds remain active.
		activeInHouseAdsInterstitials.Remove(adData.serverData.ID);
		activeInHouseAdsBanners.Remove(adData.serverData.ID);
		// processAdData ignores -1, so this is harmless when no interstitial has been shown yet.
		processAdData(currentlyShowingInterstitial);  //reprocess current ad data as its shown count has changed
		if(!isInterstitial)
		{
			processAdData(currentlyShowingBanner);  //reprocess current ad data as its shown count has changed
		}
		recheckTimingConditions();
		
	}
	
	
	
	/// <summary>
	/// Callers have already checked that the InfoFeedback GUI is loaded.
	/// </summary>
	private void actualShowInterstitial(Texture2D textureToShow)
	{
		InfoFeedback.Instance.showInHouseAd_Interstitial(textureToShow);

	}
	
	private void actualShowBanner(Texture2D textureToShow)
	{			
		string sname=Application.loadedLevelName;

		BannerAnchor anchor=InHouseAdDisplaySettings.Instance.getBannerAnchorForSceneOrOverrideWithEvent(sname);

		InfoFeedback.Instance.showInHouseAd_Banner(textureToShow);
	}
	
	/// <summary>
	/// Returns the path at showIndex, or "error" for a null or empty list. showIndex must already
	/// be in range, as the callers' modulo makes it.
	/// </summary>
	private string getTexturePath(List<string> paths, int showIndex)
	{
		if(paths==null || paths.Count<1)
		{
			return "error";
		}
		
		return paths[showIndex];
	}
	#endregion
	
	#region downloading ad data/textures


	/// <summary>
	/// Starts one download coroutine per URL, all running at once. The order in which they finish
	/// decides the order in which new campaigns are appended to inHouseAds.
	/// </summary>
	private void loadAdData(List<string> adDataUrls)
	{
		//iterate all urls
		for(int i=0; i<adDataUrls.Count;i++)
		{
			AnalyticsController.reportInHouseAdLoadAdDataAttempt(getFilenameFromUrl(adDataUrls[i]));
			StartCoroutine(downloadAdInfo(adDataUrls[i]));
		}
	}


	/// <summary>
	/// Entry point for loading campaigns by file name. A null or empty list does nothing.
	/// </summary>
	public void loadAdDataNames(List<string> adDataNames)
	{
		if(adDataNames==null || adDataNames.Count<1)
		{
			return;
		}
		adDataTryDownloadTime=Time.realtimeSinceStartup;
		StartCoroutine(loadAdDataFiles(adDataNames));
	}

	/// <summary>
	/// Waits up to 8 seconds of real time, which timeScale does not affect, for BrainCloudFiles to
	/// have its file list. After a timeout it gives up without loading anything. Names that resolve
	/// to no URL are dropped.
	/// </summary>
	IEnumerator loadAdDataFiles(List<string> adDataNames)
	{
		while(!BrainCloudFiles.Instance.filesDownloaded && Time.realtimeSinceStartup<adDataTryDownloadTime+8f)
		{
			yield return null;
		}
		
		if(BrainCloudFiles.Instance.filesDownloaded)
		{
			//files have been downloaded from braincloud, we need to match names and load ad datas
			List<string> temp_urls= new List<string>();
			for(int i=0; i<adDataNames.Count; i++)
			{
				string newUrl=BrainCloudFiles.Instance.getFileUrlFromName(adDataNames[i]);
				if(newUrl!=string.Empty && newUrl!=null)
				{
					temp_urls.Add(newUrl);
				}
			}
			loadAdData(temp_urls);
		}
	}
	
	/// <summary>
	/// Polls the request once per frame. On success it parses the body and passes it to saveAdInfo.
	/// Success is reported even when parsing yields null.
	/// </summary>
	IEnumerator downloadAdInfo (string url) 
	{
		WWW www = new WWW(url);
		
		// wait for download to complete
		while (!www.isDone) 
		{
			yield return null;
		}
		
		if (www.error == null) 
		{
			string responseData = www.text;
			JsonData json_data = JsonMapper.ToObject(responseData);
			if(json_data!=null)
			{
				saveAdInfo(json_data);
			}
			
			AnalyticsController.reportInHouseAdLoadAdDataSuccess(url);
		}
		else
		{
			AnalyticsController.reportInHouseAdLoadAdDataFailure(url);
		}
	}

	/// <summary>
	/// Returns the last '/'-separated piece: "dir/sub/ads.json" gives "ads.json". Split always
	/// returns at least one element, so the length test always passes.
	/// </summary>
	private string getFilenameFromUrl(string url)
	{
		string [] urlPieces=url.Split(new char[] { '/' });
		if(urlPieces.Length>0)
		{
			url=urlPieces[urlPieces.Length-1];
		}
		return url;
	}
	#endregion
	#region gottenadinfo
	/// <summary>
	/// Linear search returning the first campaign with this ID, or null when none matches or the
	/// list is empty.
	/// </summary>
	private InHouseAdData getAdDataFromId(string id)
	{
		if(inHouseAds==null || inHouseAds.Count<1)
		{
			return null;
		}
		for(int i=0; i<inHouseAds.Count; i++)
		{
			if(inHouseAds[i].serverData.ID==id)
			{
				return inHouseAds[i];
			}
		}
		return null;
	}

	/// <summary>
	/// Position of the first campaign with this ID, or -1. Several callers index inHouseAds with
	/// the result directly, so they rely on the ID being present.
	/// </summary>
	private int getAdDataIndexFromId(string id)
	{
		if(inHouseAds==null || inHouseAds.Count<1)
		{
			return -1;
		}
		for(int i=0; i<inHouseAds.Count; i++)
		{
			if(inHouseAds[i].serverData.ID==id)
			{
				return i;
			}
		}
		return -1;
	}

	/// <summary>
	/// Reads every field of one campaign JSON and returns at the first missing required key. For a
	/// known ID, data is the list entry itself, so fields already read stay changed after such a
	/// return. A new campaign is added to inHouseAds only when the final "conditions" key is
	/// present.
	/// </summary>
	private void saveAdInfo(JsonData jsonData)
	{
		//called after data is downloaded
		//first we check if this ad exists so we take the existing one
		
		string id;
		IDictionary jsonDict=BrainCloudJsonHelper.getDictionaryFromJsonData(jsonData);
		if(BrainCloudJsonHelper.tDictionaryContainsKey(jsonDict, "ID"))
		{
			// The ID is read first so an existing entry can be found and updated instead of
			// duplicated.
			id=jsonData["ID"].ToString();
		}
		else
		{
			return;
		}
		
		
		
		//these are server values..
		int ind=getAdDataIndexFromId(id);
		InHouseAdData data=getAdDataFromId(id);
		if(data==null)
		{
			data=new InHouseAdData();
			data.serverData=new InHouseAdData.InHouseAdServerData();
			data.processedData=new InHouseAdData.InHouseAdProcessedData();
		}
		tempAdData=data;
		
		if(BrainCloudJsonHelper.tDictionaryContainsKey(jsonDict, "targetGameName"))
		{
			data.serverData.targetGameName=jsonData["targetGameName"].ToString();
		}
		else
		{
			return;
		}
		
		if(BrainCloudJsonHelper.tDictionaryContainsKey(jsonDict, "ID"))
		{
			data.serverData.ID=jsonData["ID"].ToString(); 
		}
		else
		{
			return;
		}
		
		
		if(BrainCloudJsonHelper.tDictionaryContainsKey(jsonDict, "priority"))
		{
			// int.Parse throws on non-integer text, which ends the download coroutine before the
			// campaign is stored.
			data.serverData.priority=int.Parse(jsonData["priority"].ToString());
		}
		else
		{
			return;
		}
		
		
		if(BrainCloudJsonHelper.tDictionaryContainsKey(jsonDict, "allowMixingInterstitialWithLowerPriority"))
		{
			// Flags are 0/1 integers, and only exactly 1 counts as true.
			data.serverData.allowMixingInterstitialWithLowerPriority=int.Parse(jsonData["allowMixingInterstitialWithLowerPriority"].ToString())==1 ? true : false;
		}
		else
		{
			return;
		}
		
		
		if(BrainCloudJsonHelper.tDictionaryContainsKey(jsonDict, "allowMixingBannerWithLowerPriority"))
		{
			data.serverData.allowMixingBannerWithLowerPriority=int.Parse(jsonData["allowMixingBannerWithLowerPriority"].ToString())==1 ? true : false;
		}
		else
		{
			return;
		}
		
		
		if(BrainCloudJsonHelper.tDictionaryContainsKey(jsonDict, "texturesBaseUrl"))
		{
			data.serverData.texturesBaseUrl=jsonData["texturesBaseUrl"].ToString();
		}
		else
		{
			return;
		}
		
		if(BrainCloudJsonHelper.tDictionaryContainsKey(jsonDict, "textureInterstitialNames"))
		{
			// Names arrive as one comma-separated string, split with empty pieces dropped.
			data.serverData.textureInterstitialNames= separateListOfStringsWithComma(jsonData["textureInterstitialNames"].ToString());
		}
		else
		{
			return;
		}	
		
		if(BrainCloudJsonHelper.tDictionaryContainsKey(jsonDict, "textureBannerNames"))
		{
			data.serverData.textureBannerNames= separateListOfStringsWithComma(jsonData["textureBannerNames"].ToString());
		}
		else
		{
			return;
		}
		
		if(BrainCloudJsonHelper.tDictionaryContainsKey(jsonDict, "scenesInterstitialAvailable"))
		{
			data.serverData.scenesInterstitialAvailable= separateListOfStringsWithComma(jsonData["scenesInterstitialAvailable"].ToString());
		}
		else
		{
			return;
		}
		
		if(BrainCloudJsonHelper.tDictionaryContainsKey(jsonDict, "scenesBannerAvailable"))
		{
			data.serverData.scenesBannerAvailable= separateListOfStringsWithComma(jsonData["scenesBannerAvailable"].ToString());
		}
		else
		{
			return;
		}
		
		if(BrainCloudJsonHelper.tDictionaryContainsKey(jsonDict, "showFreeUsers"))
		{
			data.serverData.showFreeUsers=int.Parse(jsonData["showFreeUsers"].ToString())==1 ? true : false;
		}
		else
		{
			return;
		}
		
		
		if(BrainCloudJsonHelper.tDictionaryContainsKey(jsonDict, "showPaidUsers"))
		{
			data.serverData.showPaidUsers=int.Parse(jsonData["showPaidUsers"].ToString())==1 ? true : false;
		}
		else
		{
			return;
		}
		
		if(BrainCloudJsonHelper.tDictionaryContainsKey(jsonDict, "targetUrlIOS"))
		{
			data.serverData.targetUrlIOS=jsonData["targetUrlIOS"].ToString();
		}
		else
		{
			return;
		}
		
		if(BrainCloudJsonHelper.tDictionaryContainsKey(jsonDict, "targetUrlAndroid"))
		{
			data.serverData.targetUrlAndroid=jsonData["targetUrlAndroid"].ToString();
		}
		else
		{
			return;
		}
		
		if(BrainCloudJsonHelper.tDictionaryContainsKey(jsonDict, "timeFromAppLaunch"))
		{
			data.serverData.timeFromAppLaunch=float.Parse(jsonData["timeFromAppLaunch"].ToString());
		}
		else
		{
			return;
		}
		
		if(BrainCloudJsonHelper.tDictionaryContainsKey(jsonDict, "timeBetweenDisplays"))
		{
			data.serverData.timeBetweenDisplays=float.Parse(jsonData["timeBetweenDisplays"].ToString());
		}
		else
		{
			return;
		}
		
		if(BrainCloudJsonHelper.tDictionaryContainsKey(jsonDict, "timeFromAppLaunchBanner"))
		{
			data.serverData.timeFromAppLaunchBanner=float.Parse(jsonData["timeFromAppLaunchBanner"].ToString());
		}
		else
		{
			return;
		}
		
		if(BrainCloudJsonHelper.tDictionaryContainsKey(jsonDict, "timeBetweenDisplaysBanner"))
		{
			data.serverData.timeBetweenDisplaysBanner=float.Parse(jsonData["timeBetweenDisplaysBanner"].ToString());
		}
		else
		{
			return;
		}
		
		if(BrainCloudJsonHelper.tDictionaryContainsKey(jsonDict, "saveTimeAsInterstitial"))
		{
			data.serverData.saveTimeAsInterstitial=int.Parse(jsonData["saveTimeAsInterstitial"].ToString())==1 ? true : false;
		}
		else
		{
			return;
		}
		
		if(BrainCloudJsonHelper.tDictionaryContainsKey(jsonDict, "timeFromInterstitial"))
		{
			data.serverData.timeFromInterstitial=float.Parse(jsonData["timeFromInterstitial"].ToString());
		}
		else
		{
			return;
		}
		
		if(BrainCloudJsonHelper.tDictionaryContainsKey(jsonDict, "maxDisplayCountInterstitial"))
		{
			data.serverData.maxDisplayCountInterstitial=int.Parse(jsonData["maxDisplayCountInterstitial"].ToString());
		}
		else
		{
			return;
		}
		
		if(BrainCloudJsonHelper.tDictionaryContainsKey(jsonDict, "maxDisplayCountBanner"))
		{
			data.serverData.maxDisplayCountBanner=int.Parse(jsonData["maxDisplayCountBanner"].ToString());
		}
		else
		{
			return;
		}
		
		if(BrainCloudJsonHelper.tDictionaryContainsKey(jsonDict, "maxClickedCountBanner"))
		{
			data.serverData.maxClickedCountBanner=int.Parse(jsonData["maxClickedCountBanner"].ToString());
		}
		else
		{
			return;
		}
		
		if(BrainCloudJsonHelper.tDictionaryContainsKey(jsonDict, "maxClickedCountInterstitial"))
		{
			// A limit below 1 becomes -1, meaning unlimited. A missing key gives 1, so one click
			// reaches the limit.
			data.serverData.maxClickedCountInterstitial=int.Parse(jsonData["maxClickedCountInterstitial"].ToString());
			if(data.serverData.maxClickedCountInterstitial<1)
			{
				data.serverData.maxClickedCountInterstitial=-1;
			}
		}
		else
		{
			// Unlike every other field, a missing click limit does not stop parsing.
			data.serverData.maxClickedCountInterstitial=1;
		}


		if(BrainCloudJsonHelper.tDictionaryContainsKey(jsonDict, "conditions"))
		{
			data.serverData.conditions=getConditionsFromConditionsList(jsonData["conditions"]);


			// A reload replaces only serverData, keeping processedData with its ready paths and
			// pending download lists.
			if(inHouseAds!=null && ind>=0 && inHouseAds.Count >= ind+1)   //if we're reloading an ad that already exists...
			{
				//some of the data would be lost if we simply overwrote the array entry
				inHouseAds[ind].serverData=data.serverData;      //with server data we should only overwrite the server stuff
			}
			else
			{
				if(inHouseAds==null)
				{
					inHouseAds=new  List<InHouseAdData>();
				}
				inHouseAds.Add(data);
			}
		}
		

		// Looks the index up again, because a new campaign was just appended. It is -1 if the
		// campaign was never added, and processAdData then returns at once.
		processAdData(getAdDataIndexFromId(data.serverData.ID));
	
	}

	/// <summary>
	/// Decides whether one campaign may run. Any campaign-wide check that fails calls desactivateAd
	/// and returns. Other checks switch off only the banner or the interstitial. A surviving
	/// campaign gets its texture names queued for lookup. isActive stays false here and is set only
	/// by checkIfAllGraphicsReady once its graphics are ready.
	/// </summary>
	private void processAdData(int dataIndex)
	{
		if(inHouseAds==null || dataIndex<0 || dataIndex>=inHouseAds.Count) //or out of array bounds
		{
			return;
		}

		// Flags start from interstitial and banner on, then each check below can only turn them
		// off.
		InHouseAdData ad=inHouseAds[dataIndex];

		ad.processedData.isActive=false;
		ad.processedData.isBannerActive=true;
		ad.processedData.isInterstitialActive=true;
		
		//check showFree/showPaid
		if((ad.serverData.showFreeUsers && PrefsKeysMain.getInapsBought(0)==0) || 
		   (ad.serverData.showPaidUsers && PrefsKeysMain.getInapsBought(0)>0))
		{
			//that's ok..
		}
		else
		{
			// Reached when the player is neither a non-buyer allowed by showFreeUsers nor a buyer
			// allowed by showPaidUsers.
			desactivateAd(ad.serverData.ID);
			return;
		}
		
		
		// With ads turned off in player prefs, only campaigns allowed for paid users survive.
		if(PrefsKeysMain.getAdsEnabled()==false && !ad.serverData.showPaidUsers)
		{
			desactivateAd(ad.serverData.ID);
			return;
		}
			
		// Keyed by the target game, as interstitialClicked stores it. An ad stays eligible only
		// while the stored value is strictly greater than its own priority.
		if(PrefsKeysInHouseAds.getHighestPriorityClicked(ad.serverData.targetGameName)<=ad.serverData.priority)
		{
			desactivateAd(ad.serverData.ID);
			return;
		}


		//check conditions///////////////////

		//check gameplaytimes
		if(ad.serverData.conditions.minTimeGameplay>0 && ad.serverData.conditions.minTimeGameplay>PrefsKeysMain.getTotalTimePlayed(0f))
		{
			// A zero minimum means no lower bound. Example: minimum 30 with 20 played deactivates
			// the campaign.
			desactivateAd(ad.serverData.ID);
			return;
		}

		if(ad.serverData.conditions.maxTimeGameplay>0 && ad.serverData.conditions.maxTimeGameplay<=PrefsKeysMain.getTotalTimePlayed(0f))
		{
			// The maximum is exclusive: maximum 60 with exactly 60 played deactivates the
			// campaign.
			desactivateAd(ad.serverData.ID);
			return;
		}

		//get current version check the versions
		if(ad.serverData.conditions.minVersion!=0 && ad.serverData.conditions.minVersion>PrefsKeysMain.getCurrentVersion(1000) || 
		   (ad.serverData.conditions.maxVersion!=0 && ad.serverData.conditions.maxVersion<PrefsKeysMain.getCurrentVersion(1000)))
		{
			// Zero means no bound. A "=X" condition sets both bounds to X, so only version X
			// passes.
			desactivateAd(ad.serverData.ID);
			return;
		}


		//last play times
		if(PrefsKeysMain.getInapsBought(0)>0)
		{
			//check last buy times
			float timeSinceLastBuyInMinutes= PrefsKeysMain.getTotalTimePlayed(0f)-PrefsKeysMain.getLastInappGameplayTime(0f);
			
			
			//check gameplaytimes
			if(ad.serverData.conditions.minTimeSinceLastInapp>0 && ad.serverData.conditions.minTimeSinceLastInapp>timeSinceLastBuyInMinutes)
			{
				// Purchase timing applies only to buyers: time since the last purchase is total
				// play time minus play time at that purchase. Example: 500 - 420 = 80, so a
				// minimum of 100 deactivates the campaign.
				desactivateAd(ad.serverData.ID);
				return;
			}
			
			if(ad.serverData.conditions.maxTimeSinceLastInapp>0 && ad.serverData.conditions.maxTimeSinceLastInapp<=timeSinceLastBuyInMinutes)
			{
				// Exclusive maximum: a maximum of 80 with 80 elapsed deactivates the campaign.
				desactivateAd(ad.serverData.ID);
				return;
			}
		}

		/////conditions end///////


		
		if(PrefsKeysInHouseAds.getAdClickedCnt(ad.serverData.ID,true)>=ad.serverData.maxClickedCountInterstitial && ad.serverData.maxClickedCountInterstitial>0)
		{
			// Only a positive limit counts here, and -1 means unlimited.
			desactivateAd(ad.serverData.ID);
			return;
		}
		
		if(PrefsKeysInHouseAds.getHighestPriorityClicked(ad.serverData.targetGameName)<=ad.serverData.priority)
		{
			desactivateAd(ad.serverData.ID);
			return;
		}
		
		if(PrefsKeysInHouseAds.getAdClickedCnt(ad.serverData.ID,false)>ad.serverData.maxClickedCountBanner && ad.serverData.maxClickedCountBanner>-1)
		{
			// The banner stops once its clicks exceed the limit. With a limit of 2 it still runs
			// after 2 clicks and stops after 3.
			ad.processedData.isBannerActive=false;
		}
		
		if(PrefsKeysInHouseAds.getAdClickedCnt(ad.serverData.ID,true)>ad.serverData.maxClickedCountInterstitial && ad.serverData.maxClickedCountInterstitial>-1)
		{
			ad.processedData.isBannerActive=false;
		}
		
		if((ad.serverData.maxDisplayCountBanner<PrefsKeysInHouseAds.getAdDisplayedCnt(ad.serverData.ID,false) && ad.serverData.maxDisplayCountBanner>-1) || 
		   ad.serverData.textureBannerNames.Count<1)
		{
			// The banner stops when its displays exceed the limit (limit 3: off after 4 displays),
			// or when it has no textures.
			ad.processedData.isBannerActive=false;
		}
		
		if(ad.serverData.textureInterstitialNames.Count<1)
		{
			// A campaign without interstitial textures is dropped entirely, even if it has banner
			// textures.
			desactivateAd(ad.serverData.ID);
			return;
		}
		
		if((ad.serverData.maxDisplayCountInterstitial<=PrefsKeysInHouseAds.getAdDisplayedCnt(ad.serverData.ID,true) && ad.serverData.maxDisplayCountInterstitial>-1))
		{
			// Here reaching the limit is enough: limit 3 turns the interstitial off after 3
			// displays.
			ad.processedData.isInterstitialActive=false;
		}
		
		// An empty scene list switches that ad kind off, since it could never match a scene.
		if(ad.serverData.scenesInterstitialAvailable.Count<1)
		{
			ad.processedData.isInterstitialActive=false;
		}
		
		if(ad.serverData.scenesBannerAvailable.Count<1)
		{
			ad.processedData.isBannerActive=false;
		}



		//all okay...

		if(ad.processedData.isBannerActive && ad.serverData.textureBannerNames!=null)
		{
			for(int i=0; i<ad.serverData.textureBannerNames.Count;i++)
			{
				ad.processedData.texturesBannerNamesToDownload.Add(ad.serverData.textureBannerNames[i]);
			}
		}
		
		// The interstitial pending list is rebuilt from the server names on each pass.
		ad.processedData.textureInterstitialNamesToDownload=new List<string>();
		if(ad.serverData.textureInterstitialNames!=null)
		{
			for(int i=0; i<ad.serverData.textureInterstitialNames.Count;i++)
			{
				ad.processedData.textureInterstitialNamesToDownload.Add(ad.serverData.textureInterstitialNames[i]);
			}
		}
		
		inHouseAds[dataIndex]=ad;
		
		// Processing continues with the file lookup, which may queue the campaign at once if its
		// files are already on disk.
		locateOrDownloadGraphics(dataIndex);


	}

	/// <summary>
	/// Sends each pending texture name either to saveTextureAsReady, when the file is already on
	/// disk, or to a download. The names are copied into tempDownload first because
	/// saveTextureAsReady removes them from the pending list, and removing from a List while
	/// iterating it with foreach throws.
	/// </summary>
	private void locateOrDownloadGraphics(int dataIndex)
	{
		List<string> tempDownload=new List<string>();

		//first interstitial graphics
		foreach(var downloadName in inHouseAds[dataIndex].processedData.textureInterstitialNamesToDownload)
		{
			tempDownload.Add(downloadName);
		}
		foreach(var downloadName in tempDownload)
		{
			if(checkIfPictureExists(downloadName))
			{
				saveTextureAsReady(dataIndex, true, downloadName);
			}
			else
			{
				AnalyticsController.reportInHouseAdLoadGraphicsAttempt(inHouseAds[dataIndex].serverData.ID, downloadName);
				downloadImgIfExists(downloadName, dataIndex, true);
			}
		}
		
		//next banner graphics
		tempDownload.RemoveRange(0,tempDownload.Count);
		// The same is done for banner names, reusing the cleared temporary list.
		foreach(var downloadName in inHouseAds[dataIndex].processedData.texturesBannerNamesToDownload)
		{
			tempDownload.Add(downloadName);		
		}
		
		foreach(var downloadName in tempDownload)
		{
			if(checkIfPictureExists(downloadName))
			{
				saveTextureAsReady(dataIndex, false, downloadName);
			}
			else
			{
				AnalyticsController.reportInHouseAdLoadGraphicsAttempt(inHouseAds[dataIndex].serverData.ID, downloadName);
				downloadImgIfExists(downloadName, dataIndex, false);
			}
		}
	}

	/// <summary>
	/// Moves a picture from the pending list to the list of ready full paths, without duplicates,
	/// then tests whether the campaign can be queued.
	/// </summary>
	private void saveTextureAsReady(int dataIndex, bool isInterstitial, string pictureName)
	{
		string path=Application.persistentDataPath+"/"+pictureName;
		//remove from tempdownload
		if(isInterstitial)
		{
			if(inHouseAds[dataIndex].processedData.textureInterstitialNamesToDownload.Contains(pictureName))
			{
				inHouseAds[dataIndex].processedData.textureInterstitialNamesToDownload.Remove(pictureName);
			}
			if(!inHouseAds[dataIndex].processedData.textureInterstitialActivePaths.Contains(path))
			{
				inHouseAds[dataIndex].processedData.textureInterstitialActivePaths.Add(path);
			}
		}
		else
		{
			if(inHouseAds[dataIndex].processedData.texturesBannerNamesToDownload.Contains(pictureName))
			{
				inHouseAds[dataIndex].processedData.texturesBannerNamesToDownload.Remove(pictureName);
			}
			if(!inHouseAds[dataIndex].processedData.textureBannerActivePaths.Contains(path))
			{
				inHouseAds[dataIndex].processedData.textureBannerActivePaths.Add(path);
			}
		}
		checkIfAllGraphicsReady(dataIndex);
	}

	/// <summary>
	/// Drops a failed picture from the pending list without adding a path. The campaign can still
	/// become ready on its remaining pictures.
	/// </summary>
	private void saveTextureAsError(int dataIndex, bool isInterstitial, string pictureName)
	{
		string path=Application.persistentDataPath+"/"+pictureName;
		//remove from tempdownload
		if(isInterstitial)
		{
			if(inHouseAds[dataIndex].processedData.textureInterstitialNamesToDownload.Contains(pictureName))
			{
				inHouseAds[dataIndex].processedData.textureInterstitialNamesToDownload.Remove(pictureName);
			}

		}
		else
		{
			if(inHouseAds[dataIndex].processedData.texturesBannerNamesToDownload.Contains(pictureName))
			{
				inHouseAds[dataIndex].processedData.texturesBannerNamesToDownload.Remove(pictureName);
			}

		}
		checkIfAllGraphicsReady(dataIndex);
	}

	/// <summary>
	/// Marks a kind ready once nothing of it is pending and at least one path exists. Queuing is
	/// gated on interstitial readiness: if banner graphics finish first, nothing is queued until
	/// the interstitial is ready. The ready flags are never cleared here.
	/// </summary>
	private void checkIfAllGraphicsReady(int dataIndex)
	{
		if(inHouseAds[dataIndex].processedData.textureInterstitialNamesToDownload.Count==0 && inHouseAds[dataIndex].processedData.textureInterstitialActivePaths.Count>0)
		{
			inHouseAds[dataIndex].processedData.allGraphicsLoadedInterstitial=true;
		}
		
		if(inHouseAds[dataIndex].processedData.texturesBannerNamesToDownload.Count==0 && inHouseAds[dataIndex].processedData.textureBannerActivePaths.Count>0)
		{
			inHouseAds[dataIndex].processedData.allGraphicsLoadedBanner=true;
		}
		
		if(inHouseAds[dataIndex].processedData.allGraphicsLoadedInterstitial)
		{	
			if(inHouseAds[dataIndex].processedData.isInterstitialActive || inHouseAds[dataIndex].processedData.isBannerActive)
			{
				inHouseAds[dataIndex].processedData.isActive=true;
				if(inHouseAds[dataIndex].processedData.isInterstitialActive)
				{
					// placeOnEnd is true only for the campaign now on screen whose mixing flag is
					// set. It then goes to the back of the queue, so other campaigns get a turn
					// before it repeats.
					addActiveCampaign(true, inHouseAds[dataIndex].serverData.ID, currentlyShowingInterstitial==dataIndex && (inHouseAds[dataIndex].serverData.allowMixingInterstitialWithLowerPriority ? true : false)); //also test whether this campaign is currently being shown
				}
			}
			if(inHouseAds[dataIndex].processedData.allGraphicsLoadedBanner && inHouseAds[dataIndex].processedData.isBannerActive)
			{
				inHouseAds[dataIndex].processedData.isActive=true;
				addActiveCampaign(false, inHouseAds[dataIndex].serverData.ID, currentlyShowingBanner==dataIndex && (inHouseAds[dataIndex].serverData.allowMixingBannerWithLowerPriority ? true : false)); //also test whether this campaign is currently being shown
			}
		}
	}

	/// <summary>
	/// Ignores an ID that is already queued. Otherwise it appends the ID when the queue is empty or
	/// placeOnEnd is set, and in all other cases inserts it after the last entry whose priority
	/// number is less than or equal to its own. Example: priorities [1,3,5] plus a new 3 gives
	/// [1,3,new 3,5], and a new 0 goes to the front. AddObjectAtIndex may return a new list, so the
	/// field is reassigned.
	/// </summary>
	private void addActiveCampaign(bool isInterstitial, string id, bool placeOnEnd=false)
	{
		if(isInterstitial)
		{
			//first check if not already added
			if(!activeInHouseAdsInterstitials.Contains(id))
			{
				if(activeInHouseAdsInterstitials.Count==0 || placeOnEnd) //we should always place on end if campaign being displayed currently is being smashed by higher priority
				{
					activeInHouseAdsInterstitials.Add(id);
				}
				else
				{
					//sort them! 
					activeInHouseAdsInterstitials=AddObjectAtIndex(activeInHouseAdsInterstitials, id, getLastAdIndexWithHigherPriority(inHouseAds[getAdDataIndexFromId(id)].serverData.priority,true)+1);
				}
			}
		}
		else
		{
			//banner activation
			if(!activeInHouseAdsBanners.Contains(id))
			{
				if(activeInHouseAdsBanners.Count==0  || placeOnEnd) //we should always place on end if campaign being displayed currently is being smashed by higher priority
				{
					activeInHouseAdsBanners.Add(id);
				}
				else
				{
					activeInHouseAdsBanners=AddObjectAtIndex(activeInHouseAdsBanners, id, getLastAdIndexWithHigherPriority(inHouseAds[getAdDataIndexFromId(id)].serverData.priority,false)+1);
				}
			}
		}
		
		// The queue heads may have changed, so the next allowed times are recomputed.
		recheckTimingConditions(); //as it depends on activeCampaigns
	}
	
	/// <summary>
	/// Derives the next allowed display time from each queue head. An empty queue pushes it 999999
	/// seconds past now. Before the first show the head's timeFromAppLaunch is used as an absolute
	/// Time.time: a value of 120 allows nothing before 120 s into the session. After a show, the
	/// wait counts from the last show or close.
	/// </summary>
	private void recheckTimingConditions()
	{
		//take the first ad data of each queue and use its delay
		int interstLat=-1;
		if(activeInHouseAdsInterstitials.Count<1)
		{
			//make it so no interstitial is displayed yet
			nextInterstitialDisplayPossibleTime=999999f+Time.time;
		}
		else
		{
			InHouseAdData dd=inHouseAds[getAdDataIndexFromId(activeInHouseAdsInterstitials[0])];
			
			//we need the time to be either x seconds since last shown, or after app launch (xx seconds)
			if(timeLastAdShownInterstitial<0) //not updated, means that none shown yet
			{
				nextInterstitialDisplayPossibleTime=dd.serverData.timeFromAppLaunch;
			}
			else
			{
				nextInterstitialDisplayPossibleTime=dd.serverData.timeBetweenDisplays+timeLastAdShownInterstitial;
			}
		}

		 
		if(activeInHouseAdsBanners.Count<1)
		{
			//make it so no banner is displayed yet
			nextBannerDisplayPossibleTime=999999f+Time.time;
		}
		else
		{
			InHouseAdData dd=inHouseAds[getAdDataIndexFromId(activeInHouseAdsBanners[0])];
			
			//we need the time to be either x seconds since last shown, or after app launch (xx seconds)
			if(timeLastAdShownBanner<0) //not updated, means that none shown yet
			{
				nextBannerDisplayPossibleTime=dd.serverData.timeFromAppLaunchBanner;
			}
			else
			{
				nextBannerDisplayPossibleTime=dd.serverData.timeBetweenDisplaysBanner+timeLastAdShownBanner;
			}
		}
		
	}


	/// <summary>
	/// Scans the queue from the back and returns the index of the last entry whose priority number
	/// is less than or equal to the given one, or -1 for an empty queue or when every entry is
	/// larger.
	/// </summary>
	private int getLastAdIndexWithHigherPriority(int priority, bool isInterstitial)
	{
		if(isInterstitial)
		{	
			if(activeInHouseAdsInterstitials.Count==0)
			{
				return -1;
			}
			
			for(int i=activeInHouseAdsInterstitials.Count-1; i>=0; i--)
			{
				if(inHouseAds[getAdDataIndexFromId(activeInHouseAdsInterstitials[i])].serverData.priority<=priority)
				{
					return i;
				}
			}
			
			return -1;
		}
		else
		{
			if(activeInHouseAdsBanners.Count==0)
			{
				return -1;
			}
			
			for(int i=activeInHouseAdsBanners.Count-1; i>=0; i--)
			{
				if(inHouseAds[getAdDataIndexFromId(activeInHouseAdsBanners[i])].serverData.priority<=priority)
				{
					return i;
				}
			}
			
			return -1;
		}
	}




	/// <summary>
	/// An index at or past the end appends to the same list and returns it. A smaller index builds
	/// and returns a new list with the object inserted there. A null list is replaced by a new one.
	/// </summary>
	private List<string> AddObjectAtIndex(List<string> objList, string obj, int index)
	{
		if(objList==null)
		{
			objList=new List<string>();
		}
		
		if(index>=objList.Count)
		{
			objList.Add(obj);
			return objList;
		}
		
		List<string> temp=new  List<string>();
		for(int i=0; i<index; i++)
		{
			temp.Add(objList[i]);
		}
		temp.Add(obj);
		for(int i=index; i<objList.Count; i++)
		{
			temp.Add(objList[i]);
		}
		return temp;
	}
	
	/// <summary>
	/// Inserts newObject right after the first occurrence of behindObject, or at the front when
	/// that object is absent.
	/// </summary>
	private List<string> PutObjectBehind(List<string> objList,string behindObject,string newObject)
	{
		for(int i=0; i<objList.Count;i++)
		{
			if(objList[i]==behindObject)
			{
				//keep the object behind the previous ones..
				objList=AddObjectAtIndex(objList, newObject, i+1);
				return objList;
			}
		}
		objList=AddObjectAtIndex(objList, newObject, 0);
		return objList;
	}

	private void disableIOSBackupFlag(string path)
	{
	}

	#endregion

	/// <summary>
	/// Does nothing when BrainCloudFiles has no file list yet or does not know the name. The name
	/// then stays pending, so that ad kind is not marked ready until a later recheck finds the file
	/// on disk or downloads it.
	/// </summary>
	private void downloadImgIfExists(string pictureName, int dataIndex, bool isInterstitial)
	{
		if(!BrainCloudFiles.Instance.filesDownloaded)
		{
			return;
		}
		string fileUrl=BrainCloudFiles.Instance.getFileUrlFromName(pictureName); //return empty if doesnt exist
		if(fileUrl!=null && fileUrl!=string.Empty)
		{
			StartCoroutine(downloadImg (fileUrl, pictureName, dataIndex, isInterstitial));
		}
	}
		
	/// <summary>
	/// Writes the download to persistentDataPath/pictureName only if the resolved path stays inside
	/// that folder. A name such as "../x.png" is treated as a failed download. dataIndex is
	/// captured at the start, which relies on inHouseAds positions not shifting, and saveAdInfo
	/// only appends or replaces.
	/// </summary>
	IEnumerator downloadImg (string fullUrl, string pictureName, int dataIndex, bool isInterstitial) 
	{
		WWW www = new WWW(fullUrl);
		
		// wait for download to complete
		while (!www.isDone) 
		{
			yield return null;
		}
		
		string fullPath=Application.persistentDataPath + "/" + pictureName;
		if (www.error == null && isInsidePersistentDataPath(fullPath)) 
		{
			File.WriteAllBytes(fullPath, www.bytes);
			disableIOSBackupFlag(fullPath); //don't include in icloud backup
			
			
			saveTextureAsReady(dataIndex, isInterstitial,pictureName);

			AnalyticsController.reportInHouseAdLoadGraphicsSuccess(inHouseAds[dataIndex].serverData.ID, pictureName);
			
			
		}
		else
		{
			saveTextureAsError(dataIndex, isInterstitial,pictureName);
			AnalyticsController.reportInHouseAdLoadGraphicsFailure(inHouseAds[dataIndex].serverData.ID, pictureName);
		}
	}

	/// <summary>
	/// Returns null for a missing file. The 2x2 texture is a starting size that Texture2D.LoadImage
	/// replaces with the image's own size.
	/// </summary>
	public static Texture2D LoadImage(string filePath) 
	{	
		Texture2D image = null;
		
		if (File.Exists (filePath)) 
		{
			byte[] bytes = File.ReadAllBytes (filePath);
			image = new Texture2D (2, 2, TextureFormat.ARGB32, false);
			image.LoadImage (bytes); //this should load the texture
		}

		return image;
	}
	/// <summary>
	/// Uses the same folder check as downloadImg, so a name that would resolve outside
	/// persistentDataPath is reported as not existing.
	/// </summary>
	public bool checkIfPictureExists(string pictureName)
	{
		string fullPath=Application.persistentDataPath + "/" + pictureName;
		return isInsidePersistentDataPath(fullPath) && File.Exists(fullPath);
	}

	/// <summary>
	/// Normalizes both paths with GetFullPath and adds a trailing separator to the base, so a
	/// sibling folder such as "files2" does not match "files". Any exception from malformed paths
	/// yields false.
	/// </summary>
	private static bool isInsidePersistentDataPath(string fullPath)
	{
		try
		{
			string basePath=Path.GetFullPath(Application.persistentDataPath).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar)+Path.DirectorySeparatorChar;
			return Path.GetFullPath(fullPath).StartsWith(basePath, System.StringComparison.Ordinal);
		}
		catch (System.Exception)
		{
			return false;
		}
	}
	
	/// <summary>
	/// Clears all three flags and takes the ID out of both queues. The ID must be present in
	/// inHouseAds, since its index is used without a check.
	/// </summary>
	private void desactivateAd(string id)
	{
		//go thru both queues and make sure this inactive ad data is removed so they are not being shown
		int ind=getAdDataIndexFromId(id);
		inHouseAds[ind].processedData.isActive=false;
		inHouseAds[ind].processedData.isBannerActive=false;
		inHouseAds[ind].processedData.isInterstitialActive=false;
		removeAdFromCue(id,true,true);
	}
	
	/// <summary>
	/// Takes the ID out of the chosen queues. List.Remove of an absent ID changes nothing.
	/// </summary>
	private void removeAdFromCue(string id, bool interstitial, bool banner)
	{
		if(interstitial)
		{
			if(activeInHouseAdsInterstitials != null || activeInHouseAdsInterstitials.Contains(id))
			{
				activeInHouseAdsInterstitials.Remove(id);
			}
		}
		if(banner)
		{
			if(activeInHouseAdsBanners != null || activeInHouseAdsBanners.Contains(id))
			{
				activeInHouseAdsBanners.Remove(id);
			}
		}
	}


	/// <summary>
	/// Turns operator strings into numeric bounds: timeGameplay "&gt;30" sets minTimeGameplay to
	/// 30, and "&lt;30" sets maxTimeGameplay. timeSinceLastInapp works the same way.
	/// requiredVersion takes "=X", "&gt;X" or "&lt;X". Parsing uses the invariant culture, negative
	/// values are clamped to 0 (which means no bound), and a missing or unparsable value leaves 0.
	/// </summary>
	private InHouseAdData.InHouseAdCondition getConditionsFromConditionsList (JsonData conditions)
	{
		InHouseAdData.InHouseAdCondition tCond=new InHouseAdData.InHouseAdCondition();

		string gameplayMin=string.Empty;
		string sinceLastInapp=string.Empty;
		string requiredVersion=string.Empty;


		if(BrainCloudJsonHelper.JsonDataContainsKey(conditions, "timeGameplay"))
		{

			gameplayMin=conditions["timeGameplay"].ToString();
		}		
		
		if(BrainCloudJsonHelper.JsonDataContainsKey(conditions, "timeSinceLastInapp"))
		{
			sinceLastInapp=conditions["timeSinceLastInapp"].ToString();
		}
		
		if(BrainCloudJsonHelper.JsonDataContainsKey(conditions, "requiredVersion"))
		{
			requiredVersion=conditions["requiredVersion"].ToString();
		}


		// ">" is tested before "<", so each key yields only one bound. ">10<20" becomes "10<20",
		// which fails to parse, so that condition is ignored.
		if(gameplayMin.Contains(">"))
		{
			gameplayMin=gameplayMin.Replace(">",string.Empty);
			float tInt=0;
			
			if(float.TryParse(gameplayMin,NumberStyles.Float,CultureInfo.InvariantCulture,out tInt))
			{
				if(tInt<0) //cant have both negative and positive
				{
					tInt=0; 
				}
				tCond.minTimeGameplay=tInt; //save it
			}
			
		}
		else
			if(gameplayMin.Contains("<"))
		{
			gameplayMin=gameplayMin.Replace("<",string.Empty);
			
			float tInt=0;
			
			if(float.TryParse(gameplayMin,NumberStyles.Float,CultureInfo.InvariantCulture,out tInt))
			{
				if(tInt<0) //cant have both
				{
					tInt=0; 
				}
				tCond.maxTimeGameplay=tInt; //save it
			}
		}


		if(sinceLastInapp.Contains(">"))
		{
			sinceLastInapp=sinceLastInapp.Replace(">",string.Empty);
			
			float tInt=0;
			
			if(float.TryParse(sinceLastInapp,NumberStyles.Float,CultureInfo.InvariantCulture,out tInt))
			{
					if(tInt<0) //cant have both
					{
						tInt=0;
					}
					tCond.minTimeSinceLastInapp=tInt; //save it
			}
		}
		else
			if(sinceLastInapp.Contains("<"))
		{
			sinceLastInapp=sinceLastInapp.Replace("<",string.Empty);
			
			float tInt=0;
			
			if(float.TryParse(sinceLastInapp,NumberStyles.Float,CultureInfo.InvariantCulture,out tInt))
			{
					if(tInt<0) //cant have both
					{
						tInt=0;
					}
					tCond.maxTimeSinceLastInapp=tInt; //save it
			}
		}


		// "=" is tested first: ">=5" becomes ">5", which fails to parse, so no version bound is
		// set.
		if(requiredVersion.Contains("="))
		{
			requiredVersion=requiredVersion.Replace("=",string.Empty);
			
			float tInt=0;
			
			if(float.TryParse(requiredVersion,NumberStyles.Float,CultureInfo.InvariantCulture,out tInt))
			{
				if(tInt<0) //cant have both
				{								
					tInt=0;
				}
				tCond.minVersion=tInt;
				tCond.maxVersion=tInt;
			}
		}
			else
			if(requiredVersion.Contains(">"))
		{
			requiredVersion=requiredVersion.Replace(">",string.Empty);
			
			float tInt=0;
			
			if(float.TryParse(requiredVersion,NumberStyles.Float,CultureInfo.InvariantCulture,out tInt))
			{
				if(tInt<0) //cant have both
				{
					tInt=0;
				}
				tCond.minVersion=tInt;
			}
		}
		else if(requiredVersion.Contains("<"))
		{
			requiredVersion=requiredVersion.Replace("<",string.Empty);
			
			float tInt=0;
			
			if(float.TryParse(requiredVersion,NumberStyles.Float,CultureInfo.InvariantCulture,out tInt))
			{
				if(tInt<0) //cant have both
				{
					tInt=0;
				}
				tCond.maxVersion=tInt; //save it
			}
		}



		return tCond;
	}

	//separate list of textures/texturenames with comma like: uizh,www,qqq,zzz
	private List<string> separateListOfStringsWithComma(string inputData)
	{
		// Empty pieces are dropped and whitespace is kept: "a,,b," gives [a, b], and "a, b" gives
		// ["a", " b"].
		string [] tempTextureArray = inputData.Split(new char[] { ',' });
		List<string> tempTextures=new List<string>();
		//first we take the initial list of texture names
		if(tempTextureArray!=null && tempTextureArray.Length>0)
		{
			for(int i=0; i<tempTextureArray.Length; i++)
			{
				if(tempTextureArray[i].Length>0)
				{
					tempTextures.Add(tempTextureArray[i]);
				}
			}
		}


		
		return tempTextures;
	}


	#region eventfunctions
	/// <summary>
	/// Unity calls this after each scene load. It closes any banner, allows display again, clears
	/// the special event and stamps the load time. When the throttle allows it, it rebuilds the
	/// data, then schedules a check after showInterstitialOnLeveloadedDelay.
	/// </summary>
	private void OnLevelWasLoaded()
	{
		if(isDisplayingBanner)
		{
			closeBanner(); //close the banner if there is one..
		}

		adDisplayPossible=true;
		InHouseAdDisplaySettings.Instance.disableSpecialEvent();
		timeLastLevelLoaded=Time.time;
		// Example: last recheck at 100 s and this load at 150 s with a 60 s interval skips the
		// rebuild.
		if(Time.time-lastRecheckTime>timeBetweenDataChecks)
		{
			if(levelNamesWhenRecheckAdData.Contains(Application.loadedLevelName))
			{
				recheckAllData(); //not necessarily a level load..
			}
		}
	
		if(checkAdOnLevelLoaded)
		{
			// Adds a call without cancelling the pending heartbeat. The first call to run cancels
			// the other and reschedules.
			Invoke("checkIfShouldShowAd",showInterstitialOnLeveloadedDelay);
		}
		
	}
	
	/// <summary>
	/// Resuming runs a check at once, which also restarts the loop if it stopped while offline.
	/// </summary>
	private void OnApplicationPause(bool pause) 
	{
		if (pause) 
		{
			
		} 
		else 
		{
			checkIfShouldShowAd();
		}
	}
	
	/// <summary>
	/// Empties both queues, clears the singleton and destroys the controller, which also stops its
	/// coroutines and Invokes. The next Instance access creates a fresh controller with no campaign
	/// data.
	/// </summary>
	public void disableAllAds()
	{
		if(activeInHouseAdsBanners.Count>0)
		{
			activeInHouseAdsBanners.RemoveRange(0,activeInHouseAdsBanners.Count);
		}
		
		if(activeInHouseAdsInterstitials.Count>0)
		{
			activeInHouseAdsInterstitials.RemoveRange(0,activeInHouseAdsInterstitials.Count);
		}
		instance=null;
		DestroyObject(gameObject);	
	}

	public void disableShowingAdsInThisScene() //call from scene's OnDisable function
	{
		adDisplayPossible=false;
	}

	public void enableShowingAdsInThisScene() //call from scene's OnEnable function
	{
		adDisplayPossible=true;
		
	}
	#endregion //eventfuncitons

}
