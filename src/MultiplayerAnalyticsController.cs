/*
 * Turns multiplayer and networking events into analytics hits sent through
 * AnalyticsController.SendEventHitToGoogleAnalytics. Many methods first forward the event to
 * UnityAnalyticsController.Instance, then check AnalyticsSettings switches before sending any
 * Google hit. A recurring pattern increments a stored per-event counter with
 * PrefsKeysAnalytics.addEventsReported. When that call returns 1 it sends a First hit, and
 * otherwise, or in addition, it sends a Total or Next hit. Region-specific copies are added under
 * a key that includes the region code, usually only when REPORT_MULTIPLAYER_REGIONS is on. All
 * members are static and no instance state is kept, so the methods can be called in any order.
 */
using UnityEngine;

/// <summary>
/// Although it derives from MonoBehaviour, the class has no instance fields and every method is
/// static, so callers reach it through the class name rather than through a component reference.
/// </summary>
public class MultiplayerAnalyticsController : MonoBehaviour
{
    public const string multiplayerGamesStarted = "multiplayerGamesStarted";
    public const string kickedForPing = "kickedForPing";

	/// <summary>
	/// These two suffixes go onto an action or label. first marks a hit sent only when a stored
	/// counter comes back as 1; total marks a hit sent on each qualifying call.
	/// </summary>
	private const string first = "First";
    private const string total = "Total";

    /// <summary>
    /// These strings serve as the first argument of hits and also as prefixes of the
    /// PrefsKeysAnalytics counter keys. Editing one renames the outgoing events and moves the
    /// stored count to a different key, so that count would start again under the new key.
    /// </summary>
    static string photonNetworkingTag = "PhotonNetworking";
    static string multiplayerTag = "Multiplayer";
    static string multiplayerBehaviourTag = "MultiplayerBehaviourFlow";
    static string multiplayerFirstContactTag = "MultiplayerFirstContact";

    /// <summary>
    /// These parts build the Photon event names. A counter key joins tag, connection kind and
    /// stage, for example PhotonNetworking + Connection + ConnectionAttempt.
    /// </summary>
    static string photonConnection = "Connection";
    static string photonRoomConnection = "RoomConnection";
    static string connection_attempt = "ConnectionAttempt";
    static string connection_success = "ConnectionSuccess";
    static string connection_failed = "ConnectionFailure";

    /// <summary>
    /// These are the wait outcomes. reportPlayerWait chooses SomeoneJoined or PlayerLeft from its
    /// success flag and prefixes the choice with region or tier as needed.
    /// </summary>
    static string singlePlayerWait = "PlayerWaiting";
    static string waitSuccess = "SomeoneJoined";
    static string waitFailure = "PlayerLeft";

    static string multiplayerTimePlayed = "MultiplayerTimePlayed";
    static string multiplayerRoundsStarted = "multiplayerRoundsStarted";
    static string multiplayerRoundsFinished = "multiplayerRoundsFinished";
    static string multiplayerRoundsWon = "multiplayerRoundsWon";
    /// <summary>
    /// Paired with the literal SingleplayerClicked as the two possible choices in
    /// reportMultiOrSingleClicked, where it forms both the action and part of the counter key.
    /// </summary>
    static string multiplayerClicked = "multiplayerClicked";

    /// <summary>
    /// Counts a Photon connection attempt. No Unity report is sent, so both switches below decide
    /// whether anything happens at all. After the counter for
    /// PhotonNetworkingConnectionConnectionAttempt is incremented, a ConnectionAttemptFirst hit is
    /// sent only if the returned count is 1, and a ConnectionAttemptTotal hit follows on every
    /// call. As a result the first attempt produces two hits and each later attempt produces one.
    /// </summary>
    public static void reportPhotonConnectionAttempt()
    {

        // REPORTING_ENABLED is the master switch and REPORT_PHOTON is the Photon switch. If either
        // is off the method returns before the counter is touched, so attempts made while
        // reporting is off are not counted.
        if (!AnalyticsSettings.REPORTING_ENABLED)
            return;
       if( !AnalyticsSettings.REPORT_PHOTON)
            return;

        // The increment sits inside the condition, so it runs on every call that passes the
        // switches. Moving it into a branch would stop later calls from advancing the count.
        if (PrefsKeysAnalytics.addEventsReported(photonNetworkingTag + photonConnection + connection_attempt, 1) == 1)
        {
            AnalyticsController.SendEventHitToGoogleAnalytics(photonNetworkingTag, photonConnection, connection_attempt + MultiplayerAnalyticsController.first, 1);
        }
        AnalyticsController.SendEventHitToGoogleAnalytics(photonNetworkingTag, photonConnection, connection_attempt + MultiplayerAnalyticsController.total, 1);

    }

    /// <summary>
    /// This uses the same First/Total scheme as the attempt report, with a counter key ending in
    /// ConnectionSuccess, so success and attempt counts advance independently.
    /// </summary>
    public static void reportPhotonConnectionSuccess()
    {
        if (!AnalyticsSettings.REPORTING_ENABLED)
            return;
        if (!AnalyticsSettings.REPORT_PHOTON)
            return;

        if (PrefsKeysAnalytics.addEventsReported(photonNetworkingTag + photonConnection + connection_success, 1) == 1)
        {
            AnalyticsController.SendEventHitToGoogleAnalytics(photonNetworkingTag, photonConnection, connection_success + MultiplayerAnalyticsController.first, 1);
        }
        AnalyticsController.SendEventHitToGoogleAnalytics(photonNetworkingTag, photonConnection, connection_success + MultiplayerAnalyticsController.total, 1);
    }
    
    /// <summary>
    /// This is the failure counterpart. The counter key and the third argument use
    /// ConnectionFailure, taken from the connection_failed field, while the action stays
    /// Connection.
    /// </summary>
    public static void reportPhotonConnectionFailure()
    {
        if (!AnalyticsSettings.REPORTING_ENABLED)
            return;
        if (!AnalyticsSettings.REPORT_PHOTON)
            return;

        if (PrefsKeysAnalytics.addEventsReported(photonNetworkingTag + photonConnection + connection_failed, 1) == 1)
        {
            AnalyticsController.SendEventHitToGoogleAnalytics(photonNetworkingTag, photonConnection, connection_failed + MultiplayerAnalyticsController.first, 1);
        }
        AnalyticsController.SendEventHitToGoogleAnalytics(photonNetworkingTag, photonConnection, connection_failed + MultiplayerAnalyticsController.total, 1);
    }

    /// <summary>
    /// This room-level variant follows the connection reports step for step but uses RoomConnection
    /// as the action and inside the counter key, so room counters and plain connection counters
    /// never share a key.
    /// </summary>
    public static void reportPhotonRoomConnectionAttempt()
    {

        if (!AnalyticsSettings.REPORTING_ENABLED)
            return;
        if (!AnalyticsSettings.REPORT_PHOTON)
            return;

        if (PrefsKeysAnalytics.addEventsReported(photonNetworkingTag + photonRoomConnection + connection_attempt, 1) == 1)
        {
            AnalyticsController.SendEventHitToGoogleAnalytics(photonNetworkingTag, photonRoomConnection, connection_attempt + MultiplayerAnalyticsController.first, 1);
        }
        AnalyticsController.SendEventHitToGoogleAnalytics(photonNetworkingTag, photonRoomConnection, connection_attempt + MultiplayerAnalyticsController.total, 1);

    }

    /// <summary>
    /// Counter key PhotonNetworkingRoomConnectionConnectionSuccess; ConnectionSuccessFirst is sent
    /// on the first counted success and ConnectionSuccessTotal on each one.
    /// </summary>
    public static void reportPhotonRoomConnectionSuccess()
    {
        if (!AnalyticsSettings.REPORTING_ENABLED)
            return;
        if (!AnalyticsSettings.REPORT_PHOTON)
            return;

        if (PrefsKeysAnalytics.addEventsReported(photonNetworkingTag + photonRoomConnection + connection_success, 1) == 1)
        {
            AnalyticsController.SendEventHitToGoogleAnalytics(photonNetworkingTag, photonRoomConnection, connection_success + MultiplayerAnalyticsController.first, 1);
        }
        AnalyticsController.SendEventHitToGoogleAnalytics(photonNetworkingTag, photonRoomConnection, connection_success + MultiplayerAnalyticsController.total, 1);
    
    }

    /// <summary>
    /// Counter key PhotonNetworkingRoomConnectionConnectionFailure, with the same First-then-Total
    /// order as the other five Photon reports.
    /// </summary>
    public static void reportPhotonRoomConnectionFailure()
    {
        if (!AnalyticsSettings.REPORTING_ENABLED)
            return;
       if(!AnalyticsSettings.REPORT_PHOTON)
            return;

        if (PrefsKeysAnalytics.addEventsReported(photonNetworkingTag + photonRoomConnection + connection_failed, 1) == 1)
        {
            AnalyticsController.SendEventHitToGoogleAnalytics(photonNetworkingTag, photonRoomConnection, connection_failed + MultiplayerAnalyticsController.first, 1);
        }
        AnalyticsController.SendEventHitToGoogleAnalytics(photonNetworkingTag, photonRoomConnection, connection_failed + MultiplayerAnalyticsController.total, 1);
    }
    
