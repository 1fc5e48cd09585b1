/*
 * Connects store buttons and game code to InAppAndroid and credits finished purchases. Each button
 * method clears the special-offer flag, starts a purchase for one fixed product ID and shows a
 * loading bar. specialOfferInAppBuy instead stores the offer's gems and gold and sets the flag,
 * which addResources reads when the purchase is later granted through InApp_Bought. InApp_Bought
 * records purchase stats and analytics, then adds gold and gems to prefs, the stats counter and
 * any live gameplay display. Start initialises the store and keeps the gem and gold labels
 * refreshed.
 */
using UnityEngine;

public class InAppController : MonoBehaviour
{
	public UILabel Gems;
	public UILabel Gold;

	public void InApp_1()
	{
		// Clearing the flag makes addResources use this product's own gold and gem values, not a
		// previously stored offer.
		PrefsKeysMain.setInappSpecialOffer(false);
		print("mixed_pack_2_dog");
		InAppAndroid.purchase("mixed_pack_2_dog");
		InAppController.loadingBugProtection();
	}

	public void InApp_2()
	{
		PrefsKeysMain.setInappSpecialOffer(false);
		print("gem_pack_5_dog");
		InAppAndroid.purchase("gem_pack_5_dog");
		InAppController.loadingBugProtection();
	}

	public void InApp_3()
	{
		PrefsKeysMain.setInappSpecialOffer(false);
		print("gold_pack_10_dog");
		InAppAndroid.purchase("gold_pack_10_dog");
		InAppController.loadingBugProtection();
	}

	public void InApp_4()
	{
		PrefsKeysMain.setInappSpecialOffer(false);
		print("gem_pack_10_dog");
		InAppAndroid.purchase("gem_pack_10_dog");
		InAppController.loadingBugProtection();
	}

	public void InApp_5()
	{
		PrefsKeysMain.setInappSpecialOffer(false);
		print("gem_pack_20_dog");
		InAppAndroid.purchase("gem_pack_20_dog");
		InAppController.loadingBugProtection();
	}

	public void InApp_6()
	{
		PrefsKeysMain.setInappSpecialOffer(false);
		print("mixed_pack_50_dog");
		InAppAndroid.purchase("mixed_pack_50_dog");
		InAppController.loadingBugProtection();
	}

	public void InApp_7()
	{
		PrefsKeysMain.setInappSpecialOffer(false);
		print("mixed_pack_100_dog");
		InAppAndroid.purchase("mixed_pack_100_dog");
		InAppController.loadingBugProtection();
	}

	/// <summary>
	/// The offer amounts are saved before buying because the grant happens later in a callback. The
	/// first offer buys mixed_pack_2_dog and later ones buy gem_pack_10_dog, but the granted
	/// amounts are the stored gems and gold.
	/// </summary>
	public static void specialOfferInAppBuy(int gems, int gold, bool isFirstInapp)
	{
		PrefsKeysMain.setInappSpecialOffer(true);
		PrefsKeysMain.setSpecialOfferGems(gems);
		PrefsKeysMain.setSpecialOfferGold(gold);
		if (isFirstInapp)
		{
			InAppAndroid.purchase("mixed_pack_2_dog");
		}
		else
		{
			InAppAndroid.purchase("gem_pack_10_dog");
		}
		InAppController.loadingBugProtection();
	}

	public static void InApp_Bought(string product_id)
	{
		InAppController.saveUnverifiedInApp(product_id);
		InAppController.addResources(product_id);
	}

	/// <summary>
	/// When the stored count is still 0, the purchase is reported as the first one before the count
	/// goes up. The product's cost becomes the last purchase value and is added to the running
	/// total, and total play time is stamped as the last purchase time.
	/// </summary>
	public static void saveUnverifiedInApp(string product_id)
	{
		if (PrefsKeysMain.getInapsBought(0) == 0)
		{
			AnalyticsController.reportFirstInapp(product_id, false);
		}
		PrefsKeysMain.addInapsBought(1);
		float cost = InAppValues.getCost(product_id);
		PrefsKeysMain.setLastInappValue(cost);
		PrefsKeysMain.addInapsValue(cost);
		PrefsKeysMain.setPurchaseMadeSinceLastInapp(false);
		PrefsKeysMain.setLastInappGameplayTime(PrefsKeysMain.getTotalTimePlayed(0f));
		AnalyticsController.reportInapp(product_id, 1, Application.loadedLevelName, cost);
	}

