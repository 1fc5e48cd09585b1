using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts each test from a fresh engine with the start's scenes registered, as the program does.</summary>
public abstract class GameTest : IDisposable
{
	protected GameTest()
	{
		Host.Reset();
		BrainCloud.BrainCloudBackend.Reset();
		PhotonHost.Reset();
		// The game's statics that a run of the app keeps; each test is a new run. Purchases pay only in a test that says so.
		ABTestSettings.activeTests.Clear();
		GoogleAnalytics.Client.hits.Clear();
		AndroidInAppPurchaseManager.TestPurchasesPay = false;
		GameState.MultiplayerMode = true;
		NewAppRun();
		Host.SetDataPath(Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N")));
		Scenes.RegisterAll();
	}

	protected static void Start()
	{
		Host.LoadScene(SceneManager.preSplashScreen);
	}

	/// <summary>From the first scene through the boot to the main menu.</summary>
	protected static void StartToMainMenu()
	{
		Start();
		Assert.True(Host.RunUntil(() => Application.loadedLevelName == SceneManager.mainMenu, 20f));
	}

	/// <summary>The app is closed (Unity writes the prefs) and started again on this device.</summary>
	protected static void RestartApp()
	{
		PlayerPrefs.Save();
		string data = Application.persistentDataPath;
		Host.Reset();
		NewAppRun();
		Host.SetDataPath(data);
		Scenes.RegisterAll();
	}

	/// <summary>SettingsController applies the saved settings once a run of the app.</summary>
	static void NewAppRun()
	{
		typeof(SettingsController).GetField("isInited", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
	}

	/// <summary>The backend's remote settings start an A/B test for every player, in analytics dimension 1.</summary>
	protected static void SetAbTest(string id, string variant)
	{
		BrainCloud.BrainCloudBackend.SetGlobalProperty("ABtest_IDS_ios", id);
		BrainCloud.BrainCloudBackend.SetGlobalProperty("ABtest_" + id + "_isActive", "1");
		BrainCloud.BrainCloudBackend.SetGlobalProperty("ABtest_" + id + "_isActiveForNew", "1");
		BrainCloud.BrainCloudBackend.SetGlobalProperty("ABtest_" + id + "_dimensionIndex", "1");
		BrainCloud.BrainCloudBackend.SetGlobalProperty("ABtest_" + id + "_variantNames", variant);
	}

	protected static GameObject Player { get { return GameObject.Find("Player"); } }

	/// <summary>
	/// Enters a level as the level chooser does, with the services the first scene keeps, and runs until
	/// play has started. A returning player unless firstLaunch (the first level then runs its tutorial first).
	/// </summary>
	protected static void EnterLevel(LevelParams level, bool timeChallenge = false, bool firstLaunch = false)
	{
		PrefsKeysMain.setFirstLaunch(firstLaunch);
		Scenes.AddServices();
		GameState.MultiplayerMode = false;
		new GameObject("Levels").AddComponent<Levels>();
		Scenes.FillLevelCatalogue(Levels.Instance);
		Levels.Instance.loadDataFromPrefs();
		Levels.Instance.loadLevel(level, true, timeChallenge);
		Host.Step();
		if (!firstLaunch)
		{
			Assert.True(Host.RunUntil(() => Player != null && GameState.Instance.activeMainGameplay, 15f));
			Host.Run(0.5f);
		}
	}

	/// <summary>A contact as Unity reports it: each side hears of the other, while both are active and their colliders enabled.</summary>
	protected static void Touch(string message, GameObject a, GameObject b)
	{
		Host.Contact(message, a, b);
		Host.Step();
	}

	/// <summary>Whether a panel of that name is shown (active).</summary>
	protected static bool Shown(string panel)
	{
		foreach (PanelAnimationInfo p in UnityEngine.Object.FindObjectsOfType<PanelAnimationInfo>())
			if (p.name == panel)
				return true;
		return false;
	}

	/// <summary>What the run writes to the console (the stand-ins log there what they were asked).</summary>
	protected static string Logged(Action run)
	{
		TextWriter console = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		try
		{
			run();
		}
		finally
		{
			Console.SetOut(console);
		}
		return log.ToString();
	}

	/// <summary>Runs frames until the bundle is loaded: its file is read in real time, while the frames run on their own clock.</summary>
	protected static bool BundleLoaded(string bundle)
	{
		for (int i = 0; i < 200 && !BundleDownloader.Instance.getIfBundleWasDownloaded(bundle); i++)
		{
			System.Threading.Thread.Sleep(10);
			Host.Step();
		}
		return BundleDownloader.Instance.getIfBundleWasDownloaded(bundle);
	}

	public void Dispose() { Host.Reset(); }
}
