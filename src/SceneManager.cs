/*
 * Scene names kept as static strings, so code compares and loads scenes by these values.
 * BundleDownloader, for example, only leaves the scene named backendConnector.
 */
using UnityEngine;

public static class SceneManager { 
	public static string preSplashScreen = "SplashScreenOnlyLoading";
	public static string assetBundleLoader = "AssetBundleLoading";
	public static string splashScreen = "Splashscreen";
	public static string backendConnector = "Connect";
	public static string secondSplashScreen = "SecondSplashscreen";
	
	public static string mainMenu = "MainMenu";
	public static string loading = "Loading";
	
	
	public static string catCustomization = "CatCustomization";
	
	public static string chooseLevel3D = "ChooseLevel3D";
	
	public static string chooseLevel = "ChooseLevel";

	public static string settings = "Settings";

    public static string multiplayerGameSelect = "MultiplayerSelection";
    public static string logoutHandler = "LogoutHandler";

    /// <summary>
    /// Always returns false and loads nothing.
    /// </summary>
    public static bool LoadBundleLoaderIfRequired()
    {
        return false;
    }

}
