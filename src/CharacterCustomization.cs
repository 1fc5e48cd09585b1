using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The customization screen behind CharacterCustomizationGUI's buttons: browses the characters and
/// the accessories (hat, glasses, collar, shoes), shows the name, the price and the character's
/// stats, buys with gold or gems (too few opens the shop) and goes on to single player or
/// multiplayer. An owned item that is shown is also selected; one not owned is only tried on. Each
/// character has its own preview model, a CharacterCustomizationInitializer, and only the shown
/// one is active. While a character upgrade is forced, that character is shown for sale.
/// </summary>
public class CharacterCustomization : MonoBehaviour, SocialControllerInterface
{
	public CharacterCustomizationGUI gui;
	public CharacterCustomizationInitializer[] models;
	public StuffInitializer stuffInitializer;
	public CharacterStatsController statsController;
	public CharacterCustomizationZoom customizationZoom;

	/// <summary>
	/// Seconds the gold added for a forced upgrade is shown before the character is bought with it.
	/// </summary>
	private const float FORCE_UPGRADE_ADD_MONEY_TIME = 2f;
	private static readonly PrefsKeys.StuffType[] STUFF_TYPES = { PrefsKeys.StuffType.Hat, PrefsKeys.StuffType.Glasses, PrefsKeys.StuffType.Collar, PrefsKeys.StuffType.Shoes };

	private PrefsKeys.StuffType category = PrefsKeys.StuffType.Character;
	/// <summary>
	/// The character on screen, and the item of the category on screen (-1: none).
	/// </summary>
	private int shownCharacter;
	private int shownItem = -1;
	/// <summary>
	/// -1 unless a character upgrade is being forced.
	/// </summary>
	private int forcedCharacter = -1;
	private bool photoMode;

	void Start()
	{
		MainCharacters.Instance.loadDataFromPrefs();
		StuffSingleton.Instance.loadDataFromPrefs();

		shownCharacter = selectedCharacter();
		int forceIndex = PrefsKeys.getCharacterForceToBuyIndex(-1);
		if (PrefsKeys.getForceingCharacterUpgrade() && modelOf(forceIndex) != null && !isOwned(PrefsKeys.StuffType.Character, forceIndex))
		{
			forcedCharacter = forceIndex;
			shownCharacter = forceIndex;
			AnalyticsTutorials.timeToUpgradeCustomisationOpened(forceIndex);
			gui.forceBuyhideGUI();
			gui.showBuyTip(true);
			gui.showFakeRadioButtons(true);
		}
		category = PrefsKeys.StuffType.Character;
		showItem(shownCharacter);
	}

	#region GUI CALLBACKS
	public void radioButtonChooseCharacter()
	{
		chooseCategory(PrefsKeys.StuffType.Character);
	}

	public void radioButtonChooseHat()
	{
		chooseCategory(PrefsKeys.StuffType.Hat);
	}

	public void radioButtonChooseGlasses()
	{
		chooseCategory(PrefsKeys.StuffType.Glasses);
	}

	public void radioButtonChooseCollar()
	{
		chooseCategory(PrefsKeys.StuffType.Collar);
	}

	public void radioButtonChooseShoes()
	{
		chooseCategory(PrefsKeys.StuffType.Shoes);
	}

	public void changeItemNext()
	{
		browse(1);
	}

	public void changeItemPrevious()
	{
		browse(-1);
	}

	/// <summary>
	/// A character is bought after the "would you like to buy" popup; an accessory at once.
	/// </summary>
	public void buyCurrentItem()
	{
		if (isOwned(category, shownIndex()))
			return;
		if (category == PrefsKeys.StuffType.Character)
			gui.showWouldYouLikeToBuyPopup(true);
		else
			buyShown();
	}

	public void BuyCatYesPressed()
	{
		gui.showWouldYouLikeToBuyPopup(false);
		buyShown();
	}

	public void BuyCatNoPressed()
	{
		gui.showWouldYouLikeToBuyPopup(false);
	}

	public void takeEverythingOff()
	{
		for (int i = 0; i < STUFF_TYPES.Length; i++)
			PrefsKeys.setSelectedStuff(STUFF_TYPES[i], -1);
		dress(shownCharacter);
		if (category != PrefsKeys.StuffType.Character)
			shownItem = -1;
		refresh();
	}

	/// <summary>
	/// Opens the shop once the connection check passes (actualShopShow); closeShop if it fails.
	/// </summary>
	public void openShop()
	{
		InAppController.checkInternetConnectionWithInit(gameObject, "actualShopShow", string.Empty, 2f, "closeShop");
	}

