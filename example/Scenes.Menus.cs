/*
 * Builds the menu scenes entirely from code: RegisterMenus hands one builder per scene to Host,
 * and each builder creates named GameObjects, adds components and links them to each other.
 * MenuChild, MenuPanel, MenuClick and MenuSettingsSlider each make a child under a given parent,
 * so the object names form the hierarchy paths the scenes expose. MenuButton turns an incoming
 * OnClick into whatever delegate a builder stored in it. MenuSlider turns a drag into a slider
 * value followed by a change message. MenuStartsHidden hides a panel once, after its scripts have
 * run Start, and then removes itself.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The menu scenes: the main menu (MainMenu), character customization (CatCustomization), the level
/// choice (ChooseLevel), the settings (Settings) and the loading screen (Loading). Buttons answer "send &lt;button&gt; OnClick";
/// a slider answers "send &lt;slider&gt; drag &lt;0..1&gt;".
/// </summary>
public static partial class Scenes
{
	/// <summary>A button whose click (OnClick from the host) calls what the scene wired to it, as NGUI's bound event does.</summary>
	public class MenuButton : MonoBehaviour
	{
		/// <summary>
		/// Set by the builders right after the component is added; OnClick invokes it with no null
		/// check, so a MenuButton must have this assigned before any click arrives.
		/// </summary>
		public Action click;

		/// <summary>
		/// Entry point for the host's OnClick message; it only forwards to the wired delegate, so
		/// the button's behaviour is whatever its scene builder stored in click.
		/// </summary>
		void OnClick()
		{
			click();
		}
	}

	/// <summary>A slider dragged by the player: NGUI sets its value, then its change event reaches the receiver.</summary>
	public class MenuSlider : MonoBehaviour
	{
		/// <summary>
		/// Expects a value in the 0..1 range. The slider value is written first so that the
		/// receiver reads the new value when the message arrives.
		/// </summary>
		void drag(float value)
		{
			GetComponent<UISlider>().value = value;
			// SendMessage reaches every script on this same GameObject, which is how the
			// SettingsGUIReceiverSlider that MenuSettingsSlider adds beside this component gets
			// notified.
			SendMessage("setSliderValueTouch");
		}
	}

	/// <summary>A panel that the scene shows hidden: it takes its hidden state once its scripts are awake and started.</summary>
	public class MenuStartsHidden : MonoBehaviour
	{
		/// <summary>
		/// Start runs after every Awake on the object, so the PanelAnimationInfo and the popup
		/// script added earlier are initialised before the hide is applied.
		/// </summary>
		void Start()
		{
			GetComponent<PanelAnimationInfo>().Animate(false, true);
			// Removes only this component, so the hide happens exactly once and the panel can be
			// shown again later without this script interfering.
			Destroy(this);
		}
	}

	/// <summary>
	/// Each scene name from SceneManager is paired with its builder. A scene's objects therefore
	/// come from the matching Build method rather than from scene assets.
	/// </summary>
	static partial void RegisterMenus()
	{
		Host.RegisterScene(SceneManager.catCustomization, BuildCatCustomization);
		Host.RegisterScene(SceneManager.chooseLevel, BuildChooseLevel);
		Host.RegisterScene(SceneManager.settings, BuildSettings);
		Host.RegisterScene(SceneManager.loading, BuildLoading);
		Host.RegisterScene(SceneManager.mainMenu, BuildMainMenu);
	}

	/// <summary>
	/// The main menu: PlayButton (customization), SettingsButton, MultiplayerButton,
	/// LeaderboardsButton and AchievementsButton (Google Play's lists); the daily bonus's
	/// server-time check and its mark on the play button (shown while a bonus waits, from the second
	/// launch on); the first offer's button; the in-house ads' banner slot; the account popups (AddAccountPopups).
	/// </summary>
	static void BuildMainMenu()
	{
		GameObject menu = new GameObject("MainMenu");
		// The returned PlayButton object is kept so that the daily bonus mark below can be made
		// its child.
		GameObject play = MenuClick(menu, "PlayButton", () => Application.LoadLevel(SceneManager.catCustomization));
		MenuClick(menu, "SettingsButton", () => Application.LoadLevel(SceneManager.settings));
		// The opener component must exist before its method can be bound, so this button is built
		// by hand instead of through MenuClick.
		MultiplayerSceneOpener multiplayer = MenuChild(menu, "MultiplayerButton").AddComponent<MultiplayerSceneOpener>();
		multiplayer.gameObject.AddComponent<MenuButton>().click = multiplayer.OpenMultiplayerScene;
		// The method groups bind to the Instance objects that exist while the menu is built; later
		// clicks call those same instances.
		MenuClick(menu, "LeaderboardsButton", GPGameServices.Instance.displayLeaderboards);
		MenuClick(menu, "AchievementsButton", AchievementsController.Instance.ShowAchievements);
		menu.AddComponent<DailyBonusConditionChecker>();
		// The bonus mark sits under the play button and is handed over as a one-element array.
		menu.AddComponent<DailyBonusMark>().dailyBonusMarks = new[] { MenuChild(play, "DailyBonusMark") };
		AddSpecialOfferButton(menu);
		AddInHouseAdBanner(menu);
		AddAccountPopups(menu);
	}

	/// <summary>
	/// The customization screen: the GUI and its panels, one preview model per character, the stats
	/// bars, the zooming camera, the shop, the social and reward popups. Its buttons: CharacterRadio,
	/// HatRadio, GlassesRadio, CollarRadio, ShoesRadio, LeftArrow, RightArrow, BuyButton, BuyCatYes,
	/// BuyCatNo, ShopButton, CloseShopButton, TakeEverythingOffButton, PhotoButton, Photo,
	/// ShareFacebookButton, CatModelButton, PlayButton, SinglePlayerButton, MultiplayerButton, BackButton.
	/// </summary>
	static void BuildCatCustomization()
	{
		// Called before any object is created here. BuildChooseLevel also calls it, just before it
		// reads the level catalogue.
		EnsureKeptObjects();

		GameObject root = new GameObject("CharacterCustomization");
		CharacterCustomization customization = root.AddComponent<CharacterCustomization>();
		customization.stuffInitializer = root.AddComponent<StuffInitializer>();

		GameObject camera = new GameObject("CustomizationCamera");
		camera.AddComponent<Camera>();
		camera.AddComponent<Animation>();
		customization.customizationZoom = camera.AddComponent<CharacterCustomizationZoom>();

		GameObject models = new GameObject("Models");
		List<CharacterCustomizationInitializer> initializers = new List<CharacterCustomizationInitializer>();
		// Creates one preview object per character. With three characters this gives Model0,
		// Model1 and Model2, and models[2].characterNumber is 2, so an array index and a character
		// number match.
		for (int i = 0; i < MainCharacters.Instance.characters.Count; i++)
		{
			CharacterCustomizationInitializer model = MenuChild(models, "Model" + i).AddComponent<CharacterCustomizationInitializer>();
			model.characterNumber = i;
			initializers.Add(model);
		}
		customization.models = initializers.ToArray();

		GameObject guiObject = new GameObject("CustomizationGUI");
		AddInHouseAdBanner(guiObject);
		CharacterCustomizationGUI gui = guiObject.AddComponent<CharacterCustomizationGUI>();
		// Customization and GUI hold references to each other, so each can reach the other once
		// the scene runs.
		customization.gui = gui;
		gui.characterCustomization = customization;
		CharacterCustomizationGUI.GUIElements e = new CharacterCustomizationGUI.GUIElements();
		gui.elements = e;

		// Panels built with true start active. Those built with false start inactive until
		// PanelAnimationInfo shows them.
		e.playButtonAnimation = MenuPanel(guiObject, "PlayButton", true);
		// NGUI delivers clicks only to objects with a collider, so the play button gets a
		// BoxCollider next to its MenuButton.
		e.playButtonAnimation.gameObject.AddComponent<BoxCollider>();
		e.playButtonAnimation.gameObject.AddComponent<MenuButton>().click = gui.play;
		e.PlayLabel = MenuChild(e.playButtonAnimation.gameObject, "PlayLabel").AddComponent<UILabel>();

		e.arrowsNNameAnimation = MenuPanel(guiObject, "ArrowsAndName", true);
		e.DisplayName = MenuChild(e.arrowsNNameAnimation.gameObject, "DisplayName").AddComponent<UILabel>();
		// MenuClick returns the new object, so the arrow's sprite is added to the same object that
		// handles its click.
		e.LeftArrowSprite = MenuClick(e.arrowsNNameAnimation.gameObject, "LeftArrow", gui.changeItemPrevious).AddComponent<UISprite>();
		e.RightArrowSprite = MenuClick(e.arrowsNNameAnimation.gameObject, "RightArrow", gui.changeItemNext).AddComponent<UISprite>();

		e.buyButtonAnimation = MenuPanel(guiObject, "BuyButton", false);
		GameObject buy = e.buyButtonAnimation.gameObject;
		buy.AddComponent<MenuButton>().click = gui.buyCurrentItem;
		e.buyButtonPulse = buy.AddComponent<TweenScale>();
		// An NGUI tween plays only while it is enabled. The pulse is therefore kept still until
		// the GUI turns it on.
		e.buyButtonPulse.enabled = false;
		e.BuyLabel = MenuChild(buy, "BuyLabel").AddComponent<UILabel>();
		e.GoldSprite = MenuChild(buy, "GoldSprite").AddComponent<UISprite>();
		e.GemSprite = MenuChild(buy, "GemSprite").AddComponent<UISprite>();

		e.radioButtonsAnimation = MenuPanel(guiObject, "RadioButtons", true);
		GameObject radio = e.radioButtonsAnimation.gameObject;
		MenuClick(radio, "CharacterRadio", gui.radioButtonChooseCharacter);
		MenuClick(radio, "HatRadio", gui.radioButtonChooseHat);
		MenuClick(radio, "GlassesRadio", gui.radioButtonChooseGlasses);
		MenuClick(radio, "CollarRadio", gui.radioButtonChooseCollar);
		MenuClick(radio, "ShoesRadio", gui.radioButtonChooseShoes);
		// The fake radio buttons and the force-buy tip start hidden next to the real radio
		// buttons, which start shown.
		e.forceBuyFakeRadioButtonsAnimation = MenuPanel(guiObject, "FakeRadioButtons", false);
		e.forceBuyTipAnimation = MenuPanel(guiObject, "ForceBuyTip", false);

		e.shopAnimation = MenuPanel(guiObject, "ShopButton", true);
		e.shopAnimation.gameObject.AddComponent<MenuButton>().click = gui.openShop;
		e.takeEverythingOffAnimation = MenuPanel(guiObject, "TakeEverythingOffButton", true);
		e.takeEverythingOffAnimation.gameObject.AddComponent<MenuButton>().click = gui.takeEverythingOff;
		e.photoButtonAnimation = MenuPanel(guiObject, "PhotoButton", true);
		e.photoButtonAnimation.gameObject.AddComponent<MenuButton>().click = gui.takePhoto;
		MenuClick(guiObject, "Photo", gui.photoTouched);
		e.shareFacebookAnimation = MenuPanel(guiObject, "ShareFacebookButton", false);
		e.shareFacebookAnimation.gameObject.AddComponent<MenuButton>().click = gui.facebookShare;
		// The collider is kept in the elements, so the GUI can reach the clickable area of the
		// model button.
		e.catModelButtonCollider = MenuClick(guiObject, "CatModelButton", gui.CatModelPressed).AddComponent<BoxCollider>();
		MenuClick(guiObject, "BackButton", gui.backToMenu);

		e.characterStatsPanelAnimation = MenuPanel(guiObject, "CharacterStats", true);
		// The stats controller sits on the stats panel itself. Its three bars are children, and
		// the customization gets the same controller.
		CharacterStatsController stats = e.characterStatsPanelAnimation.gameObject.AddComponent<CharacterStatsController>();
		stats.PowerStats = MenuChild(stats.gameObject, "PowerStats").AddComponent<UISprite>();
		stats.JumpStats = MenuChild(stats.gameObject, "JumpStats").AddComponent<UISprite>();
		stats.SpeedStats = MenuChild(stats.gameObject, "SpeedStats").AddComponent<UISprite>();
		customization.statsController = stats;

		// AddShop returns the shop's controller. Its close button is made a child of the shop
		// object, so it is hidden along with the shop.
		e.inAppsGUI = AddShop(guiObject);
		MenuClick(e.inAppsGUI.gameObject, "CloseShopButton", gui.closeShop);

		e.loadingPanelAnimation = MenuPanel(guiObject, "LoadingPanel", false);
		e.chooseGameModePanelAnimation = MenuPanel(guiObject, "ChooseGameModePopup", false);
		// Both game-mode buttons sit inside a popup that starts inactive, so they can be clicked
		// only after the popup is shown.
		MenuClick(e.chooseGameModePanelAnimation.gameObject, "SinglePlayerButton", gui.chooseGameModeSinglePlayerPressed);
		MenuClick(e.chooseGameModePanelAnimation.gameObject, "MultiplayerButton", gui.chooseGameModeMultiplayerPressed);

		e.forceUpgradeAddMoneyPanel = MenuPanel(guiObject, "ForceUpgradeAddMoney", false);
		// This panel object carries both a PanelAnimationInfo and a separate Animation component.
		e.forceUpgradeAddMoneyAnimation = e.forceUpgradeAddMoneyPanel.gameObject.AddComponent<Animation>();
		e.addedGoldLabel = MenuChild(e.forceUpgradeAddMoneyPanel.gameObject, "AddedGold").AddComponent<UILabel>();
		e.fakeShopPanelAnimation = MenuPanel(guiObject, "FakeShop", false);
		e.goldResources = MenuChild(e.fakeShopPanelAnimation.gameObject, "Gold").AddComponent<UILabel>();
		e.gemsResources = MenuChild(e.fakeShopPanelAnimation.gameObject, "Gems").AddComponent<UILabel>();

		gui.WouldYouLikeToBuyPanelAnimation = MenuPanel(guiObject, "WouldYouLikeToBuyPopup", false);
		MenuClick(gui.WouldYouLikeToBuyPanelAnimation.gameObject, "BuyCatYes", gui.BuyCatYesPressed);
		MenuClick(gui.WouldYouLikeToBuyPanelAnimation.gameObject, "BuyCatNo", gui.BuyCatNoPressed);
		gui.buyConfirmationText = MenuChild(gui.WouldYouLikeToBuyPanelAnimation.gameObject, "BuyConfirmationText").transform;
		MenuChild(gui.buyConfirmationText.gameObject, "DescriptionCharacter");
		// Of the two description children, only the character description starts active.
		MenuChild(gui.buyConfirmationText.gameObject, "DescriptionItem").SetActive(false);

		// The social popup holder is a plain active child; only its info panel and that panel's
		// buttons start hidden.
		GameObject social = MenuChild(guiObject, "SocialPopup");
		gui.socialPopup = social.AddComponent<SocialPopupController>();
		gui.socialPopup.SocialInfoPopupAnimation = MenuPanel(social, "SocialInfoPopup", false);
		GameObject info = gui.socialPopup.SocialInfoPopupAnimation.gameObject;
		gui.socialPopup.YesButtonAnimation = MenuPanel(info, "YesButton", false);
		gui.socialPopup.NoButtonAnimation = MenuPanel(info, "NoButton", false);
		gui.socialPopup.OkButtonAnimation = MenuPanel(info, "OkButton", false);
		gui.socialPopup.CloseButtonAnimation = MenuPanel(info, "CloseSocialButton", false);
		// Of the four social buttons, only the close button gets a click handler here.
		gui.socialPopup.CloseButtonAnimation.gameObject.AddComponent<MenuButton>().click = gui.closeSocialPopup;
		gui.socialPopup.PopupText = MenuChild(info, "PopupText").AddComponent<UILabel>();
		gui.socialPopup.PopupTextCongratulations = MenuChild(info, "Congratulations").AddComponent<UILabel>();
		gui.socialPopup.PopupTextEarned = MenuChild(info, "Earned").AddComponent<UILabel>();
		gui.socialPopup.PopupTextRewardValue = MenuChild(info, "RewardValue").AddComponent<UILabel>();
		gui.socialPopup.GemSprite = MenuChild(info, "GemSprite").AddComponent<UISprite>();
		gui.socialPopup.GoldSprite = MenuChild(info, "GoldSprite").AddComponent<UISprite>();

		GameObject reward = MenuChild(guiObject, "RewardPopup");
		gui.rewardPopup = reward.AddComponent<RewardPopup>();
		// The reward popup shows its amount in RewardValue, with separate Gold and Gems objects
		// under the same panel.
		gui.rewardPopup.panelAnimation = MenuPanel(reward, "RewardPanel", false);
		gui.rewardPopup.RewardValue = MenuChild(gui.rewardPopup.panelAnimation.gameObject, "RewardValue").AddComponent<UILabel>();
		gui.rewardPopup.GoldObject = MenuChild(gui.rewardPopup.panelAnimation.gameObject, "Gold");
		gui.rewardPopup.GemsObject = MenuChild(gui.rewardPopup.panelAnimation.gameObject, "Gems");
	}

	/// <summary>
	/// The level choice: a button per level of the catalogue ("Level_House_0_0", day levels below
	/// number 1000, night ones above) with its daily bonus mark ("DailyBonusMark_House_0_0"), the
	/// locked-level popup with BuyLevelButton, TimeChallengeButton and CloseUnlockLevelButton, the
	/// shop (ShopButton, CloseShopButton), SwitchModeButton, StreetLevelButton and BackButton.
	/// </summary>
	static void BuildChooseLevel()
	{
		GameObject root = new GameObject("ChooseLevel");
		AddInHouseAdBanner(root);
		ChooseLevelController controller = root.AddComponent<ChooseLevelController>();
		controller.backgroundAnimation = MenuPanel(root, "Background", false);
		controller.backgroundTexture = MenuChild(root, "BackgroundTexture").AddComponent<UITexture>();
		// Multiplies the texture by less on blue than on red and green, which darkens the
		// background toward blue for night mode.
		controller.nightColorTint = new Color(0.35f, 0.35f, 0.6f);
		controller.dayModeIcon = MenuChild(root, "DayModeIcon").AddComponent<UISprite>();
		controller.nightModeIcon = MenuChild(root, "NightModeIcon").AddComponent<UISprite>();

		List<PanelAnimationInfo> day = new List<PanelAnimationInfo>();
		List<PanelAnimationInfo> night = new List<PanelAnimationInfo>();
		List<DailyBonusLevelMark.DailyBonusLevelData> marks = new List<DailyBonusLevelMark.DailyBonusLevelData>();
		EnsureKeptObjects();
		// Builds one button and one bonus mark per catalogue level, in catalogue order.
		foreach (LevelData level in Levels.Instance.levels)
		{
			LevelParams levelParams = level.levelParams;
			PanelAnimationInfo button = MenuPanel(root, "Level_" + levelParams.makeString(), false);
			// levelParams is declared inside the loop body, so each lambda captures its own level.
			// For example, the House 0 0 button calls chooseLevel with that level.
			button.gameObject.AddComponent<MenuButton>().click = () => controller.chooseLevel(levelParams);
			(levelParams.number >= 1000 ? night : day).Add(button);
			// Each mark is a child of its level button, so it shows and hides together with that
			// button.
			marks.Add(new DailyBonusLevelMark.DailyBonusLevelData { level = levelParams, markIcon = MenuChild(button.gameObject, "DailyBonusMark_" + levelParams.makeString()) });
		}
		controller.DayLevelsAnimation = day.ToArray();
		controller.NightLevelsAnimation = night.ToArray();
		root.AddComponent<DailyBonusLevelMark>().levels = marks.ToArray();

		controller.shopButtonAnimation = MenuPanel(root, "ShopButton", true);
		controller.shopButtonAnimation.gameObject.AddComponent<MenuButton>().click = controller.showShop;
		controller.backButtonAnimation = MenuPanel(root, "BackButton", true);
		controller.backButtonAnimation.gameObject.AddComponent<MenuButton>().click = controller.backToCatCustomization;
		MenuClick(root, "StreetLevelButton", controller.startStreetLevel);
		controller.gameModeAnimation = MenuPanel(root, "GameModeButtons", false);
		GameObject switchMode = MenuClick(controller.gameModeAnimation.gameObject, "SwitchModeButton", controller.switchMode);
		// The pulse is added to the switch-mode button inside the hidden game-mode panel.
		controller.switchModeButtonPulse = switchMode.AddComponent<TweenScale>();
		controller.switchModeTip = MenuPanel(root, "SwitchModeTip", false);

		controller.inAppController = AddShop(root);
		MenuClick(controller.inAppController.gameObject, "CloseShopButton", controller.closeShop);

		// The popup is made with MenuChild, so it starts active and its scripts wake and start.
		// MenuStartsHidden then hides it once that has happened.
		GameObject popup = MenuChild(root, "UnlockLevelPopup");
		popup.AddComponent<PanelAnimationInfo>();
		UnlockLevelPopup unlock = popup.AddComponent<UnlockLevelPopup>();
		popup.AddComponent<MenuStartsHidden>();
		controller.unlockLevelPopup = unlock;
		unlock.levelIconHouse = MenuChild(popup, "IconHouse").AddComponent<UISprite>();
		unlock.levelIconGarden = MenuChild(popup, "IconGarden").AddComponent<UISprite>();
		unlock.levelIconFloor1 = MenuChild(popup, "IconFloor1").AddComponent<UISprite>();
		unlock.levelIconFloor2 = MenuChild(popup, "IconFloor2").AddComponent<UISprite>();
		unlock.levelNumber = MenuChild(popup, "LevelNumber").AddComponent<UILabel>();
		unlock.levelToUnlockName = MenuChild(popup, "LevelToUnlockName").AddComponent<UILabel>();
		unlock.levelToUnlockCost = MenuChild(popup, "LevelToUnlockCost").AddComponent<UILabel>();
		unlock.pictures = PopupPictures(popup);
		// The lambda reads gemsToUnlock and levelToUnlcok at click time, so the purchase uses
		// whatever level the popup holds when it is pressed.
		MenuClick(popup, "BuyLevelButton", () => controller.buyCurrentLevel(unlock.gemsToUnlock, unlock.levelToUnlcok));
		// Like the buy button, this reads levelRequired from the popup at click time rather than
		// while building.
		MenuClick(popup, "TimeChallengeButton", () => controller.getTimeChallengeForThisLevel(unlock.levelRequired));
		MenuClick(popup, "CloseUnlockLevelButton", controller.closeUnlockLevelPopup);
	}

	/// <summary>
	/// The settings: SoundSlider and MusicSlider ("drag"), QualityButton cycling the quality names,
	/// ReplaysCheckbox, BackButton (saves, applies and returns to the menu). Labels change font for a
	/// language other than English.
	/// </summary>
	static void BuildSettings()
	{
		GameObject root = new GameObject("Settings");
		SettingsController settings = root.AddComponent<SettingsController>();
		settings.GameSensitivityEnabled = false;

		// Each setting group is a SettingsGUIReceiverParent on its own child, with the actual
		// control nested below it.
		settings.GameSound = MenuChild(root, "GameSound").AddComponent<SettingsGUIReceiverParent>();
		MenuSettingsSlider(settings.GameSound.gameObject, "SoundSlider");
		settings.GameMusic = MenuChild(root, "GameMusic").AddComponent<SettingsGUIReceiverParent>();
		MenuSettingsSlider(settings.GameMusic.gameObject, "MusicSlider");

		settings.GameQuality = MenuChild(root, "GameQuality").AddComponent<SettingsGUIReceiverParent>();
		SettingsGUIReceiverTextField quality = MenuChild(settings.GameQuality.gameObject, "QualityButton").AddComponent<SettingsGUIReceiverTextField>();
		quality.label = MenuChild(quality.gameObject, "QualityLabel").AddComponent<UILabel>();
		quality.label.gameObject.AddComponent<LocalizationFontChange>();
		// The keys go into Data in this order, so low, medium and high are entries 0, 1 and 2,
		// each drawn in white.
		string[] qualityKeys = { "low", "medium", "high" };
		quality.Data = new SettingsGUIReceiverTextField.TextFieldData[qualityKeys.Length];
		for (int i = 0; i < qualityKeys.Length; i++)
		{
			quality.Data[i] = new SettingsGUIReceiverTextField.TextFieldData();
			quality.Data[i].LocalizationKey = qualityKeys[i];
			quality.Data[i].color = Color.white;
		}
		// Each click calls switchTextFieldValue to move the field to another entry of Data.
		quality.gameObject.AddComponent<MenuButton>().click = quality.switchTextFieldValue;

		settings.GameEveryplay = MenuChild(root, "GameEveryplay").AddComponent<SettingsGUIReceiverParent>();
		GameObject replays = MenuChild(settings.GameEveryplay.gameObject, "ReplaysCheckbox");
		UIToggle toggle = replays.AddComponent<UIToggle>();
		SettingsGUIReceiverCheckbox checkbox = replays.AddComponent<SettingsGUIReceiverCheckbox>();
		// The checkbox handler is added to the toggle's listeners, so a change of the toggle
		// reaches the settings receiver.
		toggle.listeners.Add(checkbox.toggleCheckBox);

		GameObject back = MenuClick(root, "BackButton", settings.exit);
		// The back label gets the same font change component as the quality label, so both follow
		// the selected language.
		MenuChild(back, "BackLabel").AddComponent<UILabel>().gameObject.AddComponent<LocalizationFontChange>();
	}

	/// <summary>
	/// The loading screen between the menus and a level: its bar and the controller that shows an ad
	/// (where ads are on) and then loads the selected level.
	/// </summary>
	static void BuildLoading()
	{
		GameObject root = new GameObject("Loading");
		root.AddComponent<PanelAnimationInfo>();
		root.AddComponent<LoadingBar>();
		LoadingController loading = root.AddComponent<LoadingController>();
		// The controller gets the screen's own root object, which also holds the bar and the panel
		// animation.
		loading.root = root;
		// The audio listener is added to the loading root and also given to the controller.
		loading.listener = root.AddComponent<AudioListener>();
	}

	/// <summary>
	/// The three components go on the same object, because MenuSlider finds the UISlider with
	/// GetComponent and notifies the receiver with SendMessage, and both work only within that
	/// object.
	/// </summary>
	static void MenuSettingsSlider(GameObject parent, string name)
	{
		GameObject slider = MenuChild(parent, name);
		slider.AddComponent<UISlider>();
		slider.AddComponent<SettingsGUIReceiverSlider>();
		slider.AddComponent<MenuSlider>();
	}

	static GameObject MenuChild(GameObject parent, string name)
	{
		GameObject go = new GameObject(name);
		// The new object is parented at once, so every helper builds a named child path under the
		// parent, such as RadioButtons/HatRadio.
		go.transform.parent = parent.transform;
		return go;
	}

	/// <summary>
	/// A panel that PanelAnimationInfo shows and hides; a hidden one starts inactive.
	/// </summary>
	static PanelAnimationInfo MenuPanel(GameObject parent, string name, bool shown)
	{
		GameObject go = MenuChild(parent, name);
		// The active state is set before the component is added, so on a hidden panel Unity holds
		// back Awake and OnEnable of PanelAnimationInfo, and of everything later added below it,
		// until the panel is activated.
		go.SetActive(shown);
		return go.AddComponent<PanelAnimationInfo>();
	}

	static GameObject MenuClick(GameObject parent, string name, Action click)
	{
		GameObject go = MenuChild(parent, name);
		// Returns the object, not the button, so callers can add sprites, colliders or tweens to
		// the same clickable object.
		go.AddComponent<MenuButton>().click = click;
		return go;
	}
}