    /// <summary>
    /// Reports how a wait for another player ended. The Unity report is sent before any switch is
    /// checked, so it goes out even when REPORTING_ENABLED is off. The Google hits then go through
    /// reportWaitResults up to three times: once under the bare result with the ping forced to 0,
    /// once prefixed by the region code with the real average ping, and once prefixed by the tier
    /// when tiered matchmaking is on.
    /// </summary>
    public static void reportPlayerWait(bool success,float time, bool fromQuickPlay, bool timeChallenge, bool isPrivate, int tierNr, string levelName, string regionCode,int avgPing = 0)
    {

		UnityAnalyticsController.Instance.reportPlayerWait (success, time, fromQuickPlay, timeChallenge, isPrivate, tierNr, levelName, regionCode, avgPing);

        if (!AnalyticsSettings.REPORTING_ENABLED)
            return;
        if (!AnalyticsSettings.REPORT_MULTIPLAYER)
            return;

        // Converts seconds to whole milliseconds with Mathf.RoundToInt. For example, a time of
        // 2.3456 becomes 2345.6 and is sent as 2346.
        int timeInMilliseconds = Mathf.RoundToInt(time * 1000f);
        // Starts as PlayerLeft and is replaced by SomeoneJoined only when success is true.
        string result = MultiplayerAnalyticsController.waitFailure;

        if (success)
        {
            result = MultiplayerAnalyticsController.waitSuccess;
        }

        // Passing 0 for avgPing means the unprefixed result never gets a TotalPing hit, because
        // reportWaitResults sends that hit only for a positive ping.
        reportWaitResults(result,timeInMilliseconds , fromQuickPlay, timeChallenge, isPrivate, levelName,0);
        // For a region code of eu and a successful wait, the result string becomes
        // eu_SomeoneJoined, and this call passes the caller's avgPing through.
        reportWaitResults(regionCode + "_" + result, timeInMilliseconds, fromQuickPlay, timeChallenge, isPrivate, levelName, avgPing);

        // The tier gate reads NetworkUtils.CurrentRegion rather than the regionCode parameter. It
        // opens when either tier 1 or tier 3 matchmaking is enabled there.
        if (MatchmakingConfigData.GetTier1Enabled(NetworkUtils.CurrentRegion) || MatchmakingConfigData.GetTier3Enabled(NetworkUtils.CurrentRegion))
        {
            // For tierNr 2 and a failed wait, the result string becomes Tier_2_PlayerLeft.
            reportWaitResults("Tier_" + tierNr + "_" + result, timeInMilliseconds, fromQuickPlay, timeChallenge, isPrivate, levelName,avgPing);
        }
        
    }

    /// <summary>
    /// Sends the wait hits for one result string, all under the tag MultiplayerPlayerWaiting. The
    /// Total hit carries the wait in milliseconds and depends on no switch here. Everything after
    /// it needs REPORT_MULTIPLAYER_DETAILS. This method checks no master switch itself; its only
    /// caller, reportPlayerWait, has already checked REPORTING_ENABLED and REPORT_MULTIPLAYER.
    /// </summary>
    static void reportWaitResults(string result,int timeInMilliseconds,bool fromQuickPlay, bool timeChallenge, bool isPrivate, string levelName,int avgPing = 0)
    {
        
        AnalyticsController.SendEventHitToGoogleAnalytics(MultiplayerAnalyticsController.multiplayerTag + MultiplayerAnalyticsController.singlePlayerWait, result, MultiplayerAnalyticsController.total, timeInMilliseconds);


        // The TotalPing hit carries the average ping in place of the time. A ping of 0 or less
        // skips it, which covers the unprefixed call.
        if (avgPing > 0 && AnalyticsSettings.REPORT_MULTIPLAYER_DETAILS)
        {
            AnalyticsController.SendEventHitToGoogleAnalytics(MultiplayerAnalyticsController.multiplayerTag + MultiplayerAnalyticsController.singlePlayerWait, result, "TotalPing", avgPing);
        }


        // Beyond this point the wait time is broken down by level name and, when custom games are
        // enabled, by game mode.
        if (!AnalyticsSettings.REPORT_MULTIPLAYER_DETAILS)
            return;

        AnalyticsController.SendEventHitToGoogleAnalytics(MultiplayerAnalyticsController.multiplayerTag + MultiplayerAnalyticsController.singlePlayerWait, result, levelName, timeInMilliseconds);

        // The mode label is chosen in order: QuickPlay takes priority, then CustomPrivate, then
        // CustomPublicTC for a time challenge, and otherwise CustomPublicFreeplay. For example,
        // fromQuickPlay false, isPrivate false and timeChallenge true gives CustomPublicTC. Custom
        // games are checked against NetworkUtils.CurrentRegion.
        if (MultiplayerConfigData.GetCustomGamesEnabled(NetworkUtils.CurrentRegion))
            AnalyticsController.SendEventHitToGoogleAnalytics(MultiplayerAnalyticsController.multiplayerTag + MultiplayerAnalyticsController.singlePlayerWait, result, fromQuickPlay ? "QuickPlay" : isPrivate ? "CustomPrivate" : timeChallenge ? "CustomPublicTC" : "CustomPublicFreeplay", timeInMilliseconds);
            

    }

    /// <summary>
    /// Reports a player leaving a game. REPORT_MULTIPLAYER_DETAILS is checked first and also gates
    /// the Unity report, whereas several other methods forward to Unity unconditionally. The four
    /// Google hits split on whether the player was alone. Each outcome sends the player count and
    /// the rounded average ping, once plain and once prefixed by the region code.
    /// </summary>
    public static void reportLeaveMultiplayerGame(string regionCode, float avgPing, float timeFromLevelLaunched, bool createdGame, bool isFromQuickPlay, bool isTimeChallenge, bool hasSomeoneJoied, int numberOfPlayersIncludingSelf)
    {
        if (!AnalyticsSettings.REPORT_MULTIPLAYER_DETAILS)
            return;

		UnityAnalyticsController.Instance.reportLeaveMultiplayerGame(regionCode, avgPing, timeFromLevelLaunched, createdGame, isFromQuickPlay, isTimeChallenge, hasSomeoneJoied, numberOfPlayersIncludingSelf);

        if (!AnalyticsSettings.REPORTING_ENABLED)
            return;
        if (!AnalyticsSettings.REPORT_MULTIPLAYER)
            return;

        // Only a count of exactly 1 counts as Alone; any other value, including 0, falls into
        // WithOthers.
        AnalyticsController.SendEventHitToGoogleAnalytics(MultiplayerAnalyticsController.multiplayerTag, "PlayerLeftGame", numberOfPlayersIncludingSelf == 1 ? "Alone" : "WithOthers", numberOfPlayersIncludingSelf);
        // avgPing is rounded to an int for the value, so 87.5 is sent as 88.
        AnalyticsController.SendEventHitToGoogleAnalytics(MultiplayerAnalyticsController.multiplayerTag, "PlayerLeftGame", numberOfPlayersIncludingSelf == 1 ? "AlonePing" : "WithOthersPing", Mathf.RoundToInt(avgPing));

        // The region-prefixed labels use an underscore, as in eu_Alone or eu_WithOthersPing.
        // Unlike most regional hits, these are sent without checking REPORT_MULTIPLAYER_REGIONS.
        AnalyticsController.SendEventHitToGoogleAnalytics(MultiplayerAnalyticsController.multiplayerTag, "PlayerLeftGame", numberOfPlayersIncludingSelf == 1 ? regionCode + "_Alone" : regionCode + "_WithOthers", numberOfPlayersIncludingSelf);
        AnalyticsController.SendEventHitToGoogleAnalytics(MultiplayerAnalyticsController.multiplayerTag, "PlayerLeftGame", numberOfPlayersIncludingSelf == 1 ? regionCode + "_AlonePing" : regionCode + "_WithOthersPing", Mathf.RoundToInt(avgPing));


    }

   



    /// <summary>
    /// Only forwards the loaded level to the Unity controller, and only when
    /// REPORT_MULTIPLAYER_DETAILS is on. No Google hit is sent and REPORTING_ENABLED is not
    /// consulted.
    /// </summary>
    public static void reportMultiplayerLevelLoaded(string regionCode, float waitTime, LevelParams level, bool isFromQuickPlay, bool createdRoom, bool isPrivate, bool isTimeChallenge, int numberOfPlayers)
    {
        if (!AnalyticsSettings.REPORT_MULTIPLAYER_DETAILS)
            return;

        UnityAnalyticsController.Instance.reportMultiplayerLevelLoaded(regionCode, waitTime, level, isFromQuickPlay, createdRoom, isPrivate, isTimeChallenge, numberOfPlayers);

        

    }

