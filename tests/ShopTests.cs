/*
 * Drives the shop end to end on the GameTest host. A button message to InAppController starts a
 * store purchase, and BrainCloudBackend's switches decide whether brainCloud confirms, refuses, is
 * unreachable or never answers. Results are read back from prefs, the pending list in
 * PurchasesToVerify, analytics hits and the InfoFeedbackGUI popups. The same setup covers
 * IapVerifyRetrier's periodic re-verification, the multiplayer menu's cheater caps, the
 * first-purchase offer built from backend config and files, and the character-upgrade nag.
 * OpenMenu or StartToMainMenu must run before any purchase, so that the store is initialised and
 * the player is signed in.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using BrainCloud;
using UnityEngine;
using Xunit;

/// <summary>
/// The shop: a pack bought through the store and verified with brainCloud, the retry, fraud, the
/// cheater flag, the first-purchase offer and the upgrade nag. The store answers unpaid and
/// brainCloud refuses every purchase unless a test's own call says otherwise.
/// </summary>
public class ShopTests : GameTest, IDisposable
{
	/// <summary>
	/// The scene name OpenMenu registers and then loads.
	/// </summary>
	const string Scene = "ShopTest";
	/// <summary>
	/// The product the InApp_3 button buys; confirm requests are compared against it.
	/// </summary>
	const string GoldPack = "gold_pack_10_dog";

	/// <summary>
	/// Assigned inside OpenMenu's scene builder, so it stays null until that scene has loaded.
	/// </summary>
	InAppGUIController shop;

	public ShopTests()
	{
		// The store's connection lives in InAppAndroid's statics for a run of the app; each test is a new run.
		foreach (string field in new[] { "productsAdded", "billingConnected", "_isInited" })
			typeof(InAppAndroid).GetField(field, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
		// Verification is on, a refused purchase gives nothing and marks the player as a cheater.
		// These statics outlive a test, so every constructor sets them again.
		VerifiedPurchaseConfigData.IAP_VERIFICATION_ENABLED = true;
		VerifiedPurchaseConfigData.FRAUD_ADD_RESOURCES = false;
		VerifiedPurchaseConfigData.FRAUD_MARK_AS_HACKER = true;
	}

	void IDisposable.Dispose()
	{
		// LoadOffer turns these offer statics on, so they are cleared here. The unqualified
		// Dispose call cannot reach this explicit interface implementation; it calls the inherited
		// Dispose, so there is no recursion.
		FirstInapBackendConfig.showSpecialOffer = false;
		FirstInappOfferConfig.inited = false;
		Dispose();
	}

	/// <summary>A menu with the shop and the feedback popups, signed in anonymously with the purchases' retrier started, as the boot's sign-in does; the store is connected.</summary>
	void OpenMenu()
	{
		// The builder runs only when the scene loads. It gives the menu three blank characters,
		// loaded from prefs, and an empty level list.
		Host.RegisterScene(Scene, () =>
		{
			Scenes.AddServices();
			GameObject menu = new GameObject("Menu");
			shop = Scenes.AddShop(menu);
			Scenes.AddSpecialOfferButton(menu);
			new GameObject("Levels").AddComponent<Levels>().levels = new List<LevelData>();
			MainCharacters characters = new GameObject("MainCharactersSingleton").AddComponent<MainCharacters>();
			characters.characters = new List<CharacterData> { new CharacterData(), new CharacterData(), new CharacterData() };
			characters.loadDataFromPrefs();
		});
		Host.LoadScene(Scene);
		// Signing in and starting the retrier mirror the boot. Half a second lets the store
		// connect, and the assert confirms this before any test buys.
		BrainCloudWrapper.GetInstance().AuthenticateAnonymous(null, null);
		IapVerifyRetrier.Instance.startRetryCoroutine();
		Host.Run(0.5f);
		Assert.True(InAppController.isInited());
	}

	/// <summary>
	/// Looked up on every read, because the feedback GUI is created as a clone at run time.
	/// </summary>
	static InfoFeedbackGUI Popups
	{
		get { return UnityEngine.Object.FindObjectOfType<InfoFeedbackGUI>(); }
	}

	[Fact]
	public void UnpaidPackShowsNoMoneyTakenAndGivesNothing()
	{
		OpenMenu();
		shop.showPopup(true);
		Host.Run(0.5f);
		// InApp_3 shows 12000 gold at 9.99$ with its gems row hidden; the other tests buy the same
		// button.
		Transform pack = shop.transform.Find("InApp_3");
		Assert.Equal("12000", pack.Find("Gold/Value").GetComponent<UILabel>().text);
		Assert.Equal("9.99$", pack.Find("Cost").GetComponent<UILabel>().text);
		Assert.False(pack.Find("Gems").gameObject.activeSelf);

		// Send reports whether a receiver took the message. With the store unpaid, nothing reaches
		// brainCloud: no gold, no purchase count, no confirm request.
		Assert.True(Host.Send("InAppController", "InApp_3"));
		Host.Run(1f);

		Assert.Equal(Localization.Get("no money was taken from your account"), Popups.generalInfo.text);
		Assert.True(Popups.popupPanelAnimation.gameObject.activeSelf);
		Assert.Equal(0, PrefsKeysMain.getGold(0));
		Assert.Equal(0, PrefsKeysMain.getInapsBought(0));
		Assert.Empty(BrainCloudBackend.PurchaseConfirmRequests);
		Assert.Empty(Host.Exceptions);
	}

	void Buy(string button)
	{
		// A single step after sending is all the callers run before asserting outcomes that arrive
		// in that step.
		Assert.True(Host.Send("InAppController", button));
		Host.Step();
	}

	#region verification outcomes

	[Fact]
	public void PaidAndConfirmedPackIsGrantedOnce()
	{
		OpenMenu();
		AndroidInAppPurchaseManager.TestPurchasesPay = true;
		BrainCloudBackend.ConfirmGooglePlayPurchases = true;

		Buy("InApp_3");
		// Running past the no-response timeout shows the grant is neither undone nor repeated: one
		// confirm request, and gold stays 12000.
		Host.Run(VerifiedPurchaseConfigData.NO_RESPONSE_TIMEOUT + 1f);

		Assert.Equal(new[] { GoldPack }, BrainCloudBackend.PurchaseConfirmRequests);
		Assert.Equal(12000, PrefsKeysMain.getGold(0));
		Assert.Equal(Localization.Get("purchase success"), Popups.mainTitle.text);
		// A verified purchase also turns ads off and counts in both the bought and verified-bought
		// tallies.
		Assert.False(PrefsKeysMain.getAdsEnabled());
		Assert.Equal(1, PrefsKeysMain.getInapsBought(0));
		Assert.Equal(1, PrefsKeysMain.getinapsVerifiedBought(0));
		Assert.Empty(PurchasesToVerify.getPurchasesToVerify());
		Assert.Contains(GoogleAnalytics.Client.hits, h => h.category == "VerifiedInappPurchase");
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void RefusedPurchaseIsFraud_NoDropsIt_YesVerifiesItAgain()
	{
		OpenMenu();
		AndroidInAppPurchaseManager.TestPurchasesPay = true;

		// brainCloud still refuses here, so the buy ends in the fraud popup, the cheater flag and
		// a Cheaters hit; pressing No drops the pending purchase.
		Buy("InApp_3");
		Assert.True(Popups.FraudulentPopup.gameObject.activeSelf);
		Assert.True(PrefsKeysMultiplayer.getIsHacker());
		Assert.Contains(GoogleAnalytics.Client.hits, h => h.category == "Cheaters" && h.label == "new_inapp");
		Host.Send("FeedbackGUI(Clone)", "fraudulentPopupNoPressed");
		Assert.Empty(PurchasesToVerify.getPurchasesToVerify());
		Assert.Equal(0, PrefsKeysMain.getGold(0));

		Buy("InApp_3");
		BrainCloudBackend.ConfirmGooglePlayPurchases = true;
		Host.Send("FeedbackGUI(Clone)", "fraudulentPopupYesPressed");
		Host.Run(1f);

		// Three requests in total: the first refused buy, the second buy (still refused, because
		// confirmation is switched on only after Buy's step), and the re-verification started by
		// Yes, which succeeds and grants 12000.
		Assert.Equal(3, BrainCloudBackend.PurchaseConfirmRequests.Count);
		Assert.Equal(12000, PrefsKeysMain.getGold(0));
		Assert.Empty(PurchasesToVerify.getPurchasesToVerify());
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void UnreachableBackendGrantsThePackOnlyWhereTheSettingSaysAndTheRetrierVerifiesItEvery30s()
	{
		OpenMenu();
		AndroidInAppPurchaseManager.TestPurchasesPay = true;
		BrainCloudBackend.Reachable = false;

		// No setting says so: nothing is given, and the player is asked to verify it again.
		Buy("InApp_3");
		Assert.Equal(0, PrefsKeysMain.getGold(0));
		Assert.True(Popups.FraudulentPopup.gameObject.activeSelf);
		Host.Send("FeedbackGUI(Clone)", "fraudulentPopupNoPressed");

		// The remote setting on: the pack is given, and verified on the retrier's next round.
		VerifiedPurchaseConfigData.BC_ERROR_ADD_RESOURCES = true;
		// The finally restores the static even when an assert fails, since statics outlive the
		// test.
		try
		{
			Buy("InApp_3");
			Assert.Equal(12000, PrefsKeysMain.getGold(0));
			Assert.Single(PurchasesToVerify.getPurchasesToVerify());
		}
		finally
		{
			VerifiedPurchaseConfigData.BC_ERROR_ADD_RESOURCES = false;
		}

		BrainCloudBackend.Reachable = true;
		BrainCloudBackend.ConfirmGooglePlayPurchases = true;
		// The retrier started in OpenMenu works in 30 s rounds. After 25 s nothing has been sent;
		// by 31 s one request has cleared the list, and gold stays 12000 instead of being granted
		// twice.
		Host.Run(25f);
		Assert.Empty(BrainCloudBackend.PurchaseConfirmRequests);
		Host.Run(6f);

		Assert.Single(BrainCloudBackend.PurchaseConfirmRequests);
		Assert.Empty(PurchasesToVerify.getPurchasesToVerify());
		Assert.Equal(1, PrefsKeysMain.getinapsVerifiedBought(0));
		Assert.Equal(12000, PrefsKeysMain.getGold(0));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void PurchaseLeftFromAnEarlierRunIsVerifiedOnceTheBootSignsIn()
	{
		// A pending purchase saved before boot. The sign-in inside StartToMainMenu verifies and
		// grants it without any store purchase.
		PurchasesToVerify.addInitialPurchaseToVerify(GoldPack, "receipt", "1", "token", "order");
		BrainCloudBackend.ConfirmGooglePlayPurchases = true;

		StartToMainMenu();

		Assert.Equal(new[] { GoldPack }, BrainCloudBackend.PurchaseConfirmRequests);
		Assert.Empty(PurchasesToVerify.getPurchasesToVerify());
		Assert.Equal(12000, PrefsKeysMain.getGold(0));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void NoAnswerWithinTheTimeoutIsAConnectionErrorOrAsConfiguredFraud()
	{
		OpenMenu();
		AndroidInAppPurchaseManager.TestPurchasesPay = true;
		// brainCloud is reachable but never replies, so only the timeout ends the wait. By default
		// the purchase stays pending for retry, nothing is given and no cheater is flagged.
		BrainCloudBackend.Answers = false;

		Buy("InApp_3");
		Host.Run(VerifiedPurchaseConfigData.NO_RESPONSE_TIMEOUT + 1f);
		Assert.Equal(0, PrefsKeysMain.getGold(0));
		Assert.Single(PurchasesToVerify.getPurchasesToVerify());
		Assert.False(PrefsKeysMultiplayer.getIsHacker());

		// With this flag set, the same silence marks the player as a cheater.
		VerifiedPurchaseConfigData.TREAT_TIMEOUT_AS_FRAUD = true;
		try
		{
			Buy("InApp_3");
			Host.Run(VerifiedPurchaseConfigData.NO_RESPONSE_TIMEOUT + 1f);
			Assert.True(PrefsKeysMultiplayer.getIsHacker());
		}
		finally
		{
			VerifiedPurchaseConfigData.TREAT_TIMEOUT_AS_FRAUD = false;
		}
		Assert.Empty(Host.Exceptions);
	}

	#endregion

	/// <summary>
	/// On entering, the menu checks the saved balance. The gold cap depends on time played: the
	/// same 280001 gold is flagged at 0 s but not at 3600 s.
	/// </summary>
	[Theory]
	[InlineData(1951, 0, 0f, true)]       // over three of the largest pack's gems
	[InlineData(0, 280001, 0f, true)]     // over half of four packs' gold in the first hour
	[InlineData(0, 280001, 3600f, false)] // the same gold after an hour played
	[InlineData(1300, 0, 0f, false)]      // within the caps
	public void MultiplayerMenuMarksACheaterOverTheCaps(int gems, int gold, float timePlayed, bool cheater)
	{
		PrefsKeysMain.setGems(gems);
		PrefsKeysMain.setGold(gold);
		PrefsKeysMain.setTotalTimePlayed(timePlayed);

		Host.LoadScene(SceneManager.multiplayerGameSelect);
		// One step runs the menu's start-up, where the check takes place.
		Host.Step();

		Assert.Equal(cheater, UnityEngine.Object.FindObjectOfType<MultiplayerMenuController>().isHacker);
		Assert.Equal(cheater, PrefsKeysMultiplayer.getIsHacker());
		Assert.Equal(cheater, GoogleAnalytics.Client.hits.Exists(h => h.category == "Cheaters" && h.label == "new"));
		Assert.Empty(Host.Exceptions);
	}

	#region first-purchase offer

	/// <summary>
	/// The backend's offer settings and its two images in the file list, as BrainCloudStats reads
	/// them after login; the images come over the file list's URLs.
	/// </summary>
	static FirstInappOfferController LoadOffer()
	{
		// Each run serves the offer images from its own temporary folder, listed in
		// BrainCloudBackend under file URIs.
		string server = Path.Combine(Path.GetTempPath(), "shop-offer-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(server);
		Directory.CreateDirectory(Application.persistentDataPath);
		foreach (string name in new[] { "OfferFirst", "OfferNext" })
		{
			// The file holds a few fixed bytes; the tests only check that it arrives.
			File.WriteAllBytes(Path.Combine(server, name), new byte[] { 137, 80, 78, 71 });
			BrainCloudBackend.AddFile(name, new Uri(Path.Combine(server, name)).AbsoluteUri);
		}
		FirstInapBackendConfig.showSpecialOffer = true;
		FirstInapBackendConfig.firstTextureNameBase = "OfferFirst";
		FirstInapBackendConfig.nextTextureNameBase = "OfferNext";
		FirstInapBackendConfig.firstGems = 30;
		FirstInapBackendConfig.firstGold = 5000;
		FirstInapBackendConfig.firstAddStuff = true;
		FirstInapBackendConfig.firstStuffType = "Character";
		FirstInapBackendConfig.firstStuffIndex = 2;
		FirstInapBackendConfig.nextGems = 60;
		// With 61 s played against a 60 s minimum, the offer is allowed to show.
		FirstInappOfferConfig.minTimePlayed = 60f;
		PrefsKeysMain.setTotalTimePlayed(61f);
		// The file list is fetched first, so the manager has the URLs it downloads the textures
		// from.
		BrainCloudFiles.Instance.getAllFiles();
		FirstInappBackendManager.Instance.LocateOrDownloadTexturesForOffer();
		return UnityEngine.Object.FindObjectOfType<FirstInappOfferController>();
	}

	[Fact]
	public void FirstOfferPopsUpCountsDownAndItsPurchaseGivesTheGift()
	{
		OpenMenu();
		FirstInappOfferController offer = LoadOffer();
		// Allows up to 8 s for the download and the popup. The first image is copied into
		// persistentDataPath, and the countdown, just shown, reads 2d 23:59.
		Assert.True(Host.RunUntil(() => offer.IsVisible, 8f));
		Host.Step();
		Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "OfferFirst")));
		Assert.StartsWith(Localization.Get("time left") + ": 2d  23:59:", offer.offerTimeLeft.text);

		// Closing hides the popup and leaves the special-offer button active; pressing it reopens
		// the offer.
		Host.Send("FirstInappOffer", "closePressed");
		Host.Run(6f);
		Assert.False(offer.IsVisible);
		Assert.True(SpecialOfferButton.Instance.buttonPanelAnimation.gameObject.activeSelf);
		Host.Send("SpecialOfferButton", "buttonPressed");
		Assert.True(offer.IsVisible);

		AndroidInAppPurchaseManager.TestPurchasesPay = true;
		BrainCloudBackend.ConfirmGooglePlayPurchases = true;
		Host.Send("FirstInappOffer", "buyPressed");
		Host.Run(1f);

		// The offer buys mixed_pack_2_dog and grants the backend's first gift: 5000 gold, 30 gems
		// and character 2 unlocked. Six seconds later the popup is gone.
		Assert.Equal(new[] { "mixed_pack_2_dog" }, BrainCloudBackend.PurchaseConfirmRequests);
		Assert.Equal(5000, PrefsKeysMain.getGold(0));
		Assert.Equal(30, PrefsKeysMain.getGems(0));
		Assert.True(PrefsKeys.getStuffParams(PrefsKeys.StuffType.Character, 2).unlocked);
		Assert.True(PrefsKeysMain.getInappSpecialOfferBought(false));
		Host.Run(6f);
		Assert.False(offer.IsVisible);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void FirstOfferEndsThreeDaysAfterItWasFirstShown()
	{
		// The offer was first shown three days ago and has expired, so it never appears and its
		// config flag is turned off.
		PrefsKeysMain.setFirstSpecialOfferTime(DateTime.Now.AddDays(-3).Ticks);
		OpenMenu();
		FirstInappOfferController offer = LoadOffer();
		Host.Run(8f);

		Assert.False(offer.IsVisible);
		Assert.False(FirstInappOfferConfig.showSpecialOffer);
		Assert.Empty(Host.Exceptions);
	}

	#endregion

	/// <summary>
	/// Plays the first Garden (Garden 0, part 0) as the level chooser enters it, as a returning player,
	/// until play has started.
	/// </summary>
	static void PlayFirstGarden(int number = 0)
	{
		Levels.Instance.loadLevel(new LevelParams(PrefsKeys.LevelType.Garden, number, 0), true, false);
		Host.Step();
		// Waits up to 15 s for Garden to load with main gameplay active, then half a second more.
		Assert.True(Host.RunUntil(() => Application.loadedLevelName == "Garden" && GameState.Instance.activeMainGameplay, 15f));
		Host.Run(0.5f);
	}

	static bool UpgradePanelShown()
	{
		// Returns the state of the first panel found, or false when the level has none.
		foreach (TimeToUpgradeCharacter panel in UnityEngine.Object.FindObjectsOfType<TimeToUpgradeCharacter>())
			return panel.gameObject.activeSelf;
		return false;
	}

	[Fact]
	public void UpgradeNagPushesTheNextCharacterOnTheFirstGardenUntilItIsUsed()
	{
		// The nag is tested for a returning, single-player player with the full level catalogue
		// loaded before any level.
		PrefsKeysMain.setFirstLaunch(false);
		Scenes.AddServices();
		GameState.MultiplayerMode = false;
		new GameObject("Levels").AddComponent<Levels>();
		Scenes.FillLevelCatalogue(Levels.Instance);

		// The push opens over the level as play starts, freezing it; its upgrade button saves the push
		// for the character screen and goes there.
		PlayFirstGarden();
		// A timeScale below 0.001 means play is frozen under the panel.
		Assert.True(UpgradePanelShown() && Time.timeScale < 0.001f);
		Assert.True(Host.Send("GuiBindings", "mainMenuPressedWithForceCharacterUpgrade"));
		Assert.True(Host.RunUntil(() => Application.loadedLevelName == SceneManager.catCustomization, 5f));
		Assert.True(PrefsKeys.getForceingCharacterUpgrade());
		// On Garden 0 the pushed character is index 1.
		Assert.Equal(1, PrefsKeys.getCharacterForceToBuyIndex());

		// Not bought yet: it opens again, and "later" lets play run.
		PlayFirstGarden();
		Assert.True(Host.Send("UpgradeLater", "OnClick"));
		Host.Run(0.5f);
		Assert.False(UpgradePanelShown());
		Assert.Equal(1f, Time.timeScale);

		// Bought and worn: no more push.
		MainCharacters.Instance.characters[1].prefsParams.unlocked = true;
		MainCharacters.Instance.saveCharacterPrefs(1);
		PrefsKeys.setSelectedStuff(PrefsKeys.StuffType.Character, 1);
		PlayFirstGarden();
		Assert.False(UpgradePanelShown());
		Assert.Equal(1f, Time.timeScale);

		// A level numbered 2 or more pushes the second character.
		PlayFirstGarden(2);
		Assert.True(UpgradePanelShown());
		Assert.True(Host.Send("GuiBindings", "mainMenuPressedWithForceCharacterUpgrade"));
		Assert.Equal(2, PrefsKeys.getCharacterForceToBuyIndex());
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void ForcedUpgradeWithTooLittleGoldMakesUpTheGoldAndBuysTheCharacter()
	{
		StartToMainMenu();
		PrefsKeys.setForceingCharacterUpgrade(true);
		PrefsKeys.setCharacterForceToBuyIndex(1);
		PrefsKeysMain.setGold(200);
		Host.LoadScene(SceneManager.catCustomization);
		Host.Step();

		// With only 200 gold for a forced upgrade of character 1, the add-money popup adds 800,
		// and the fake shop shows 1000 while the real shop stays hidden.
		Assert.True(Host.Send("BuyButton", "OnClick"));
		Assert.True(Host.Send("BuyCatYes", "OnClick"));
		Host.Run(0.5f);
		Assert.True(Shown("ForceUpgradeAddMoney") && Shown("FakeShop") && !Shown("Shop"));
		Assert.Equal("800", GameObject.Find("AddedGold").GetComponent<UILabel>().text);
		Assert.Equal("1000", GameObject.Find("CustomizationGUI/FakeShop/Gold").GetComponent<UILabel>().text);

		// After 2 s the character is bought, leaving 0 gold, and the force flag and both popups
		// are cleared.
		Host.Run(2f);
		Assert.True(MainCharacters.Instance.characters[1].prefsParams.unlocked);
		Assert.Equal(0, PrefsKeysMain.getGold());
		Assert.False(PrefsKeys.getForceingCharacterUpgrade());
		Assert.False(Shown("ForceUpgradeAddMoney") || Shown("FakeShop"));
		Assert.Empty(Host.Exceptions);
	}
}
