/*
 * Boots the game from the first scene to the main menu under different backend, prefs and file
 * conditions, and checks what the boot leaves behind. It covers authentication, the quality chosen
 * for the screen, remote settings copied into statics and cached prefs, A/B test effects on
 * rewards, analytics and level stars, the offline fallback, bundles found on disk, and the wipe
 * done by logout. Each test arranges the backend or the data folder before StartToMainMenu so that
 * the boot sees it.
 */
using System.IO;
using BrainCloud;
using UnityEngine;
using Xunit;

public class BootTests : GameTest
{
	[Fact]
	public void ChainReachesMainMenu()
	{
		StartToMainMenu();
		Assert.True(BrainCloudWrapper.GetBC().Authenticated);
		// A first launch picks the quality that suits the screen: a 1280x720 phone gets the middle one.
		Assert.Equal(1, PrefsKeysMain.getQuality(-1));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void GlobalPropertiesReachStaticsAndPrefs()
	{
		// Sent as the string "99". It comes out as the float 99 in AdSettings and in the cached
		// backend prefs.
		BrainCloudBackend.SetGlobalProperty("ads_threshold_normal_inter_android", "99");
		SetAbTest("speed", "fast");
		// The active variant's value wins over the plain one.
		BrainCloudBackend.SetGlobalProperty("multiplayer_goldPerPlayer", "300");
		BrainCloudBackend.SetGlobalProperty("fast_multiplayer_goldPerPlayer", "400");

		StartToMainMenu();

		Assert.Equal(99f, AdSettings.threshold_normal_inter_android);
		Assert.Equal(99f, PrefsKeysBackend.getBackendKeyFloat("ads_threshold_normal_inter_android", 0f));
		Assert.Contains(ABTestSettings.activeTests, t => t.id == "speed" && t.variant == "fast");
		// Analytics hits carry the variant in the test's dimension.
		Assert.Contains(GoogleAnalytics.Client.hits, h => h.dimensions.ContainsKey(1) && h.dimensions[1] == "fast");
		// 400 rather than 300, so the "fast_" prefixed key overrode the plain one.
		Assert.Equal(400, MultiplayerGameRewards.goldPerPlayer);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void DifficultyTestSetsTheLevelsStarsOnThisLaunchAndTheNext()
	{
		SetAbTest("DIFFICULTY001", "hard");

		StartToMainMenu();
		// The hard variant gives House One 20000 points for two stars and Garden 1003 180000 for
		// three.
		Assert.Equal(20000, Levels.Instance.getLevelData(Scenes.HouseOne).pointsTwoStar);
		Assert.Equal(180000, Levels.Instance.getLevelData(new LevelParams(PrefsKeys.LevelType.Garden, 1003, 0)).pointsThreeStar);

		RestartApp();
		StartToMainMenu();
		// After the restart the modified stars are still in place on the next launch.
		Assert.Equal(6000, Levels.Instance.getLevelData(Scenes.House).pointsTwoStar);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void OfflineReachesMainMenuWithCachedSettings()
	{
		// Cached with true. With the backend unreachable, the boot still gives the statics 3.
		PrefsKeysBackend.setBackendKeyInt("multiplayer_minPlayersForGems", 3, true);
		BrainCloudBackend.Reachable = false;

		StartToMainMenu();

		Assert.False(BrainCloudWrapper.GetBC().Authenticated);
		Assert.Equal(3, MultiplayerGameRewards.minPlayersForGems);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void BundleFoundOnThisMachineIsLoaded()
	{
		string folder = Path.Combine(Application.persistentDataPath, "bundles");
		Directory.CreateDirectory(folder);
		// Any file of that name in the bundles folder counts, even three bytes. SoundBundle has no
		// file and stays unloaded.
		File.WriteAllBytes(Path.Combine(folder, "FirstBundle.assetBundle"), new byte[] { 1, 2, 3 });

		StartToMainMenu();

		Assert.True(BundleLoaded("FirstBundle"));
		Assert.False(BundleDownloader.Instance.getIfBundleWasDownloaded("SoundBundle"));
	}

	[Fact]
	public void LogoutWipesPrefsAndReturnsToFirstScene()
	{
		StartToMainMenu();
		PrefsKeysMain.setGold(1234);
		PrefsKeysCloudFlags.setUsedLogin(true);

		BrainCloudConnect.Instance.Logout();
		Assert.True(Host.RunUntil(() => Application.loadedLevelName == SceneManager.logoutHandler, 1f));
		Assert.True(Host.RunUntil(() => Application.loadedLevelName == SceneManager.preSplashScreen, 3f));

		// The gold key is removed but the used-login flag is kept, and the stored profile id
		// becomes "".
		Assert.False(SimpleCrypt.HasKey(PrefsKeysMain.gold));
		Assert.True(PrefsKeysCloudFlags.getUsedLogin());
		Assert.Equal("", BrainCloudWrapper.GetInstance().GetStoredProfileId());
		Assert.False(BrainCloudWrapper.GetBC().Authenticated);
		Assert.Empty(Host.Exceptions);
	}
}
