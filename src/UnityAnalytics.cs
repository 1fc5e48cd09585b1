/*
 * Sends game analytics events to several backends. AdsAnalytics has static entry points for ad
 * events; each checks AnalyticsSettings.REPORT_ADS and then passes the event to Google Analytics,
 * UnityAnalyticsController and GameAnalyticsController in that order. UnityAnalyticsController is
 * a singleton that is found in the scene or created, and it survives scene loads. It starts the
 * Unity Analytics SDK in Awake and turns each report call into a UnityAnalytics.CustomEvent with a
 * fixed name and a parameter dictionary. Many numbers are turned into prefixed or suffixed strings
 * before they are sent, so they arrive as text. Some multiplayer reports skip cases that a sibling
 * method logs instead.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Cloud.Analytics;

/// <summary>
/// Static helpers that report ad displays and completions for two networks to three analytics
/// backends at once. Nothing is sent anywhere when AnalyticsSettings.REPORT_ADS is false.
/// </summary>
public class AdsAnalytics : MonoBehaviour
{
    /// <summary>
    /// Category argument passed to Google Analytics for every ad event in this class.
    /// </summary>
    private const string baseKey = "Ads";

    private const string     displayed = "AdDisplayed";
    private const string     completed = "AdCompleted";
    /// <summary>
    /// Network suffixes passed to the Unity and GameAnalytics reporters; UnityAnalyticsController
    /// appends them to "AdDisplayed"/"AdCompleted", giving for example "AdDisplayedUnity", the same
    /// string used as the Google Analytics action.
    /// </summary>
    private const string     unityAds  = "Unity";
    private const string     admob     = "Admob";
    
    public static void reportUnityAdDisplayed(int displayCnt)
    {
        if (!AnalyticsSettings.REPORT_ADS)
        {
            return;
        }
        // The display count goes as the Google Analytics label string and the event value is
        // always 1, so for example the third display sends label "3" with value 1.
        AnalyticsController.SendEventHitToGoogleAnalytics(baseKey, "AdDisplayedUnity", displayCnt.ToString(), 1);
        // Going through Instance creates the controller GameObject if none exists yet, so this
        // call can add an object to the scene.
        UnityAnalyticsController.Instance.reportAdDisplayed(unityAds, displayCnt);
        GameAnalyticsController.reportAdDisplayed(unityAds, displayCnt);
        
    }
    
    public static void reportUnityAdCompleted(int displayCnt)
    {
        if (!AnalyticsSettings.REPORT_ADS)
        {
            return;
        }
       // Same fan-out as reportUnityAdDisplayed, with the completion action name.
       AnalyticsController.SendEventHitToGoogleAnalytics(baseKey, "AdCompletedUnity", displayCnt.ToString(), 1);
        UnityAnalyticsController.Instance.reportAdCompleted(unityAds, displayCnt);
        GameAnalyticsController.reportAdCompleted(unityAds, displayCnt);
    }
    
    public static void reportAdmobAdDisplayed(int displayCnt)
    {
        if (!AnalyticsSettings.REPORT_ADS)
        {
            return;
        }
       // Admob variant: only the action string and the network suffix differ from the Unity calls.
       AnalyticsController.SendEventHitToGoogleAnalytics(baseKey, "AdDisplayedAdmob", displayCnt.ToString(), 1);
        UnityAnalyticsController.Instance.reportAdDisplayed(admob, displayCnt);
        GameAnalyticsController.reportAdDisplayed(admob, displayCnt);
    }
    
    public static void reportAdmobAdCompleted(int displayCnt)
    {
        if (!AnalyticsSettings.REPORT_ADS)
        {
            return;
        }
        // Admob completion, following the same three-backend order as the other ad reports.
        AnalyticsController.SendEventHitToGoogleAnalytics(baseKey, "AdCompletedAdmob", displayCnt.ToString(), 1);
        UnityAnalyticsController.Instance.reportAdCompleted(admob, displayCnt);
        GameAnalyticsController.reportAdCompleted(admob, displayCnt);
    }
}


/// <summary>
/// Unity Analytics reporter; each public method sends one custom event, or none when a guard
/// returns early. Callers reach it through Instance rather than holding their own reference.
/// </summary>
public class UnityAnalyticsController : MonoBehaviour
{
   
    /// <summary>
    /// Cached singleton; it stays null until Instance is first read.
    /// </summary>
    private static UnityAnalyticsController instance;
    /// <summary>
    /// Guards StartSDK so the SDK start call is made at most once per instance while the flag stays
    /// true.
    /// </summary>
    private bool sdkStarted = false;

    public static UnityAnalyticsController Instance
    {
        get
        {
            // Lazy resolution: reuse a controller already in the scene, otherwise create a new
            // GameObject carrying one.
            if (instance == null)
            {
                instance = FindObjectOfType<UnityAnalyticsController>();
     
                if (instance == null)
                    instance = new GameObject("UnityAnalyticsController").AddComponent<UnityAnalyticsController>();
     
                if (instance != null)
                {
                    // Keeps the controller alive across scene loads so the cached reference stays
                    // valid.
                    DontDestroyOnLoad(instance.gameObject);
                    // Each newly resolved instance starts with the flag cleared, so the next
                    // StartSDK call on it does start the SDK.
                    instance.SdkStarted = false;
                }
            }
            return instance;
        }
    }

    void StartSDK()
    {
        // The flag is set after the guard whether or not the start call ran, so later calls do
        // nothing until SdkStarted is set back to false.
        if (!sdkStarted)
        {
            UnityAnalytics.StartSDK("YOUR_UNITY_ANALYTICS_PROJECT_ID");
        }
        sdkStarted = true;
    }

    void Awake()
    {
        // Starts the SDK through the singleton, which may be a different component than this one
        // if more than one exists in the scene.
        Instance.StartSDK();
    }
    
    public void sendReportingEnabled(bool gameflow, bool behaviour, bool scenes, bool stars, bool leaderboards, bool firstinaps, bool timeMilestone, int appVersion, int firstAppVersion)
    {
            // Version ints are concatenated with "_" so they are sent as text; for example
            // appVersion 42 arrives as "42_". The other report methods use the same pattern.
            UnityAnalytics.CustomEvent("ReportingEnabled", new Dictionary<string, object>
            {
                { "gameflow", gameflow },
                { "behaviour", behaviour },
                { "scenes", scenes },
                { "stars", stars },
                { "leaderboards", leaderboards },
                { "firstinaps", firstinaps },
                { "timeMilestones", timeMilestone },
                { "appVersion", appVersion + "_"},
                { "firstAppVersion", firstAppVersion + "_" }
            });

    }
    
    public void reportStarsAchieved(string level, int starsCount, int timChallengesFinished, string characterName, int appVersion, int firstAppVersion)
    {
        // Sent under the event name "StarsAchievedFirstTime"; the attempts parameter carries the
        // number of finished time challenges.
        UnityAnalytics.CustomEvent("StarsAchievedFirstTime", new Dictionary<string, object>
        {
            { "level", level },
            { "stars", starsCount },
            { "attempts", timChallengesFinished },
            { "character", characterName },
            { "appVersion", appVersion + "_"},
            { "firstAppVersion", firstAppVersion + "_" }
        });
    }
    
    public void reportScore(string level, int score_int, string characterName, bool isRecord, int recordScore, int timeChallengesFinishedInThisLevel, float totalTimePlayed, int appVersion)
    {
        // Sends both the current score and the stored record score, with isRecord marking whether
        // this score set the record.
        UnityAnalytics.CustomEvent("Score", new Dictionary<string, object>
        {
            { "level", level },
            { "score", score_int },
            { "record", recordScore },
            { "isRecord", isRecord },
            { "attempts", timeChallengesFinishedInThisLevel },
            { "character", characterName },
            { "totalTimePlayed", totalTimePlayed },
            { "appVersion", appVersion + "_" }
        });
    }

    public void reportLevelGameflow(string level, bool launched, bool tcStarted, bool tcFinished, bool firstTime, int value, float totalTimePlayed, int appVersion, int firstAppVersion)
    {
        // flowType defaults to "launched". tcStarted wins over tcFinished when both are true. The
        // launched flag itself does not change the choice.
        string flowType = "launched";
        if (tcStarted)
        {
            flowType = "timeChallengeStarted";
        }
        else if (tcFinished)
        {
            flowType = "timeChallengeFinished";
        }
        int val = value;
        // A first-time report with value above 1 is split in two. A recursive call sends one
        // first-time event with value 1, then this call sends the rest as not first time. For
        // example, value 3 gives an event (isFirstTime true, value 1) followed by (isFirstTime
        // false, value 2).
        if (firstTime && value > 1)
        {
            // The recursive call passes value 1, so its own split condition is false and it sends
            // exactly one event.
            reportLevelGameflow(level, launched, tcStarted, tcFinished, true, 1, totalTimePlayed, appVersion, firstAppVersion);
            --val;
            firstTime = false;
        }
        // The check is on the original value, not val. A value of 0 or below sends nothing, and
        // value 1 sends a single event with the firstTime flag as given.
        if (value > 0)
        {
            UnityAnalytics.CustomEvent("LevelGameflow", new Dictionary<string, object>
            {
                { "level", level },
                { "flowType", flowType },
                { "isFirstTime", firstTime },
                { "value", val },
                { "totalTimePlayed", totalTimePlayed },
                { "appVersion", appVersion + "_" },
                { "firstAppVersion", firstAppVersion + "_" }
            });
        }
    }
    
    public void reportBuy(string category, string name, bool isFirstAfterInap, bool isFirstAfterVerifiedInap, 
                          float lastInappValue, float totalInapsCount, float totalInapsValues, float totalTimePlayed, int appVersion, int firstAppVersion)
    {
        // Records an item purchase together with the player's in-app purchase history totals.
        // Counts and totals arrive as floats.
        UnityAnalytics.CustomEvent("ItemPurchased", new Dictionary<string, object>
        {
            { "category", category },
            { "name", name },
            { "isFirstAfterInapp", isFirstAfterInap },
            { "isFirstAfterVerifiedInapp", isFirstAfterVerifiedInap },
            { "totalInapsCount", totalInapsCount },
            { "totalInapsValues", totalInapsValues },
            { "lastInappValue", lastInappValue },
            { "totalTimePlayed", totalTimePlayed },
            { "appVersion", appVersion + "_" },
            { "firstAppVersion", firstAppVersion + "_" }
        });
    }

    public void reportInapp(string sceneName, float price, float totalInapsCount, float totalInapsValues, float totalTimePlayed, int appVersion, int firstAppVersion)
    {
        // Reported per in-app purchase, with the scene where it happened and the running purchase
        // totals.
        UnityAnalytics.CustomEvent("InappPurchase", new Dictionary<string, object>
        {
            { "price", price },
            { "sceneName", sceneName },
            { "totalInapsCount", totalInapsCount },
            { "totalInapsValues", totalInapsValues },
            { "totalTimePlayed", totalTimePlayed },
            { "appVersion", appVersion + "_" },
            { "firstAppVersion", firstAppVersion + "_" }
        });
    }


    public void reportVerifiedInappEvent(string sceneName, float price, float totalInapsCount, float totalInapsValues, 
                                    float totalTimePlayed, int appVersion, int firstAppVersion)
    {
        // Same parameters as reportInapp under a separate event name, so verified and unverified
        // purchases can be counted apart.
        UnityAnalytics.CustomEvent("VerifiedInappPurchase", new Dictionary<string, object>
        {
            { "price", price },
            { "sceneName", sceneName },
            { "totalInapsCount", totalInapsCount },
            { "totalInapsValues", totalInapsValues },
            { "totalTimePlayed", totalTimePlayed },
            { "appVersion", appVersion + "_" },
            { "firstAppVersion", firstAppVersion + "_" }
        });
    }


    public void reportVerifiedFraudEvent(float price, float totalInapsCount, float totalInapsValues, 
                                         float totalTimePlayed, int appVersion, int firstAppVersion)
    {
        // Like the verified purchase event but without a scene name.
        UnityAnalytics.CustomEvent("VerifiedFraud", new Dictionary<string, object>
        {
            { "price", price },
            { "totalInapsCount", totalInapsCount },
            { "totalInapsValues", totalInapsValues },
            { "totalTimePlayed", totalTimePlayed },
            { "appVersion", appVersion + "_" },
            { "firstAppVersion", firstAppVersion + "_" }
        });
    }


	public void reportVerifiedInapp(float value, string id, string receipt)
    {
        // The float is turned into a string and parsed back as a decimal for
        // UnityAnalytics.Transaction. For example, 0.99f becomes "0.99" and then 0.99m. Both steps
        // use the current culture. If parsing fails, no transaction is sent and only the first log
        // line appears.
        decimal dec = new decimal(0);
        Debug.Log("reportVerifiedInapp REPORT1: ");
        if (decimal.TryParse(value.ToString(), out dec))
        {
            Debug.Log("reportVerifiedInapp PARSE CORRECT: " + dec);
            // Amounts are always sent in USD, whatever currency the purchase used. The receipt
            // argument is not passed on.
            UnityAnalytics.Transaction(id, dec, "USD");
        }
    }

    public void reportPurchaseSuccessful(bool isLoggedIn, bool loggedAsEmail)
    {
        // Records whether the buyer was logged in, and whether the login was by email, when a
        // purchase succeeds.
        UnityAnalytics.CustomEvent("PurchaseSuccessful", new Dictionary<string, object>
        {
            { "loggedInToBC", isLoggedIn },
            { "loggedInAsEmail", loggedAsEmail }
        });
    }
    
    public void reportInappVerifyAttempt(int inapp_price, bool isLoggedIn, bool loggedAsEmail)
    {
        // Marks the start of a purchase verification; the error and timeout methods below report
        // how it ended.
        UnityAnalytics.CustomEvent("InappVerifyAttempt", new Dictionary<string, object>
        {
            { "price", inapp_price },
            { "loggedInToBC", isLoggedIn },
            { "loggedInAsEmail", loggedAsEmail }
        });
    }
    
    
    public void reportInappVerifyError(int inapp_price, bool isLoggedIn, bool loggedAsEmail, int status, int reasonCode)
    {
        // Status and reason codes are sent as prefixed strings, for example "status_2" and
        // "reasonCode_5", so they are grouped as categories rather than numbers.
        UnityAnalytics.CustomEvent("InappVerifyError", new Dictionary<string, object>
        {
            { "price", inapp_price },
            { "loggedInToBC", isLoggedIn },
            { "loggedInAsEmail", loggedAsEmail },
            { "errorStatus", "status_" + status },
            { "reasonCode", "reasonCode_" + reasonCode }
        });
    }
    
    public void reportInappVerifyTimeout(int inapp_price, bool isLoggedIn, bool loggedAsEmail)
    {
        // Same parameters as the attempt event, sent when verification does not answer in time.
        UnityAnalytics.CustomEvent("InappVerifyTimeout", new Dictionary<string, object>
        {
            { "price", inapp_price },
            { "loggedInToBC", isLoggedIn },
            { "loggedInAsEmail", loggedAsEmail }
        });
    }
    
    public void reportHacker(bool isCheater, bool isChanged, bool isFromInapp)
    {
        // Sends the three cheat-detection flags exactly as passed in.
        UnityAnalytics.CustomEvent("MarkedAsCheater", new Dictionary<string, object>
        {
            { "isCheater", isCheater },
            { "isChanged", isChanged },
            { "isFromInapp", isFromInapp }
        });
    }
	
	public void reportPlayerWait(bool success, float time, bool fromQuickPlay, bool timeChallenge
	                             , bool isPrivate, int tierNr, string levelName, string regionCode, int avgPing = 0)
	{
        // tierNr is sent as text such as "Tier_3". avgPing defaults to 0 when the caller leaves it
        // out.
        UnityAnalytics.CustomEvent("PlayerWaitForOthers", new Dictionary<string, object>
		{
			{ "success", success },
			{ "time", time },
			{ "fromQuickPlay", fromQuickPlay },
			{ "timeChallenge", timeChallenge },
			{ "isPrivate", isPrivate },
			{ "tierNr", "Tier_" + tierNr },
			{ "levelName", levelName },
			{ "regionCode", regionCode },
			{ "avgPing", avgPing }
		});
	}
	
	public void reportLeaveMultiplayerGame(string regionCode, float avgPing, float timeFromLevelLaunched, bool createdGame, bool isFromQuickPlay
	                                       , bool isTimeChallenge, bool hasSomeoneJoied, int numberOfPlayersIncludingSelf)
	{
        // "time" and "timeFromLevelLaunched" both carry timeFromLevelLaunched. The player count
        // argument is not included in the dictionary.
        UnityAnalytics.CustomEvent("PlayerLeftMultiplayerGame", new Dictionary<string, object>
		{
			{ "time", timeFromLevelLaunched },
			{ "hasSomeoneJoied", hasSomeoneJoied },
			{ "isTimeChallenge", isTimeChallenge },
			{ "isFromQuickPlay", isFromQuickPlay },
			{ "createdGame", createdGame },
			{ "timeFromLevelLaunched", timeFromLevelLaunched },
			{ "regionCode", regionCode },
			{ "avgPing", avgPing }
		});
	}
	
	public void reportMultiplayerLevelLoaded(string regionCode, float waitTime, LevelParams level, bool isFromQuickPlay
	                                         , bool createdRoom, bool isPrivate, bool isTimeChallenge, int numberOfPlayers)
	{
        // level must not be null, since makeString is called on it to build the "level" parameter.
        UnityAnalytics.CustomEvent("PlayerJoinedMultiplayerGame", new Dictionary<string, object>
		{
			{ "waitTime", waitTime },
			{ "numberOfPlayers", numberOfPlayers },
			{ "isTimeChallenge", isTimeChallenge },
			{ "isFromQuickPlay", isFromQuickPlay },
			{ "createdRoom", createdRoom },
			{ "isPrivate", isPrivate },
			{ "level", level.makeString() },
			{ "regionCode", regionCode }
		});
	}

	public void reportMultiOrSingleClicked(bool multi, bool isFirstTime, bool isFirstLaunch, bool isFirstAfterUpdate)
	{
		// One method covers both buttons; multi picks between the "MultiplayerClicked" and
		// "SingleplayerClicked" event names, and the parameters are the same for both.
		UnityAnalytics.CustomEvent(multi ? "MultiplayerClicked" : "SingleplayerClicked", new Dictionary<string, object>
		{
			{ "isFirstTime", isFirstTime },
			{ "isFirstLaunch", isFirstLaunch },
			{ "isFirstAfterUpdate", isFirstAfterUpdate }
		});
	}
	
	public void reportAttemptedToCreateQuickPlay(string regionCode, float waitTime, bool connected, float ping)
	{
        // Logs a quick-play room creation attempt with its wait time, region and ping.
        UnityAnalytics.CustomEvent("AttemptCreateQuickPlay", new Dictionary<string, object>
		{
            { "waitTime", waitTime },
            { "regionCode", regionCode },
            { "cisCnnected", connected },
            { "ping", ping }
		});
	}	
	
	public void reportAttemptedToJoinOrCreateGame(string regionCode,  bool created, 
        float ping, bool isQuickPlay, int tier, bool isTimeChallenge, bool isPrivate, string levelString = "undefined")
	{
		// 1. QuickPlay join attempt
		if (isQuickPlay && created) { return; } //Dont log the quickgame create, because we log it as join attempt too.
        // Only reached for non-quick-play attempts and quick-play joins. levelString falls back to
        // "undefined" when the caller leaves it out.
        UnityAnalytics.CustomEvent("AttemptedStartGame", new Dictionary<string, object>
        {
          { "CreateGame", created },
          { "isQuickPlay", isQuickPlay },
          { "regionCode", regionCode },
          { "ping", ping },
          { "tier", "Tier_" + tier },
          { "isTimeChallenge", isTimeChallenge },
          { "isPrivate", isPrivate },
          { "Level", levelString }
        });
	}	
    public void reportStartedMultiGame(string regionCode, bool created, float ping, bool isQuickPlay
	                                   , int tier, bool isTimeChallenge, bool isPrivate, float waitTime, string levelString = "undefined")
	{
        // Success counterpart of AttemptedStartGame, with the same parameters plus waitTime. No
        // quick-play case is filtered here.
        UnityAnalytics.CustomEvent("StartGameSuccess", new Dictionary<string, object>
        {
          { "CreateGame", created },
          { "isQuickPlay", isQuickPlay },
          { "waitTime", waitTime },
          { "regionCode", regionCode },
          { "ping", ping },
          { "tier", "Tier_" + tier },
          { "isTimeChallenge", isTimeChallenge },		  
          { "isPrivate", isPrivate },
          { "Level", levelString }
        });
	}

	public void reportFailedToStartMultiGame(string regionCode, bool created, float ping, bool isQuickPlay
        , int tier, bool isTimeChallenge, bool isPrivate, float waitTime, string error = "unknown", string levelString = "undefined")
	{
		// Quick-play joins that fail return here without sending; reportFailedToJoinQuickPlay
		// reports them under its own event. Created games, quick-play or not, still go through.
		if (!created && isQuickPlay) { return; }//Dont log the quick game failed, because we log it as failed to join quickgame ( in other function)
		UnityAnalytics.CustomEvent("StartGameFailure", new Dictionary<string, object>
		{
			{ "CreateGame", created },
			{ "isQuickPlay", isQuickPlay },
			{ "waitTime", waitTime },
			{ "regionCode", regionCode },
			{ "ping", ping },
			{ "tier", "Tier_" + tier },
			{ "isTimeChallenge", isTimeChallenge },
			{ "isPrivate", isPrivate },
			{ "error", error },
			{ "Level", levelString }
		});
	}

	public void reportFailedToJoinQuickPlay(string regionCode, float ping, int tier, bool isTimeChallenge, float waitTime, string error = "unknown")
	{ //QuickPlay join attempt has failed.
		// Sent under the event name "JoinQuickplayFailure" with the wait time, region, ping, tier
		// and error.
		UnityAnalytics.CustomEvent("JoinQuickplayFailure", new Dictionary<string, object>
		{ 
			{ "waitTime", waitTime },
			{ "regionCode", regionCode },
			{ "ping", ping },
			{ "tier", "Tier_" + tier },
			{ "isTimeChallenge", isTimeChallenge },
			{ "error", error }
		});
	}
	
	public void reportTutorialPopupMulti(bool yesClicked)
    {
        // Records which answer the player gave in the multiplayer tutorial popup.
        UnityAnalytics.CustomEvent("TutorialPopupMulti", new Dictionary<string, object>
        {
			{ "YesClicked", yesClicked }
        });

    }
	//First MS scene opened
	public void reportMultiplayerSceneOpenedFirst()
    {
        // Sends the event with an empty parameter dictionary; only the event name carries
        // information.
        UnityAnalytics.CustomEvent("MSSceneFirst", new Dictionary<string, object>
        {
        });
    }
	
	//Brain cloud 
	public void reportAuthenticate(bool isResult, bool isFirst, bool isSuccess = false, int reasonCode = 0)
    {	
        // Each backend call pair below uses the same pattern: isResult picks between an
        // "<name>Result" event and an "<name>Try" event. isSuccess and reasonCode only matter for
        // results, and default to false and 0.
        if (isResult)
        {
            // For example, a successful first authentication with reason 0 sends "AuthResult" with
            // isSuccess true, isFirst true and reasonCode "reason 0".
            this.reportBrainCloudResult("Auth", isFirst, isSuccess, reasonCode);
        }
        else
        {
            this.reportBrainCloudAttempt("Auth", isFirst);
        }
	}
	
    public void reportAuthenticateEmail(bool isResult, bool isFirst, bool isSuccess = false, int reasonCode = 0)
    {	
        if (isResult)
        {
            // Same routing as reportAuthenticate under the "AuthEmail" prefix.
            this.reportBrainCloudResult("AuthEmail", isFirst, isSuccess, reasonCode);
        }
        else
        {
            this.reportBrainCloudAttempt("AuthEmail", isFirst);
        }
	}
	
	public void reportReadProperties(bool isResult, bool isFirst, bool isSuccess = false, int reasonCode = 0)
    {	
        if (isResult)
        {
            // Same routing under the "ReadProperties" prefix.
            this.reportBrainCloudResult("ReadProperties", isFirst, isSuccess, reasonCode);
        }
        else
        {
            this.reportBrainCloudAttempt("ReadProperties", isFirst);
        }
	}
	
	public void reportReadFiles(bool isResult, bool isFirst, bool isSuccess = false, int reasonCode = 0)
    {	
        if (isResult)
        {
            // Same routing under the "ReadFiles" prefix.
            this.reportBrainCloudResult("ReadFiles", isFirst, isSuccess, reasonCode);
        }
        else
        {
            this.reportBrainCloudAttempt("ReadFiles", isFirst);
        }
	}
	
	public void reportUpgradeAccount(bool isResult, bool isFirst, bool isSuccess = false, int reasonCode = 0)
    {	
        if (isResult)
        {
            // Same routing under the "UpgradeAcc" prefix.
            this.reportBrainCloudResult("UpgradeAcc", isFirst, isSuccess, reasonCode);
        }
        else
        {
            this.reportBrainCloudAttempt("UpgradeAcc", isFirst);
        }
	}
	
	public void reportMergeAccount(bool isResult, bool isFirst, bool isSuccess = false, int reasonCode = 0)
    {	
        if (isResult)
        {
            // Same routing under the "MergeAcc" prefix.
            this.reportBrainCloudResult("MergeAcc", isFirst, isSuccess, reasonCode);
        }
        else
        {
            this.reportBrainCloudAttempt("MergeAcc", isFirst);
        }
	}
	
	public void reportLogout(bool isResult, bool isFirst, bool isSuccess = false, int reasonCode = 0)
    {	
        if (isResult)
        {
            // Same routing under the "BCLogout" prefix.
            this.reportBrainCloudResult("BCLogout", isFirst, isSuccess, reasonCode);
        }
        else
        {
            this.reportBrainCloudAttempt("BCLogout", isFirst);
        }
	}
	
    void reportBrainCloudResult(string eventName, bool isFirst, bool isSuccess, int reasonCode = 0)
    {	
        // The event name is the caller's prefix plus "Result". reasonCode is sent as text with a
        // space, for example "reason 0", so a result reported without a code reads "reason 0".
        UnityAnalytics.CustomEvent(eventName + "Result", new Dictionary<string, object>
        {
            { "isSuccess", isSuccess },
            { "isFirst", isFirst },
			{ "reasonCode", "reason " + reasonCode }
        });
	}

    void reportBrainCloudAttempt(string eventName, bool isFirst)
    {	
        // Attempt events carry only the isFirst flag, under the caller's prefix plus "Try".
        UnityAnalytics.CustomEvent(eventName + "Try", new Dictionary<string, object>
        {	
            { "isFirst", isFirst }
        });
	}
	
	//Time to upgrade impression
	public void timeToUpgradeDisplayed(int displayNumber)
    {	
        // displayNumber tells which showing of the prompt this was, so later TTu events can be
        // matched to it.
        UnityAnalytics.CustomEvent("TTuDisplayed", new Dictionary<string, object>
        {
			{ "displayNumber", displayNumber }
        });
	}

	public void timeToUpgradeDisplayedError()
    {	
        // Sends the event with no parameters.
        UnityAnalytics.CustomEvent("TTuError", new Dictionary<string, object>
        {
        }); 
	}
	
	public void timeToUpgradeClicked(int displayNumber)
    {	
        // Sends the clicked event with the display number as its only parameter.
        UnityAnalytics.CustomEvent("TTuClicked", new Dictionary<string, object>
        {
			{ "displayNumber", displayNumber }
        });
	}

	public void timeToUpgradeCustomisationOpened(int displayNumber)
    {	
        // Only the display number is sent with this event.
        UnityAnalytics.CustomEvent("TTuCustomisationOpen", new Dictionary<string, object>
        {
			{ "displayNumber", displayNumber }
        });
	}

	public void timeToUpgradeBoughtCharacter(int displayNumber, string characterName)
    {	
        // Only displayNumber goes into the dictionary; characterName is not sent.
        UnityAnalytics.CustomEvent("TTuBoughtCharacter", new Dictionary<string, object>
        {
			{ "displayNumber", displayNumber }
        });
	}

	public void timeToUpgradeLevelOpenedAfter(int displayNumber, string characterName, string levelName)
    {	
        // Only displayNumber goes into the dictionary; the character and level names are not sent.
        UnityAnalytics.CustomEvent("TTuLevelOpened", new Dictionary<string, object>
        {
			{ "displayNumber", displayNumber }
        });
	}
	
	//Night mode
	public void nightModeUnlocked()
    {	
        // Each night-mode step below is a parameterless event; a funnel can be built by comparing
        // their counts.
        UnityAnalytics.CustomEvent("NMunlocked", new Dictionary<string, object>
        {
        });
	}

	public void nightModeUnlockedLevelDisplayed()
    {	
        // Step after unlock: the unlocked level was shown.
        UnityAnalytics.CustomEvent("NMdisplayed", new Dictionary<string, object>
        {
        });
	}

	public void nightModeUnlockedYesClicked()
    {	
        // Step after display: the player accepted.
        UnityAnalytics.CustomEvent("NMyesClicked", new Dictionary<string, object>
        {
        });
	}

	public void nightModeUnlockedChooseLevelOpen()
    {	
        // Step after accepting: the level chooser opened.
        UnityAnalytics.CustomEvent("NMchooseLevel", new Dictionary<string, object>
        {
        });
	}

	public void nightModeUnlockedNightButtonClicked()
    {	
        // Step after the chooser: the night button was pressed.
        UnityAnalytics.CustomEvent("NMbuttonClicked", new Dictionary<string, object>
        {
        });
	}

	public void nightModeUnlockedNightLevelOpened(string level)
    {	
        // Last funnel step; it carries the name of the level that was opened.
        UnityAnalytics.CustomEvent("NMlevelOpen", new Dictionary<string, object>
        {
			{ "Level", level }
        });
	}
	
	public void reportKickedForPing(string region, float ping, float avgPing)
    {	
        // Sends both the current ping and the average ping at the moment of the kick.
        UnityAnalytics.CustomEvent("KickedForPing", new Dictionary<string, object>
        {
			{ "region", region },
			{ "ping", ping },
			{ "avgPing", avgPing }
        });
	}

	public void reportKicked(bool isPause, string region, float ping, float avgPing)
    {	
        // Like KickedForPing, with a flag for whether the game was paused.
        UnityAnalytics.CustomEvent("Kicked", new Dictionary<string, object>
        {
			{ "isOnPause", isPause },
			{ "region", region },
			{ "ping", ping },
			{ "avgPing", avgPing }
        });
	}
	
	public void reportTimeMilestone(string milestoneValue, 
		float gameplayTime, float multiplayerTime, float verifiedInapsValue, 
		int verifiedinappsBought, int inappsBought,
		int applaunches, int appactivations)
	{	
        // Snapshot of lifetime totals sent when a time milestone is reached; the milestone is sent
        // as the caller's string.
        UnityAnalytics.CustomEvent("TimeMilestone", new Dictionary<string, object>
        {
			{ "Milestone", milestoneValue },
			{ "GameplayTime", gameplayTime },
			{ "MultiplayerTime", multiplayerTime },
			{ "VInapsValue", verifiedInapsValue },
			{ "VerifiedInaps", verifiedinappsBought },
			{ "Inaps", inappsBought },
			{ "Launches", applaunches },
			{ "Activations", appactivations }
        });
	}
	
	public void reportAbTestApplied(string testID, string variantName)
	{	
        // The test ID and variant name are sent as given; ABTestAuthed below uses the same two
        // parameters.
        UnityAnalytics.CustomEvent("ABTestApplied", new Dictionary<string, object>
        {
			{ "TestID", testID },
			{ "Variant", variantName }
        });
	}
	
	public void reportAbTestAppAuthenticated(string testID, string variantName)
	{	
        // Same pair as ABTestApplied, under its own event name.
        UnityAnalytics.CustomEvent("ABTestAuthed", new Dictionary<string, object>
        {
			{ "TestID", testID },
			{ "Variant", variantName }
        });
	}

	public void reportAdDisplayed(string network, int cnt)
    {
        // The network name is appended to the event name, for example "AdDisplayedUnity". The
        // count goes as text such as "Daily_3".
        UnityAnalytics.CustomEvent("AdDisplayed" + network, new Dictionary<string, object>
            {
                {"DisplayCnt", "Daily_" + cnt}
            });
    }

	public void reportAdCompleted(string network, int cnt)
    {
        // Completion counterpart, for example "AdCompletedAdmob" with "Daily_1".
        UnityAnalytics.CustomEvent("AdCompleted" + network, new Dictionary<string, object>
            {
                {"DisplayCnt", "Daily_" + cnt}
            });
    }

    /// <summary>
    /// Exposes the start flag so the Instance getter can clear it on a newly resolved controller.
    /// </summary>
    public bool SdkStarted
    {
        get { return sdkStarted; }
        set { sdkStarted = value; }
    }
}
