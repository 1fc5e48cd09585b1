/*
 * Front end for the feedback UI. It handles a gold and gem reward popup or a plain text message, a
 * loading panel, in-house ad panels and a fraudulent popup, and it passes calls through to the
 * special offer and daily bonus controllers. Button handlers forward to InfoFeedback.Instance or
 * InHouseAdController.Instance, so those instances must exist when the buttons fire.
 */
using UnityEngine;

public class InfoFeedbackGUI : MonoBehaviour {

	public PanelAnimationInfo loadingPanelAnimation;
	public PanelAnimationInfo popupPanelAnimation;

	public UILabel goldValue, gemsValue;

	public GameObject goldContainer, gemsContainer;

	public UILabel mainTitle, generalInfo;

	Vector3 valuePosition;

	public InHouseAdGUIController inHouseAds;

	public PanelAnimationInfo FraudulentPopup;

	public FirstInappOfferController firstInappOfferController;

	public DailyBonusGUIController dailyBonus;

	void Start()
	{
		// Offset that places the gold and gems containers 50 units below and above centre when
		// both are shown.
		valuePosition = new Vector3(0, 50, 0);
	}

	/// <summary>
	/// When both amounts are zero, the title becomes the general info text and both currency rows
	/// are hidden. With one amount, that row is centred. With both, gold sits at (0, -50, 0) and
	/// gems at (0, 50, 0).
	/// </summary>
	public void showFeedback (string title, int goldValue = 0, int gemValue = 0) 
	{
		this.goldValue.text = goldValue.ToString();
		this.gemsValue.text = gemValue.ToString();

		if (goldValue == 0 && gemValue == 0)
		{
			NGUITools.SetActive(goldContainer, false);
			NGUITools.SetActive(gemsContainer, false);

			generalInfo.text = title;

			mainTitle.text = "";

			popupPanelAnimation.Animate(true);

			return;
		}

		if (goldValue == 0)
		{
			NGUITools.SetActive(goldContainer, false);
			NGUITools.SetActive(gemsContainer, true);

			gemsContainer.transform.localPosition = Vector3.zero;
		}
		else if (gemValue == 0)
		{
			NGUITools.SetActive(goldContainer, true);
			NGUITools.SetActive(gemsContainer, false);

			goldContainer.transform.localPosition = Vector3.zero;
		}
		else
		{
			NGUITools.SetActive(goldContainer, true);
			NGUITools.SetActive(gemsContainer, true);

			goldContainer.transform.localPosition = -valuePosition;
			gemsContainer.transform.localPosition = valuePosition;
		}
        
		// In the currency cases the title moves to mainTitle and generalInfo is blanked, the
		// reverse of the zero-amount case.
		mainTitle.text = title;
		generalInfo.text = "";

		popupPanelAnimation.Animate(true);
	}

	public void showLoadingBar() 
	{
		loadingPanelAnimation.Animate(true);
	}

	public void hideFeedbackLoading() 
	{
		loadingPanelAnimation.Animate(false);
	}

	public void hideFeedbackPopup()
	{
		popupPanelAnimation.Animate(false);
	}
    
	public void hideFeedbackButtonCall() 
	{
		InfoFeedback.Instance.hideFeedback();
	}

	public void showInHouseAd_Interstitial(Texture adTexture)
	{
		StaticHelpers.Log("showInHouseAd_Interstitial");
		inHouseAds.showInHouseAdPanelInterstitial(adTexture);
	}
	
	public void showInHouseAd_Banner(Texture banner)
	{
		inHouseAds.showInHouseAdPanelBanner(banner);
	}
	
	public void hideInHouseAd_Interstitial()
	{
		StaticHelpers.Log("InfoFeedback.hideInterstitial");
		inHouseAds.hideInHouseAdInterstitial();
		// Closing the interstitial also notifies InHouseAdController; closing the banner does not.
		InHouseAdController.Instance.interstitialClosed();
	}
	
	public void hideInHouseAd_Banner()
	{
		inHouseAds.hideInHouseAdBanner();
	}

	public void inHouseAdBannerPressed()
	{	
		inHouseAds.inHouseAdPressed_Banner();
	}

	public void showFradulentPopup()
	{
		FraudulentPopup.Animate(true);
	}
	
	public void hideFraudulentPopup()
	{
		FraudulentPopup.Animate(false);
	}

	public void fraudulentPopupYesPressed()
	{
		InfoFeedback.Instance.fraudulentPopupYesPressed();
	}

	public void fraudulentPopupNoPressed()
	{
		InfoFeedback.Instance.fraudulentPopupNoPressed();
	}

	public void addFirstInappGift()
	{
		firstInappOfferController.addGift();
	}

	public bool canShowSpecialOfferButton()
	{
		return firstInappOfferController.canShowSpecialOfferButton();
	}
	
	public string getDayPassed()
	{
		return firstInappOfferController.getDayPassed();
	}
	
	public void specialOfferButtonPressed()
	{
		firstInappOfferController.specialOfferButtonPressed();
	}
	
	public bool isSpecialOfferVisible()
	{
		return firstInappOfferController.IsVisible;
	}

	public void showDailyBonus(int day)
	{
		dailyBonus.showDay(day);
	}
}