    /// <summary>
    /// Records the choice between multiplayer and singleplayer. It first reads the stored counter
    /// for the chosen mode without incrementing it, so it can tell the Unity report whether this is
    /// the first such click. It then sends first-contact hits for a first choice and finally a
    /// First or Next behaviour hit. Every Google hit here carries the total time played, rounded to
    /// an int.
    /// </summary>
    public static void reportMultiOrSingleClicked(bool isMultiplayer, bool isFirstChoice,bool isFirstLaunch,bool isFirstAfterUpdate)
    {

        // The count is compared with 0 before the increment at the end of the method. On the first
        // click this flag is true and the later addEventsReported call returns 1, so both agree.
        // Reading after the increment would see the already advanced count.
        bool isFirstToThisEvents = PrefsKeysAnalytics.getEventsReported(MultiplayerAnalyticsController.multiplayerBehaviourTag + (isMultiplayer ? multiplayerClicked : "SingleplayerClicked"), false) == 0;

        // The Unity report receives isFirstToThisEvents, derived from the stored counter, in place
        // of the caller's isFirstChoice. isFirstChoice only drives the first-contact hits below.
        UnityAnalyticsController.Instance.reportMultiOrSingleClicked(isMultiplayer, isFirstToThisEvents, isFirstLaunch, isFirstAfterUpdate);

        if (!AnalyticsSettings.REPORTING_ENABLED)
            return;
        if (!AnalyticsSettings.REPORT_MULTIPLAYER)
            return;


        // Both inner branches can fire for one click if the caller passes isFirstLaunch and
        // isFirstAfterUpdate together. Each branch sends under MultiplayerFirstContact with the
        // chosen mode as the third argument.
        if (isFirstChoice)
        {
            
          
                if (isFirstAfterUpdate)
                {
                    // The value is PrefsKeysMain.getTotalTimePlayed(0) rounded to the nearest int,
                    // the same value used by the other hits in this method.
                    AnalyticsController.SendEventHitToGoogleAnalytics(MultiplayerAnalyticsController.multiplayerFirstContactTag, "FirstChoiceUpdate", isMultiplayer ? multiplayerClicked : "SingleplayerClicked", Mathf.RoundToInt(PrefsKeysMain.getTotalTimePlayed(0)));
                }

                if (isFirstLaunch)
                {
                    AnalyticsController.SendEventHitToGoogleAnalytics(MultiplayerAnalyticsController.multiplayerFirstContactTag, "FirstChoiceNewPlayer", isMultiplayer ? multiplayerClicked : "SingleplayerClicked", Mathf.RoundToInt(PrefsKeysMain.getTotalTimePlayed(0)));
                }
            

        }


        // The counter key is the behaviour tag plus the mode name, so multiplayer and singleplayer
        // clicks are counted separately. Exactly one of First or Next is sent per call that passes
        // the switches.
        if (PrefsKeysAnalytics.addEventsReported(MultiplayerAnalyticsController.multiplayerBehaviourTag + (isMultiplayer ? multiplayerClicked : "SingleplayerClicked"), 1) == 1)
        {
            AnalyticsController.SendEventHitToGoogleAnalytics(MultiplayerAnalyticsController.multiplayerBehaviourTag, isMultiplayer ? MultiplayerAnalyticsController.multiplayerClicked : "SingleplayerClicked", MultiplayerAnalyticsController.first , Mathf.RoundToInt(PrefsKeysMain.getTotalTimePlayed(0)));
        }
        else
        {
            AnalyticsController.SendEventHitToGoogleAnalytics(MultiplayerAnalyticsController.multiplayerBehaviourTag, isMultiplayer ? MultiplayerAnalyticsController.multiplayerClicked : "SingleplayerClicked", "Next", Mathf.RoundToInt(PrefsKeysMain.getTotalTimePlayed(0)));
        }
        
    
    }
    
    /// <summary>
    /// Sends the answer to the multiplayer tutorial popup. The Unity report is unconditional, and
    /// only REPORT_MULTIPLAYER gates the Google hit; REPORTING_ENABLED is not checked here.
    /// </summary>
    public static void reportMultiplayerTutorialClicked(bool isYes)
    {

        UnityAnalyticsController.Instance.reportTutorialPopupMulti(isYes);

        if (!AnalyticsSettings.REPORT_MULTIPLAYER)
            return;

        // The label is the literal "yes - play tutorial" for true and "no" for false, and the
        // value is always 1.
        AnalyticsController.SendEventHitToGoogleAnalytics(MultiplayerAnalyticsController.multiplayerFirstContactTag, "TutorialPopup", isYes ? "yes - play tutorial" : "no", 1);
    
    }
    

    /// <summary>
    /// Reports that the multiplayer scene opened. The Unity call is unconditional. No counter is
    /// consulted, so every call that passes REPORT_MULTIPLAYER sends the same hit with value 1.
    /// </summary>
    public static void reportMultiplayerSceneOpened()
    {

        UnityAnalyticsController.Instance.reportMultiplayerSceneOpenedFirst();

        if (!AnalyticsSettings.REPORT_MULTIPLAYER)
            return;

        
            AnalyticsController.SendEventHitToGoogleAnalytics(MultiplayerAnalyticsController.multiplayerBehaviourTag, "MultiplayerSceneOpenedFirst", "MultiplayerSceneOpenedFirst", 1);
        
    }
    
    
    /// <summary>
    /// This is the first of five first-contact button reports. Each sends one hit under
    /// MultiplayerFirstContact with action FistTimeInMultiplayer, and only when the caller passes
    /// isFirstChoice true. Otherwise, or when REPORT_MULTIPLAYER is off, nothing is sent. No
    /// counter is stored, so whether a call counts as first is decided entirely by the caller.
    /// </summary>
    public static void reportQuickPlayButtonClicked(bool isFirstChoice)
    {
       if (!AnalyticsSettings.REPORT_MULTIPLAYER)
            return;

        if (isFirstChoice)
        {
            AnalyticsController.SendEventHitToGoogleAnalytics(MultiplayerAnalyticsController.multiplayerFirstContactTag, "FistTimeInMultiplayer", "QuickPlayClicked",1);
        }
        
    }
    
    /// <summary>
    /// Same pattern; the label JoinCustomClicked tells this button apart from the quick play one.
    /// </summary>
    public static void reportJoinCustomClicked(bool isFirstChoice)
    {
        if (!AnalyticsSettings.REPORT_MULTIPLAYER)
            return;

        if (isFirstChoice)
        {
            AnalyticsController.SendEventHitToGoogleAnalytics(MultiplayerAnalyticsController.multiplayerFirstContactTag, "FistTimeInMultiplayer", "JoinCustomClicked",1);
        }
        
    }

    /// <summary>
    /// The label JoinCustom_ActualJoinClicked keeps this second join press separate from
    /// JoinCustomClicked in the reports.
    /// </summary>
    public static void reportJoinCustomJoinClicked(bool isFirstChoice)
    {
        if (!AnalyticsSettings.REPORT_MULTIPLAYER)
            return;

        if (isFirstChoice)
        {
            AnalyticsController.SendEventHitToGoogleAnalytics(MultiplayerAnalyticsController.multiplayerFirstContactTag, "FistTimeInMultiplayer", "JoinCustom_ActualJoinClicked", 1);
        }

    }

    /// <summary>
    /// Same pattern, with the label CreateCustomClicked.
    /// </summary>
    public static void reportCreateCustomClicked(bool isFirstChoice)
    {
        if (!AnalyticsSettings.REPORT_MULTIPLAYER)
            return;

        if (isFirstChoice)
        {
            AnalyticsController.SendEventHitToGoogleAnalytics(MultiplayerAnalyticsController.multiplayerFirstContactTag, "FistTimeInMultiplayer", "CreateCustomClicked",1);
        }

    }

    /// <summary>
    /// The label here is CreateCustom_ActualJoinClicked, which differs from CreateCustomClicked, so
    /// the two create presses are reported separately.
    /// </summary>
    public static void reportCreateCustomCreateClicked(bool isFirstChoice)
    {
        if (!AnalyticsSettings.REPORT_MULTIPLAYER)
            return;

        if (isFirstChoice)
        {
            AnalyticsController.SendEventHitToGoogleAnalytics(MultiplayerAnalyticsController.multiplayerFirstContactTag, "FistTimeInMultiplayer", "CreateCustom_ActualJoinClicked", 1);
        }

    }
    

    /// <summary>
    /// Counts rejected room names, split by whether the player was creating or joining. Both
    /// REPORT_MULTIPLAYER_ERRORS and REPORT_MULTIPLAYER_DETAILS must be on. REPORTING_ENABLED is
    /// not checked and no Unity report is made.
    /// </summary>
    public static void reportInvalidRoomName(bool created,string roomName)
    {
        if (!AnalyticsSettings.REPORT_MULTIPLAYER_ERRORS)
            return;
        if (!AnalyticsSettings.REPORT_MULTIPLAYER_DETAILS)
            return;

        string create = created ? "Create" : "Join";

        // The counter keys are invalidroomNameCreate and invalidroomNameJoin, with no tag prefix.
        // The First hit follows the first call of each kind, and Total follows every call.
        if (PrefsKeysAnalytics.addEventsReported("invalidroomName" + create, 1) == 1)
        {
            AnalyticsController.SendEventHitToGoogleAnalytics(MultiplayerAnalyticsController.multiplayerBehaviourTag, "invalidroomName" + create, MultiplayerAnalyticsController.first, 1);
        }
        AnalyticsController.SendEventHitToGoogleAnalytics(MultiplayerAnalyticsController.multiplayerBehaviourTag, "invalidroomName" + create, MultiplayerAnalyticsController.total, 1);

    }

