/*
 * Drives a time-limited special in-app offer popup. Start schedules tryToShow every five seconds.
 * tryToShow runs checkConditions, which covers config, purchase state, in-app readiness,
 * visibility, ads, scene and content. It then calls actualShow, which saves the promotion start
 * time, switches the offer off once three days have passed, and otherwise logs analytics and fills
 * the popup. showPopup, getPromotionPassedTime and canShowSpecialOfferButton all recompute the
 * time left from startDate and the three-day span, and between them decide whether the popup or
 * the SpecialOfferButton is visible. Closing the popup blocks automatic showing until
 * specialOfferButtonPressed clears the block.
 */
using UnityEngine;

public class FirstInappOfferController : MonoBehaviour {

	public UITexture inappOfferTexture;

	public PanelAnimationInfo firstInappOfferPanelAnimation;

	public UILabel offerTimeLeft;

	int gemsForOffer;
	int goldForOffer;

	/// <summary>
	/// This flag and the offer fields around it are copied in by showFirstInappOffer and read later
	/// by buyPressed and addGift, after the popup has closed.
	/// </summary>
	bool isFirstInapp;

	bool addStuff;
	PrefsKeys.StuffType stuff;
	int stuffIndex;

	/// <summary>
	/// Holds the default DateTime until actualShow first runs, so any remaining-time check made
	/// before then comes out at or below zero.
	/// </summary>
	System.DateTime startDate;	
	System.DateTime today;
	
	bool isVisible=false;

	public bool IsVisible
	{
		get{return isVisible;}
	}
	
	/// <summary>
	/// Set by closePressed, this blocks only the timed popup path; the button path calls
	/// checkConditions(false), which ignores it.
	/// </summary>
	bool offerClosePressed=false;
	/// <summary>
	/// True while time remains and the popup is hidden, as set by showPopup;
	/// canShowSpecialOfferButton requires it.
	/// </summary>
	bool showOfferButton=false;

	int debuggLogCounter=0;

	System.TimeSpan promotionTimeValue;

	void Start()
	{
		// TimeSpan(days, hours, minutes, seconds), so this is three days.
		promotionTimeValue = new System.TimeSpan(3,0,0,0);//3 days

		// The integer Random.Range excludes its maximum, so the first try comes after 0, 1 or 2
		// seconds, then repeats every 5 seconds.
		InvokeRepeating("tryToShow", Random.Range(0, 3), 5);
	}

	void Update () 
	{
		if (isVisible)
		{
			// The countdown text refreshes only while the popup is visible; getPromotionPassedTime
			// may hide the popup as a side effect.
			offerTimeLeft.text = Localization.Get("time left") + ": " + getPromotionPassedTime();
		}
	}

	private void tryToShow()
	{
		if (checkConditions())
			actualShow();
	}