	public static void addResources(string product_id)
	{
		// Special-offer branch: grants the stored offer amounts instead of the product's own
		// values, and afterwards marks the offer as bought.
		if (PrefsKeysMain.getInappSpecialOffer(false))
		{
			int specialOfferGold = PrefsKeysMain.getSpecialOfferGold(0);
			int specialOfferGems = PrefsKeysMain.getSpecialOfferGems(0);
			AnalyticsController.reportResourcesReceived("Purchase", product_id, specialOfferGold, specialOfferGems);
			PrefsKeysMain.setAdsEnabled(false);
			PrefsKeysMain.setGold(PrefsKeysMain.getGold(0) + specialOfferGold);
			GeneralStatsCounter.Instance.addTotalGoldBought(specialOfferGold);
			PrefsKeysMain.setGems(PrefsKeysMain.getGems(0) + specialOfferGems);
			GeneralStatsCounter.Instance.addTotalGemsBought(specialOfferGems);
			if (InfoFeedback.Instance != null)
			{
				UnityEngine.Debug.Log("ADD RESOURCES: Info feedback instance available");
				InfoFeedback.Instance.showFeedback(Localization.Get("purchase success"), specialOfferGold, specialOfferGems);
			}
			else
			{
				UnityEngine.Debug.Log("ADD RESOURCES: Info feedback is null");
			}
			// The gameplay display is updated without prefs, since prefs were already written
			// above.
			if (GameplayResources.Instance != null)
			{
				GameplayResources.Instance.addResourcesWithoutPrefs(specialOfferGold, specialOfferGems);
			}
			CloudPrefsManager.Instance.inAppCompleted();
			InfoFeedback.Instance.addFirstInappGift();
			PrefsKeysMain.setInappSpecialOfferBought(true);
		}
		else
		{
			// Regular branch: amounts come from InAppValues for this product ID, and ads are
			// turned off as in the offer branch.
			PrefsKeysMain.setAdsEnabled(false);
			PrefsKeysMain.setGold(PrefsKeysMain.getGold(0) + InAppValues.getGold(product_id));
			GeneralStatsCounter.Instance.addTotalGoldBought(InAppValues.getGold(product_id));
			PrefsKeysMain.setGems(PrefsKeysMain.getGems(0) + InAppValues.getGems(product_id));
			GeneralStatsCounter.Instance.addTotalGemsBought(InAppValues.getGems(product_id));
			AnalyticsController.reportResourcesReceived("Purchase", product_id, InAppValues.getGold(product_id), InAppValues.getGems(product_id));
			if (InfoFeedback.Instance != null)
			{
				UnityEngine.Debug.Log("ADD RESOURCES: Info feedback instance available");
				InfoFeedback.Instance.showFeedback(Localization.Get("purchase success"), InAppValues.getGold(product_id), InAppValues.getGems(product_id));
			}
			else
			{
				UnityEngine.Debug.Log("ADD RESOURCES: Info feedback is null");
			}
			if (GameplayResources.Instance != null)
			{
				GameplayResources.Instance.addResourcesWithoutPrefs(InAppValues.getGold(product_id), InAppValues.getGems(product_id));
			}
			CloudPrefsManager.Instance.inAppCompleted();
		}
	}

	public void initStores()
	{
		InAppAndroid.init();
	}

	private void Start()
	{
		this.initStores();
		// Labels refresh every 0.3 s after a 1 s delay; the direct call fills them at once.
		base.InvokeRepeating("refreshResources", 1f, 0.3f);
		this.refreshResources();
	}

	private void refreshResources()
	{
		if (this.Gems != null)
		{
			int gems = PrefsKeysMain.getGems(0);
			this.Gems.text = gems.ToString();
		}
		if (this.Gold != null)
		{
			int gold = PrefsKeysMain.getGold(0);
			this.Gold.text = gold.ToString();
		}
	}

	/// <summary>
	/// The connection check and the leftover consume run only once the store is initialised;
	/// otherwise an error message is shown. In both cases closeFeedbackMethod is set to run on the
	/// receiver when the feedback closes.
	/// </summary>
	public static void checkInternetConnectionWithInit(GameObject receiver, string internetConnectionOnMethod, string internetConnectionOffMethod, float loadingTime = 1f, string closeFeedbackMethod = "")
	{
		if (InAppController.isInited())
		{
			InfoFeedback.Instance.setReceiverOnFeedbackClose(receiver, closeFeedbackMethod);
			InfoFeedback.Instance.checkInternetConnection(receiver, internetConnectionOnMethod, internetConnectionOffMethod, loadingTime);
			InAppAndroid.consumeInventory();
		}
		else
		{
			InfoFeedback.Instance.setReceiverOnFeedbackClose(receiver, closeFeedbackMethod);
			InfoFeedback.Instance.showFeedback(Localization.Get("something went wrong"), 0, 0);
		}
	}

	public static void InAppIOS_Failed(string product_id)
	{
		InfoFeedback.Instance.showFeedback(Localization.Get("failed to purchase") + InAppValues.getName(product_id), 0, 0);
	}

	public static void InAppAndroid_Failed()
	{
		InfoFeedback.Instance.showFeedback(Localization.Get("no money was taken from your account"), 0, 0);
	}

	public static bool isInited()
	{
        return InAppAndroid.isInited;
	}

	/// <summary>
	/// Shows a 7-second loading bar right after a purchase starts.
	/// </summary>
	private static void loadingBugProtection()
	{
		InfoFeedback.Instance.showLoadingBar(7f);
	}
}
