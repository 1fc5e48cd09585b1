/*
 * Checks what a launch writes to PlayerPrefs and what survives a restart, how the unlock-all flag
 * changes the prefs loaded for a level, and what Levels.loadLevel records: the door the player
 * came from, the previously played level and the selected level. Level builds a bare LevelData
 * with empty prefs and rewards for the loadLevel test.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class PrefsTests : GameTest
{
	/// <summary>
	/// House levels 1 and 2; secondLevel is locked until the unlock-all flag is set.
	/// </summary>
	static readonly LevelParams firstLevel = new LevelParams(PrefsKeys.LevelType.House, 1, 0);
	static readonly LevelParams secondLevel = new LevelParams(PrefsKeys.LevelType.House, 2, 0);

	static LevelData Level(LevelParams levelParams, bool unlockedByDefault)
	{
		return new LevelData { levelParams = levelParams, unlockedByDefault = unlockedByDefault, levelPrefs = new LevelPrefs(), rewards = new List<RewardData>() };
	}

	/// <summary>One launch of the app from the second splash scene, whose builder keeps the start's catalogues.</summary>
	static void Launch()
	{
		Host.LoadScene(SceneManager.secondSplashScreen);
		Host.Step();
	}

	[Fact]
	public void FirstLaunchWritesDefaultsAndLaterLaunchKeepsGoldGemsAndLevels()
	{
		Launch();
		Assert.True(PlayerPrefs.HasKey(PrefsKeysMain.gold));
		// A default of -1 that comes back as 0 shows the first launch stored 0 gems; the version
		// check below reads the same way.
		Assert.Equal(0, PrefsKeysMain.getGems(-1));
		Assert.Equal(0.8f, PrefsKeysMain.getMusicVolume(0f));
		Assert.Equal(1, PrefsKeysMain.getLaunchCnt());
		Assert.Equal(0, PrefsKeysMain.getLastVersion(-1));
		Assert.Equal(1200, PrefsKeysMain.getFirstVersion());
		Assert.True(Levels.Instance.getLevelData(Scenes.House).levelPrefs.unlocked);
		Assert.False(Levels.Instance.getLevelData(Scenes.Garden).levelPrefs.unlocked);

		// The player earns gold and gems and buys the second level with gems, as ChooseLevelController does.
		PrefsKeysMain.addGold(150);
		PrefsKeysMain.addGems(10);
		// 10 gems minus 3 leaves the 7 checked after the restart; the unlock call below is
		// expected not to change the count.
		PrefsKeysMain.addGems(-3);
		LevelUnlockController.unlockLevel(3, Scenes.Garden);
		LevelPrefs house = Levels.Instance.getLevelData(Scenes.House).levelPrefs;
		house.record = 420;
		house.totalTime = 12.5f;
		// Record and total time are saved to prefs explicitly before the restart.
		Levels.Instance.saveLevelsDataToPrefs();
		Assert.Empty(Host.Exceptions);

		RestartApp();
		Launch();
		Assert.Equal(150, PrefsKeysMain.getGold());
		Assert.Equal(7, PrefsKeysMain.getGems());
		Assert.True(Levels.Instance.getLevelData(Scenes.Garden).levelPrefs.unlocked);
		Assert.True(Levels.Instance.getLevelData(Scenes.Garden).levelPrefs.purchased);
		Assert.Equal(420, Levels.Instance.getLevelData(Scenes.House).levelPrefs.record);
		Assert.Equal(12.5f, Levels.Instance.getLevelData(Scenes.House).levelPrefs.totalTime);
		// The launch count goes from 1 to 2, and the last version becomes the 1200 first written.
		Assert.Equal(2, PrefsKeysMain.getLaunchCnt());
		Assert.Equal(1200, PrefsKeysMain.getLastVersion());
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void UnlockAllLevelsUnlocksEveryLevelOnLoad()
	{
		Assert.False(PrefsKeys.loadLevelData(secondLevel).unlocked);
		PrefsKeysMain.setUnlockAllLevels(true);
		// The same load now reports the level unlocked.
		Assert.True(PrefsKeys.loadLevelData(secondLevel).unlocked);
	}

	[Fact]
	public void LoadingALevelFromTheMenusComesFromNoneThenFromThatLevel()
	{
		Levels levels = new GameObject("Levels").AddComponent<Levels>();
		levels.levels = new List<LevelData> { Level(firstLevel, true), Level(secondLevel, true) };

		// The first load comes from no door; the second records level 1 as both the door and the
		// previous level, with 2 selected.
		levels.loadLevel(firstLevel, false, false);
		Assert.Equal(PrefsKeys.LevelType.None, PrefsKeys.getDoorFrom().type);
		Assert.Equal(1, PrefsKeys.getLevelSelected().number);

		levels.loadLevel(secondLevel, false, false);
		Assert.Equal(1, PrefsKeys.getDoorFrom().number);
		Assert.Equal(1, PrefsKeys.getLevelPreviousPlayed().number);
		Assert.Equal(2, PrefsKeys.getLevelSelected().number);
	}
}