	/// <summary>
	/// Returns false at the first failing check. Passing false selects the button path, which
	/// differs only by skipping the offerClosePressed check.
	/// </summary>
	private bool checkConditions(bool popupOnlyConditions=true)
	{
		if (popupOnlyConditions)
			showDebuggLog("checkConditions", true);
		else
			showDebuggLog("checkConditions [BUTTON] ", true);

		if (!FirstInappOfferConfig.showSpecialOffer)
		{
			showDebuggLog("!FirstInappOfferConfig.showSpecialOffer");
			return false;
		}

		if (!FirstInappOfferConfig.inited) 
		{
			showDebuggLog("!FirstInappOfferConfig.inited");
			return false;
		}

		if (PrefsKeysMain.getInappSpecialOfferBought(false))
		{
			showDebuggLog("Inapp already bought");
			return false;
		}
		
		if (!InAppController.isInited()) 
		{
			showDebuggLog("!InAppController.isInited");
			return false;
		}

		if (isVisible)
		{
			showDebuggLog("already visible");
			return false;
		}
		
		if(popupOnlyConditions && offerClosePressed)
		{
			showDebuggLog("offer closed");
			return false;
		}

		if (InHouseAdController.Instance.isDisplayingInterstitial)
		{
			showDebuggLog("in house ad displayed");
			return false;
		}

		// The minimum play time applies only when the offer is the first in-app.
		if (FirstInappOfferConfig.isFirstInapp)
		{
			if (PrefsKeysMain.getTotalTimePlayed() < FirstInappOfferConfig.minTimePlayed)
			{
				showDebuggLog("first inapp min time played to low");
				return false;
			}
		}

		string loadedSceneName = Application.loadedLevelName.ToLower();

		// Matching is by substring within one lower-cased string, so a scene is excluded if its
		// lower-cased name appears anywhere in excludedScenes.
		if (FirstInappOfferConfig.excludedScenes.ToLower().Contains(loadedSceneName))
		{
			showDebuggLog("scene excluded");
			return false;
		}
		
		if (loadedSceneName == "loading")
		{
			showDebuggLog("loading scene excluded");
			return false;
		}

		if (loadedSceneName == "catcustomization" &&  PrefsKeys.getForceingCharacterUpgrade())
		{
			showDebuggLog("customiation scene with force flag = true");
			return false;
		}

		// Any scene listed as a gameplay level is excluded as well.
		for (int i = 0; i < Levels.Instance.levels.Count; i++)
		{
			if (Levels.Instance.levels[i].sceneName.ToLower() == loadedSceneName)
			{
				showDebuggLog("levels excluded");
				return false;
			}
		}
		
		if (FirstInappOfferConfig.offerTexture == null)
		{
			showDebuggLog("FirstInappOfferConfig.offerTexture == null");
			Debug.LogWarning("FirstInappOfferController, checkConditions(), offerTexture == null");
			return false;
		}
		
		// An offer that has neither gems nor gold is refused.
		if (FirstInappOfferConfig.gems == 0 && FirstInappOfferConfig.gold == 0)
		{
			showDebuggLog("gems == 0 && gold == 0");
			Debug.LogWarning("FirstInappOfferController, checkConditions(), gems == 0 && gold == 0");
			return false;
		}
		
		if (FirstInappOfferConfig.addStuff)
		{
			if (FirstInappOfferConfig.stuffIndex < 0)
			{
				showDebuggLog("addStuff && index < 0");
				Debug.LogWarning("FirstInappOfferController, checkConditions(), addStuff && index < 0");
				return false;
			}
		}
		
		return true;
	}

	private void actualShow()
	{
		// Reads the stored start ticks, passing the current ticks as the argument, and writes the
		// result back, so the three-day window is measured from that saved moment.
		startDate = new System.DateTime(PrefsKeysMain.getFirstSpecialOfferTime(System.DateTime.Now.Ticks));
		PrefsKeysMain.setFirstSpecialOfferTime(startDate.Ticks);

		today = System.DateTime.Now;
		System.TimeSpan diff = today.Subtract(startDate);

		System.TimeSpan remainingTime = promotionTimeValue;
		remainingTime = remainingTime.Subtract(diff);

		// For example, a start saved 3 days and 1 hour ago leaves minus 1 hour, so the offer is
		// switched off in config and nothing is shown.
		if (remainingTime.Ticks <= 0)
		{
			showDebuggLog("end of promotion");
			CancelInvoke("checkConditions");
			// hide the offer
			FirstInappOfferConfig.showSpecialOffer = false;
			
			return;
		}

		PrefsKeysMain.setInappSpecialOfferDisplayed(true);

		float timePlayed = 0f;
		// Integer tick division yields whole seconds since startDate, so 90.5 s becomes 90. That
		// value goes through a string into the float sent to analytics.
		float.TryParse(((System.DateTime.Now.Ticks-startDate.Ticks)/System.TimeSpan.TicksPerSecond).ToString(), out timePlayed);
		
		FirstOfferAnalytics.SpecialOfferDisplayed(FirstInappOfferConfig.isFirstInapp, timePlayed);

		showFirstInappOffer(FirstInappOfferConfig.offerTexture, FirstInappOfferConfig.gems, FirstInappOfferConfig.gold, FirstInappOfferConfig.isFirstInapp, FirstInappOfferConfig.addStuff, FirstInappOfferConfig.stuff, FirstInappOfferConfig.stuffIndex);
	}
	
