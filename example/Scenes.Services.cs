using UnityEngine;

/// <summary>
/// The services' part of the host: the "FeedbackGUI" prefab that InfoFeedback.init instantiates
/// (popup, loading bar, in-house ads, fraud popup, first in-app offer, daily bonus panel), and the
/// kept service objects that the game finds in its first scenes.
/// </summary>
public static partial class Scenes
{
	/// <summary>
	/// Registers the services' prefabs; RegisterAll calls it.
	/// </summary>
	public static void RegisterServices()
	{
		Host.RegisterPrefab("FeedbackGUI", BuildFeedbackGUI());
	}

	/// <summary>
	/// The kept objects that the game looks up by FindObjectOfType or its singletons (feedback
	/// popups, sharing, screenshots, replays); a boot scene's builder calls it. Skipped when they
	/// are already there.
	/// </summary>
	public static void AddServices()
	{
		if (Object.FindObjectOfType<InfoFeedback>() != null)
		{
			return;
		}
		new GameObject("InfoFeedback").AddComponent<InfoFeedback>();
		GameObject social = new GameObject("SocialControllerPro");
		social.AddComponent<SocialControllerPro>().screenShotController = social.AddComponent<ScreenShotController>();
		social.AddComponent<ShareController>();
		new GameObject("EveryplayInitializer").AddComponent<EveryplayInitializer>();
	}

	static GameObject BuildFeedbackGUI()
	{
		GameObject root = Host.NewPrefab("FeedbackGUI");
		InfoFeedbackGUI gui = root.AddComponent<InfoFeedbackGUI>();
		gui.loadingPanelAnimation = MenuPanel(root, "LoadingPanel", false);
		gui.popupPanelAnimation = MenuPanel(root, "PopupPanel", false);
		gui.mainTitle = MenuChild(gui.popupPanelAnimation.gameObject, "MainTitle").AddComponent<UILabel>();
		gui.generalInfo = MenuChild(gui.popupPanelAnimation.gameObject, "GeneralInfo").AddComponent<UILabel>();
		gui.goldContainer = MenuChild(gui.popupPanelAnimation.gameObject, "Gold");
		gui.goldValue = MenuChild(gui.goldContainer, "GoldValue").AddComponent<UILabel>();
		gui.gemsContainer = MenuChild(gui.popupPanelAnimation.gameObject, "Gems");
		gui.gemsValue = MenuChild(gui.gemsContainer, "GemsValue").AddComponent<UILabel>();
		gui.FraudulentPopup = MenuPanel(root, "FraudulentPopup", false);

		GameObject ads = MenuChild(root, "InHouseAds");
		gui.inHouseAds = ads.AddComponent<InHouseAdGUIController>();
		gui.inHouseAds.inHouseAdPanelAnimation_Interstitial = MenuPanel(ads, "InHouseAdInterstitial", false);
		gui.inHouseAds.adGraphicsInterstitial = gui.inHouseAds.inHouseAdPanelAnimation_Interstitial.gameObject.AddComponent<UITexture>();

		GameObject offer = MenuChild(root, "FirstInappOffer");
		gui.firstInappOfferController = offer.AddComponent<FirstInappOfferController>();
		gui.firstInappOfferController.firstInappOfferPanelAnimation = MenuPanel(offer, "FirstInappOfferPanel", false);
		gui.firstInappOfferController.inappOfferTexture = gui.firstInappOfferController.firstInappOfferPanelAnimation.gameObject.AddComponent<UITexture>();
		gui.firstInappOfferController.offerTimeLeft = MenuChild(gui.firstInappOfferController.firstInappOfferPanelAnimation.gameObject, "OfferTimeLeft").AddComponent<UILabel>();

		gui.dailyBonus = BuildDailyBonusPanel(root);
		return root;
	}

	/// <summary>
	/// Five days, each with its panel, tick, reward and day labels. The collect button's click is
	/// "send DailyBonusCollect OnClick", while the panel shows.
	/// </summary>
	static DailyBonusGUIController BuildDailyBonusPanel(GameObject root)
	{
		GameObject holder = MenuChild(root, "DailyBonus");
		DailyBonusGUIController daily = holder.AddComponent<DailyBonusGUIController>();
		daily.dailyBonusPanel = MenuPanel(holder, "DailyBonusPanel", false);
		GameObject panel = daily.dailyBonusPanel.gameObject;
		daily.title = MenuChild(panel, "Title").AddComponent<UILabel>();
		daily.info = MenuChild(panel, "Info").AddComponent<UILabel>();
		daily.collectButton = MenuPanel(panel, "DailyBonusCollect", false);
		daily.collectButton.gameObject.AddComponent<MenuButton>().click = daily.Collect;
		daily.buttonLabel = MenuChild(daily.collectButton.gameObject, "Label").AddComponent<UILabel>();
		DailyBonusDays(daily, panel);
		return daily;
	}

	/// <summary>A daily bonus panel's five days, each with its panel, tick, reward and day labels.</summary>
	static void DailyBonusDays(DailyBonusGUIController daily, GameObject panel)
	{
		daily.daysAnimation = new PanelAnimationInfo[5];
		daily.dayTicksAnimation = new PanelAnimationInfo[5];
		daily.dayRewardValue = new UILabel[5];
		daily.dayNumber = new UILabel[5];
		for (int i = 0; i < 5; i++)
		{
			daily.daysAnimation[i] = MenuPanel(panel, "Day" + (i + 1), false);
			daily.dayTicksAnimation[i] = MenuPanel(daily.daysAnimation[i].gameObject, "Tick", false);
			daily.dayRewardValue[i] = MenuChild(daily.daysAnimation[i].gameObject, "Reward").AddComponent<UILabel>();
			daily.dayNumber[i] = MenuChild(daily.daysAnimation[i].gameObject, "Number").AddComponent<UILabel>();
		}
	}

	/// <summary>
	/// A screen's slot for the in-house ads' banner, hidden until an ad shows in it; its click
	/// ("send InHouseAdBanner OnClick") opens the ad.
	/// </summary>
	static void AddInHouseAdBanner(GameObject screen)
	{
		InHouseAdBanner slot = MenuChild(screen, "InHouseAdBanner").AddComponent<InHouseAdBanner>();
		slot.banner = new BannerAnchors { bannerAnimation = MenuPanel(slot.gameObject, "BannerPanel", false) };
		slot.banner.bannerTexture = slot.banner.bannerAnimation.gameObject.AddComponent<UITexture>();
		slot.gameObject.AddComponent<MenuButton>().click = slot.bannerPressed;
	}
}
