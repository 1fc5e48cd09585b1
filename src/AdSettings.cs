/// <summary>
/// Holds ad configuration: a Unity Ads game ID per platform, and for each platform six thresholds
/// split between interstitial and video for the first ad of a first launch, the first ad of a
/// session, and later ads. It also holds min_gameplay_time and min_level_count, which AdvancedAds
/// checks before any ad, and hard_admob_ads, which makes it request an AdMob interstitial when none
/// is loaded.
/// </summary>
public class AdSettings {
    public const string unity_ads_android = "YOUR_UNITY_ADS_ANDROID_GAME_ID";
    public const string unity_ads_IOS = "YOUR_UNITY_ADS_IOS_GAME_ID";

    public static float threshold_start_first_inter_IOS = 300;
    public static float threshold_start_next_inter_IOS = 45;
    public static float threshold_normal_inter_IOS = 150;

    public static float threshold_start_first_video_IOS = 105;
    public static float threshold_start_next_video_IOS = 45;
    public static float threshold_normal_video_IOS = 60;

    public static bool hard_admob_ads = false;

    public static float threshold_start_first_inter_android = 75;
    public static float threshold_start_next_inter_android = 45;
    public static float threshold_normal_inter_android = 45;

    public static float threshold_start_first_video_android = 45;
    public static float threshold_start_next_video_android = 45;
    public static float threshold_normal_video_android = 45;

    public static  int min_level_count = 1;
    public static float min_gameplay_time = 30f;
}