	private string getPromotionPassedTime()
	{		
		today = System.DateTime.Now;
		System.TimeSpan diff = today.Subtract(startDate);
		
		System.TimeSpan remainingTime = promotionTimeValue;
		remainingTime = remainingTime.Subtract(diff);

		// When the window runs out while the popup is open, the popup hides, and showPopup then
		// hides the button too.
		if (remainingTime.Ticks <= 0)
		{
			isVisible = false;
			showPopup(false);
		}
		
		// For example, 1 day 2 h 3 min 4 s reads "1d  02:03:04", while anything under a day reads
		// "02:03:04".
		if(remainingTime.Days > 0)
		{
			return remainingTime.Days + "d  " + remainingTime.Hours.ToString("00") + ":" +  remainingTime.Minutes.ToString("00") + ":" + 
				remainingTime.Seconds.ToString("00");			
		}
		else
		{

			return remainingTime.Hours.ToString("00") + ":" + remainingTime.Minutes.ToString("00") + ":" + remainingTime.Seconds.ToString("00");
		}
	}

	/// <summary>
	/// Stores the offer details for later purchase and gift handling and sets the texture. The
	/// button is hidden while the popup is open.
	/// </summary>
	private void showFirstInappOffer (Texture offerTexture, int gems, int gold, bool isFirstInapp, bool addStuff=false, PrefsKeys.StuffType stuff = PrefsKeys.StuffType.Hat,
	                                  int stuffIndex = -1) 
	{
		gemsForOffer = gems;
		goldForOffer = gold;
		this.isFirstInapp = isFirstInapp;
		
		this.addStuff = addStuff;
		this.stuff = stuff;
		this.stuffIndex = stuffIndex;

		inappOfferTexture.mainTexture = offerTexture;

		showPopup(true);

		if (SpecialOfferButton.Instance != null)
			SpecialOfferButton.Instance.show(false);
	}

	public void buyPressed()
	{
		// The popup closes and the button returns before and after the purchase request is sent,
		// so the button is available again whatever the purchase outcome.
		showPopup(false);

		float timePlayed = 0f;
		float.TryParse(((System.DateTime.Now.Ticks-startDate.Ticks)/System.TimeSpan.TicksPerSecond).ToString(), out timePlayed);

		FirstOfferAnalytics.SpecialOfferBuyClicked(isFirstInapp, timePlayed);

		InAppController.specialOfferInAppBuy(gemsForOffer, goldForOffer, isFirstInapp);

		if (SpecialOfferButton.Instance != null)
			SpecialOfferButton.Instance.show(true);
	}

	public void closePressed()
	{
		offerClosePressed = true;
		showPopup(false);

		if (SpecialOfferButton.Instance != null)
			SpecialOfferButton.Instance.show(true);
	}

	/// <summary>
	/// Besides animating the panel, this sets showOfferButton to the opposite of show while time
	/// remains. Once the window has ended, it sets showOfferButton to false and hides the button.
	/// </summary>
	public void showPopup(bool show)
	{
		firstInappOfferPanelAnimation.Animate(show);
		isVisible = show;
		today = System.DateTime.Now;
		System.TimeSpan diff = today.Subtract(startDate);
		
		System.TimeSpan remainingTime = promotionTimeValue;
		remainingTime = remainingTime.Subtract(diff);

		if (remainingTime.Ticks <= 0)
		{
			showOfferButton = false;

			if (SpecialOfferButton.Instance != null)
				SpecialOfferButton.Instance.show(false);
		}
		else
		{
			showOfferButton = !show;
		}
	}

