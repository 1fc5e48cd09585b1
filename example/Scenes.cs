using UnityEngine;

/// <summary>
/// The host's part of each scene: the objects, components and inspector fields that the scene's scripts look up
/// or bind. Scene files are not written; these builders make just what the scripts need.
/// </summary>
public static class Scenes
{
	public static void RegisterAll()
	{
		Host.RegisterScene(SceneManager.preSplashScreen, () => new GameObject("SplashScreenOnlyLoading").AddComponent<SplashScreenOnlyLoading>());
	}
}
