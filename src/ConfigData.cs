/*
 * Collects the app's feature switches, ids and tuning numbers as members of one static class that
 * other code reads directly, with no loading step.
 */
using UnityEngine;
using System.Xml.XPath;


public static class ConfigData
{
    #region App Config

	/// <summary>
	/// Members declared const are compiled into every caller, so changing one means rebuilding
	/// everything that reads it; the static fields in this class can also be reassigned while the
	/// game runs.
	/// </summary>
	public const bool DEBUG_MODE = false;

    public const bool LITE_VERSION = false;

    public const bool ADS_ENABLED = true;

    public const bool INAPPS_ENABLED = true;

    public const bool SINGLE_LEVEL = false;

    public const bool RATER_POPUP_ENABLED = true;

    public static bool EVERYPLAY_ENABLED = false;

    public static bool EVERYPLAY_VISIBLE = false;

    public const string IOS_APP_ID = "YOUR_IOS_APP_ID";

    public const string ANDROID_APP_ID = "YOUR_ANDROID_APP_ID";

    public static int GOLD_MULTIPLIER = 1;

    public static int GEMS_MULTIPLIER = 1;

    public const bool GOOGLE_PLAY_GAME_SERVICES_ENABLED = true;

    public static bool NOTIFICATION_SAFE = false;
    
    public static bool LOCAL_NOTIFICATION_ENABLED = true;

    /// <summary>
    /// The combo caps come in FIRST_TIME and NEXT_TIME pairs, so a later time can pay less than the
    /// first; the gem cap for later times is 0.
    /// </summary>
    public static int MAX_GEMS_FOR_COMBO_FIRST_TIME = 1;

    public static int MAX_GEMS_FOR_COMBO_NEXT_TIME = 0;

    public static int MAX_GOLD_FOR_COMBO_FIRST_TIME = 300;
    
    public static int MAX_GOLD_FOR_COMBO_NEXT_TIME = 150;

    public const string IOS_LEADERBOARDS_PREFIX = "dog_";
    
    /// <summary>
    /// REQUIRES_ASSET_BUNDLES is fixed at build time while USE_ASSET_BUNDLES is a mutable static,
    /// so only the latter can be switched at runtime.
    /// </summary>
    public const bool REQUIRES_ASSET_BUNDLES = false;

    public static bool USE_ASSET_BUNDLES = false;

    public const bool USE_PRODUCTION_BUNDLE_SOURCES = true;

    public static bool USE_CLOUD_LOGIN = true;

    public static bool FACEBOOK_REWARD_ENABLED = false;
    
    public const bool USE_PRODUCTION_BACKEND_DATA = true;

    public const bool USE_PRODUCTION_BACKEND_IF_TEST_UNAVAILABLE = true;

    public static bool SKIP_CUSTOMIZATION_FIRST_LAUNCH = false;

    public const float HARD_TIMEOUT_BACKEND = 8f;
    public const bool CONNECT_TO_BACKEND = true;
    
    public const string UNITY_ANALYTICS_ID = "YOUR_UNITY_ANALYTICS_ID";


    public static bool SEND_STATS_FOR_NON_EMAIL_USERS = true;
    
    
    public static bool MULTIPLAYER_ENABLED = true;
    public static bool LEADERBOARDS_ENABLED = true;

    /// <summary>
    /// Float multipliers; 1f leaves the value they scale unchanged.
    /// </summary>
    public static float GEM_PROBABILITY_MULTIPLIER = 0.6f;
    public static float GOLD_PROBABILITY_MULTIPLIER = 1f;
    public static float GLOBAL_POINTS_MULTIPLIER = 1f;
    public static bool ACHIEVEMENTS_ENABLED = true;

    #endregion

}