    /// <summary>
    /// Counts quick play errors under a single counter, while the label carries the connection
    /// state, as in FirstConnected or TotalDisconnected. Because the counter is shared across both
    /// states, only the first error ever gets a First label, whichever state it had.
    /// </summary>
    public static void reportQuickPlayError(bool connectedToPhoton,string regionCode)
    {
        if (!AnalyticsSettings.REPORT_MULTIPLAYER_ERRORS)
            return;
        if (!AnalyticsSettings.REPORT_MULTIPLAYER_DETAILS)
            return;

        string connected = connectedToPhoton ? "Connected" : "Disconnected";

        if (PrefsKeysAnalytics.addEventsReported("quickPlayError", 1) == 1)
        {
            AnalyticsController.SendEventHitToGoogleAnalytics(MultiplayerAnalyticsController.multiplayerBehaviourTag, "quickPlayError", MultiplayerAnalyticsController.first + connected, 1);
        }
        AnalyticsController.SendEventHitToGoogleAnalytics(MultiplayerAnalyticsController.multiplayerBehaviourTag, "quickPlayError", MultiplayerAnalyticsController.total + connected, 1);

    }

    /// <summary>
    /// Reports a quick play join attempt. The Unity report receives the caller's region, ping, tier
    /// and time-challenge flag along with fixed values: false, true, false and the literal level
    /// string undefined. The Google hits then follow a First/Next scheme, first overall and then
    /// per region.
    /// </summary>
    public static void reportQuickPlayJoinAttempt(bool connected,string regionCode, float ping, bool isDefaultName, bool isTimeChallenge,int tier)
    {

        UnityAnalyticsController.Instance.reportAttemptedToJoinOrCreateGame(regionCode, false, ping, true, tier, isTimeChallenge, false, "undefined");

        if (!AnalyticsSettings.REPORT_MULTIPLAYER)
            return;

        

        // First goes out on the first call. Later calls send Next only when
        // REPORT_MULTIPLAYER_DETAILS is on, so with details off only the first attempt ever
        // reaches this action.
        if (PrefsKeysAnalytics.addEventsReported(MultiplayerAnalyticsController.multiplayerBehaviourTag + "QuickPlayTryJoin", 1) == 1)
        {
            AnalyticsController.SendEventHitToGoogleAnalytics(MultiplayerAnalyticsController.multiplayerBehaviourTag, "QuickPlayTryJoin", MultiplayerAnalyticsController.first, 1);
        }
        else if (AnalyticsSettings.REPORT_MULTIPLAYER_DETAILS)
        {
            AnalyticsController.SendEventHitToGoogleAnalytics(MultiplayerAnalyticsController.multiplayerBehaviourTag, "QuickPlayTryJoin", "Next", 1);
        }

        // The regional branch keeps its own counter, keyed with the region code appended, and
        // sends under MultiplayerBehaviourFlow_ plus the region. For example, after a first
        // attempt in eu, a first attempt in us gets Next globally (global count 2) but First
        // regionally (us count 1).
        if (AnalyticsSettings.REPORT_MULTIPLAYER_REGIONS)
        {

            if (PrefsKeysAnalytics.addEventsReported(MultiplayerAnalyticsController.multiplayerBehaviourTag + "QuickPlayTryJoin" + regionCode, 1) == 1)
            {
                AnalyticsController.SendEventHitToGoogleAnalytics(MultiplayerAnalyticsController.multiplayerBehaviourTag + "_" + regionCode, "QuickPlayTryJoin", MultiplayerAnalyticsController.first, 1);
            }
            else if (AnalyticsSettings.REPORT_MULTIPLAYER_DETAILS)
            {
                AnalyticsController.SendEventHitToGoogleAnalytics(MultiplayerAnalyticsController.multiplayerBehaviourTag + "_" + regionCode, "QuickPlayTryJoin", "Next", 1);
            }
        }
    }
    
    /// <summary>
    /// Reports a successful quick play join. The Google hits carry the wait as rounded
    /// milliseconds, while the Unity report gets the original seconds. level.makeString() runs
    /// before any switch is checked, so level must be non-null even when reporting is off.
    /// </summary>
    public static void reportQuickPlayJoinSuccess(bool connected,string regionCode, float ping, bool isDefaultName, float waitTimeSeconds, bool isTimeChallenge, int tier, LevelParams level,int playerCnt)
    {
        int waitTimeMilliSeconds = Mathf.RoundToInt(waitTimeSeconds * 1000f);

        UnityAnalyticsController.Instance.reportStartedMultiGame(regionCode, false, ping, true, tier, isTimeChallenge, false,waitTimeSeconds, level.makeString());

        if (!AnalyticsSettings.REPORT_MULTIPLAYER)
            return;
        
        // On the first success two hits go out: the wait time under First and the player count
        // under FirstPlayers. Later successes with details on send Next, NextPing and NextPlayers.
        // With REPORT_MULTIPLAYER_LEVELS on they also send the wait under the level string.
        if (PrefsKeysAnalytics.addEventsReported(MultiplayerAnalyticsController.multiplayerBehaviourTag + "QuickPlayJoinSuccess", 1) == 1)
        {
            AnalyticsController.SendEventHitToGoogleAnalytics(MultiplayerAnalyticsController.multiplayerBehaviourTag, "QuickPlayJoinSuccess", MultiplayerAnalyticsController.first, waitTimeMilliSeconds);
            AnalyticsController.SendEventHitToGoogleAnalytics(MultiplayerAnalyticsController.multiplayerBehaviourTag, "QuickPlayJoinSuccess", "FirstPlayers", playerCnt);
        }
        else if (AnalyticsSettings.REPORT_MULTIPLAYER_DETAILS)
        {
            AnalyticsController.SendEventHitToGoogleAnalytics(MultiplayerAnalyticsController.multiplayerBehaviourTag, "QuickPlayJoinSuccess", "Next", waitTimeMilliSeconds);
            AnalyticsController.SendEventHitToGoogleAnalytics(MultiplayerAnalyticsController.multiplayerBehaviourTag, "QuickPlayJoinSuccess", "NextPing", Mathf.RoundToInt(ping));
            AnalyticsController.SendEventHitToGoogleAnalytics(MultiplayerAnalyticsController.multiplayerBehaviourTag, "QuickPlayJoinSuccess", "NextPlayers", playerCnt);
            if (AnalyticsSettings.REPORT_MULTIPLAYER_LEVELS)
            {
                AnalyticsController.SendEventHitToGoogleAnalytics(MultiplayerAnalyticsController.multiplayerBehaviourTag, "QuickPlayJoinSuccess", level.makeString(), waitTimeMilliSeconds);
            }
        }

        // The regional hits carry only the wait time, not the ping or the player count.
        if (AnalyticsSettings.REPORT_MULTIPLAYER_REGIONS)
        {

            if (PrefsKeysAnalytics.addEventsReported(MultiplayerAnalyticsController.multiplayerBehaviourTag + "QuickPlayJoinSuccess" + regionCode, 1) == 1)
            {
                AnalyticsController.SendEventHitToGoogleAnalytics(MultiplayerAnalyticsController.multiplayerBehaviourTag + "_" + regionCode, "QuickPlayJoinSuccess", MultiplayerAnalyticsController.first, waitTimeMilliSeconds);
            }
            else if (AnalyticsSettings.REPORT_MULTIPLAYER_DETAILS)
            {
                AnalyticsController.SendEventHitToGoogleAnalytics(MultiplayerAnalyticsController.multiplayerBehaviourTag + "_" + regionCode, "QuickPlayJoinSuccess", "Next", waitTimeMilliSeconds);
            }
        }
    }
    
