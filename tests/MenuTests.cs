/*
 * Drives the menu scenes through the test host by sending OnClick to named objects and running the
 * host until the expected scene is loaded, then checks player prefs, scene objects and that
 * Host.Exceptions stayed empty. The navigation helpers build on each other: ToMainMenu boots only
 * when the main menu isn't already loaded, ToCustomization and ToSettings start from it, and
 * ToChooseLevel goes on from ToCustomization. Tests change shared state such as gold, gems, the
 * quality level and the language, and the settings and language tests put quality and language
 * back at the end.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The menus from the start: buying and wearing an accessory, buying a level with gems, loading a
/// level through the loading screen, the settings; and the too-few-gems and locked-level paths.
/// </summary>
public class MenuTests : GameTest
{
	/// <summary>From the start to the main menu, unless there already.</summary>
	static void ToMainMenu()
	{
		// Start is called only when another scene is loaded; the wait below runs either way and
		// gives the boot up to 30 seconds to reach the main menu.
		if (Application.loadedLevelName != SceneManager.mainMenu)
			Start();
		Assert.True(Host.RunUntil(() => Application.loadedLevelName == SceneManager.mainMenu, 30f));
	}

	static void Click(string button)
	{
		// A false result from Host.Send fails the test with "no" and the button's name; the single
		// step lets the click be handled before the caller's next call.
		Assert.True(Host.Send(button, "OnClick"), "no " + button);
		Host.Step();
	}

	static void Reach(string scene)
	{
		// Gives the named scene up to 10 seconds to become the loaded one.
		Assert.True(Host.RunUntil(() => Application.loadedLevelName == scene, 10f), "not in " + scene);
	}

	static void ToCustomization()
	{
		ToMainMenu();
		Click("PlayButton");
		Reach(SceneManager.catCustomization);
		// Runs the host half a second in the new scene before any of its buttons is clicked.
		Host.Run(0.5f);
	}

	static void ToChooseLevel()
	{
		ToCustomization();
		// Play and then SinglePlayer on the customization screen lead to the level chooser.
		Click("PlayButton");
		Click("SinglePlayerButton");
		Reach(SceneManager.chooseLevel);
		Host.Run(0.5f);
	}

	static int HatsWorn()
	{
		// Counts every Transform named "hat" in the loaded scenes, so 1 means exactly one hat
		// object is present.
		return Object.FindObjectsOfType<Transform>().Count(t => t.name == "hat");
	}

	static LevelData LockedLevelWithGemPrice()
	{
		// First throws InvalidOperationException when no level is both locked and priced in gems,
		// which fails every test that uses this helper.
		return Levels.Instance.levels.First(l => !l.levelPrefs.unlocked && l.gems > 0);
	}

	[Fact]
	public void BoughtHatStaysBoughtAndSelectedAfterRestart()
	{
		ToCustomization();
		// A known balance of 500 makes the expected remainder 500 minus the hat's gold price; a
		// price of 120, for example, leaves 380.
		PrefsKeysMain.setGold(500);
		Click("HatRadio");
		Click("RightArrow");
		// The test relies on one RightArrow click after HatRadio showing hats[0], the index
		// checked as selected below.
		int price = StuffSingleton.Instance.hats[0].gold;
		Click("BuyButton");
		Assert.Equal(500 - price, PrefsKeysMain.getGold());
		Assert.Equal(0, PrefsKeys.getSelectedStuff(PrefsKeys.StuffType.Hat, -1));
		Assert.Equal(1, HatsWorn());

		// The persistent data path is kept so that the run after Host.Reset reads the same saved
		// data, as a restarted app would.
		string data = Application.persistentDataPath;
		Host.Reset();
		Host.SetDataPath(data);
		// Scenes are registered again after the reset, before ToCustomization loads any of them.
		Scenes.RegisterAll();
		ToCustomization();

		Assert.True(PrefsKeys.getStuffParams(PrefsKeys.StuffType.Hat, 0).purchased);
		Assert.Equal(0, PrefsKeys.getSelectedStuff(PrefsKeys.StuffType.Hat, -1));
		Assert.Equal(500 - price, PrefsKeysMain.getGold());
		Assert.Equal(1, HatsWorn());
		Click("HatRadio");
		Host.Run(1f);
		// Once the hat is owned, no BuyButton object exists in the scene.
		Assert.Null(GameObject.Find("BuyButton"));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void TooFewGemsForAnAccessoryOpensTheShop()
	{
		ToCustomization();
		PrefsKeysMain.setGems(0);
		Click("HatRadio");
		// FindIndex returns -1 when no hat costs gems only, and hats[-1] then throws
		// ArgumentOutOfRangeException.
		int gemHat = StuffSingleton.Instance.hats.FindIndex(h => h.gold == 0 && h.gems > 0);
		string name = StuffSingleton.Instance.hats[gemHat].displayName;
		// Clicks RightArrow until the DisplayName label shows that hat, at most once per hat, so
		// the loop ends even if the name never appears.
		for (int i = 0; i < StuffSingleton.Instance.hats.Count && GameObject.Find("DisplayName").GetComponent<UILabel>().text != name; i++)
			Click("RightArrow");
		Click("BuyButton");

		Assert.True(Host.RunUntil(() => GameObject.Find("Shop") != null, 5f));
		Assert.Equal(0, PrefsKeysMain.getGems());
		Assert.False(PrefsKeys.getStuffParams(PrefsKeys.StuffType.Hat, gemHat).purchased);
		Assert.NotEqual(gemHat, PrefsKeys.getSelectedStuff(PrefsKeys.StuffType.Hat, -1));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void LevelBoughtWithGemsUnlocksAndGemsGoDown()
	{
		ToChooseLevel();
		LevelData level = LockedLevelWithGemPrice();
		// Gems are set to the price plus 5 so that exactly 5 remain after buying; a price of 20
		// gives 25 before and 5 after.
		PrefsKeysMain.setGems(level.gems + 5);
		// Level tiles in the chooser are named "Level_" followed by the level's string form.
		Click("Level_" + level.levelParams.makeString());
		Host.Run(0.5f);
		Assert.Equal(level.gems.ToString(), GameObject.Find("LevelToUnlockCost").GetComponent<UILabel>().text);

		Click("BuyLevelButton");

		Assert.Equal(5, PrefsKeysMain.getGems());
		Assert.True(PrefsKeys.loadLevelData(level.levelParams).unlocked);
		Assert.True(PrefsKeys.loadLevelData(level.levelParams).purchased);
		// After the purchase the bought level's own scene loads.
		Reach(level.sceneName);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void ChosenLevelLoadsThroughLoading()
	{
		ToChooseLevel();
		// Takes the first unlocked level whose number is below 1000.
		LevelData level = Levels.Instance.levels.First(l => l.levelPrefs.unlocked && l.levelParams.number < 1000);
		Click("Level_" + level.levelParams.makeString());

		// The loading scene comes first, then the level's scene.
		Reach(SceneManager.loading);
		Reach(level.sceneName);
		Assert.Equal(level.levelParams.makeString(), PrefsKeys.getLevelSelected().makeString());
		Assert.Equal(level.sceneName, Levels.Instance.getSelectedLevelScene());
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void TooFewGemsForALevelOpensTheShopAndKeepsItLocked()
	{
		ToChooseLevel();
		LevelData level = LockedLevelWithGemPrice();
		// One gem short of the price, and the balance must stay at that value.
		PrefsKeysMain.setGems(level.gems - 1);
		Click("Level_" + level.levelParams.makeString());
		Click("BuyLevelButton");

		Assert.True(Host.RunUntil(() => GameObject.Find("Shop") != null, 5f));
		Assert.Equal(level.gems - 1, PrefsKeysMain.getGems());
		Assert.False(PrefsKeys.loadLevelData(level.levelParams).unlocked);
		Assert.Equal(SceneManager.chooseLevel, Application.loadedLevelName);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void LockedLevelShowsItsPopupInsteadOfLoading()
	{
		ToChooseLevel();
		LevelData level = LockedLevelWithGemPrice();
		Click("Level_" + level.levelParams.makeString());
		Host.Run(1f);

		Assert.NotNull(GameObject.Find("UnlockLevelPopup"));
		Assert.Equal(level.displayName, GameObject.Find("LevelToUnlockName").GetComponent<UILabel>().text);
		// Its picture and its number as the player counts levels (Garden 0 is the first Garden).
		Assert.True(GameObject.Find("Picture_" + PopupInfo.levelParamsToPopupPictureType(level.levelParams)).activeSelf);
		Assert.Equal("1", GameObject.Find("LevelNumber").GetComponent<UILabel>().text);
		Assert.Equal(SceneManager.chooseLevel, Application.loadedLevelName);
		Click("CloseUnlockLevelButton");
		Host.Run(1f);
		Assert.Null(GameObject.Find("UnlockLevelPopup"));
		Assert.Empty(Host.Exceptions);
	}

	static void ToSettings()
	{
		ToMainMenu();
		Click("SettingsButton");
		Reach(SceneManager.settings);
		Host.Run(0.5f);
	}

	[Fact]
	public void ChangedSettingsAreSavedAndAppliedInTheLevel()
	{
		ToSettings();
		// First launch: the device's quality (QualityInitializer), with replays on from quality 2.
		int device = QualitySettings.GetQualityLevel();
		Assert.Equal(device, PrefsKeysMain.getQuality(0));
		Assert.Equal(device >= 2, PrefsKeysMain.getReplaysOn());
		Assert.True(Host.Send("SoundSlider", "drag", "0"));
		Assert.True(Host.Send("MusicSlider", "drag", "0"));
		Click("QualityButton");
		Assert.Equal(device >= 2, GameObject.Find("ReplaysCheckbox").GetComponent<UIToggle>().value);
		Click("ReplaysCheckbox");
		Click("BackButton");

		Reach(SceneManager.mainMenu);
		// The expected quality after one QualityButton click: a device level of 0 gives 1, 1 gives
		// 2, and 2 or more gives 0, because the value is capped at 2 before it wraps.
		int quality = (System.Math.Min(device, 2) + 1) % 3;
		Assert.Equal(0f, PrefsKeysMain.getSoundVolume());
		Assert.Equal(0f, PrefsKeysMain.getMusicVolume());
		Assert.Equal(quality, PrefsKeysMain.getQuality(0));
		// The single checkbox click flips replays, so they end opposite to the device default.
		Assert.Equal(device < 2, PrefsKeysMain.getReplaysOn());
		Assert.True(SoundManager.Instance.mutedSFX);
		Assert.Equal(quality, QualitySettings.GetQualityLevel());

		// The level: fog, far clip and culling of that quality; no music; a replay only if replays are on.
		ToChooseLevel();
		Click("Level_" + Scenes.House.makeString());
		Reach("House");
		Assert.True(Host.RunUntil(() => GameState.Instance.initializedScene, 15f));
		Host.Run(1f);
		Assert.True(RenderSettings.fog);
		// With quality 2, for example, fog runs from 30 to 40, the far clip is 50 and food is
		// culled at 20.
		Assert.Equal(10f + 10f * quality, RenderSettings.fogStartDistance);
		Assert.Equal(20f + 10f * quality, RenderSettings.fogEndDistance);
		Assert.Equal(30f + 10f * quality, Camera.main.farClipPlane);
		Assert.Equal(10f + 5f * quality, Camera.main.layerCullDistances[Scenes.FoodLayer]);
		// In Unity a zero layer cull distance means the layer uses the far clip plane.
		Assert.Equal(0f, Camera.main.layerCullDistances[Scenes.PlayerLayer]);
		Assert.False(GameObject.Find("Music").audio.isPlaying);
		Assert.Equal(device < 2, EveryplayController.Instance.getRecording());

		// The boot of the next run applies them again.
		RestartApp();
		ToMainMenu();
		Assert.Equal(quality, QualitySettings.GetQualityLevel());
		Assert.True(SoundManager.Instance.mutedSFX);
		Assert.Empty(Host.Exceptions);
		// Puts the device's quality level back so later tests start from it.
		QualitySettings.SetQualityLevel(device);
	}

	[Fact]
	public void NonEnglishLanguageGivesTheLabelsTheBuiltinFont()
	{
		// The language is set before the settings scene loads; the finally block restores English
		// even when an assertion fails.
		Localization.language = Language.POLISH;
		try
		{
			ToSettings();
			UILabel label = GameObject.Find("QualityLabel").GetComponent<UILabel>();
			Assert.Equal("Arial.ttf", label.trueTypeFont.name);
			Assert.Equal(FontStyle.Bold, label.fontStyle);
			Assert.Equal(9, label.fontSize);
			Assert.Empty(Host.Exceptions);
		}
		finally
		{
			// Runs whether the body passed or threw.
			Localization.language = Language.ENGLISH;
		}
	}
}
