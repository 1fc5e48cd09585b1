using UnityEngine;

/// <summary>
/// The host's part of each scene: the objects, components and inspector fields that the scene's scripts look up
/// or bind. Scene files are not written; these builders make just what the scripts need. Each part of the game
/// registers its scenes in its own file.
/// </summary>
public static partial class Scenes
{
	public static void RegisterAll()
	{
		Host.RegisterScene(SceneManager.preSplashScreen, () =>
		{
			new GameObject("SplashScreenOnlyLoading").AddComponent<SplashScreenOnlyLoading>();
			AddServices();
		});
		RegisterServices();
		RegisterBoot();
		RegisterMenus();
		RegisterLevels();
		RegisterMultiplayer();
		RegisterMisc();
	}

	static partial void RegisterBoot();
	static partial void RegisterMenus();
	static partial void RegisterLevels();
	static partial void RegisterMultiplayer();
	static partial void RegisterMisc();

	/// <summary>Props of a level's scene that its scoring, pickups and interactions need; the level builder calls these.</summary>
	static partial void AddScoreProps(GameObject level);
	static partial void AddInteractionProps(GameObject level);
}
