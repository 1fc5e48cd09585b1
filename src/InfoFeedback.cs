/*
 * Keeps one persistent object that loads a feedback GUI prefab from Resources and passes popup,
 * loading bar, ad, fraud, special offer and daily bonus calls on to it. Awake keeps the object
 * across scene loads, and init creates the GUI only once and parents it under this object. On each
 * level load the GUI is rescaled to the scene's GUIRoot and gets a new UIPanel at depth 31.
 * Callers can register a receiver and method name that hideFeedback messages once. The connection
 * check reports its result the same way through StaticHelpers.SendCustomMessage.
 */
using UnityEngine;
using System.Collections;

public class InfoFeedback : MonoBehaviour {

    private static InfoFeedback instance;
    /// <summary>
    /// Logs an error but still returns null when no instance has awoken yet.
    /// </summary>
    public static InfoFeedback Instance
    {
        get 
        {
            if (instance == null)
                Debug.LogError("RewardFeedback, instance does not exist!");                
            return instance; 
        }
    }
	
	private InfoFeedbackGUI feedbackGUI;
	
	/// <summary>
	/// Holds a one-shot callback target for hideFeedback; method starts empty and is reset to empty
	/// after it fires.
	/// </summary>
	GameObject receiver;
	string method = string.Empty;
    void Awake()
    {
        DontDestroyOnLoad(this.gameObject);
        instance = GetComponent<InfoFeedback>();
        init();
    }
    void OnLevelWasLoaded(int level)
    {
		StaticHelpers.Log("feedbackGuiLevelLOaded : " + Application.loadedLevelName);
    	
    	GameObject guiRoot = GameObject.FindGameObjectWithTag("GUIRoot");
    	if(guiRoot != null && feedbackGUI != null)
    	{
			feedbackGUI.transform.localScale = guiRoot.transform.localScale;

            Destroy(feedbackGUI.GetComponent<UIPanel>());
    		UIPanel p = feedbackGUI.gameObject.AddComponent<UIPanel>();
    		p.depth = 31;
		

		}
    }
	
	public void init()
	{
		// The guard stops repeated init calls from creating a second GUI.
		if(feedbackGUI == null)
		{
			GameObject obj = Instantiate(Resources.Load("FeedbackGUI", typeof(GameObject))) as GameObject;
			DontDestroyOnLoad(obj);
            obj.transform.parent = this.transform;
			feedbackGUI = obj.GetComponent<InfoFeedbackGUI>();
		}
	}
	
	public void setReceiverOnFeedbackClose(GameObject receiver, string method)
	{
		this.receiver = receiver;
		this.method = method;
		
	}
	
	public void showFeedback(string title, int goldValue = 0, int gemValue = 0)
	{
		feedbackGUI.showFeedback(title, goldValue, gemValue);
	}
	
	public void showLoadingBar()
	{
		feedbackGUI.showLoadingBar();
	}
	
	public void showLoadingBar(float hideAfterSeconds)
	{
		feedbackGUI.showLoadingBar();
		StartCoroutine(("hideLoadingCoroutine"), hideAfterSeconds);
	}
	
	IEnumerator hideLoadingCoroutine(float afterTime)
	{
		// realtimeSinceStartup makes the delay ignore Time.timeScale, so it still runs out when
		// timeScale is 0.
		float startTime = Time.realtimeSinceStartup;
        while (Time.realtimeSinceStartup < startTime + afterTime)
		{
			yield return null;
		}
		hideLoading();
	}
	
	
	public void checkInternetConnection(GameObject receiver, string internetConnectionOnMethod, string internetConnectionOffMethod, float loadingTime = 1)
	{
		StartCoroutine(checkConnectionWithLoadingBar(loadingTime, receiver, internetConnectionOnMethod, internetConnectionOffMethod));
    }
    IEnumerator checkConnectionWithLoadingBar(float time, GameObject receiver, string internetConnectionOnMethod, string internetConnectionOffMethod)
    {
        this.showLoadingBar();
		
		// Connectivity is checked once before the wait, and the loading bar then stays up for time
		// seconds (1 by default) before that stored result is used.
		bool connectionOn = (ConnectionChecker.isConnectedToInternet());
		float startTime = Time.realtimeSinceStartup;
        while (Time.realtimeSinceStartup < startTime + time)
        {
            yield return null;
        }
		if(!connectionOn)
        {
			this.hideLoading();
			this.showFeedback(Localization.Get("no internet access"));
			// A null or empty method name means no callback is sent, but the no-internet popup is
			// shown either way.
			if(receiver != null && internetConnectionOffMethod != null && internetConnectionOffMethod != string.Empty)
            {
                StaticHelpers.SendCustomMessage(receiver, internetConnectionOffMethod, this.gameObject);
            }
        }
        else
        {
			this.hideLoading();
            if(receiver != null && internetConnectionOnMethod != null && internetConnectionOnMethod != string.Empty)
            {
                StaticHelpers.SendCustomMessage(receiver, internetConnectionOnMethod, this.gameObject);
            }
        }
    }
	