	public void actualShopShow()
	{
		gui.showInApps(true);
	}

	public void closeShop()
	{
		gui.showInApps(false);
		if (forcedCharacter >= 0)
			gui.forceBuyhideGUI();
		refresh();
	}

	/// <summary>
	/// Photo mode hides the editing controls; touching the photo leaves it.
	/// </summary>
	public void takePhoto()
	{
		photoMode = true;
		gui.showPhotoMode(true);
		gui.showPhotoButton(false);
		gui.showPrice(false);
		gui.showPlay(false);
	}

	public void photoTouched()
	{
		if (!photoMode)
			return;
		photoMode = false;
		gui.showPhotoMode(false);
		gui.showPhotoButton(true);
		refresh();
	}

	/// <summary>
	/// Posts a screenshot; a share reward on offer is paid when the post succeeds.
	/// </summary>
	public void facebookShare()
	{
		AnalyticsController.reportFacebookShareClicked(SceneManager.catCustomization);
		SocialRewardController.getReward();
		SocialControllerPro.Instance.setReceiver(this);
		SocialControllerPro.Instance.postFBScreenShot(string.Empty, Localization.Get("share title"), Localization.Get("share customization"), string.Empty, true);
	}

	public void closeSocialPopup()
	{
		gui.hideSocialInfoPopup();
	}

	public void CatModelPressed()
	{
		InteractionAnimationManager animations = modelOf(shownCharacter).getInteractionAnimationManager();
		if (animations != null)
			animations.playFocusAnimation(0f);
	}

	/// <summary>
	/// Only an owned character can play; the game mode is asked next.
	/// </summary>
	public void play()
	{
		if (!isOwned(PrefsKeys.StuffType.Character, shownCharacter))
			return;
		gui.showChooseGameModePopup(true);
	}

	public void chooseGameModeSinglePlayerPressed()
	{
		GameState.MultiplayerMode = false;
		leave(SceneManager.chooseLevel);
	}

	public void chooseGameModeMultiplayerPressed()
	{
		GameState.MultiplayerMode = true;
		leave(SceneManager.multiplayerGameSelect);
	}

	public void backToMenu()
	{
		leave(SceneManager.mainMenu);
	}
	#endregion

	#region SOCIAL RECEIVER
	public void authorizationFailed()
	{
		gui.authorizationFailed();
	}

	public void postSuccess()
	{
		gui.postSuccess();
		AnalyticsController.reportFacebookShareSuccess(SceneManager.catCustomization);
		SocialRewardController.socialRewardData reward = SocialRewardController.grantCurrentReward();
		if (reward != null)
		{
			AnalyticsController.reportFacebookShareRewarded(SceneManager.catCustomization);
			gui.showRewardPopup(reward.RewardInGold, reward.RewardValue);
		}
	}

	public void postCanceled()
	{
		gui.postCanceled();
	}

	public void postFailed()
	{
		gui.postFailed();
	}
	#endregion

	private void leave(string scene)
	{
		gui.showChooseGameModePopup(false);
		gui.showLoadingPanel(true);
		PlayerPrefs.Save();
		Application.LoadLevel(scene);
	}

	/// <summary>
	/// Leaving the characters puts the selected character back on screen, wearing what is
	/// selected, and shows the category's worn item. Head items are zoomed in on.
	/// </summary>
	private void chooseCategory(PrefsKeys.StuffType type)
	{
		if (forcedCharacter >= 0)
			return;
		category = type;
		gui.CharacterRadioButtonActive(type == PrefsKeys.StuffType.Character);
		if (customizationZoom != null)
			customizationZoom.zoom(type == PrefsKeys.StuffType.Hat || type == PrefsKeys.StuffType.Glasses || type == PrefsKeys.StuffType.Collar);
		if (type == PrefsKeys.StuffType.Character)
		{
			showItem(shownCharacter);
			return;
		}
		shownCharacter = selectedCharacter();
		dress(shownCharacter);
		shownItem = PrefsKeys.getSelectedStuff(type, -1);
		refresh();
	}

	private void browse(int step)
	{
		if (forcedCharacter >= 0 || photoMode)
			return;
		List<int> order = browseOrder();
		int position = order.IndexOf(shownIndex());
		int next = position < 0 ? (step > 0 ? 0 : order.Count - 1) : position + step;
		if (next < 0 || next >= order.Count)
			return;
		showItem(order[next]);
	}