    /// <summary>
    /// Reports a failed quick play join. The Unity report receives the wait in milliseconds,
    /// whereas the success path passes seconds. Later failures with details on add a ping hit. With
    /// REPORT_MULTIPLAYER_ERRORS on they also add a label made of "Error " plus the code, whose
    /// value is the rounded ping.
    /// </summary>
    public static void reportQuickPlayJoinFailure(bool connected,string regionCode, float ping, bool isDefaultName, float waitTimeSeconds, bool isTimeChallenge, int tier, string errorCode)
    {

        int waitTimeMilliSeconds = Mathf.RoundToInt(waitTimeSeconds * 1000f);


        UnityAnalyticsController.Instance.reportFailedToJoinQuickPlay(regionCode, ping, tier, isTimeChallenge, waitTimeMilliSeconds, errorCode);

        if (!AnalyticsSettings.REPORT_MULTIPLAYER)
            return;

        
        if (PrefsKeysAnalytics.addEventsReported(MultiplayerAnalyticsController.multiplayerBehaviourTag + "QuickPlayJoinFailure", 1) == 1)
        {
            AnalyticsController.SendEventHitToGoogleAnalytics(MultiplayerAnalyticsController.multiplayerBehaviourTag, "QuickPlayJoinFailure", MultiplayerAnalyticsController.first, waitTimeMilliSeconds);
        }
        else if (AnalyticsSettings.REPORT_MULTIPLAYER_DETAILS)
        {
            AnalyticsController.SendEventHitToGoogleAnalytics(MultiplayerAnalyticsController.multiplayerBehaviourTag, "QuickPlayJoinFailure", "Next", waitTimeMilliSeconds);
            AnalyticsController.SendEventHitToGoogleAnalytics(MultiplayerAnalyticsController.multiplayerBehaviourTag, "QuickPlayJoinFailure", "NextPing", Mathf.RoundToInt(ping));

            if (AnalyticsSettings.REPORT_MULTIPLAYER_ERRORS)
            {
                AnalyticsController.SendEventHitToGoogleAnalytics(MultiplayerAnalyticsController.multiplayerBehaviourTag, "QuickPlayJoinFailure", "Error " + errorCode, Mathf.RoundToInt(ping));
            }
        }


        

        // The regional branch repeats the global detail hits, including ping and error, under the
        // region tag. It uses its own counter, so the first failure in each region gets First
        // there.
        if (AnalyticsSettings.REPORT_MULTIPLAYER_REGIONS)
        {
            
            if (PrefsKeysAnalytics.addEventsReported(MultiplayerAnalyticsController.multiplayerBehaviourTag + "QuickPlayJoinFailure" + regionCode, 1) == 1)
            {
                AnalyticsController.SendEventHitToGoogleAnalytics(MultiplayerAnalyticsController.multiplayerBehaviourTag + "_" + regionCode, "QuickPlayJoinFailure", MultiplayerAnalyticsController.first, waitTimeMilliSeconds);
            }
            else if (AnalyticsSettings.REPORT_MULTIPLAYER_DETAILS)
            {
                AnalyticsController.SendEventHitToGoogleAnalytics(MultiplayerAnalyticsController.multiplayerBehaviourTag + "_" + regionCode, "QuickPlayJoinFailure", "Next", waitTimeMilliSeconds);
                AnalyticsController.SendEventHitToGoogleAnalytics(MultiplayerAnalyticsController.multiplayerBehaviourTag + "_" + regionCode, "QuickPlayJoinFailure", "NextPing", Mathf.RoundToInt(ping));

                if (AnalyticsSettings.REPORT_MULTIPLAYER_ERRORS)
                {
                    AnalyticsController.SendEventHitToGoogleAnalytics(MultiplayerAnalyticsController.multiplayerBehaviourTag + "_" + regionCode, "QuickPlayJoinFailure", "Error " + errorCode, Mathf.RoundToInt(ping));
                }
            }
        }
    }
    
    /// <summary>
    /// Reports a quick play create attempt. Unlike the join attempt, it carries a wait time, sent
    /// as rounded milliseconds in the First and Next hits, so 1.5 seconds becomes 1500. The Unity
    /// report gets the seconds and the connected flag.
    /// </summary>
    public static void reportQuickPlayCreateAttempt(bool connected,string regionCode, float ping, bool isDefaultName, bool isTimeChallenge, int tier,float waitTimeSeconds)
    {
        int waitTimeMilliSeconds = Mathf.RoundToInt(waitTimeSeconds * 1000f);

        UnityAnalyticsController.Instance.reportAttemptedToCreateQuickPlay(regionCode, waitTimeSeconds, connected, ping);

        if (!AnalyticsSettings.REPORT_MULTIPLAYER)
            return;


        if (PrefsKeysAnalytics.addEventsReported(MultiplayerAnalyticsController.multiplayerBehaviourTag + "QuickPlayTryCreate", 1) == 1)
        {
            AnalyticsController.SendEventHitToGoogleAnalytics(MultiplayerAnalyticsController.multiplayerBehaviourTag, "QuickPlayTryCreate", MultiplayerAnalyticsController.first, waitTimeMilliSeconds);
        }
        else if (AnalyticsSettings.REPORT_MULTIPLAYER_DETAILS)
        {
            AnalyticsController.SendEventHitToGoogleAnalytics(MultiplayerAnalyticsController.multiplayerBehaviourTag, "QuickPlayTryCreate", "Next", waitTimeMilliSeconds);
        }



        if (AnalyticsSettings.REPORT_MULTIPLAYER_REGIONS)
        {

            if (PrefsKeysAnalytics.addEventsReported(MultiplayerAnalyticsController.multiplayerBehaviourTag + "QuickPlayTryCreate" + regionCode, 1) == 1)
            {
                AnalyticsController.SendEventHitToGoogleAnalytics(MultiplayerAnalyticsController.multiplayerBehaviourTag + "_" + regionCode, "QuickPlayTryCreate", MultiplayerAnalyticsController.first, waitTimeMilliSeconds);
            }
            else if (AnalyticsSettings.REPORT_MULTIPLAYER_DETAILS)
            {
                AnalyticsController.SendEventHitToGoogleAnalytics(MultiplayerAnalyticsController.multiplayerBehaviourTag + "_" + regionCode, "QuickPlayTryCreate", "Next", waitTimeMilliSeconds);
            }
        }
    }
    
    /// <summary>
    /// Follows the same flow as the join success but without the player count hits. The Unity
    /// report passes true in the second position, where the join success passes false.
    /// level.makeString() is again evaluated before any switch.
    /// </summary>
    public static void reportQuickPlayCreateSuccess(bool connected,string regionCode, float ping, bool isDefaultName, float waitTimeSeconds, bool isTimeChallenge, int tier, LevelParams level)
    {
        int waitTimeMilliSeconds = Mathf.RoundToInt(waitTimeSeconds * 1000f);

        UnityAnalyticsController.Instance.reportStartedMultiGame(regionCode, true, ping, true, tier, isTimeChallenge, false, waitTimeSeconds, level.makeString());

        if (!AnalyticsSettings.REPORT_MULTIPLAYER)
            return;


        if (PrefsKeysAnalytics.addEventsReported(MultiplayerAnalyticsController.multiplayerBehaviourTag + "QuickPlayCreateSuccess", 1) == 1)
        {
            AnalyticsController.SendEventHitToGoogleAnalytics(MultiplayerAnalyticsController.multiplayerBehaviourTag, "QuickPlayCreateSuccess", MultiplayerAnalyticsController.first, waitTimeMilliSeconds);
        }
        else if (AnalyticsSettings.REPORT_MULTIPLAYER_DETAILS)
        {
            AnalyticsController.SendEventHitToGoogleAnalytics(MultiplayerAnalyticsController.multiplayerBehaviourTag, "QuickPlayCreateSuccess", "Next", waitTimeMilliSeconds);
            AnalyticsController.SendEventHitToGoogleAnalytics(MultiplayerAnalyticsController.multiplayerBehaviourTag, "QuickPlayCreateSuccess", "NextPing", Mathf.RoundToInt(ping));
            if (AnalyticsSettings.REPORT_MULTIPLAYER_LEVELS)
            {
                AnalyticsController.SendEventHitToGoogleAnalytics(MultiplayerAnalyticsController.multiplayerBehaviourTag, "QuickPlayCreateSuccess", level.makeString(), waitTimeMilliSeconds);
            }
        }



        if (AnalyticsSettings.REPORT_MULTIPLAYER_REGIONS)
        {

            if (PrefsKeysAnalytics.addEventsReported(MultiplayerAnalyticsController.multiplayerBehaviourTag + "QuickPlayCreateSuccess" + regionCode, 1) == 1)
            {
                AnalyticsController.SendEventHitToGoogleAnalytics(MultiplayerAnalyticsController.multiplayerBehaviourTag + "_" + regionCode, "QuickPlayCreateSuccess", MultiplayerAnalyticsController.first, waitTimeMilliSeconds);
            }
            else if (AnalyticsSettings.REPORT_MULTIPLAYER_DETAILS)
            {
                AnalyticsController.SendEventHitToGoogleAnalytics(MultiplayerAnalyticsController.multiplayerBehaviourTag + "_" + regionCode, "QuickPlayCreateSuccess", "Next", waitTimeMilliSeconds);
            }
        }
    }
    
