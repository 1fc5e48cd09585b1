using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// The boot scenes, from the first splash to the backend connector, and the logout scene.
/// </summary>
public static partial class Scenes
{
	/// <summary>
	/// Where BundleDownloader fetches the asset bundles (the folder URL, ending in "/"). Null: the
	/// "bundles" folder of the data path, as a file URL, so no run fetches an outside address.
	/// </summary>
	public static string BundleUrl;

	static partial void RegisterBoot()
	{
		Host.RegisterScene(SceneManager.splashScreen, () => new GameObject("SplashScreen").AddComponent<SplashScreen>());
		Host.RegisterScene(SceneManager.secondSplashScreen, BuildSecondSplashScreen);
		Host.RegisterScene(SceneManager.backendConnector, BuildConnect);
		Host.RegisterScene(SceneManager.logoutHandler, () => new GameObject("LogoutHandler").AddComponent<LogoutHandler>());
	}

	/// <summary>
	/// The prefs initializer with its first-launch defaults, and the kept level, character and
	/// stuff catalogues (filled by FillCatalogues when a part of the game provides them).
	/// </summary>
	static void BuildSecondSplashScreen()
	{
		GameObject splash = new GameObject("SecondSplashScreen");
		MainPrefsInitializer initializer = splash.AddComponent<MainPrefsInitializer>();
		initializer.currentVersion = 1200;
		initializer.musicOn = true;
		initializer.soundOn = true;
		initializer.musicVolume = 0.8f;
		initializer.soundVolume = 1f;
		initializer.qualityInit = splash.AddComponent<QualityInitializer>();
		splash.AddComponent<SecondSplashScreen>().initializer = initializer;

		if (GameObject.Find("Levels") == null)
		{
			Levels levels = new GameObject("Levels").AddComponent<Levels>();
			levels.levels = new List<LevelData>();
			MainCharacters characters = new GameObject("MainCharactersSingleton").AddComponent<MainCharacters>();
			characters.characters = new List<CharacterData>();
			StuffSingleton stuff = new GameObject("StuffSingleton").AddComponent<StuffSingleton>();
			stuff.hats = new List<StuffData>();
			stuff.collars = new List<StuffData>();
			stuff.shoes = new List<StuffData>();
			stuff.glasses = new List<StuffData>();
			FillCatalogues(levels, characters, stuff);
			// Kept for the whole run, as their singletons keep them once looked up.
			UnityEngine.Object.DontDestroyOnLoad(levels.gameObject);
			UnityEngine.Object.DontDestroyOnLoad(characters.gameObject);
			UnityEngine.Object.DontDestroyOnLoad(stuff.gameObject);
		}
	}

	static partial void FillCatalogues(Levels levels, MainCharacters characters, StuffSingleton stuff);

	static void BuildConnect()
	{
		new GameObject("BrainCloudConnect").AddComponent<BrainCloudConnect>();
		new GameObject("CloudLoginEvents").AddComponent<CloudLoginEvents>();
		if (UnityEngine.Object.FindObjectOfType<BundleDownloader>() == null)
		{
			BundleDownloader downloader = new GameObject("BundleDownloader").AddComponent<BundleDownloader>();
			downloader.bundleUrl = BundleUrl != null ? BundleUrl : new Uri(Path.Combine(Application.persistentDataPath, "bundles") + Path.DirectorySeparatorChar).AbsoluteUri;
		}
	}
}