	/// <summary>
	/// Characters in the order of their models; accessories that are visible, in list order.
	/// </summary>
	private List<int> browseOrder()
	{
		List<int> order = new List<int>();
		if (category == PrefsKeys.StuffType.Character)
		{
			for (int i = 0; i < models.Length; i++)
				order.Add(models[i].getMainCharacterSingletonIndex());
			return order;
		}
		List<StuffData> list = stuffList(category);
		for (int i = 0; i < list.Count; i++)
			if (list[i].prefsParams != null && list[i].prefsParams.visible)
				order.Add(i);
		return order;
	}

	private void showItem(int index)
	{
		if (category == PrefsKeys.StuffType.Character)
		{
			shownCharacter = index;
			dress(index);
		}
		else
		{
			shownItem = index;
			wear(category, index);
		}
		if (isOwned(category, index))
			select(category, index);
		refresh();
	}

	private void refresh()
	{
		int index = shownIndex();
		bool owned = isOwned(category, index);
		gui.changeDisplayName(index < 0 ? string.Empty : nameOf(category, index));
		gui.showPrice(!owned && !photoMode);
		if (!owned)
			gui.setPrice(goldOf(category, index) > 0, goldOf(category, index) > 0 ? goldOf(category, index) : gemsOf(category, index));
		gui.showBuyButtonPulse(!owned && forcedCharacter >= 0);
		gui.showPlay(isOwned(PrefsKeys.StuffType.Character, shownCharacter) && !photoMode);

		List<int> order = browseOrder();
		int position = order.IndexOf(index);
		gui.showLeftArrow(forcedCharacter < 0 && position > 0);
		gui.showRightArrow(forcedCharacter < 0 && position < order.Count - 1);

		statsController.setStatsFromCharacter(MainCharacters.Instance.characters[shownCharacter]);
	}

	/// <summary>
	/// Spends the price and marks the shown item bought and selected, saved at once. With too
	/// little gold or gems the shop opens and nothing is bought, except for the forced character.
	/// </summary>
	private void buyShown()
	{
		PrefsKeys.StuffType type = category;
		int index = shownIndex();
		if (isOwned(type, index))
			return;
		int gold = goldOf(type, index);
		int gems = gemsOf(type, index);
		if (gold > 0 ? PrefsKeysMain.getGold() < gold : PrefsKeysMain.getGems() < gems)
		{
			if (type == PrefsKeys.StuffType.Character && index == forcedCharacter && gold > 0)
				addForcedUpgradeGold(gold - PrefsKeysMain.getGold());
			else
				openShop();
			return;
		}
		if (gold > 0)
		{
			PrefsKeysMain.addGold(-gold);
		}
		else
		{
			PrefsKeysMain.addGems(-gems);
			PrefsKeysMain.addTotalGemsSpent(gems);
		}

		StuffParams par = paramsOf(type, index);
		par.visible = true;
		par.unlocked = true;
		par.purchased = true;
		if (type == PrefsKeys.StuffType.Character)
			MainCharacters.Instance.saveCharacterPrefs(index);
		else
			StuffSingleton.Instance.saveStuffPrefs(index, type);
		select(type, index);

		if (type == PrefsKeys.StuffType.Character)
		{
			AnalyticsController.reportBuyCat("character", index);
			if (index == forcedCharacter)
				endForcedUpgrade();
		}
		else
		{
			AnalyticsController.reportBuy(type.ToString().ToLower(), nameOf(type, index), gold, gems);
		}
		CloudPrefsManager.Instance.stuffBought();
		PlayerPrefs.Save();
		refresh();
	}

	/// <summary>
	/// The forced upgrade doesn't go to the real shop: the missing gold is added and shown over the
	/// fake shop, then the character is bought with it.
	/// </summary>
	private void addForcedUpgradeGold(int missingGold)
	{
		PrefsKeysMain.addGold(missingGold);
		gui.showCatButton(false);
		gui.showForceUpgradeAddMoney(missingGold);
		Invoke("forcedUpgradeGoldAdded", FORCE_UPGRADE_ADD_MONEY_TIME);
	}

	private void forcedUpgradeGoldAdded()
	{
		gui.closeForceUpgradeAddMoney();
		buyShown();
	}

	private void endForcedUpgrade()
	{
		AnalyticsTutorials.timeToUpgradeBoughtCharacter(forcedCharacter, nameOf(PrefsKeys.StuffType.Character, forcedCharacter));
		PrefsKeys.setCollectLevelLaunchedAfterTimeToUpgrade(true);
		PrefsKeys.setForceingCharacterUpgrade(false);
		PrefsKeys.setCharacterForceToBuyIndex(-1);
		forcedCharacter = -1;
		gui.showBuyTip(false);
		gui.showFakeRadioButtons(false);
		gui.showPhotoMode(false);
		gui.showFakeShop(false);
		gui.showCatButton(true);
	}