	public void hideLoading()
	{
		feedbackGUI.hideFeedbackLoading();
    }
	
	public void hideFeedback()
	{
		// The callback is cleared after it fires, so each registration is sent at most once; the
		// popup is hidden even when no receiver is set.
		if(receiver != null && method != null && method != string.Empty)
		{
            StaticHelpers.SendCustomMessage(receiver, method, this.gameObject);
		
			receiver = null;
			method = string.Empty;
		}
		feedbackGUI.hideFeedbackPopup();
	}
	
	public void showInHouseAd_Interstitial(Texture banner)
	{
		// Unlike the other forwarders, this one checks for a missing GUI or texture and only logs.
		if(feedbackGUI != null)
		{
			if(banner != null)
			{
				feedbackGUI.showInHouseAd_Interstitial(banner);
			}
			else
			{
				StaticHelpers.Log("Banner IS NULL");
			}
		}
		else
		{
			StaticHelpers.Log("ERROR - FEEDBACK GUI IS NULL : " + Application.loadedLevelName);
		}
	}
	
	
	
	public void showInHouseAd_Banner(Texture banner)
	{
		feedbackGUI.showInHouseAd_Banner(banner);
	}

	public void hideInHouseAd_Interstitial()
	{
		feedbackGUI.hideInHouseAd_Interstitial();
	}
	
	public void hideInHouseAd_Banner()
	{
		feedbackGUI.hideInHouseAd_Banner();
	}
	
	public void inHouseAdBannerPressed()
	{
		feedbackGUI.inHouseAdBannerPressed();
    }

    public bool checkIfFeedbackGuiLoaded()
    {
        return (feedbackGUI != null);
    }

    #region FRAUDULENT POPUP
	
	public void showFradulentPopup()
	{
		feedbackGUI.showFradulentPopup();
	}
	
	public void hideFraudulentPopup()
	{
		feedbackGUI.hideFraudulentPopup();
	}
	
	public void fraudulentPopupYesPressed()
	{
		InAppVerifier.Instance.handleYesFraudPopup();
		hideFraudulentPopup();
	}
	
	public void fraudulentPopupNoPressed()
	{
		InAppVerifier.Instance.handleNoFraudPopup();
		hideFraudulentPopup();
	}

    #endregion

	#region FIRST INAPP GIFT

	public void addFirstInappGift()
	{
		feedbackGUI.addFirstInappGift();
	}

    #endregion

    #region SPECIAL OFFER BUTTON

    public bool canShowSpecialOfferButton()
    {
        // Returns false when no GUI has been created, instead of calling through null.
        if (feedbackGUI != null)
        {
            return feedbackGUI.canShowSpecialOfferButton();
        }
        else
        {
            return false;
        }
    }

    public string getDayPassed()
    {
        return feedbackGUI.getDayPassed();
    }
	
	public void specialOfferButtonPressed()
	{
		hideInHouseAd_Banner();
		feedbackGUI.specialOfferButtonPressed();
	}
	
	public bool isSpecialOfferVisible()
	{
		return feedbackGUI.isSpecialOfferVisible();
	}

    #endregion

    #region DAILY BONUS

    public void showDailyBonus(int day)
    {
        feedbackGUI.showDailyBonus(day);
    }

    #endregion

}
