/*
 * Turns gameplay, purchase, social, ad, download and in-app verification moments into analytics
 * reports, and sends each call to as many as three sinks: Google Analytics hits built from
 * category, action, label and an integer value; UnityAnalyticsController or direct Unity Analytics
 * custom events; and GameAnalyticsController. Every Google Analytics event hit goes through
 * SendEventHitToGoogleAnalytics, which drops everything when AnalyticsSettings.REPORTING_ENABLED
 * is off and otherwise attaches active A/B test dimensions. Methods add their own gates on top of
 * that: AnalyticsSettings flags plus per-topic switches stored through PrefsKeysAnalytics. A
 * stored counter, PrefsKeysAnalytics.addEventsReported, separates once-only "First" hits from
 * every-time "Total" hits. Purchase flags in PrefsKeysMain tie each in-app purchase to the next
 * item bought.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Threading;
using UnityEngine.Cloud.Analytics;

/// <summary>
/// Holds no instance state and every member is static; counters, switches and purchase flags live
/// in the PrefsKeys classes it reads and writes.
/// </summary>
public class AnalyticsController
{
    #region Constants

    /// <summary>
    /// Score hit names: a new record goes under highScore with the fixed label timeChallengeRecord,
    /// and any other score goes under score with the character name as label.
    /// </summary>
    private const string score_tag = "score";
    private const string highscore_tag = "highScore";
    private const string score_tag_action = "timeChallengeScore";
    private const string record_tag_action = "timeChallengeRecord";

    /// <summary>
    /// One stars category per star count from 1 to 3. Each ReportingEnabled name fills the
    /// category, action and label of the hit sent when the matching switch is turned on from off.
    /// </summary>
    private const string starsAchieved1 = "1StarAchievedFirstTime";
    private const string starsAchieved2 = "2StarsAchievedFirstTime";
    private const string starsAchieved3 = "3StarsAchievedFirstTime";
    private const string starsReportingEnabled = "starsReportingEnabled";
    private const string starsReportingEnabledV2 = "starsReportingEnabledV2";

    /// <summary>
    /// launchedFirst is appended to a scene name or an interaction id to form the label of
    /// once-only hits.
    /// </summary>
    private const string behaviour_tag = "behaviour";
    private const string sceneLaunched = "sceneLaunched";
    private const string launchedFirst = "_launchedFirst";
    private const string launchedTotal = "_launchedTotal";
    private const string sceneReportingEnabled = "sceneReportingEnabled";

    /// <summary>
    /// lvlLaunchedFirst and lvlLaunchedTotal hold the same text as launchedFirst and launchedTotal.
    /// The Total suffixes build stored counter keys and the First suffixes become hit labels.
    /// </summary>
    private const string gameflow = "gameflow";
    private const string gameflowReportingEnabled = "GameflowReportingEnabled";
    private const string lvlLaunchedFirst = "_launchedFirst";
    private const string lvlLaunchedTotal = "_launchedTotal";
    private const string lvlTCStartedFirst = "_TCStartedFirst";
    private const string lvlTCStartedTotal = "_TCStartedTotal";
    private const string lvlTCFinishedFirst = "_TCFinishedFirst";
    private const string lvlTCFinishedTotal = "_TCFinishedTotal";


    private const string interaction_tag = "interactions";

    /// <summary>
    /// Each social pair has a First action, sent once when its counter first reaches 1, and a Total
    /// action sent on every call; the scene name is the label in both.
    /// </summary>
    private const string social_tag = "social";
    private const string socialReportingEnabled = "SocialReportingEnabled";
    private const string facebookClickedFirst = "facebook_ClickedFirst"; //label:SceneName
    private const string facebookClickedCnt = "facebook_ClickedTotal";
    private const string twitterClickedFirst = "twitter_ClickedFirst"; //label:SceneName
    private const string twitterkClickedCnt = "twitter_ClickedTotal";
    private const string everyplayButtonClickedFirst = "everyplay_ClickedFirst"; //label: SceneName
    private const string everyplayButtonClickedTotal = "everyplay_ClickedTotal";
    private const string facebookShareClickedFirst = "facebook_ShareClickedFirst"; //label: SceneName
    private const string facebookShareClickedTotal = "facebook_ShareClickedTotal";
    private const string facebookShareSuccessFirst = "facebook_ShareSuccessFirst"; //label: SceneName
    private const string facebookShareSuccessTotal = "facebook_ShareSuccessTotal";
    private const string facebookShareRewardedFirst = "facebook_ShareRewardedFirst"; //label: SceneName
    private const string facebookShareRewardedTotal = "facebook_ShareRewardedTotal";
    private const string twitterShareClickedFirst = "twitter_ShareClickedFirst"; //label: SceneName
    private const string twitterShareClickedTotal = "twitter_ShareClickedTotal";
    private const string everyplayReplayClickedFirst = "everyplay_ReplayFirst"; //label:SceneName
    private const string everyplayReplayClickedTotal = "everyplay_ReplayTotal";


    private const string moregamesClickedFirst = "moregames_ClickedFirst"; //label:SceneName
    private const string moregamesClickedCnt = "moregames_ClickedTotal";
    private const string buyFullClickedFirst = "buyfull_ClickedFirst"; //label:SceneName
    private const string buyFullClickedCnt = "buyfull_ClickedTotal";

    private const string leaderboardsReportingEnabled = "leaderboardsReportingEnabled";
    private const string firstInapsReportingEnabled = "firstInapsReportingEnabled";
    private const string behaviourReportingEnabled = "behaviourReportingEnabled";


    /// <summary>
    /// Category shared by leaderboard and achievement reports, with First/Total action pairs like
    /// the social ones.
    /// </summary>
    private const string LeaderboardsAndMore = "leaderboards";
    private const string leaderboardsClickedFirst = "leaderboards_ClickedFirst"; //label:SceneName
    private const string leaderboardsClickedCnt = "leaderboards_ClickedTotal";
    private const string leaderboardsAuthedFirst = "leaderboards_ClickedAuthedFirst"; //label:SceneName
    private const string leaderboardsAuthedCnt = "leaderboards_ClickedAuthedTotal";

    private const string stars_tag = "firstTimeStars";
    private const string facebook_link_post_tag = "facebook link post";
    private const string facebook_tag = "facebook";

    private const string buy_tag = "buyItem";
    public const string character_tag = "character";
    public const string hat_tag = "hat";
    public const string collar_tag = "collar";
    public const string shoes_tag = "shoes";
    public const string glasses_tag = "glasses";
    public const string level_tag = "level";

    /// <summary>
    /// Upper bound checked in reportScore: a score above 2,000,000 is dropped, while exactly
    /// 2,000,000 is still sent.
    /// </summary>
    public const int maxScoreValue = 2000000;

    private const string in_app_tag = "inAppPurchase";
    private const string in_app_bought_tag = "inappBought";

    /// <summary>
    /// first_inapp is the category of unverified first-in-app hits. The names that follow are hit
    /// labels, and reportBuy also appends some of them to item names as suffixes.
    /// </summary>
    private const string first_inapp = "FirstInappv1000";
    private const string first_inapp_time_played = "timePlayed";
    private const string first_inapp_tc_finished = "tcFinished";
    private const string first_inapp_levels_launched = "levelsLaunched";
    private const string first_inapp_gems_owned = "gemsOwned";
    private const string first_inapp_gems_collected = "gemsCollected";
    private const string first_inapp_scene = "scene";

    /// <summary>
    /// Bundle download action names. Per-version actions are formed by appending the version number
    /// as text, e.g. startedFirst plus 57 gives startedFirst57.
    /// </summary>
    private const string bundle_tag = "bundleDownload";

    private const string bundle_started_first = "startedFirst";
    private const string bundle_started_total = "startedTotal";

    private const string bundle_completed_first = "completedFirst";
    private const string bundle_completed_total = "completedTotal";

    private const string bundle_app_quit_first = "leftAppFirst";
    private const string bundle_app_quit_total = "leftAppTotal";
    /// <summary>
    /// Appended to the left-app and reopened-app actions to form their progress variants, e.g.
    /// leftAppTotal_progress.
    /// </summary>
    private const string bundle_app_quit_total_progress = "_progress";

    private const string bundle_app_resume_first = "reopenedAppFirst";
    private const string bundle_app_resume_total = "reopenedAppTotal";

    /// <summary>
    /// Suffixes for the once-only and every-time actions in the achievement and in-house ad
    /// reports; total also serves as a plain label.
    /// </summary>
    private const string first = "First";
    private const string total = "Total";

    /// <summary>
    /// Categories for the first item bought after an in-app purchase. The two value names are
    /// appended to the item name to label the total-spent and last-value hits.
    /// </summary>
    private const string buy_after_inapp_tag = "FirstBuyAfterInapp";
    private const string buy_after_first_inapp_tag = "FirstBuyAfterFirstInapp";
    private const string total_inaps_values = "totalSpent";
    private const string last_inap_value = "lastInappValue";

    /// <summary>
    /// Categories and action bases for in-house ad reports. A base gets First or Total appended,
    /// e.g. BannerClicked becomes BannerClickedFirst.
    /// </summary>
    private const string in_house_ads_connection_tag = "InHouseAdConnection";
    private const string in_house_ads_banner_tag = "InHouseAdBanner";
    private const string in_house_ads_interstitial_tag = "InHouseAdInterstitial";

    private const string in_house_ads_banner_displayed = "BannerDisplayed";
    private const string in_house_ads_banner_clicked = "BannerClicked";

    private const string in_house_ads_interstitial_clicked = "InterstitialClicked";
    private const string in_house_ads_interstitial_displayed = "InterstitialDisplayed";

    private const string in_house_ads_ad_id = "AdID";
    private const string in_house_ads_game_name = "TargetGameName";

    private const string in_house_ads_load_ad_data = "LoadAdData";
    private const string failed = "Failed";
    private const string succeeded = "Succeeded";
    private const string attempted = "Attempted";

    private const string in_house_ads_load_graphic = "LoadGraphic";
    private const string in_house_ads_graphic_name = "GraphicName";

    /// <summary>
    /// Rater hits use raterTag as category and one of the two action names. levelsLoaded and
    /// timePlayed also serve as labels in the rater and login snapshot hits.
    /// </summary>
    private const string raterDisplayed = "RaterDisplayed";
    private const string raterYesClicked = "RaterYesClicked";
    private const string raterTag = "Rater";

    private const string sceneName = "SceneName";
    private const string levelsLoaded = "LevelsLoaded";
    private const string timePlayed = "TimePlayed";
    private const string displayCount = "DisplayCount";

    public const string multiplayerGamesStarted = "multiplayerGamesStarted";
    public const string kickedForPing = "kickedForPing";

    /// <summary>
    /// These are static fields rather than constants, so they can be reassigned at run time. They
    /// name the milestone category and the multiplayer labels shared by the milestone, rater and
    /// login snapshot reports.
    /// </summary>
    private static string timeMilestone_tag = "TimeMilestone";
    private static string timeMilestoneReportingEnabled = "TimeMilestoneReportingEnabled";
    private static string multiplayerTimePlayed = "MultiplayerTimePlayed";
    private static string multiplayerRoundsStarted = "multiplayerRoundsStarted";
    private static string multiplayerRoundsFinished = "multiplayerRoundsFinished";
    private static string multiplayerRoundsWon = "multiplayerRoundsWon";

    #endregion

    #region ReportingFunctions
    //nice
    public static void reportScore(string level, int score_int, string characterName, bool isRecord)
    {
        // Both the master switch and the score switch must be on; either one off drops the report
        // before the range check runs.
        if (!AnalyticsSettings.REPORTING_ENABLED || !AnalyticsSettings.REPORT_SCORE)
            return;

        // An out-of-range score is dropped entirely, not clamped to the bound.
        if (score_int > maxScoreValue) //In theory this situation can't occur. But it has indeed occured
            return;

        // Example: level L3, score 5400, record gives (highScore, L3, timeChallengeRecord, 5400).
        // The same score as a non-record gives (score, L3, the character name, 5400).
        if (isRecord)
        {
            SendEventHitToGoogleAnalytics(highscore_tag, level, record_tag_action, score_int);
        }
        else
        {
            SendEventHitToGoogleAnalytics(score_tag, level, characterName, score_int);
        }
    }

    public static void reportScoreAdvanced(string level, int score_int, string characterName, 
                                           bool isRecord, int lastRecord, int TCFinishedThisLevel)
    {
        // Forwards only to UnityAnalyticsController, adding total time played and the value of
        // getCurrentVersion(100). No AnalyticsSettings switch is checked on this path.
        UnityAnalyticsController.Instance.reportScore(
            level,
            score_int,
            characterName,
            isRecord,
            lastRecord,
            TCFinishedThisLevel,
            PrefsKeysMain.getTotalTimePlayed(),
            PrefsKeysMain.getCurrentVersion(100));
    }

    //nice
    public static void reportStarsAchieved(string level, int starsCount, int timeChallengesFinished)
    {
        if (!AnalyticsSettings.REPORTING_ENABLED || !AnalyticsSettings.REPORT_STARS)
            return;

        // Counts outside 0 to 3 are rejected. A count of 0 passes, matches no Google Analytics
        // branch below, but still reaches the Unity report when that switch is on.
        if (starsCount > 3 || starsCount < 0)
            return;

        // GetStarsReportingEnabled is read with false here and with true below. The two reads gate
        // the Google Analytics hits and the Unity report independently, so either, both or neither
        // may fire.
        if (PrefsKeysAnalytics.GetStarsReportingEnabled(false))
        {
            if (starsCount == 1)
            {
                SendEventHitToGoogleAnalytics(starsAchieved1, level, stars_tag, timeChallengesFinished);
            }
            else if (starsCount == 2)
            {
                SendEventHitToGoogleAnalytics(starsAchieved2, level, stars_tag, timeChallengesFinished);
            }
            else if (starsCount == 3)
            {
                SendEventHitToGoogleAnalytics(starsAchieved3, level, stars_tag, timeChallengesFinished);
            }
        }

        if (PrefsKeysAnalytics.GetStarsReportingEnabled(true))
        {
            // Falls back to the label "unknown" when the character list is null or too short for
            // the saved selection index.
            string characterName = "unknown";
            int currentlySelectedCharacter = PrefsKeys.getSelectedStuff(PrefsKeys.StuffType.Character);
            if (MainCharacters.Instance.characters != null &&
                MainCharacters.Instance.characters.Count > currentlySelectedCharacter)
            {
                characterName = MainCharacters.Instance.characters[currentlySelectedCharacter].displayName;
            }

            UnityAnalyticsController.Instance.reportStarsAchieved(level, starsCount, timeChallengesFinished,
                characterName, PrefsKeysMain.getCurrentVersion(), PrefsKeysMain.getFirstVersion());
        }
    }

    public static void reportStarsAttempt(string level, int starsCount, int attemptNr, bool isSuccess)
    {
        if (!AnalyticsSettings.REPORTING_ENABLED || !AnalyticsSettings.REPORT_STARS)
            return;

        // This report uses the V2 stars switch, separate from the one read in reportStarsAchieved.
        if (!PrefsKeysAnalytics.GetStarsReportingEnabledV2())
            return;

        // Negative attempt numbers are dropped; zero is allowed and becomes 0000.
        if (attemptNr < 0)
            return;

        // Pads the attempt to four digits so the labels sort in numeric order as text: 7 becomes
        // 0007, 42 becomes 0042, 512 becomes 0512, and 1000 or more stays as is.
        string attempt = attemptNr.ToString();
        if (attemptNr < 10)
            attempt = "000" + attempt;
        else if (attemptNr < 100)
            attempt = "00" + attempt;
        else if (attemptNr < 1000)
            attempt = "0" + attempt;

        // The hit value is the selected character's strength, floored, so 37.8 becomes 37. A
        // negative saved selection is treated as character 0.
        int score = 0;
        int p_selectedCharacter = PrefsKeys.getSelectedStuff(PrefsKeys.StuffType.Character);
        if (p_selectedCharacter < 0)
            p_selectedCharacter = 0;

        float ss = PlayerTierManager.getCharacterStrength(MainCharacters.Instance.characters[p_selectedCharacter]);
        score = Mathf.FloorToInt(ss); 

        // Each call sends two hits with the same category (StarsAttempts plus the star count), the
        // level as action and the strength as value. One is labelled with the outcome and one with
        // _attempt, so attempts can be counted next to outcomes. Example: 2 stars, attempt 7,
        // failure gives labels 0007_failure and 0007_attempt under StarsAttempts2.
        SendEventHitToGoogleAnalytics("StarsAttempts" + starsCount.ToString(), level,
            attempt + (isSuccess ? "_success" : "_failure"), score);

        SendEventHitToGoogleAnalytics("StarsAttempts" + starsCount.ToString(), level, 
            attempt + "_attempt", score);
    }

    public static void reportSceneLaunched(string sceneName)
    {
        if (!AnalyticsSettings.REPORTING_ENABLED || !AnalyticsSettings.REPORT_SCENES)
            return;

        // GameAnalyticsController and the Unity SceneOpen event receive every launch that passes
        // the two gates above; the stored scene switch below only affects the Google Analytics
        // hit.
        GameAnalyticsController.reportSceneLaunched(sceneName);

        SendUnityAnalyticsCustomEvent("SceneOpen", 
            new Dictionary<string, object>
            { 
                {"sceneName", sceneName},
            } );

        if (PrefsKeysAnalytics.GetSceneReportingEnabled())
        {
            // The counter key joins behaviour, sceneLaunched and the scene name, so each scene
            // gets its own once-only hit. Later launches return a count above 1 and send nothing.
            if (PrefsKeysAnalytics.addEventsReported(behaviour_tag + sceneLaunched + sceneName) == 1)
            {
                SendEventHitToGoogleAnalytics(behaviour_tag, sceneLaunched, sceneName + launchedFirst, 1);
            }
        }
    }

    //nice
    public static void reportLevelLaunched(string levelName, int value = 1)
    {
        #region UnityAnalytics

        // This Unity block runs before the master and gameflow checks below. Its report and the
        // GameAnalyticsController call depend only on the gameflow switch read with true.
        if (PrefsKeysAnalytics.GetGameflowReportingEnabled(true))
        {
            bool reportTotal = false;

            // The Unity side uses its own counter prefixed with unitygameflow. A result equal to
            // value is taken as the first addition for the key and sets reportTotal: a first
            // launch with value 1 returns 1, giving true, and a second returns 2, giving false.
            if (PrefsKeysAnalytics.addEventsReported("unitygameflow" + levelName + lvlLaunchedTotal, value) == value)
                reportTotal = true;

            // The three flags after the level name mark this as a launch, not a time-challenge
            // start or finish.
            UnityAnalyticsController.Instance.reportLevelGameflow(levelName, 
                true, 
                false,
                false,
                reportTotal,
                value,
                PrefsKeysMain.getTotalTimePlayed(),
                PrefsKeysMain.getCurrentVersion(),
                PrefsKeysMain.getFirstVersion());
            GameAnalyticsController.reportLevelLaunched(levelName);
        }
        #endregion

        // The Google Analytics path needs the stored gameflow switch, the master switch and
        // REPORT_GAMEFLOW.
        if (!PrefsKeysAnalytics.GetGameflowReportingEnabled())
            return;

        if (!AnalyticsSettings.REPORTING_ENABLED || !AnalyticsSettings.REPORT_GAMEFLOW)
            return;

        // Only the first launch of each level sends a hit. It is labelled _launchedFirst with
        // value 1, whatever value was added to the counter.
        if (PrefsKeysAnalytics.addEventsReported(gameflow + levelName + lvlLaunchedTotal, value) == value)
        {
            SendEventHitToGoogleAnalytics(gameflow, levelName, lvlLaunchedFirst, 1);
        }
    }

    public static void reportTimeChallenge(string levelName, bool isFinished, int value = 1)
    {
        #region UnityAnalytics

        if (PrefsKeysAnalytics.GetGameflowReportingEnabled(true))
        {
            bool reportTotal = false;

            // Start and finish keep separate counters, chosen by isFinished, so a level's first
            // finish is detected independently of its first start.
            if (PrefsKeysAnalytics.addEventsReported("unitygameflow" + levelName +
                (isFinished ? lvlTCFinishedTotal : lvlTCStartedTotal), value) == value)
                reportTotal = true;

            // Passes not-a-launch, started when not finished and finished when finished, so
            // exactly one of the two time-challenge flags is set.
            UnityAnalyticsController.Instance.reportLevelGameflow(levelName, 
                false, 
                !isFinished,
                isFinished,
                reportTotal,
                value,
                PrefsKeysMain.getTotalTimePlayed(),
                PrefsKeysMain.getCurrentVersion(),
                PrefsKeysMain.getFirstVersion());
        }
        #endregion

        if (!PrefsKeysAnalytics.GetGameflowReportingEnabled())
            return;

        if (!AnalyticsSettings.REPORTING_ENABLED || !AnalyticsSettings.REPORT_GAMEFLOW)
            return;

        // Each branch sends only the first occurrence for this level, labelled _TCFinishedFirst or
        // _TCStartedFirst.
        if (isFinished)
        {
            if (PrefsKeysAnalytics.addEventsReported(gameflow + levelName + lvlTCFinishedTotal, value) == value)
            {
                SendEventHitToGoogleAnalytics(gameflow, levelName, lvlTCFinishedFirst, 1);
            }
        }
        else
        {
            if (PrefsKeysAnalytics.addEventsReported(gameflow + levelName + lvlTCStartedTotal, value) == value)
            {
                SendEventHitToGoogleAnalytics(gameflow, levelName, lvlTCStartedFirst, 1);
            }
        }
    }

    /// <summary>
    /// The click reports below share one pattern: the master and topic switches, then a stored
    /// counter whose first increment also sends a First hit, then a Total hit on every call.
    /// </summary>
    public static void reportTwitterShareClicked(string sceneName)
    {
        if (!AnalyticsSettings.REPORTING_ENABLED || !AnalyticsSettings.REPORT_SOCIAL)
            return;

        if (!PrefsKeysAnalytics.GetSocialReportingEnabled())
            return;

        // The literal key equals social_tag followed by the Total action name, e.g. social plus
        // twitter_ShareClickedTotal.
        if (PrefsKeysAnalytics.addEventsReported("socialtwitter_ShareClickedTotal") == 1)
        {
            SendEventHitToGoogleAnalytics(social_tag, twitterShareClickedFirst, sceneName, 1);
        }

        SendEventHitToGoogleAnalytics(social_tag, twitterShareClickedTotal, sceneName, 1);
    }

    //nice
    public static void reportTwitterClicked(string sceneName)
    {
        // The two gates are checked in the opposite order here; both must pass either way, so the
        // result is the same.
        if (!PrefsKeysAnalytics.GetSocialReportingEnabled())
            return;

        if (!AnalyticsSettings.REPORTING_ENABLED || !AnalyticsSettings.REPORT_SOCIAL)
            return;

        if (PrefsKeysAnalytics.addEventsReported("socialtwitter_ClickedTotal") == 1)
        {
            SendEventHitToGoogleAnalytics(social_tag, twitterClickedFirst, sceneName, 1);
        }

        SendEventHitToGoogleAnalytics(social_tag, twitterkClickedCnt, sceneName, 1);
    }


    //nice
    public static void reportFacebookClicked(string sceneName)
    {
        if (!AnalyticsSettings.REPORTING_ENABLED || !AnalyticsSettings.REPORT_SOCIAL)
            return;

        if (!PrefsKeysAnalytics.GetSocialReportingEnabled())
            return;

        if (PrefsKeysAnalytics.addEventsReported("socialfacebook_ClickedTotal") == 1)
        {
            SendEventHitToGoogleAnalytics(social_tag, facebookClickedFirst, sceneName, 1);
        }

        SendEventHitToGoogleAnalytics(social_tag, facebookClickedCnt, sceneName, 1);
    }

    public static void reportMoregamesClicked(string sceneName)
    {
        // Only the master switch and the stored social switch gate this report; REPORT_SOCIAL is
        // not read.
        if (!AnalyticsSettings.REPORTING_ENABLED)
            return;

        if (!PrefsKeysAnalytics.GetSocialReportingEnabled())
            return;

        if (PrefsKeysAnalytics.addEventsReported("socialmoregames_ClickedTotal") == 1)
        {
            SendEventHitToGoogleAnalytics(social_tag, moregamesClickedFirst, sceneName, 1);
        }

        SendEventHitToGoogleAnalytics(social_tag, moregamesClickedCnt, sceneName, 1);
    }

    public static void reportBuyFullClicked(string sceneName)
    {
        // Same gating as the more-games report: master switch and stored social switch, with no
        // REPORT_SOCIAL check.
        if (!AnalyticsSettings.REPORTING_ENABLED)
            return;

        if (!PrefsKeysAnalytics.GetSocialReportingEnabled())
            return;

        if (PrefsKeysAnalytics.addEventsReported("socialbuyfull_ClickedTotal") == 1)
        {
            SendEventHitToGoogleAnalytics(social_tag, buyFullClickedFirst, sceneName, 1);
        }

        SendEventHitToGoogleAnalytics(social_tag, buyFullClickedCnt, sceneName, 1);
    }

    //nice
    public static void reportFacebookShareClicked(string sceneName)
    {
        if (!PrefsKeysAnalytics.GetSocialReportingEnabled())
            return;

        if (!AnalyticsSettings.REPORTING_ENABLED || !AnalyticsSettings.REPORT_SOCIAL)
            return;

        if (PrefsKeysAnalytics.addEventsReported("socialfacebook_ShareClickedTotal") == 1)
        {
            SendEventHitToGoogleAnalytics(social_tag, facebookShareClickedFirst, sceneName, 1);
        }

        SendEventHitToGoogleAnalytics(social_tag, facebookShareClickedTotal, sceneName, 1);
    }

    //nice
    public static void reportFacebookShareSuccess(string sceneName)
    {
        if (!AnalyticsSettings.REPORTING_ENABLED || !AnalyticsSettings.REPORT_SOCIAL)
            return;

        if (!PrefsKeysAnalytics.GetSocialReportingEnabled())
            return;

        if (PrefsKeysAnalytics.addEventsReported("socialfacebook_ShareSuccessTotal") == 1)
        {
            SendEventHitToGoogleAnalytics(social_tag, facebookShareSuccessFirst, sceneName, 1);
        }

        SendEventHitToGoogleAnalytics(social_tag, facebookShareSuccessTotal, sceneName, 1);
    }

    //nice
    public static void reportFacebookShareRewarded(string sceneName)
    {
        if (!AnalyticsSettings.REPORTING_ENABLED || !AnalyticsSettings.REPORT_SOCIAL)
            return;

        if (!PrefsKeysAnalytics.GetSocialReportingEnabled())
            return;

        if (PrefsKeysAnalytics.addEventsReported("socialfacebook_ShareRewardedTotal") == 1)
        {
            SendEventHitToGoogleAnalytics(social_tag, facebookShareRewardedFirst, sceneName, 1);
        }

        SendEventHitToGoogleAnalytics(social_tag, facebookShareRewardedTotal, sceneName, 1);
    }


    //nice
    public static void reportEveryplayButtonClicked(string sceneName)
    {
        if (!AnalyticsSettings.REPORTING_ENABLED || !AnalyticsSettings.REPORT_SOCIAL)
            return;

        if (!PrefsKeysAnalytics.GetSocialReportingEnabled())
            return;

        if (PrefsKeysAnalytics.addEventsReported("socialeveryplay_ClickedTotal") == 1)
        {
            SendEventHitToGoogleAnalytics(social_tag, everyplayButtonClickedFirst, sceneName, 1);
        }

        SendEventHitToGoogleAnalytics(social_tag, everyplayButtonClickedTotal, sceneName, 1);
    }

    //nice
    public static void reportLeaderboardsButtonClicked(string sceneName)
    {
        // Gated by REPORT_ACHIEVEMENTS and the stored leaderboards switch rather than the social
        // ones, under the leaderboards category.
        if (!AnalyticsSettings.REPORTING_ENABLED || !AnalyticsSettings.REPORT_ACHIEVEMENTS)
            return;

        if (!PrefsKeysAnalytics.GetLeaderboardsReportingEnabled())
            return;

        if (PrefsKeysAnalytics.addEventsReported("leaderboardsleaderboards_ClickedTotal") == 1)
        {
            SendEventHitToGoogleAnalytics(LeaderboardsAndMore, leaderboardsClickedFirst, sceneName, 1);
        }

        SendEventHitToGoogleAnalytics(LeaderboardsAndMore, leaderboardsClickedCnt, sceneName, 1);
    }

    public static void reportAchievementsButtonClicked()
    {
        if (!AnalyticsSettings.REPORTING_ENABLED || !AnalyticsSettings.REPORT_ACHIEVEMENTS)
            return;


        // No stored switch is checked here. The counter key ends in new, and First/Total moves
        // into the label under the fixed action AchievementsClicked.
        if (PrefsKeysAnalytics.addEventsReported("leaderboardsAchievementsClickednew") == 1)
        {
            SendEventHitToGoogleAnalytics(LeaderboardsAndMore, "AchievementsClicked", first, 1);
        }

        SendEventHitToGoogleAnalytics(LeaderboardsAndMore, "AchievementsClicked", total, 1);
    }

    public static void reportAchievementCompleted(string id)
    {
        if (!AnalyticsSettings.REPORTING_ENABLED || !AnalyticsSettings.REPORT_ACHIEVEMENTS)
            return;


        // The counter is keyed per achievement id. An id's first completion is sent as
        // AchievementCompletedFirst and any later one as AchievementCompletedNext, never both in
        // one call. The value is total play time rounded, so 3599.6 becomes 3600.
        if (PrefsKeysAnalytics.addEventsReported("leaderboardsAchievementCompletedFirst" + id) == 1)
        {
            SendEventHitToGoogleAnalytics(LeaderboardsAndMore, "AchievementCompletedFirst", id,
                Mathf.RoundToInt(PrefsKeysMain.getTotalTimePlayed()));
        }
        else
        {
            SendEventHitToGoogleAnalytics(LeaderboardsAndMore, "AchievementCompletedNext", id,
                Mathf.RoundToInt(PrefsKeysMain.getTotalTimePlayed()));
        }
    }

    //nice
    public static void reportLeaderboardsButtonAuthed(string sceneName)
    {
        // Mixes REPORT_SOCIAL with the stored leaderboards switch, unlike the plain leaderboards
        // click, which uses REPORT_ACHIEVEMENTS.
        if (!AnalyticsSettings.REPORTING_ENABLED || !AnalyticsSettings.REPORT_SOCIAL)
            return;

        if (!PrefsKeysAnalytics.GetLeaderboardsReportingEnabled())
            return;

        if (PrefsKeysAnalytics.addEventsReported("leaderboardsleaderboards_ClickedAuthedTotal") == 1)
        {
            SendEventHitToGoogleAnalytics(LeaderboardsAndMore, leaderboardsAuthedFirst, sceneName, 1);
        }

        SendEventHitToGoogleAnalytics(LeaderboardsAndMore, leaderboardsAuthedCnt, sceneName, 1);
    }

    //nice
    public static void reportEveryplayReplayClicked(string sceneName)
    {
        if (!AnalyticsSettings.REPORTING_ENABLED || !AnalyticsSettings.REPORT_SOCIAL)
            return;

        if (!PrefsKeysAnalytics.GetSocialReportingEnabled())
            return;

        if (PrefsKeysAnalytics.addEventsReported("socialeveryplay_ReplayTotal") == 1)
        {
            SendEventHitToGoogleAnalytics(social_tag, everyplayReplayClickedFirst, sceneName, 1);
        }

        SendEventHitToGoogleAnalytics(social_tag, everyplayReplayClickedTotal, sceneName, 1);
    }



    public static void reportInteractionCompleted(string interactionID, string level)
    {
        // Needs REPORT_INTERACTIONS and the stored social switch. Only the first completion of
        // each level and interaction pair is sent, labelled with the interaction id plus
        // _launchedFirst; there is no Total hit.
        if (!AnalyticsSettings.REPORTING_ENABLED || !AnalyticsSettings.REPORT_INTERACTIONS)
            return;

        if (!PrefsKeysAnalytics.GetSocialReportingEnabled())
            return;

        if (PrefsKeysAnalytics.addEventsReported(interaction_tag + level + interactionID) == 1)
        {
            SendEventHitToGoogleAnalytics(interaction_tag, level, interactionID + launchedFirst, 1);
        }
    }

    //nice
    public static void reportFacebookTry(string facebook_userid)
    {
        if (!AnalyticsSettings.REPORTING_ENABLED || !AnalyticsSettings.REPORT_SOCIAL)
            return;

        // Sends a social hit straight through GoogleAnalytics.Client, not through
        // SendEventHitToGoogleAnalytics, so this method checks the master switch itself and no A/B
        // test dimensions are attached. The user id fills both trailing arguments.
        GoogleAnalytics.Client.SendSocialHit(facebook_link_post_tag,
            facebook_userid,
            facebook_userid);
    }

    //a "bit" nice
    public static void reportBuy(string category, string item_name, int gold, int gems)
    {
        // The Unity and GameAnalyticsController reports come first and run whatever the Google
        // Analytics switches say. They read the purchase-made flags before this method sets them
        // at the end.
        UnityAnalyticsController.Instance.reportBuy(
            category,
            item_name,
            PrefsKeysMain.getPurchaseMadeSinceLastInapp(),
            PrefsKeysMain.getPurchaseMadeSinceLastinappVerified(),
            PrefsKeysMain.getLastinappVerifiedValue(),
            PrefsKeysMain.getinapsVerifiedBought(),
            PrefsKeysMain.getinapsVerifiedValue(),
            PrefsKeysMain.getTotalTimePlayed(),
            PrefsKeysMain.getCurrentVersion(),
            PrefsKeysMain.getFirstVersion());

        GameAnalyticsController.reportItemBought(item_name, category, gold, gems);
        // GameAnalyticsController gets an extra first-purchase report when no purchase has been
        // recorded since the last verified in-app.
        if (!PrefsKeysMain.getPurchaseMadeSinceLastinappVerified())
        {
            GameAnalyticsController.reportFirstPurchaseAfterInapp(item_name, category, PrefsKeysMain.getLastinappVerifiedValue());
        }

        // With Google Analytics buy reporting off, both flags are still set before returning. The
        // next purchase is therefore not treated as the first after an in-app by the Unity and
        // GameAnalyticsController reports either.
        if (!AnalyticsSettings.REPORTING_ENABLED || !AnalyticsSettings.REPORT_BUY)
        {
            PrefsKeysMain.setPurchaseMadeSinceLastInappVerified(true);
            PrefsKeysMain.setPurchaseMadeSinceLastInapp(true);
            return;
        }

        // Every purchase that gets this far sends a buyItem hit, with the category as action and
        // the item name as label.
        SendEventHitToGoogleAnalytics(buy_tag, category, item_name, 1);

        // The verified branch takes priority. The unverified branch runs only when a purchase has
        // already followed the latest verified in-app but none has followed the latest in-app of
        // any kind.
        if (!PrefsKeysMain.getPurchaseMadeSinceLastinappVerified())
        {
            string buy_after_verified_inapp_tag = "FirstBuyAfterVerifiedInapp";
            float totalPlayedTime = PrefsKeysMain.getTotalTimePlayed();
            // With exactly one verified in-app bought, the category becomes
            // FirstBuyAfterFIRSTVerifiedInapp and the total-spent hit is skipped. Otherwise the
            // rounded verified total is sent under FirstBuyAfterVerifiedInapp.
            if (PrefsKeysMain.getinapsVerifiedBought() == 1)
            { //first verified inapp
                buy_after_verified_inapp_tag = "FirstBuyAfterFIRSTVerifiedInapp";
            }
            else
            {
                SendEventHitToGoogleAnalytics(buy_after_verified_inapp_tag, category, item_name + total_inaps_values,
                    Mathf.RoundToInt(PrefsKeysMain.getinapsVerifiedValue()));
            }

            // Suffixes on the item name keep the value hits apart: item Hat with a last value of
            // 4.99 gives label HatlastInappValue and value 5.
            SendEventHitToGoogleAnalytics(buy_after_verified_inapp_tag, category, item_name + last_inap_value,
                Mathf.RoundToInt(PrefsKeysMain.getLastinappVerifiedValue()));

            SendEventHitToGoogleAnalytics(buy_after_verified_inapp_tag, category, item_name, 1);

            SendEventHitToGoogleAnalytics(buy_after_verified_inapp_tag, category, item_name + first_inapp_gems_collected,
                PrefsKeysMain.getTotalGemsCollected());

            SendEventHitToGoogleAnalytics(buy_after_verified_inapp_tag, category, item_name + first_inapp_time_played,
                Mathf.RoundToInt(PrefsKeysMain.getTotalTimePlayed()));

        }
        else if (!PrefsKeysMain.getPurchaseMadeSinceLastInapp())
        {
            string buy_after_inapp_tag1 = buy_after_inapp_tag;
            float totalPlayedTime = PrefsKeysMain.getTotalTimePlayed();
            // Unverified branch: the first in-app uses FirstBuyAfterFirstInapp and skips both
            // value hits, while later ones send the total and last value under FirstBuyAfterInapp.
            if (PrefsKeysMain.getInapsBought() == 1)
            { //first inapp
                buy_after_inapp_tag1 = buy_after_first_inapp_tag;
            }
            else
            {
                SendEventHitToGoogleAnalytics(buy_after_inapp_tag1, category, item_name + total_inaps_values,
                    Mathf.RoundToInt(PrefsKeysMain.getInapsValue()));

                SendEventHitToGoogleAnalytics(buy_after_inapp_tag1, category, item_name + last_inap_value,
                    Mathf.RoundToInt(PrefsKeysMain.getLastInappValue()));
            }

            SendEventHitToGoogleAnalytics(buy_after_inapp_tag1, category, item_name, 1);

            SendEventHitToGoogleAnalytics(buy_after_inapp_tag1, category, item_name + first_inapp_gems_collected,
                PrefsKeysMain.getTotalGemsCollected());

            SendEventHitToGoogleAnalytics(buy_after_inapp_tag1, category, item_name + first_inapp_time_played,
                Mathf.RoundToInt(PrefsKeysMain.getTotalTimePlayed()));
        }


        // Setting both flags last means the after-in-app hits above fire only for the first
        // purchase after an in-app; every later call finds them true.
        PrefsKeysMain.setPurchaseMadeSinceLastInappVerified(true);
        PrefsKeysMain.setPurchaseMadeSinceLastInapp(true);
    }

    public static void reportBuyLevel(string category, LevelParams level)
    {
        // levelReq starts as a placeholder that the out parameter of findUnlockRequirements
        // replaces. The stars hits need that call to return true, but the purchase report at the
        // end runs either way.
        LevelUnlockRequirments levelReq = new LevelUnlockRequirments(level, 0, 0);

        if (Levels.Instance.findUnlockRequirements(level, out levelReq))
        {
            // Stars hits go out only when the required level counts as failed, the V2 stars switch
            // is on and REPORT_STARS is set. The master switch is applied later, inside
            // SendEventHitToGoogleAnalytics.
            if (Levels.Instance.getIfLevelFailed(levelReq.level, true))
            {
                if (PrefsKeysAnalytics.GetStarsReportingEnabledV2())
                {
                    if (AnalyticsSettings.REPORT_STARS)
                    {
                        LevelParams levelP;
                        int levelIndex = Levels.Instance.getLevelIndex(levelReq.level);
                        // The attempt number is the count of time challenges finished since the
                        // last new star on the required level: 15 finished with the last new star
                        // at 9 gives 6, padded to 0006.
                        int attemptNr = Levels.Instance.levels[levelIndex].levelPrefs.timeChallengesFinished -
                            Levels.Instance.levels[levelIndex].levelPrefs.lastNewStarAchievedTCFinished;

                        string attempt = attemptNr.ToString();
                        if (attemptNr < 10)
                            attempt = "000" + attempt;
                        else if (attemptNr < 100)
                            attempt = "00" + attempt;
                        else if (attemptNr < 1000)
                            attempt = "0" + attempt;

                        // The category is StarsAttempts plus the level's current stars, the action
                        // is the level's makeString text, and the label is wrapped as Z_ plus the
                        // attempt plus _failure_buy_Level, with value 1.
                        SendEventHitToGoogleAnalytics("StarsAttempts" +
                                Levels.Instance.levels[levelIndex].levelPrefs.stars.ToString(),
                            Levels.Instance.levels[levelIndex].levelParams.makeString(),
                            "Z_" + attempt + "_failure_buy_Level", 1);

                        // At most one extra hit is sent. The verified case, a verified in-app with
                        // no purchase since, wins over the unverified one, and the value is that
                        // in-app's last value rounded.
                        if (!PrefsKeysMain.getPurchaseMadeSinceLastinappVerified() &&
                                PrefsKeysMain.getinapsVerifiedBought() > 0)
                        {
                            SendEventHitToGoogleAnalytics("StarsAttempts" +
                                    Levels.Instance.levels[levelIndex].levelPrefs.stars.ToString(),
                                Levels.Instance.levels[levelIndex].levelParams.makeString(),
                                "Z_" + attempt + "_failure_buy_Level_VERIFIED_INAPP",
                                Mathf.RoundToInt(PrefsKeysMain.getLastinappVerifiedValue()));
                        }
                        else if (!PrefsKeysMain.getPurchaseMadeSinceLastInapp() &&
                                PrefsKeysMain.getInapsBought() > 0)
                        {
                            SendEventHitToGoogleAnalytics("StarsAttempts" +
                                    Levels.Instance.levels[levelIndex].levelPrefs.stars.ToString(),
                                    Levels.Instance.levels[levelIndex].levelParams.makeString(),
                                    "Z_" + attempt + "_failure_buy_Level_INAPP",
                                    Mathf.RoundToInt(PrefsKeysMain.getLastInappValue()));
                        }
                    }
                }
            }
        }

        // reportBuy runs last, after the stars hits above have read the purchase-made flags that
        // it then sets.
        LevelData d = Levels.Instance.getLevelData(level);
        reportBuy(category, level.makeString(), d.gold, d.gems);
    }

    public static void reportBuyCat(string category, int catNr)
    {
        // The purchase is reported with the bought character's display name, gold and gems.
        reportBuy(category, MainCharacters.Instance.characters[catNr].displayName, MainCharacters.Instance.characters[catNr].gold, MainCharacters.Instance.characters[catNr].gems);

        if (PrefsKeysAnalytics.GetStarsReportingEnabledV2())
        {
            if (AnalyticsSettings.REPORT_STARS)
            {
                // These stars hits concern the previously played level, and only when its last
                // attempt failed.
                if (Levels.Instance.getIfLastAttemptWasAFailure())
                {
                    int levelIndex = Levels.Instance.getLevelIndex(PrefsKeys.getLevelPreviousPlayed());
                    // Same attempt formula and four-digit padding as in reportBuyLevel.
                    int attemptNr = Levels.Instance.levels[levelIndex].levelPrefs.timeChallengesFinished -
                        Levels.Instance.levels[levelIndex].levelPrefs.lastNewStarAchievedTCFinished;

                    string attempt = attemptNr.ToString();
                    if (attemptNr < 10)
                        attempt = "000" + attempt;
                    else if (attemptNr < 100)
                        attempt = "00" + attempt;
                    else if (attemptNr < 1000)
                        attempt = "0" + attempt;

                    // The value is the strength of the bought character, rounded, not that of the
                    // selected one.
                    SendEventHitToGoogleAnalytics("StarsAttempts" +
                            Levels.Instance.levels[levelIndex].levelPrefs.stars.ToString(),
                        Levels.Instance.levels[levelIndex].levelParams.makeString(),
                        "Z_" + attempt + "_failure_buy_cat",
                        Mathf.RoundToInt(PlayerTierManager.getCharacterStrength(MainCharacters.Instance.characters[catNr])));

                    if (!PrefsKeysMain.getPurchaseMadeSinceLastinappVerified() &&
                            PrefsKeysMain.getinapsVerifiedBought() > 0)
                    {
                        SendEventHitToGoogleAnalytics("StarsAttempts" +
                                Levels.Instance.levels[levelIndex].levelPrefs.stars.ToString(),
                            Levels.Instance.levels[levelIndex].levelParams.makeString(),
                            "Z_" + attempt + "_failure_buy_cat_VERIFIED_INAPP",
                            Mathf.RoundToInt(PrefsKeysMain.getLastinappVerifiedValue()));
                    }
                    else if (!PrefsKeysMain.getPurchaseMadeSinceLastInapp() &&
                            PrefsKeysMain.getInapsBought() > 0)
                    {
                        SendEventHitToGoogleAnalytics("StarsAttempts" +
                                Levels.Instance.levels[levelIndex].levelPrefs.stars.ToString(),
                                Levels.Instance.levels[levelIndex].levelParams.makeString(),
                                "Z_" + attempt + "_failure_buy_cat_INAPP",
                                Mathf.RoundToInt(PrefsKeysMain.getLastInappValue()));
                    }
                }
            }
        }
    }

    //nice
    public static void reportFirstInapp(string inapp_name, bool verified = false)
    {
        if (!AnalyticsSettings.REPORTING_ENABLED)
            return;

        // Verified and unverified in-apps each have their own AnalyticsSettings switch; the master
        // switch is checked first for both.
        if (verified && !AnalyticsSettings.REPORT_VERIFIED_INAPPS)
            return;

        if (!verified && !AnalyticsSettings.REPORT_INAPPS)
            return;

        if (verified)
        {
            // The verified path ignores the stored social switch and sends six snapshot hits under
            // FirstVerifedInappPurchase. Total time is floored, so 125.9 becomes 125.
            string tag = "FirstVerifedInappPurchase";

            SendEventHitToGoogleAnalytics(tag, inapp_name, first_inapp_gems_collected, 
                    PrefsKeysMain.getTotalGemsCollected());

            SendEventHitToGoogleAnalytics(tag, inapp_name, first_inapp_gems_owned, 
                    PrefsKeysMain.getGems());

            SendEventHitToGoogleAnalytics(tag, inapp_name, first_inapp_levels_launched, 
                    PrefsKeysMain.getLevelsLoaded());

            // The scene hit breaks the pattern: the action is the scene label, the label is the
            // loaded scene name and the value is 1.
            SendEventHitToGoogleAnalytics(tag, first_inapp_scene, Application.loadedLevelName, 1);

            SendEventHitToGoogleAnalytics(tag, inapp_name, first_inapp_tc_finished,
                    PrefsKeys.getTimeChallengesFinished());

            SendEventHitToGoogleAnalytics(tag, inapp_name, "TotalTimePlayed", 
                    Mathf.FloorToInt(PrefsKeysMain.getTotalTimePlayed()));


            // Four multiplayer hits follow only when ConfigData enables multiplayer; isMultiplayer
            // is 1 or 0 from the current mode.
            if (ConfigData.MULTIPLAYER_ENABLED)
            {
                SendEventHitToGoogleAnalytics(tag, inapp_name, "isMultiplayer", GameState.MultiplayerMode ? 1 : 0);

                SendEventHitToGoogleAnalytics(tag, inapp_name, "TotalTimePlayedMultiplayer",
                        Mathf.FloorToInt(PrefsKeysMultiplayer.getMultiplayerTotalTimePlayed()));

                SendEventHitToGoogleAnalytics(tag, inapp_name, "TotalRoundsFinishedMultiplayer",
                        PrefsKeysMultiplayer.getMultiplayerRoundsCompleted());

                SendEventHitToGoogleAnalytics(tag, inapp_name, "TotalRoundsWonMultiplayer",
                        PrefsKeysMultiplayer.getMultiplayerRoundsWon());
            }
        }
        else
        {
            // The unverified path additionally needs the stored social switch.
            if (!PrefsKeysAnalytics.GetSocialReportingEnabled())
                return;

            SendEventHitToGoogleAnalytics(first_inapp, inapp_name, first_inapp_gems_collected,
                PrefsKeysMain.getTotalGemsCollected());

            SendEventHitToGoogleAnalytics(first_inapp, inapp_name, first_inapp_gems_owned, PrefsKeysMain.getGems());
            SendEventHitToGoogleAnalytics(first_inapp, inapp_name, first_inapp_levels_launched, PrefsKeysMain.getLevelsLoaded());
            SendEventHitToGoogleAnalytics(first_inapp, first_inapp_scene, Application.loadedLevelName, 1);
            SendEventHitToGoogleAnalytics(first_inapp, inapp_name, first_inapp_tc_finished, PrefsKeys.getTimeChallengesFinished());

            int time = 0;
            time = Mathf.FloorToInt(PrefsKeysMain.getTotalTimePlayed());
            // Time played is sent only when its floor is above zero, so a total under one second
            // sends no time hit.
            if (time > 0)
            {
                SendEventHitToGoogleAnalytics(first_inapp, inapp_name, first_inapp_time_played, time);
            }
        }
    }

    public static void reportInapp(string item_name, int inapp_price, string sceneName, float price)
    {
        // The Unity report runs whatever the switches say and gets the loaded scene name. The
        // Google Analytics hit uses the passed scene name, with inapp_price as its integer value.
        UnityAnalyticsController.Instance.reportInapp(
                Application.loadedLevelName,
                price,
                PrefsKeysMain.getInapsBought(),
                PrefsKeysMain.getInapsValue(),
                PrefsKeysMain.getTotalTimePlayed(),
                PrefsKeysMain.getCurrentVersion(),
                PrefsKeysMain.getFirstVersion());

        SendEventHitToGoogleAnalytics(in_app_tag, sceneName, item_name, inapp_price);
    }

    public static void enableSocialReporting(bool enabled)
    {
        // The previous value is read before the new one is stored. The hit depends only on that
        // old value: it is sent whenever the switch was off before, whatever enabled is.
        bool prev = PrefsKeysAnalytics.GetSocialReportingEnabled();
        PrefsKeysAnalytics.SetSocialReportingEnabled(enabled);

        if (!AnalyticsSettings.REPORTING_ENABLED)
            return;

        if (!prev)
        {
            SendEventHitToGoogleAnalytics(social_tag, socialReportingEnabled, socialReportingEnabled, 1);
        }
    }

    public static void enableGameflowReporting(bool enabled)
    {
        // Same read-then-store order as enableSocialReporting, with the gameflow switch and a
        // behaviour-category hit.
        bool prev = PrefsKeysAnalytics.GetGameflowReportingEnabled();
        PrefsKeysAnalytics.SetGameflowReportingEnabled(enabled);

        if (!AnalyticsSettings.REPORTING_ENABLED)
            return;

        if (!prev)
        {
            SendEventHitToGoogleAnalytics(behaviour_tag, gameflow, gameflowReportingEnabled, 1);
        }
    }

    public static void enableSceneReporting(bool enabled)
    {
        bool prev = PrefsKeysAnalytics.GetSceneReportingEnabled();
        PrefsKeysAnalytics.SetSceneReportingEnabled(enabled);

        if (!AnalyticsSettings.REPORTING_ENABLED)
            return;

        if (!prev)
        {
            SendEventHitToGoogleAnalytics(behaviour_tag, sceneLaunched, sceneReportingEnabled, 1);
        }
    }

    public static void enableStarsReporting(bool enabled)
    {
        // Stars switch without a suffix, the one read by reportStarsAchieved for its Google
        // Analytics hits.
        bool prev = PrefsKeysAnalytics.GetStarsReportingEnabled();
        PrefsKeysAnalytics.SetStarsReportingEnabled(enabled);

        if (!AnalyticsSettings.REPORTING_ENABLED)
            return;

        if (!prev)
        {
            SendEventHitToGoogleAnalytics(starsReportingEnabled, starsReportingEnabled, starsReportingEnabled, 1);
        }
    }

    public static void enableStarsReportingV2(bool enabled)
    {
        bool prev = PrefsKeysAnalytics.GetStarsReportingEnabledV2();
        PrefsKeysAnalytics.SetStarsReportingEnabledV2(enabled);

        if (!AnalyticsSettings.REPORTING_ENABLED)
            return;

        if (!prev)
        {
            SendEventHitToGoogleAnalytics(starsReportingEnabledV2, starsReportingEnabledV2, starsReportingEnabledV2, 1);
        }
    }

    public static void enableLeaderboardsReporting(bool enabled)
    {
        bool prev = PrefsKeysAnalytics.GetLeaderboardsReportingEnabled();
        PrefsKeysAnalytics.SetLeaderboardsReportingEnabled(enabled);

        // There is no master-switch check in this method; SendEventHitToGoogleAnalytics applies
        // it.
        if (!prev)
            SendEventHitToGoogleAnalytics(leaderboardsReportingEnabled, leaderboardsReportingEnabled, leaderboardsReportingEnabled, 1);
    }

    public static void enableFirstInapsReporting(bool enabled)
    {
        bool prev = PrefsKeysAnalytics.GetFirstInapsReportingEnabled();
        PrefsKeysAnalytics.SetFirstInapsReportingEnabled(enabled);

        if (!prev)
            SendEventHitToGoogleAnalytics(firstInapsReportingEnabled, firstInapsReportingEnabled, firstInapsReportingEnabled, 1);
    }

    public static void enableBehaviourReporting(bool enabled)
    {
        bool prev = PrefsKeysAnalytics.GetBehaviourReportingEnabled();
        PrefsKeysAnalytics.SetBehaviourReportingEnabled(enabled);

        if (!prev)
            SendEventHitToGoogleAnalytics(behaviourReportingEnabled, behaviourReportingEnabled, behaviourReportingEnabled, 1);
    }

    public static void enableReporting(bool gameflow, bool behaviour, bool scenes,
                                       bool stars, bool leaderboards, bool firstinaps, bool timeMilestone)
    {
        // Reads the switches through the getters called with true. Each requested switch that was
        // off is turned on; none is ever turned off, so false arguments leave the stored values as
        // they are.
        bool prev_behav = PrefsKeysAnalytics.GetBehaviourReportingEnabled(true);
        bool prev_gameflow = PrefsKeysAnalytics.GetGameflowReportingEnabled(true);
        bool prev_scene = PrefsKeysAnalytics.GetSceneReportingEnabled(true);
        bool prev_stars = PrefsKeysAnalytics.GetStarsReportingEnabled(true);
        bool prev_leaderboards = PrefsKeysAnalytics.GetLeaderboardsReportingEnabled(true);
        bool prev_firstinaps = PrefsKeysAnalytics.GetFirstInapsReportingEnabled(true);
        bool prev_timeMilestone = PrefsKeysAnalytics.GetTimeMilestioneReportingEnabled(true);

        if (gameflow && !prev_gameflow)
            PrefsKeysAnalytics.SetGameflowReportingEnabled(true, true);

        if (behaviour && !prev_behav)
            PrefsKeysAnalytics.SetBehaviourReportingEnabled(true, true);

        if (scenes && !prev_scene)
            PrefsKeysAnalytics.SetSceneReportingEnabled(true, true);

        if (stars && !prev_stars)
            PrefsKeysAnalytics.SetStarsReportingEnabled(true, true);

        if (leaderboards && !prev_leaderboards)
            PrefsKeysAnalytics.SetLeaderboardsReportingEnabled(true, true);

        if (firstinaps && !prev_firstinaps)
            PrefsKeysAnalytics.SetFirstInapsReportingEnabled(true, true);

        if(timeMilestone && !prev_timeMilestone)
            PrefsKeysAnalytics.SetTimeMilestoneReportingEnabled(true, true);

        // Each flag passed is true only for a switch that just went from off to on. A second call
        // with the same arguments passes all false.
        UnityAnalyticsController.Instance.sendReportingEnabled(
            gameflow && !prev_gameflow,
            behaviour && !prev_behav,
            scenes && !prev_scene,
            stars && !prev_stars,
            leaderboards && !prev_leaderboards,
            firstinaps && !prev_firstinaps,
            timeMilestone && !prev_timeMilestone,
            PrefsKeysMain.getCurrentVersion(),
            PrefsKeysMain.getFirstVersion());
    }

    public static void reportBundleDownloadStarted()
    {
        if (!AnalyticsSettings.REPORTING_ENABLED || !AnalyticsSettings.REPORT_BUNDLE)
            return;

        // Bundle hits use two layers of counters, one across all versions and one per version
        // text. Each layer gives a First hit once and a Total hit on every call.
        string version = PrefsKeysMain.getCurrentVersion().ToString();

        if (PrefsKeysAnalytics.addEventsReported("bundleDownloadstartedTotal") == 1)
        {
            SendEventHitToGoogleAnalytics(bundle_tag, bundle_started_first, version, 1);
        }

        SendEventHitToGoogleAnalytics(bundle_tag, bundle_started_total, version, 1);

        // Per-version key and actions: version 57 gives the key bundleDownloadstartedTotal57 and
        // the actions startedFirst57 and startedTotal57.
        if (PrefsKeysAnalytics.addEventsReported("bundleDownloadstartedTotal" + version) == 1)
        {
            SendEventHitToGoogleAnalytics(bundle_tag, bundle_started_first + version, version, 1);
        }

        SendEventHitToGoogleAnalytics(bundle_tag, bundle_started_total + version, version, 1);
    }

    public static void reportBundleDownloadCompleted(float timeInSeconds, string sourceName)
    {
        if (!AnalyticsSettings.REPORTING_ENABLED || !AnalyticsSettings.REPORT_BUNDLE)
            return;

        // Seconds become whole milliseconds, floored: 2.3456 s gives 2345.
        int timeMilliseconds = Mathf.FloorToInt(timeInSeconds * 1000f);
        string version = PrefsKeysMain.getCurrentVersion().ToString();

        if (PrefsKeysAnalytics.addEventsReported("bundleDownloadcompletedTotal") == 1)
        {
            SendEventHitToGoogleAnalytics(bundle_tag, bundle_completed_first, version, timeMilliseconds);
        }

        SendEventHitToGoogleAnalytics(bundle_tag, bundle_completed_total, version, timeMilliseconds);

        // The per-version hits use the download source name as label, while the overall ones use
        // the version.
        if (PrefsKeysAnalytics.addEventsReported("bundleDownloadcompletedTotal" + version) == 1)
        {
            SendEventHitToGoogleAnalytics(bundle_tag, bundle_completed_first + version, sourceName, timeMilliseconds);
        }

        SendEventHitToGoogleAnalytics(bundle_tag, bundle_completed_total + version, sourceName, timeMilliseconds);
    }

    public static void reportBundleDownloadAppQuit(float timeInSeconds, int progress, string url = "-")
    {
        if (!AnalyticsSettings.REPORTING_ENABLED || !AnalyticsSettings.REPORT_BUNDLE)
            return;

        int timeMilliseconds = Mathf.FloorToInt(timeInSeconds * 1000f);
        string version = PrefsKeysMain.getCurrentVersion().ToString();

        // Each First or Total step sends the elapsed-time hit together with a matching _progress
        // hit that carries progress as its value.
        if (PrefsKeysAnalytics.addEventsReported("bundleDownloadleftAppTotal") == 1)
        {
            SendEventHitToGoogleAnalytics(bundle_tag, bundle_app_quit_first, version, timeMilliseconds);
            SendEventHitToGoogleAnalytics(bundle_tag, bundle_app_quit_first + bundle_app_quit_total_progress,
                version, progress);
        }

        SendEventHitToGoogleAnalytics(bundle_tag, bundle_app_quit_total, version, timeMilliseconds);
        SendEventHitToGoogleAnalytics(bundle_tag, bundle_app_quit_total + bundle_app_quit_total_progress,
                version, progress);

        if (PrefsKeysAnalytics.addEventsReported("bundleDownloadleftAppTotal" + version) == 1)
        {
            SendEventHitToGoogleAnalytics(bundle_tag, bundle_app_quit_first + version, version, timeMilliseconds);

            // The url gets its own hit under the same action with value 1, so it appears as a
            // label beside the version; it defaults to a dash.
            SendEventHitToGoogleAnalytics(bundle_tag, bundle_app_quit_first + version, url, 1);

            SendEventHitToGoogleAnalytics(bundle_tag, bundle_app_quit_first + bundle_app_quit_total_progress + version,
                version, progress);
        }

        SendEventHitToGoogleAnalytics(bundle_tag, bundle_app_quit_total + version, version, timeMilliseconds);

        SendEventHitToGoogleAnalytics(bundle_tag, bundle_app_quit_total + version, url, 1);

        SendEventHitToGoogleAnalytics(bundle_tag, bundle_app_quit_total + bundle_app_quit_total_progress + version,
                version, progress);
    }

    public static void reportBundleDownloadAppResume(float timeInSeconds, int progress)
    {
        if (!AnalyticsSettings.REPORTING_ENABLED || !AnalyticsSettings.REPORT_BUNDLE)
            return;

        int timeMilliseconds = Mathf.FloorToInt(timeInSeconds * 1000f);
        string version = PrefsKeysMain.getCurrentVersion().ToString();

        // Same layout as the app-quit report but without url hits; the progress hits reuse the
        // _progress suffix.
        if (PrefsKeysAnalytics.addEventsReported("bundleDownloadreopenedAppTotal") == 1)
        {
            SendEventHitToGoogleAnalytics(bundle_tag, bundle_app_resume_first, version, timeMilliseconds);
            SendEventHitToGoogleAnalytics(bundle_tag, bundle_app_resume_first + bundle_app_quit_total_progress,
                version, progress);
        }

        SendEventHitToGoogleAnalytics(bundle_tag, bundle_app_resume_total, version, timeMilliseconds);
        SendEventHitToGoogleAnalytics(bundle_tag, bundle_app_resume_total + bundle_app_quit_total_progress,
                version, progress);


        if (PrefsKeysAnalytics.addEventsReported("bundleDownloadreopenedAppTotal" + version) == 1)
        {
            SendEventHitToGoogleAnalytics(bundle_tag, bundle_app_resume_first + version, version, timeMilliseconds);
            SendEventHitToGoogleAnalytics(bundle_tag, bundle_app_resume_first + 
                bundle_app_quit_total_progress + version, version, progress);
        }

        SendEventHitToGoogleAnalytics(bundle_tag, bundle_app_resume_total + version, version, timeMilliseconds);
        SendEventHitToGoogleAnalytics(bundle_tag, bundle_app_resume_total + bundle_app_quit_total_progress + version,
                version, progress);
    }

    public static void reportInHouseAdBanner(string adID, string gameName, bool clicked, bool isInterstitial,
                                             string texName = "unknown", string eventName = "NONE")
    {
        if (!AnalyticsSettings.REPORTING_ENABLED || !AnalyticsSettings.REPORT_ADS)
            return;

        string evntStr = string.Empty;

        // The action base is chosen from clicked and isInterstitial. The category stays
        // InHouseAdBanner even for interstitials here, while reportInHouseAdInterstitial uses its
        // own category.
        if (isInterstitial)
        {
            evntStr += clicked ? in_house_ads_interstitial_clicked : in_house_ads_interstitial_displayed;
        }
        else
        {
            evntStr += clicked ? in_house_ads_banner_clicked : in_house_ads_banner_displayed;
        }
        // A null, empty or NONE event name is replaced by the loaded scene name.
        if (eventName == null || eventName == "NONE" || eventName == string.Empty)
            eventName = Application.loadedLevelName;

        // One counter per action base gates five First hits, and five Total hits follow on every
        // call. The labels break the same event down by event name, texture, game, ad id and a
        // plain Total, all with value 1. Example: a displayed banner gives actions
        // BannerDisplayedFirst and BannerDisplayedTotal.
        if (PrefsKeysAnalytics.addEventsReported(in_house_ads_banner_tag + evntStr + total) == 1)
        {
            SendEventHitToGoogleAnalytics(in_house_ads_banner_tag, evntStr + first, eventName, 1);
            SendEventHitToGoogleAnalytics(in_house_ads_banner_tag, evntStr + first, texName, 1);  
            SendEventHitToGoogleAnalytics(in_house_ads_banner_tag, evntStr + first, gameName, 1);  
            SendEventHitToGoogleAnalytics(in_house_ads_banner_tag, evntStr + first, adID, 1); 
            SendEventHitToGoogleAnalytics(in_house_ads_banner_tag, evntStr + first, total, 1); 
        }

        SendEventHitToGoogleAnalytics(in_house_ads_banner_tag, evntStr + total, eventName, 1); 
        SendEventHitToGoogleAnalytics(in_house_ads_banner_tag, evntStr + total, texName, 1); 
        SendEventHitToGoogleAnalytics(in_house_ads_banner_tag, evntStr + total, gameName, 1);    
        SendEventHitToGoogleAnalytics(in_house_ads_banner_tag, evntStr + total, adID, 1); 
        SendEventHitToGoogleAnalytics(in_house_ads_banner_tag, evntStr + total, total, 1);       
    }

    public static void reportInHouseAdInterstitial(string adID, string gameName, bool clicked,
                                                   string texNameInterstitial = "unknown", string eventName = "NONE")
    {
        if (!AnalyticsSettings.REPORTING_ENABLED || !AnalyticsSettings.REPORT_ADS)
            return;

        string evntTx = clicked ? in_house_ads_interstitial_clicked : in_house_ads_interstitial_displayed;
        if (eventName == null || eventName == "NONE" || eventName == string.Empty)
            eventName = Application.loadedLevelName;

        string nameInt = texNameInterstitial;

        // Same five-label First/Total layout as the banner report, under the interstitial category
        // and keyed on the interstitial action.
        if (PrefsKeysAnalytics.addEventsReported(in_house_ads_interstitial_tag + evntTx + total) == 1)
        {
            SendEventHitToGoogleAnalytics(in_house_ads_interstitial_tag, evntTx + first, eventName, 1); 
            SendEventHitToGoogleAnalytics(in_house_ads_interstitial_tag, evntTx + first, nameInt, 1);   
            SendEventHitToGoogleAnalytics(in_house_ads_interstitial_tag, evntTx + first, gameName, 1);       
            SendEventHitToGoogleAnalytics(in_house_ads_interstitial_tag, evntTx + first, adID, 1);    
            SendEventHitToGoogleAnalytics(in_house_ads_interstitial_tag, evntTx + first, total, 1);   
        }

        SendEventHitToGoogleAnalytics(in_house_ads_interstitial_tag, evntTx + total, eventName, 1);  
        SendEventHitToGoogleAnalytics(in_house_ads_interstitial_tag, evntTx + total, nameInt, 1);                
        SendEventHitToGoogleAnalytics(in_house_ads_interstitial_tag, evntTx + total, gameName, 1);              
        SendEventHitToGoogleAnalytics(in_house_ads_interstitial_tag, evntTx + total, adID, 1);                  
        SendEventHitToGoogleAnalytics(in_house_ads_interstitial_tag, evntTx + total, total, 1); 
    }

    public static void reportInHouseAdLoadAdDataAttempt(string adID)
    {
        if (!AnalyticsSettings.REPORTING_ENABLED || !AnalyticsSettings.REPORT_ADS)
            return;

        // The connection reports each send one hit with the ad id as label; they keep no counters.
        SendEventHitToGoogleAnalytics(in_house_ads_connection_tag, "LoadAdDataAttempted", adID, 1);
    }

    public static void reportInHouseAdLoadAdDataSuccess(string adID)
    {
        if (!AnalyticsSettings.REPORTING_ENABLED || !AnalyticsSettings.REPORT_ADS)
            return;

        SendEventHitToGoogleAnalytics(in_house_ads_connection_tag, "LoadAdDataSucceeded", adID, 1);
    }

    public static void reportInHouseAdLoadAdDataFailure(string adID)
    {
        if (!AnalyticsSettings.REPORTING_ENABLED || !AnalyticsSettings.REPORT_ADS)
            return;

        SendEventHitToGoogleAnalytics(in_house_ads_connection_tag, "LoadAdDataFailed", adID, 1);
    }

    public static void reportInHouseAdLoadGraphicsAttempt(string adID, string graphicName)
    {
        if (!AnalyticsSettings.REPORTING_ENABLED || !AnalyticsSettings.REPORT_ADS)
            return;

        // The label joins graphic name and ad id, e.g. hero and 12 give hero_id_12.
        SendEventHitToGoogleAnalytics(in_house_ads_connection_tag, "LoadGraphicAttempted", graphicName + "_id_" + adID, 1);
    }

    public static void reportInHouseAdLoadGraphicsSuccess(string adID, string graphicName)
    {
        if (!AnalyticsSettings.REPORTING_ENABLED || !AnalyticsSettings.REPORT_ADS)
            return;

        SendEventHitToGoogleAnalytics(in_house_ads_connection_tag, "LoadGraphicSucceeded", graphicName + "_id_" + adID, 1);
    }

    public static void reportInHouseAdLoadGraphicsFailure(string adID, string graphicName)
    {
        if (!AnalyticsSettings.REPORTING_ENABLED || !AnalyticsSettings.REPORT_ADS)
            return;

        SendEventHitToGoogleAnalytics(in_house_ads_connection_tag, "LoadGraphicFailed", graphicName + "_id_" + adID, 1);
    }


    public static void enableTimeMilestoneReporting(bool enabled)
    {

        // Stores the switch, then sends a hit labelled with the current version on every call,
        // whether the switch is turned on or off and whatever its old value was.
        PrefsKeysAnalytics.SetTimeMilestoneReportingEnabled(enabled);

        int prev = PrefsKeysMain.getCurrentVersion();
        string s = "unknown";
        s = prev.ToString();
        if (!AnalyticsSettings.REPORTING_ENABLED)
            return;

            SendEventHitToGoogleAnalytics(timeMilestone_tag, timeMilestoneReportingEnabled, s, 1);
        
    }

    public static void reportTimeMilestone(int milestoneIndex)
    {
        if (!AnalyticsSettings.REPORTING_ENABLED || !AnalyticsSettings.REPORT_TIME_MILESTONE)
            return;

        // The stored switch is read with the getter name as spelled,
        // GetTimeMilestioneReportingEnabled.
        if (!PrefsKeysAnalytics.GetTimeMilestioneReportingEnabled())
            return;


        // Each hit uses the milestone name as action and a counter name as label, with that
        // counter's current total as value.
        SendEventHitToGoogleAnalytics(timeMilestone_tag, TimeMilestones.getMilestoneName(milestoneIndex),
                        "TimeChallengesFinished", PrefsKeys.getTimeChallengesFinished());

        SendEventHitToGoogleAnalytics(timeMilestone_tag, TimeMilestones.getMilestoneName(milestoneIndex),
                        "TimeChallengesStarted", PrefsKeys.getTimeChallengesStarted());

        SendEventHitToGoogleAnalytics(timeMilestone_tag, TimeMilestones.getMilestoneName(milestoneIndex),
                        "AppLaunches", PrefsKeysMain.getLaunchCnt());

        SendEventHitToGoogleAnalytics(timeMilestone_tag, TimeMilestones.getMilestoneName(milestoneIndex),
                        "AppActivations", PrefsKeysMain.getTotalAppActiveCnt());

        SendEventHitToGoogleAnalytics(timeMilestone_tag, TimeMilestones.getMilestoneName(milestoneIndex),
                            "GoldCollected", PrefsKeysMain.getTotalGoldCollected());

        SendEventHitToGoogleAnalytics(timeMilestone_tag, TimeMilestones.getMilestoneName(milestoneIndex),
                            "GemsCollected", PrefsKeysMain.getTotalGemsCollected());

        SendEventHitToGoogleAnalytics(timeMilestone_tag, TimeMilestones.getMilestoneName(milestoneIndex),
                            "VerifiedInaps", PrefsKeysMain.getinapsVerifiedBought());

        SendEventHitToGoogleAnalytics(timeMilestone_tag, TimeMilestones.getMilestoneName(milestoneIndex),
                            "VerifiedInapsValue", Mathf.RoundToInt(PrefsKeysMain.getinapsVerifiedValue()));

        SendEventHitToGoogleAnalytics(timeMilestone_tag, TimeMilestones.getMilestoneName(milestoneIndex),
                            "UnverifiedInaps", PrefsKeysMain.getInapsBought());

        // Payer means at least one verified in-app; unverified in-apps do not count.
        if (PrefsKeysMain.getinapsVerifiedBought() > 0)
            SendEventHitToGoogleAnalytics(timeMilestone_tag, TimeMilestones.getMilestoneName(milestoneIndex),
                            "Payer", 1);
        else
            SendEventHitToGoogleAnalytics(timeMilestone_tag, TimeMilestones.getMilestoneName(milestoneIndex),
                            "NonPayer", 1);

        SendEventHitToGoogleAnalytics(timeMilestone_tag, TimeMilestones.getMilestoneName(milestoneIndex),
                            multiplayerRoundsStarted, PrefsKeysMultiplayer.getMultiplayerRoundsStarted());

        SendEventHitToGoogleAnalytics(timeMilestone_tag, TimeMilestones.getMilestoneName(milestoneIndex),
                            multiplayerRoundsFinished, PrefsKeysMultiplayer.getMultiplayerRoundsCompleted());

        SendEventHitToGoogleAnalytics(timeMilestone_tag, TimeMilestones.getMilestoneName(milestoneIndex),
                           multiplayerRoundsWon, PrefsKeysMultiplayer.getMultiplayerRoundsWon());

        SendEventHitToGoogleAnalytics(timeMilestone_tag, TimeMilestones.getMilestoneName(milestoneIndex),
                            multiplayerTimePlayed,
                            Mathf.FloorToInt(PrefsKeysMultiplayer.getMultiplayerTotalTimePlayed()));

        // UnityAnalyticsController receives the same totals in one call, with play times as floats
        // rather than floored.
        UnityAnalyticsController.Instance.reportTimeMilestone(
            TimeMilestones.getMilestoneName(milestoneIndex),
            PrefsKeysMain.getTotalTimePlayed(),
            PrefsKeysMultiplayer.getMultiplayerTotalTimePlayed(),
            PrefsKeysMain.getinapsVerifiedValue(),
            PrefsKeysMain.getinapsVerifiedBought(),
            PrefsKeysMain.getInapsBought(),
            PrefsKeysMain.getLaunchCnt(),
            PrefsKeysMain.getTotalAppActiveCnt());

        float totalPlayedTime = PrefsKeysMain.getTotalTimePlayed();
        // Supplies the multiplayer share of play time. A total of zero or less becomes 1 so the
        // division stays finite: 30 s of multiplayer over 120 s total gives 0.25.
        if (totalPlayedTime <= 0f)
            totalPlayedTime = 1f;

        GameAnalyticsController.reportTimeMilestone(
            TimeMilestones.getMilestoneName(milestoneIndex),
            PrefsKeysMultiplayer.getMultiplayerTotalTimePlayed() / totalPlayedTime,
            PrefsKeysMain.getinapsVerifiedBought() > 0);

    }

    public static void reportRater(bool clicked, int displayCount, bool fromMulti = false)
    {
        if (!AnalyticsSettings.REPORTING_ENABLED || !AnalyticsSettings.REPORT_RATER)
            return;

        // Seven hits under Rater, with the action chosen by clicked. The display count and the
        // scene name are labels with value 1; the rest carry counts or floored times.
        SendEventHitToGoogleAnalytics(raterTag, clicked ? raterYesClicked : raterDisplayed, displayCount.ToString(), 1);
        SendEventHitToGoogleAnalytics(raterTag, clicked ? raterYesClicked : raterDisplayed, Application.loadedLevelName, 1);
        SendEventHitToGoogleAnalytics(raterTag, clicked ? raterYesClicked : raterDisplayed, levelsLoaded, PrefsKeysMain.getLevelsLoaded());
        SendEventHitToGoogleAnalytics(raterTag, clicked ? raterYesClicked : raterDisplayed, timePlayed, Mathf.FloorToInt(PrefsKeysMain.getTotalTimePlayed()));
        SendEventHitToGoogleAnalytics(raterTag, clicked ? raterYesClicked : raterDisplayed, "MultiGamesWon", PrefsKeysMultiplayer.getMultiplayerRoundsWon());
        SendEventHitToGoogleAnalytics(raterTag, clicked ? raterYesClicked : raterDisplayed, "MultiGamesCompleted", PrefsKeysMultiplayer.getMultiplayerRoundsCompleted());
        SendEventHitToGoogleAnalytics(raterTag, clicked ? raterYesClicked : raterDisplayed, multiplayerTimePlayed, Mathf.FloorToInt(PrefsKeysMultiplayer.getMultiplayerTotalTimePlayed()));
    }
    #endregion

    #region Send Data Functions
    public static void SendEventHitToGoogleAnalytics(string category, string action, string label = "", int val = -1)
    {
        // Every event hit passes this point. The master switch comes first, then
        // ABTestSettings.activeTests is attached as dimensions whenever any test is active. The
        // default label and value are passed on as given.
        if (!AnalyticsSettings.REPORTING_ENABLED)
            return;

        if (ABTestSettings.getIfAnyTestIsActive())
        {
            GoogleAnalytics.Client.SendEventHitWithDimensions(category, action, label, val,
                ABTestSettings.activeTests);
        }
        else
        {
            GoogleAnalytics.Client.SendEventHit(category, action, label, val);
        }
    }

    public static void reportTransactionToGoogleAnalytics(string item_name, int inapp_price, string sceneName, float price)
    {
        // Transaction hits do not check the master switch. The currency is fixed to USD, the float
        // price is the amount, and the other numeric fields are 0.
        if (ABTestSettings.getIfAnyTestIsActive())
        {
            GoogleAnalytics.Client.SendTransactionHitWithDimensions(item_name, string.Empty, "USD", price, 0, 0, ABTestSettings.activeTests);
        }
        else
        {
            GoogleAnalytics.Client.SendTransactionHit(item_name, string.Empty, "USD", price, 0, 0);
        }
    }

    public static void SendUnityAnalyticsEvent(string customEventName, 
                                               IDictionary<string, object> eventData)
    {
        // Public wrapper that discards the AnalyticsResult of the private sender.
        SendUnityAnalyticsCustomEvent(customEventName, eventData);
    }

    private static AnalyticsResult SendUnityAnalyticsCustomEvent(string customEventName,
        IDictionary<string, object> eventData)
    {
        // Returns the result of UnityAnalytics.CustomEvent unchanged; the callers in this class
        // ignore it.
        return UnityAnalytics.CustomEvent(customEventName, eventData);
    }
    #endregion
    #region NEW Analytics for BrainCloud_Tests
	//BCTest
    public static void disableAnalyticsBeforeLogin()
    {
        // Sends a progress and spending snapshot under action LoginLocalAccount and changes no
        // reporting switches.
        SendEventHitToGoogleAnalytics("BrainCloudLogin", "LoginLocalAccount", timePlayed,
                    Mathf.FloorToInt(PrefsKeysMain.getTotalTimePlayed()));

        SendEventHitToGoogleAnalytics("BrainCloudLogin", "LoginLocalAccount", multiplayerTimePlayed,
                    Mathf.FloorToInt(PrefsKeysMultiplayer.getMultiplayerTotalTimePlayed()));

        // Totals are spent plus held: 120 gems spent and 30 held give 150.
        SendEventHitToGoogleAnalytics("BrainCloudLogin", "LoginLocalAccount", "totalGems",
                    PrefsKeysMain.getTotalGemsSpent() + PrefsKeysMain.getGems());

        SendEventHitToGoogleAnalytics("BrainCloudLogin", "LoginLocalAccount", "totalGold",
                    PrefsKeysMain.getTotalGoldSpent() + PrefsKeysMain.getGold());

        SendEventHitToGoogleAnalytics("BrainCloudLogin", "LoginLocalAccount", "totalGems",
                    PrefsKeysMain.getTotalGemsSpent() + PrefsKeysMain.getGems());

        SendEventHitToGoogleAnalytics("BrainCloudLogin", "LoginLocalAccount", "totalInappValues",
                    Mathf.RoundToInt(PrefsKeysMain.getInapsValue()));

        SendEventHitToGoogleAnalytics("BrainCloudLogin", "LoginLocalAccount", "InappCount",
                    PrefsKeysMain.getInapsBought());

        SendEventHitToGoogleAnalytics("BrainCloudLogin", "LoginLocalAccount", "VerifiedInappCount",
                    PrefsKeysMain.getinapsVerifiedBought());
    }

    //BCTest
    public static void disableAnalyticsAfterLogin()
    {
        // Same snapshot as the local-account one, but under action LoginServerAccount.
        SendEventHitToGoogleAnalytics("BrainCloudLogin", "LoginServerAccount", timePlayed,
                    Mathf.FloorToInt(PrefsKeysMain.getTotalTimePlayed()));

        SendEventHitToGoogleAnalytics("BrainCloudLogin", "LoginServerAccount", multiplayerTimePlayed,
                    Mathf.FloorToInt(PrefsKeysMultiplayer.getMultiplayerTotalTimePlayed()));

        SendEventHitToGoogleAnalytics("BrainCloudLogin", "LoginServerAccount", "totalGems",
                    PrefsKeysMain.getTotalGemsSpent() + PrefsKeysMain.getGems());

        SendEventHitToGoogleAnalytics("BrainCloudLogin", "LoginServerAccount", "totalGold",
                    PrefsKeysMain.getTotalGoldSpent() + PrefsKeysMain.getGold());

        SendEventHitToGoogleAnalytics("BrainCloudLogin", "LoginServerAccount", "totalInappValues",
                    Mathf.RoundToInt(PrefsKeysMain.getInapsValue()));

        SendEventHitToGoogleAnalytics("BrainCloudLogin", "LoginServerAccount", "InappCount",
                    PrefsKeysMain.getInapsBought());

        SendEventHitToGoogleAnalytics("BrainCloudLogin", "LoginServerAccount", "VerifiedInappCount",
                    PrefsKeysMain.getinapsVerifiedBought());

        // After the snapshot, the stored switches are set: all off except scene reporting, which
        // is turned on. Each enable method sends its enabled hit when its switch was off before;
        // the time-milestone one sends on every call.
        enableBehaviourReporting(false);
        enableFirstInapsReporting(false);
        enableGameflowReporting(false);
        enableLeaderboardsReporting(false);
        enableSceneReporting(true);
        enableSocialReporting(false);
        enableStarsReporting(false);
        enableStarsReportingV2(false);
        enableTimeMilestoneReporting(false);
    }



    //ABTests
    public static void reportDesactivateTest(int dim, string activeVariant, string testID)
    {
        // The test id is the action and the variant is the label, with value 1.
        SendEventHitToGoogleAnalytics("ABTestDesactivated", testID, activeVariant, 1);
    }

    public static void reportActivateTest(int dim, string activeVariant, string testID)
    {
        SendEventHitToGoogleAnalytics("ABTestActivated", testID, activeVariant, 1);
    }

    public static void reportVerifiedInapp(string item_name, int inapp_price, string sceneName,
        float price, int attempts, bool loggedInToBC, bool loggedAsEmail, string receipt)
    {
        // Unity and GameAnalyticsController get the price, item and receipt before
        // REPORT_VERIFIED_INAPPS is checked, so they are reported even with it off.
        UnityAnalyticsController.Instance.reportVerifiedInapp(price, item_name, receipt);
        UnityAnalyticsController.Instance.reportVerifiedInappEvent(
            Application.loadedLevelName,
            price,
            PrefsKeysMain.getinapsVerifiedBought(),
            PrefsKeysMain.getinapsVerifiedValue(),
            PrefsKeysMain.getTotalTimePlayed(),
            PrefsKeysMain.getCurrentVersion(),
            PrefsKeysMain.getFirstVersion());

        GameAnalyticsController.reportVerifiedInapp(price, item_name, receipt);

        if (!AnalyticsSettings.REPORT_VERIFIED_INAPPS)
            return;

        
        reportTransactionToGoogleAnalytics(item_name, inapp_price, "USD", price);
        SendEventHitToGoogleAnalytics("VerifiedInappPurchase", item_name, sceneName, inapp_price);
        SendEventHitToGoogleAnalytics("VerifiedInappPurchase", item_name, "isMultiplayer", GameState.MultiplayerMode ? 1 : 0);

        // The attempt count goes into the label: 3 gives "Attempt 3", valued at the integer price.
        SendEventHitToGoogleAnalytics("VerifiedInappPurchaseAttempts",
                                      "Attempts", "Attempt " + attempts, inapp_price);


        // The login label is LoggedAsEmail or LoggedAsAnonymous when logged in, and NotLoggedToBC
        // otherwise.
        if (loggedInToBC)
        {
            SendEventHitToGoogleAnalytics("VerifiedInappPurchase", "LoginStatus",
                          loggedAsEmail ? "LoggedAsEmail" : "LoggedAsAnonymous", inapp_price);
        }
        else
            SendEventHitToGoogleAnalytics("VerifiedInappPurchase", "LoginStatus", "NotLoggedToBC", inapp_price);
        
    }

    public static void reportVerifiedFraud(string item_name, int inapp_price, string sceneName, float price,
        int status, int reasonCode, int attempts,
        bool loggedInToBC, bool loggedAsEmail)
    {
        // The Unity fraud report runs before the switch check, whatever REPORT_VERIFIED_INAPPS
        // says.
        UnityAnalyticsController.Instance.reportVerifiedFraudEvent(
            price,
            PrefsKeysMain.getinapsVerifiedBought(),
            PrefsKeysMain.getinapsVerifiedValue(),
            PrefsKeysMain.getTotalTimePlayed(),
            PrefsKeysMain.getCurrentVersion(),
            PrefsKeysMain.getFirstVersion());

        if (!AnalyticsSettings.REPORT_VERIFIED_INAPPS)
            return;

        SendEventHitToGoogleAnalytics("VerifiedFraud", item_name, sceneName, inapp_price);
        // Status and reason code are joined into the action and label text: status 2 with reason 7
        // gives "_error: 2" and "_reasonCode: 7".
        SendEventHitToGoogleAnalytics("VerifiedFraud", "_error: " + status, "_reasonCode: " + reasonCode, inapp_price);

        SendEventHitToGoogleAnalytics("VerifiedFraud", 
            loggedInToBC ? "LoggedToBC" : "NotLoggedToBC", "reason: " + reasonCode, inapp_price);

        // The email hit depends only on loggedAsEmail, not on loggedInToBC.
        if (loggedAsEmail)
            SendEventHitToGoogleAnalytics("VerifiedFraud",
                "LoggedAsEmail", "reason: " + reasonCode, inapp_price);
    }

    public static void reportPurchaseSuccessful(bool loggedInToBC, bool loggedAsEmail)
    {
        // The Unity report runs first. The Google Analytics hits need REPORT_VERIFIED_INAPPS, but
        // not the master switch check in this method.
        UnityAnalyticsController.Instance.reportPurchaseSuccessful(loggedInToBC, loggedAsEmail);

        if (!AnalyticsSettings.REPORT_VERIFIED_INAPPS)
            return;

        SendEventHitToGoogleAnalytics("InappVerification", "PurchaseSuccessful", "total", 1);
        SendEventHitToGoogleAnalytics("InappVerification", "PurchaseSuccessful",
            loggedInToBC ? "LoggedToBC" : "NotLoggedToBC", 1);

        if (loggedAsEmail)
            SendEventHitToGoogleAnalytics("InappVerification", "PurchaseSuccessful",
                "LoggedAsEmail", 1);
    }

    public static void reportVerificationAttempt(string item_name, int attempts, int inapp_price,
        bool loggedInToBC, bool loggedAsEmail)
    {
        // The verification attempt, error and timeout reports share one layout: the Unity report
        // first, then hits labelled by attempt, total, item and login state, all valued at the
        // integer price.
        UnityAnalyticsController.Instance.reportInappVerifyAttempt(inapp_price, loggedInToBC, loggedAsEmail);

        if (!AnalyticsSettings.REPORT_VERIFIED_INAPPS)
            return;

        SendEventHitToGoogleAnalytics("InappVerification", "Attempt", "attempt " + attempts, inapp_price);
        SendEventHitToGoogleAnalytics("InappVerification", "Attempt", "total", inapp_price);
        SendEventHitToGoogleAnalytics("InappVerification", "Attempt", item_name, inapp_price);
        SendEventHitToGoogleAnalytics("InappVerification", "Attempt",
                    loggedInToBC ? "LoggedToBC" : "NotLoggedToBC", inapp_price);

        if (loggedAsEmail)
            SendEventHitToGoogleAnalytics("InappVerification", "Attempt",
                "LoggedAsEmail", inapp_price);
    }

    public static void reportVerificationError(string item_name, int status, int reasonCode,
        int attempts, int inapp_price,
        bool loggedInToBC, bool loggedAsEmail)
    {
        UnityAnalyticsController.Instance.reportInappVerifyError(inapp_price, loggedInToBC, loggedAsEmail, 
            status, reasonCode);

        if (!AnalyticsSettings.REPORT_VERIFIED_INAPPS)
            return;

        SendEventHitToGoogleAnalytics("InappVerification", "Error", "attempt " + attempts, inapp_price);
        SendEventHitToGoogleAnalytics("InappVerification", "Error", "total", inapp_price);
        SendEventHitToGoogleAnalytics("InappVerification", "Error", item_name, inapp_price);
        // Error status and reason code go under a separate ErrorStatus action, so they can be
        // counted apart from the per-attempt error hits.
        SendEventHitToGoogleAnalytics("InappVerification", "ErrorStatus", "status " + status, inapp_price);
        SendEventHitToGoogleAnalytics("InappVerification", "ErrorStatus", "reason " + reasonCode, inapp_price);
        SendEventHitToGoogleAnalytics("InappVerification", "Error",
            loggedInToBC ? "LoggedToBC" : "NotLoggedToBC", inapp_price);

        if (loggedAsEmail)
            SendEventHitToGoogleAnalytics("InappVerification", "Error",
                "LoggedAsEmail", inapp_price);
    }

    public static void reportVerificationTimeout(string item_name, int attempts, int inapp_price,
    bool loggedInToBC, bool loggedAsEmail)
    {
        UnityAnalyticsController.Instance.reportInappVerifyTimeout(inapp_price, loggedInToBC, loggedAsEmail);

        if (!AnalyticsSettings.REPORT_VERIFIED_INAPPS)
            return;

        SendEventHitToGoogleAnalytics("InappVerification", "Timeout", "attempt " + attempts, inapp_price);
        SendEventHitToGoogleAnalytics("InappVerification", "Timeout", "total", inapp_price);
        SendEventHitToGoogleAnalytics("InappVerification", "Timeout", item_name, inapp_price);
        SendEventHitToGoogleAnalytics("InappVerification", "Timeout",
            loggedInToBC ? "LoggedToBC" : "NotLoggedToBC", inapp_price);

        if (loggedAsEmail)
            SendEventHitToGoogleAnalytics("InappVerification", "Timeout",
                "LoggedAsEmail", inapp_price);
    }

    public static void reportHacker(bool isHacker, bool change, bool isFromInapp = false)
    {
        // The label records whether the state just changed and whether it came from an in-app:
        // change with in-app gives new_inapp, no change without in-app gives repeat. A non-cheater
        // sends Uncheatered only on change; otherwise only the Unity report goes out.
        UnityAnalyticsController.Instance.reportHacker(isHacker, change, isFromInapp);
        string cheatingData = "Cheaters";

        if (isHacker)
        {
            SendEventHitToGoogleAnalytics(cheatingData, "Cheater", 
                change ? 
                    (isFromInapp ? "new_inapp" : "new") : 
                    (isFromInapp ? "repeat_inapp" : "repeat"), 1);
        }
        else if (change)
        {
            SendEventHitToGoogleAnalytics(cheatingData, "Uncheatered", "new", 1);
        }
    }

    public static void reportResourcesReceived(string sourceCategory, string sourceName, int gold, int gems)
    {
        // With gameplay resources off, only the Purchase category passes; with partial resources
        // off, Partial is also dropped. Partial with gameplay off is already dropped by the first
        // check.
        if (!AnalyticsSettings.REPORT_RESOURCES_GAMEPLAY && sourceCategory != "Purchase")
            return;

        if (!AnalyticsSettings.REPORT_RESOURCES_PARTIAL && sourceCategory == "Partial")
            return;
        
        GameAnalyticsController.reportResourcesReceived(sourceCategory, sourceName, gold, gems);
    }

    public static void reportTimeChallengeGA(string level, bool started, bool achievedOneStar, int score)
    {
        GameAnalyticsController.reportTimeChallenge(level, started, achievedOneStar, score);
    }

    public static void reportPuppyStep(int step)
    {
        if (!AnalyticsSettings.REPORTING_ENABLED)
            return;

        // Steps 1 to 3 map to named labels; any other step keeps 0openLevel. The once-only key
        // uses the raw step number, so steps 0 and 9 share a label but count separately.
        string puppyFoodStr = "PuppyFood" + step.ToString();
        string puppyFoodStep = "0openLevel";
        switch (step)
        {
            case 1: puppyFoodStep = "1puppyMet"; break;
            case 2: puppyFoodStep = "2wrongFood"; break;
            case 3: puppyFoodStep = "3puppyFed"; break;
        }

        // Floored for the Google Analytics and Unity events; GameAnalyticsController receives the
        // unfloored time.
        int gameplayTime = Mathf.FloorToInt(PrefsKeysMain.getTotalTimePlayed());

        // The first call for a step sends the Google Analytics hit, the PuppyFoodOnce Unity event
        // and a GameAnalyticsController report flagged true.
        if (PrefsKeysAnalytics.addEventsReported(puppyFoodStr) == 1)
        {
            SendEventHitToGoogleAnalytics("Specials", "PuppyFood", puppyFoodStep, gameplayTime);
            SendUnityAnalyticsEvent("PuppyFoodOnce", new Dictionary<string, object>
            {
                {"gameplayTime", gameplayTime},
                {"step", puppyFoodStep}
            });

            GameAnalyticsController.reportSpecialStep(true, "PuppyFood", puppyFoodStep, 
                                                      PrefsKeysMain.getTotalTimePlayed());
        }

        //Now we sendEveryTime
        SendUnityAnalyticsEvent("PuppyFood", new Dictionary<string, object>
        {
            {"gameplayTime", gameplayTime},
            {"step", puppyFoodStep}
        });

        // The every-time report to GameAnalyticsController uses the flag false, mirroring the
        // once-only call above.
        GameAnalyticsController.reportSpecialStep(false, "PuppyFood", puppyFoodStep, 
                                                  PrefsKeysMain.getTotalTimePlayed());
    }

    public static void reportShedStep(int step)
    {
        if (!AnalyticsSettings.REPORTING_ENABLED)
            return;

        // Same scheme as the puppy report, with steps 1 to 5 named and any other step labelled
        // 0openLevel.
        string openShedStr = "OpenShed" + step.ToString();
        string openShedStep = "0openLevel";
        switch (step)
        {
            case 1: openShedStep = "1NearShed"; break;
            case 2: openShedStep = "2NearDog"; break;
            case 3: openShedStep = "3DogFed"; break;
            case 4: openShedStep = "4KeyTaken"; break;
            case 5: openShedStep = "5ShedOpen"; break;
        }

        int gameplayTime = Mathf.FloorToInt(PrefsKeysMain.getTotalTimePlayed());

        // The once-only hits for a shed step go out when its counter first reaches 1: a Google
        // Analytics hit, the OpenShedOnce event and a GameAnalyticsController report flagged true.
        if (PrefsKeysAnalytics.addEventsReported(openShedStr) == 1)
        {
            SendEventHitToGoogleAnalytics("Specials", "OpenShed", openShedStep, gameplayTime);
            SendUnityAnalyticsEvent("OpenShedOnce", new Dictionary<string, object>
            {
                {"gameplayTime", gameplayTime},
                {"step", openShedStep}
            });

            GameAnalyticsController.reportSpecialStep(true, "OpenShed", openShedStep, 
                PrefsKeysMain.getTotalTimePlayed());
        }

        //Now we sendEveryTime
        SendUnityAnalyticsEvent("OpenShed", new Dictionary<string, object>
        {
            {"gameplayTime", gameplayTime},
            {"step", openShedStep}
        });

        GameAnalyticsController.reportSpecialStep(false, "OpenShed", openShedStep, 
            PrefsKeysMain.getTotalTimePlayed());
    }
    #endregion
}