    /// <summary>
    /// Reports a failed quick play create. The Unity report gets seconds, the error code and a
    /// fixed undefined string. The Google hits follow the same layout as reportQuickPlayJoinFailure
    /// but under their own QuickPlayCreateFailure counters and action.
    /// </summary>
    public static void reportQuickPlayCreateFailure(bool connected,string regionCode,float ping, bool isDefaultName, float waitTimeSeconds, bool isTimeChallenge, int tier, string errorCode)
    {


        int waitTimeMilliSeconds = Mathf.RoundToInt(waitTimeSeconds * 1000f);

        UnityAnalyticsController.Instance.reportFailedToStartMultiGame(regionCode, true, ping, true, tier, isTimeChallenge, false, waitTimeSeconds, errorCode, "undefined");


        if (!AnalyticsSettings.REPORT_MULTIPLAYER)
            return;

        if (PrefsKeysAnalytics.addEventsReported(MultiplayerAnalyticsController.multiplayerBehaviourTag + "QuickPlayCreateFailure", 1) == 1)
        {
            AnalyticsController.SendEventHitToGoogleAnalytics(MultiplayerAnalyticsController.multiplayerBehaviourTag, "QuickPlayCreateFailure", MultiplayerAnalyticsController.first, waitTimeMilliSeconds);
        }
        else if (AnalyticsSettings.REPORT_MULTIPLAYER_DETAILS)
        {
            AnalyticsController.SendEventHitToGoogleAnalytics(MultiplayerAnalyticsController.multiplayerBehaviourTag, "QuickPlayCreateFailure", "Next", waitTimeMilliSeconds);
            AnalyticsController.SendEventHitToGoogleAnalytics(MultiplayerAnalyticsController.multiplayerBehaviourTag, "QuickPlayCreateFailure", "NextPing", Mathf.RoundToInt(ping));
            if (AnalyticsSettings.REPORT_MULTIPLAYER_ERRORS)
            {
                AnalyticsController.SendEventHitToGoogleAnalytics(MultiplayerAnalyticsController.multiplayerBehaviourTag, "QuickPlayCreateFailure", "Error " + errorCode, Mathf.RoundToInt(ping));
            }

        }


    
        if (AnalyticsSettings.REPORT_MULTIPLAYER_REGIONS)
        {
           
            if (PrefsKeysAnalytics.addEventsReported(MultiplayerAnalyticsController.multiplayerBehaviourTag + "QuickPlayCreateFailure" + regionCode, 1 ) == 1)
            {
                AnalyticsController.SendEventHitToGoogleAnalytics(MultiplayerAnalyticsController.multiplayerBehaviourTag + "_" + regionCode, "QuickPlayCreateFailure", MultiplayerAnalyticsController.first, waitTimeMilliSeconds);
            }
            else if (AnalyticsSettings.REPORT_MULTIPLAYER_DETAILS)
            {
                AnalyticsController.SendEventHitToGoogleAnalytics(MultiplayerAnalyticsController.multiplayerBehaviourTag + "_" + regionCode, "QuickPlayCreateFailure", "Next", waitTimeMilliSeconds);
                AnalyticsController.SendEventHitToGoogleAnalytics(MultiplayerAnalyticsController.multiplayerBehaviourTag + "_" + regionCode, "QuickPlayCreateFailure", "NextPing", Mathf.RoundToInt(ping));
                if (AnalyticsSettings.REPORT_MULTIPLAYER_ERRORS)
                {
                    AnalyticsController.SendEventHitToGoogleAnalytics(MultiplayerAnalyticsController.multiplayerBehaviourTag + "_" + regionCode, "QuickPlayCreateFailure", "Error " + errorCode, Mathf.RoundToInt(ping));
                }

            }
        }
    }
    
    /// <summary>
    /// Custom create attempts use a different scheme from the quick play ones. First is sent on the
    /// first call, and a Total hit is sent on every call when details are on, including the first.
    /// With details on, the first attempt therefore yields both First and Total.
    /// </summary>
    public static void reportCustomGameCreateAttempt(bool connected,string regionCode, float ping, bool isDefaultName, bool isPrivate, bool isTimeChallenge, int tier, LevelParams level)
    {

       UnityAnalyticsController.Instance.reportAttemptedToJoinOrCreateGame(regionCode, true, ping, false, tier, isTimeChallenge, isPrivate, level.makeString());

        if (!AnalyticsSettings.REPORT_MULTIPLAYER)
            return;

        if (PrefsKeysAnalytics.addEventsReported(MultiplayerAnalyticsController.multiplayerBehaviourTag + "CustomGameTryCreate", 1) == 1)
        {
            AnalyticsController.SendEventHitToGoogleAnalytics(MultiplayerAnalyticsController.multiplayerBehaviourTag, "CustomGameTryCreate", MultiplayerAnalyticsController.first, 1);
        }
        if (AnalyticsSettings.REPORT_MULTIPLAYER_DETAILS)
        {
            AnalyticsController.SendEventHitToGoogleAnalytics(MultiplayerAnalyticsController.multiplayerBehaviourTag, "CustomGameTryCreate", MultiplayerAnalyticsController.total, 1);
        }



        if (AnalyticsSettings.REPORT_MULTIPLAYER_REGIONS)
        {
            
            if (PrefsKeysAnalytics.addEventsReported(MultiplayerAnalyticsController.multiplayerBehaviourTag + "CustomGameTryCreate" + regionCode, 1) == 1)
            {
                AnalyticsController.SendEventHitToGoogleAnalytics(MultiplayerAnalyticsController.multiplayerBehaviourTag + "_" + regionCode, "CustomGameTryCreate", MultiplayerAnalyticsController.first, 1);
            }
            // In the regional branch, too, Total does not depend on the counter result, so it
            // follows First on a region's first attempt.
            if (AnalyticsSettings.REPORT_MULTIPLAYER_DETAILS)
            {
                AnalyticsController.SendEventHitToGoogleAnalytics(MultiplayerAnalyticsController.multiplayerBehaviourTag + "_" + regionCode, "CustomGameTryCreate", MultiplayerAnalyticsController.total, 1);
            }
        }
    }
    
    /// <summary>
    /// Reports a successful custom create. The First/Next hits match quick play, but the level hit
    /// depends only on REPORT_MULTIPLAYER_LEVELS. That means it is also sent on the first success
    /// and whatever the REPORT_MULTIPLAYER_DETAILS setting is.
    /// </summary>
    public static void reportCustomGameCreateSuccess(bool connected,string regionCode, float ping,bool isDefaultName, float waitTimeSeconds, bool isTimeChallenge, int tier, LevelParams level, bool isPrivate)
    {

        int waitTimeMilliSeconds = Mathf.RoundToInt(waitTimeSeconds * 1000f);

        UnityAnalyticsController.Instance.reportStartedMultiGame(regionCode, true, ping, false, tier, isTimeChallenge, isPrivate, waitTimeSeconds, level.makeString());

        if (!AnalyticsSettings.REPORT_MULTIPLAYER)
            return;

        if (PrefsKeysAnalytics.addEventsReported(MultiplayerAnalyticsController.multiplayerBehaviourTag + "CustomGameCreateSuccess", 1) == 1)
        {
            AnalyticsController.SendEventHitToGoogleAnalytics(MultiplayerAnalyticsController.multiplayerBehaviourTag, "CustomGameCreateSuccess", MultiplayerAnalyticsController.first, waitTimeMilliSeconds);
        }
        else if (AnalyticsSettings.REPORT_MULTIPLAYER_DETAILS)
        {
            AnalyticsController.SendEventHitToGoogleAnalytics(MultiplayerAnalyticsController.multiplayerBehaviourTag, "CustomGameCreateSuccess", "Next", waitTimeMilliSeconds);
        }

        if (AnalyticsSettings.REPORT_MULTIPLAYER_LEVELS)
        {
            AnalyticsController.SendEventHitToGoogleAnalytics(MultiplayerAnalyticsController.multiplayerBehaviourTag, "CustomGameCreateSuccess", level.makeString(), waitTimeMilliSeconds);
        }
        



        // The regional branch adds its own level hit under the region tag, again gated only by
        // REPORT_MULTIPLAYER_LEVELS.
        if (AnalyticsSettings.REPORT_MULTIPLAYER_REGIONS)
        {
            
            if (PrefsKeysAnalytics.addEventsReported(MultiplayerAnalyticsController.multiplayerBehaviourTag + "CustomGameCreateSuccess" + regionCode, 1) == 1)
            {
                AnalyticsController.SendEventHitToGoogleAnalytics(MultiplayerAnalyticsController.multiplayerBehaviourTag + "_" + regionCode, "CustomGameCreateSuccess", MultiplayerAnalyticsController.first, waitTimeMilliSeconds);
            }
            else if (AnalyticsSettings.REPORT_MULTIPLAYER_DETAILS)
            {
                AnalyticsController.SendEventHitToGoogleAnalytics(MultiplayerAnalyticsController.multiplayerBehaviourTag + "_" + regionCode, "CustomGameCreateSuccess", "Next", waitTimeMilliSeconds);
            }

            if (AnalyticsSettings.REPORT_MULTIPLAYER_LEVELS)
            {
                AnalyticsController.SendEventHitToGoogleAnalytics(MultiplayerAnalyticsController.multiplayerBehaviourTag + "_" + regionCode, "CustomGameCreateSuccess", level.makeString(), waitTimeMilliSeconds);
            }
        }
    }
    