	private void select(PrefsKeys.StuffType type, int index)
	{
		PrefsKeys.setSelectedStuff(type, index);
	}

	/// <summary>
	/// Shows the character's model alone and puts on it every selected accessory.
	/// </summary>
	private void dress(int character)
	{
		for (int i = 0; i < models.Length; i++)
			models[i].gameObject.SetActive(models[i].getMainCharacterSingletonIndex() == character);
		for (int i = 0; i < STUFF_TYPES.Length; i++)
			wear(STUFF_TYPES[i], PrefsKeys.getSelectedStuff(STUFF_TYPES[i], -1));
	}

	/// <summary>
	/// Replaces what the shown model wears of that type (-1: takes it off).
	/// </summary>
	private void wear(PrefsKeys.StuffType type, int index)
	{
		CharacterStats stats = modelOf(shownCharacter).getStats();
		stuffInitializer.setPlayer(stats);
		Transform[] grips = type == PrefsKeys.StuffType.Hat ? new[] { stats.hatGrip }
			: type == PrefsKeys.StuffType.Glasses ? new[] { stats.glassesGrip }
			: type == PrefsKeys.StuffType.Collar ? new[] { stats.collarGrip }
			: new[] { stats.shoesFrontLeft, stats.shoesFrontRight, stats.shoesBackLeft, stats.shoesBackRight };
		for (int i = 0; i < grips.Length; i++)
			foreach (Transform child in grips[i])
				Destroy(child.gameObject);

		if (index < 0 || index >= stuffList(type).Count)
			return;
		if (type == PrefsKeys.StuffType.Hat)
			stuffInitializer.initializeHat(index, shownCharacter);
		else if (type == PrefsKeys.StuffType.Glasses)
			stuffInitializer.initializeGlasses(index, shownCharacter);
		else if (type == PrefsKeys.StuffType.Collar)
			stuffInitializer.initializeCollar(index, shownCharacter);
		else
			stuffInitializer.initializeShoes(index, shownCharacter);
	}

	private int shownIndex()
	{
		return category == PrefsKeys.StuffType.Character ? shownCharacter : shownItem;
	}

	/// <summary>
	/// The saved character, or the first model's when the saved one has no model.
	/// </summary>
	private int selectedCharacter()
	{
		int index = PrefsKeys.getSelectedStuff(PrefsKeys.StuffType.Character, 0);
		return modelOf(index) != null ? index : models[0].getMainCharacterSingletonIndex();
	}

	private CharacterCustomizationInitializer modelOf(int character)
	{
		for (int i = 0; i < models.Length; i++)
			if (models[i].getMainCharacterSingletonIndex() == character)
				return models[i];
		return null;
	}

	private static List<StuffData> stuffList(PrefsKeys.StuffType type)
	{
		if (type == PrefsKeys.StuffType.Hat)
			return StuffSingleton.Instance.hats;
		if (type == PrefsKeys.StuffType.Glasses)
			return StuffSingleton.Instance.glasses;
		if (type == PrefsKeys.StuffType.Collar)
			return StuffSingleton.Instance.collars;
		return StuffSingleton.Instance.shoes;
	}

	private static StuffParams paramsOf(PrefsKeys.StuffType type, int index)
	{
		return type == PrefsKeys.StuffType.Character ? MainCharacters.Instance.characters[index].prefsParams : stuffList(type)[index].prefsParams;
	}

	private static string nameOf(PrefsKeys.StuffType type, int index)
	{
		return type == PrefsKeys.StuffType.Character ? MainCharacters.Instance.characters[index].displayName : stuffList(type)[index].displayName;
	}

	private static int goldOf(PrefsKeys.StuffType type, int index)
	{
		if (index < 0)
			return 0;
		return type == PrefsKeys.StuffType.Character ? MainCharacters.Instance.characters[index].gold : stuffList(type)[index].gold;
	}

	private static int gemsOf(PrefsKeys.StuffType type, int index)
	{
		if (index < 0)
			return 0;
		return type == PrefsKeys.StuffType.Character ? MainCharacters.Instance.characters[index].gems : stuffList(type)[index].gems;
	}

	/// <summary>
	/// Owned: unlocked (bought or given as a reward) or free. "None" counts as owned.
	/// </summary>
	private static bool isOwned(PrefsKeys.StuffType type, int index)
	{
		if (index < 0)
			return true;
		StuffParams par = paramsOf(type, index);
		return (par != null && par.unlocked) || (goldOf(type, index) == 0 && gemsOf(type, index) == 0);
	}
}