	/// <summary>
	/// Hides the popup and turns the button off for good. If the offer includes an item and the
	/// index is inside its list, the item is marked visible, unlocked and purchased, then saved.
	/// Collars, glasses and hats are also selected, but characters are not. An out-of-range index
	/// grants nothing.
	/// </summary>
	public void addGift()
	{
		showOfferButton = false;
		showPopup(false);


		if (SpecialOfferButton.Instance != null)
			SpecialOfferButton.Instance.show(false);

		if (addStuff)
		{
			if (stuff == PrefsKeys.StuffType.Character)
			{
				if (stuffIndex > -1 && stuffIndex < MainCharacters.Instance.characters.Count)
				{
					MainCharacters.Instance.characters[stuffIndex].prefsParams.visible = true;
					MainCharacters.Instance.characters[stuffIndex].prefsParams.unlocked = true;
					MainCharacters.Instance.characters[stuffIndex].prefsParams.purchased = true;

					MainCharacters.Instance.saveCharacterPrefs(stuffIndex);
				}
			}

			else if (stuff == PrefsKeys.StuffType.Collar)
				{
					if (stuffIndex > -1 && stuffIndex < StuffSingleton.Instance.collars.Count)
					{
					StuffSingleton.Instance.collars[stuffIndex].prefsParams.visible = true;
					StuffSingleton.Instance.collars[stuffIndex].prefsParams.unlocked = true;
					StuffSingleton.Instance.collars[stuffIndex].prefsParams.purchased = true;
					
					StuffSingleton.Instance.saveStuffPrefs(stuffIndex, PrefsKeys.StuffType.Collar);
					PrefsKeys.setSelectedStuff(PrefsKeys.StuffType.Collar, stuffIndex);
					}
				}

			else if (stuff == PrefsKeys.StuffType.Glasses)
			{
				if (stuffIndex > -1 && stuffIndex < StuffSingleton.Instance.glasses.Count)
				{
					StuffSingleton.Instance.glasses[stuffIndex].prefsParams.visible = true;
					StuffSingleton.Instance.glasses[stuffIndex].prefsParams.unlocked = true;					
					StuffSingleton.Instance.glasses[stuffIndex].prefsParams.purchased = true;
					
					StuffSingleton.Instance.saveStuffPrefs(stuffIndex, PrefsKeys.StuffType.Glasses);					
					PrefsKeys.setSelectedStuff(PrefsKeys.StuffType.Glasses, stuffIndex);
				}
			}

			else if (stuff == PrefsKeys.StuffType.Hat)
				{
					if (stuffIndex > -1 && stuffIndex < StuffSingleton.Instance.hats.Count)
					{
					StuffSingleton.Instance.hats[stuffIndex].prefsParams.visible = true;
					StuffSingleton.Instance.hats[stuffIndex].prefsParams.unlocked = true;
					StuffSingleton.Instance.hats[stuffIndex].prefsParams.purchased = true;
					
					StuffSingleton.Instance.saveStuffPrefs(stuffIndex, PrefsKeys.StuffType.Hat);
					PrefsKeys.setSelectedStuff(PrefsKeys.StuffType.Hat, stuffIndex);
					}
				}
		}
	}

	private void showDebuggLog(string log, bool restart=false)
	{
	}
	
	/// <summary>
	/// The button shows only when showOfferButton is set and every button-path condition passes.
	/// </summary>
	public bool canShowSpecialOfferButton()
	{
		if (!showOfferButton)
			return false;
		
		if (!checkConditions(false))
			return false;
		
		return true;
	}
	
	public string getDayPassed()
	{
		return getPromotionPassedTime();
	}
	
	/// <summary>
	/// Clears the close block and tries to show the popup at once, instead of waiting for the next
	/// five-second repeat.
	/// </summary>
	public void specialOfferButtonPressed()
	{
		offerClosePressed = false;
		showOfferButton = true;
		
		tryToShow();
	}
}