    /// <summary>
    /// Reports a failed custom create. The wait time is sent as First or Next according to the
    /// counter, both globally and per region. Error hits carry the rounded ping rather than the
    /// wait.
    /// </summary>
    public static void reportCustomGameCreateFailure(bool connected,string regionCode,float ping, bool isDefaultName, float waitTimeSeconds, bool isTimeChallenge, int tier, string errorCode, bool isPrivate)
    {

        int waitTimeMilliSeconds = Mathf.RoundToInt(waitTimeSeconds * 1000f);

        UnityAnalyticsController.Instance.reportFailedToStartMultiGame(regionCode, true, ping, false, tier, isTimeChallenge, isPrivate, waitTimeSeconds, errorCode, "undefined");


        if (!AnalyticsSettings.REPORT_MULTIPLAYER)
            return;

        if (PrefsKeysAnalytics.addEventsReported(MultiplayerAnalyticsController.multiplayerBehaviourTag + "CustomGameCreateFailure", 1) == 1)
        {
            AnalyticsController.SendEventHitToGoogleAnalytics(MultiplayerAnalyticsController.multiplayerBehaviourTag, "CustomGameCreateFailure", MultiplayerAnalyticsController.first, waitTimeMilliSeconds);
        }
        else if (AnalyticsSettings.REPORT_MULTIPLAYER_DETAILS)
        {
            AnalyticsController.SendEventHitToGoogleAnalytics(MultiplayerAnalyticsController.multiplayerBehaviourTag, "CustomGameCreateFailure", "Next", waitTimeMilliSeconds);
            if (AnalyticsSettings.REPORT_MULTIPLAYER_ERRORS)
            {
                AnalyticsController.SendEventHitToGoogleAnalytics(MultiplayerAnalyticsController.multiplayerBehaviourTag, "CustomGameCreateFailure", "Error " + errorCode, Mathf.RoundToInt(ping));
            }

        }

        // This block does not depend on the counter, so with both switches on the first failure
        // also gets an Error hit.
        if (AnalyticsSettings.REPORT_MULTIPLAYER_ERRORS && AnalyticsSettings.REPORT_MULTIPLAYER_DETAILS)
        {
            AnalyticsController.SendEventHitToGoogleAnalytics(MultiplayerAnalyticsController.multiplayerBehaviourTag, "CustomGameCreateFailure", "Error " + errorCode, Mathf.RoundToInt(ping));
        }

        if (AnalyticsSettings.REPORT_MULTIPLAYER_REGIONS)
        {
            
            if (PrefsKeysAnalytics.addEventsReported(MultiplayerAnalyticsController.multiplayerBehaviourTag + "CustomGameCreateFailure" + regionCode, 1) == 1)
            {
                AnalyticsController.SendEventHitToGoogleAnalytics(MultiplayerAnalyticsController.multiplayerBehaviourTag + "_" + regionCode, "CustomGameCreateFailure", MultiplayerAnalyticsController.first, waitTimeMilliSeconds);
            }
            else if (AnalyticsSettings.REPORT_MULTIPLAYER_DETAILS)
            {
                AnalyticsController.SendEventHitToGoogleAnalytics(MultiplayerAnalyticsController.multiplayerBehaviourTag + "_" + regionCode, "CustomGameCreateFailure", "Next", waitTimeMilliSeconds);
                AnalyticsController.SendEventHitToGoogleAnalytics(MultiplayerAnalyticsController.multiplayerBehaviourTag + "_" + regionCode, "CustomGameCreateFailure", "NextPing", Mathf.RoundToInt(ping));
                if (AnalyticsSettings.REPORT_MULTIPLAYER_ERRORS)
                {
                    AnalyticsController.SendEventHitToGoogleAnalytics(MultiplayerAnalyticsController.multiplayerBehaviourTag + "_" + regionCode, "CustomGameCreateFailure", "Error " + errorCode, Mathf.RoundToInt(ping));
                }
            }
        }
    }

    /// <summary>
    /// This is the join counterpart of reportCustomGameCreateAttempt and uses the same First plus
    /// Total scheme. The Unity report receives the literal undefined as the level string, since
    /// this method takes no level parameter.
    /// </summary>
    public static void reportCustomGameJoinAttempt(bool connected, string regionCode, float ping, bool isDefaultName, bool isPrivate, bool isTimeChallenge, int tier)
    {

        UnityAnalyticsController.Instance.reportAttemptedToJoinOrCreateGame(regionCode, false, ping, false, tier, isTimeChallenge, isPrivate, "undefined");

        if (!AnalyticsSettings.REPORT_MULTIPLAYER)
            return;

        if (PrefsKeysAnalytics.addEventsReported(MultiplayerAnalyticsController.multiplayerBehaviourTag + "CustomGameTryJoin", 1) == 1)
        {
            AnalyticsController.SendEventHitToGoogleAnalytics(MultiplayerAnalyticsController.multiplayerBehaviourTag, "CustomGameTryJoin", MultiplayerAnalyticsController.first, 1);
        }
        if (AnalyticsSettings.REPORT_MULTIPLAYER_DETAILS)
        {
            AnalyticsController.SendEventHitToGoogleAnalytics(MultiplayerAnalyticsController.multiplayerBehaviourTag, "CustomGameTryJoin", MultiplayerAnalyticsController.total, 1);
        }



        if (AnalyticsSettings.REPORT_MULTIPLAYER_REGIONS)
        {
            
            if (PrefsKeysAnalytics.addEventsReported(MultiplayerAnalyticsController.multiplayerBehaviourTag + "CustomGameTryJoin" + regionCode, 1) == 1)
            {
                AnalyticsController.SendEventHitToGoogleAnalytics(MultiplayerAnalyticsController.multiplayerBehaviourTag + "_" + regionCode, "CustomGameTryJoin", MultiplayerAnalyticsController.first, 1);
            }
            if (AnalyticsSettings.REPORT_MULTIPLAYER_DETAILS)
            {
                AnalyticsController.SendEventHitToGoogleAnalytics(MultiplayerAnalyticsController.multiplayerBehaviourTag + "_" + regionCode, "CustomGameTryJoin", MultiplayerAnalyticsController.total, 1);
            }
        }
    }

    /// <summary>
    /// Reports a successful custom join. Only wait-time hits are sent, as First or Next, globally
    /// and per region. Ping, tier and the privacy flag reach only the Unity report.
    /// </summary>
    public static void reportCustomGameJoinSuccess(bool connected,string regionCode, float ping,bool isDefaultName, float waitTimeSeconds, bool isTimeChallenge, int tier, bool isPrivate)
    {

        int waitTimeMilliSeconds = Mathf.RoundToInt(waitTimeSeconds * 1000f);

        UnityAnalyticsController.Instance.reportStartedMultiGame(regionCode, false, ping, false, tier, isTimeChallenge, isPrivate, waitTimeSeconds, "undefined");

        if (!AnalyticsSettings.REPORT_MULTIPLAYER)
            return;

        if (PrefsKeysAnalytics.addEventsReported(MultiplayerAnalyticsController.multiplayerBehaviourTag + "CustomGameJoinSuccess", 1) == 1)
        {
            AnalyticsController.SendEventHitToGoogleAnalytics(MultiplayerAnalyticsController.multiplayerBehaviourTag, "CustomGameJoinSuccess", MultiplayerAnalyticsController.first, waitTimeMilliSeconds);
        }
        else if (AnalyticsSettings.REPORT_MULTIPLAYER_DETAILS)
        {
            AnalyticsController.SendEventHitToGoogleAnalytics(MultiplayerAnalyticsController.multiplayerBehaviourTag, "CustomGameJoinSuccess", "Next", waitTimeMilliSeconds);
        }



        if (AnalyticsSettings.REPORT_MULTIPLAYER_REGIONS)
        {
         
            if (PrefsKeysAnalytics.addEventsReported(MultiplayerAnalyticsController.multiplayerBehaviourTag + "CustomGameJoinSuccess" + regionCode, 1) == 1)
            {
                AnalyticsController.SendEventHitToGoogleAnalytics(MultiplayerAnalyticsController.multiplayerBehaviourTag + "_" + regionCode, "CustomGameJoinSuccess", MultiplayerAnalyticsController.first, waitTimeMilliSeconds);
            }
            else if (AnalyticsSettings.REPORT_MULTIPLAYER_DETAILS)
            {
                AnalyticsController.SendEventHitToGoogleAnalytics(MultiplayerAnalyticsController.multiplayerBehaviourTag + "_" + regionCode, "CustomGameJoinSuccess", "Next", waitTimeMilliSeconds);
            }
        }
    }

    /// <summary>
    /// Reports a failed custom join, with the same shape as the create failure. In the detail
    /// branch for later failures, the Error hit is sent under the region-suffixed tag. The block
    /// after it sends the Error hit under the plain behaviour tag whenever errors and details are
    /// both on.
    /// </summary>
    public static void reportCustomGameJoinFailure(bool connected,string regionCode,float ping, bool isDefaultName, float waitTimeSeconds, bool isTimeChallenge, int tier, string errorCode, bool isPrivate)
    {

        int waitTimeMilliSeconds = Mathf.RoundToInt(waitTimeSeconds * 1000f);

        UnityAnalyticsController.Instance.reportFailedToStartMultiGame(regionCode, false, ping, false, tier, isTimeChallenge, isPrivate, waitTimeSeconds, errorCode, "undefined");

        if (!AnalyticsSettings.REPORT_MULTIPLAYER)
            return;

        
        if (PrefsKeysAnalytics.addEventsReported(MultiplayerAnalyticsController.multiplayerBehaviourTag + "CustomGameJoinFailure", 1) == 1)
        {
            AnalyticsController.SendEventHitToGoogleAnalytics(MultiplayerAnalyticsController.multiplayerBehaviourTag, "CustomGameJoinFailure", MultiplayerAnalyticsController.first, waitTimeMilliSeconds);
        }
        else if (AnalyticsSettings.REPORT_MULTIPLAYER_DETAILS)
        {
            AnalyticsController.SendEventHitToGoogleAnalytics(MultiplayerAnalyticsController.multiplayerBehaviourTag, "CustomGameJoinFailure", "Next", waitTimeMilliSeconds);
            if (AnalyticsSettings.REPORT_MULTIPLAYER_ERRORS)
            {
                AnalyticsController.SendEventHitToGoogleAnalytics(MultiplayerAnalyticsController.multiplayerBehaviourTag + "_" + regionCode, "CustomGameJoinFailure", "Error " + errorCode, Mathf.RoundToInt(ping));
            }

        }

        if (AnalyticsSettings.REPORT_MULTIPLAYER_ERRORS && AnalyticsSettings.REPORT_MULTIPLAYER_DETAILS)
        {
            AnalyticsController.SendEventHitToGoogleAnalytics(MultiplayerAnalyticsController.multiplayerBehaviourTag, "CustomGameJoinFailure", "Error " + errorCode, Mathf.RoundToInt(ping));
        }

        if (AnalyticsSettings.REPORT_MULTIPLAYER_REGIONS)
        {
            
            if (PrefsKeysAnalytics.addEventsReported(MultiplayerAnalyticsController.multiplayerBehaviourTag + "CustomGameJoinFailure" + regionCode, 1) == 1)
            {
                AnalyticsController.SendEventHitToGoogleAnalytics(MultiplayerAnalyticsController.multiplayerBehaviourTag + "_" + regionCode, "CustomGameJoinFailure", MultiplayerAnalyticsController.first, waitTimeMilliSeconds);
            }
            else if (AnalyticsSettings.REPORT_MULTIPLAYER_DETAILS)
            {
                AnalyticsController.SendEventHitToGoogleAnalytics(MultiplayerAnalyticsController.multiplayerBehaviourTag + "_" + regionCode, "CustomGameJoinFailure", "Next", waitTimeMilliSeconds);
                AnalyticsController.SendEventHitToGoogleAnalytics(MultiplayerAnalyticsController.multiplayerBehaviourTag + "_" + regionCode, "CustomGameJoinFailure", "NextPing", Mathf.RoundToInt(ping));
                if (AnalyticsSettings.REPORT_MULTIPLAYER_ERRORS)
                {
                    AnalyticsController.SendEventHitToGoogleAnalytics(MultiplayerAnalyticsController.multiplayerBehaviourTag + "_" + regionCode, "CustomGameJoinFailure", "Error " + errorCode, Mathf.RoundToInt(ping));
                }
            }
        }
    }
    

    /// <summary>
    /// Reports a kick for high ping. The Unity report is unconditional. The rounded ping and its
    /// ratio to the average are then sent, plus a region-prefixed ping hit when regions are on.
    /// </summary>
    public static void reportKickedForPing(float ping,string region, float avgPings)
    {

        UnityAnalyticsController.Instance.reportKickedForPing(region, ping, avgPings);

        if (!AnalyticsSettings.REPORTING_ENABLED)
            return;
        if (!AnalyticsSettings.REPORT_MULTIPLAYER)
            return;


        AnalyticsController.SendEventHitToGoogleAnalytics(MultiplayerAnalyticsController.multiplayerTag, "KikcedForPing", "Ping", Mathf.RoundToInt(ping));
        // The ratio is rounded to an int. For ping 300 and average 120 the quotient is 2.5, which
        // is sent as 2 because Mathf.RoundToInt rounds halves to even, and any ratio of 0.5 or
        // less is sent as 0.
        AnalyticsController.SendEventHitToGoogleAnalytics(MultiplayerAnalyticsController.multiplayerTag, "KikcedForPing", "Ratio", Mathf.RoundToInt(ping / avgPings));

        

        if (AnalyticsSettings.REPORT_MULTIPLAYER_REGIONS)
            AnalyticsController.SendEventHitToGoogleAnalytics(MultiplayerAnalyticsController.multiplayerTag, region + "_KikcedForPing", "Ping", Mathf.RoundToInt(ping));
            

    }
    


    /// <summary>
    /// Reports an idle kick. It sends the ping and the seconds since level start, both rounded,
    /// under KickedForIdle, plus region-prefixed copies when regions are on. avgPings goes only to
    /// the Unity report.
    /// </summary>
    public static void reportKickedForIdle(float ping, string region, float avgPings,float timeFromLevelStart)
    {

        UnityAnalyticsController.Instance.reportKickedForPing(region, ping, avgPings);

        if (!AnalyticsSettings.REPORTING_ENABLED)
            return;
        if (!AnalyticsSettings.REPORT_MULTIPLAYER)
            return;


        AnalyticsController.SendEventHitToGoogleAnalytics(MultiplayerAnalyticsController.multiplayerTag, "KickedForIdle", "Ping", Mathf.RoundToInt(ping));
        AnalyticsController.SendEventHitToGoogleAnalytics(MultiplayerAnalyticsController.multiplayerTag, "KickedForIdle", "TimeFromStart", Mathf.RoundToInt(timeFromLevelStart));

        if (AnalyticsSettings.REPORT_MULTIPLAYER_REGIONS)
        {
            AnalyticsController.SendEventHitToGoogleAnalytics(MultiplayerAnalyticsController.multiplayerTag, region + "_KickedForIdle", "Ping", Mathf.RoundToInt(ping));
            AnalyticsController.SendEventHitToGoogleAnalytics(MultiplayerAnalyticsController.multiplayerTag, region + "_KickedForIdle", "TimeFromStart", Mathf.RoundToInt(timeFromLevelStart));

        }
    }

    /// <summary>
    /// Reports a kick on pause. The local variable first hides the class constant of the same name.
    /// It starts as Next and becomes First only when the KickedOnPause counter returns 1. The same
    /// label is reused for the regional hit, which has no counter of its own.
    /// </summary>
    public static void reportKickedOnPause(float ping, string region, float avgPings)
    {

        UnityAnalyticsController.Instance.reportKicked(true, region, ping, avgPings);

        if (!AnalyticsSettings.REPORTING_ENABLED)
            return;
        if (!AnalyticsSettings.REPORT_MULTIPLAYER)
            return;

        string first = "Next";
        if (PrefsKeysAnalytics.addEventsReported(multiplayerTag + "KickedOnPause", 1) == 1)
        {
            first = MultiplayerAnalyticsController.first;
        }

        AnalyticsController.SendEventHitToGoogleAnalytics(multiplayerTag, "KickedOnPause", first, Mathf.RoundToInt(ping));
        
        // The regional action joins the region code directly to KickedOnPause with no underscore,
        // as in euKickedOnPause.
        if (AnalyticsSettings.REPORT_MULTIPLAYER_REGIONS)
            AnalyticsController.SendEventHitToGoogleAnalytics(multiplayerTag, region + "KickedOnPause", first, Mathf.RoundToInt(ping));
          
    }

    /// <summary>
    /// Reports a kick on disconnect, with the same shape as the pause kick. It passes false as the
    /// Unity report's first argument and keeps its own KickedOnDisconnect counter.
    /// </summary>
    public static void reportKickedOnDisconnect(float ping, string region, float avgPings)
    {
        UnityAnalyticsController.Instance.reportKicked(false, region, ping, avgPings);

        if (!AnalyticsSettings.REPORTING_ENABLED)
            return;
        if (!AnalyticsSettings.REPORT_MULTIPLAYER)
            return;

        string first = "Next";
        if (PrefsKeysAnalytics.addEventsReported(multiplayerTag + "KickedOnDisconnect", 1) == 1)
        {
            first = MultiplayerAnalyticsController.first;
        }

        AnalyticsController.SendEventHitToGoogleAnalytics(multiplayerTag, "KickedOnDisconnect", first, Mathf.RoundToInt(ping));

        if (AnalyticsSettings.REPORT_MULTIPLAYER_REGIONS)
            AnalyticsController.SendEventHitToGoogleAnalytics(multiplayerTag, region + "KickedOnDisconnect", first, Mathf.RoundToInt(ping));

    }

    /// <summary>
    /// Reports a region switch, with no Unity report. A FirstTime hit is sent when the
    /// regionSwitched counter returns 1. Every call then sends a hit whose action is the target
    /// region and whose label is the source region, so a switch from eu to us is recorded as action
    /// us with label eu.
    /// </summary>
    public static void reportRegionSwitchedClicked(string regionFrom, string regionTo)
    {
        if (!AnalyticsSettings.REPORTING_ENABLED)
            return;
        if (!AnalyticsSettings.REPORT_MULTIPLAYER)
            return;

        if (PrefsKeysAnalytics.addEventsReported("regionSwitched", 1) == 1)
        {
            AnalyticsController.SendEventHitToGoogleAnalytics("RegionSwitch", "FirstTime", "FirstTime", 1);
        }

        AnalyticsController.SendEventHitToGoogleAnalytics("RegionSwitch", regionTo, regionFrom, 1);
    }
}
