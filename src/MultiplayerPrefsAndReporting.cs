/*
 * Static hooks called at multiplayer menu, matchmaking and gameplay events. Most of them write a
 * tagged, coloured line to the Unity console through Log and then forward their arguments to
 * MultiplayerAnalyticsController. First-time flags are read from PrefsKeysMultiplayer before they
 * are set, so only the earliest qualifying call reports true and later calls report false. The
 * gameplay hooks also raise persisted counters twice, once globally through PrefsKeysMultiplayer
 * and once for the active level through its in-memory levelPrefs and PrefsKeys. Round hooks also
 * stop and restart LevelStatsManager time counting. The getTier and isDefaultName helpers turn the
 * player tier and nickname into the values the reports take.
 */
using UnityEngine;
/// <summary>
/// This class is responsible for counting isMultiplayerPlayed and also for designing reporting functions.
/// </summary>
public static class MultiplayerPrefsAndReporting
{
    /// <summary>
    /// When false, Log returns at once and writes nothing, but every analytics call still runs.
    /// </summary>
    private static bool logsEnabled = true;
    /// <summary>
    /// Wrapped around each log line as a Unity rich-text colour tag; an empty string makes Log skip
    /// the tag.
    /// </summary>
    private static string color = "lime";

    public static void singleplayerClicked()
    {
        // The flag below is true only when the stored last version is between 1 and 1999 and the
        // current version is at least 2000 and higher than the last one. For example, last 1500
        // and current 2001 give true, last 0 gives false, and last 2000 gives false.
        Log("singleplayerClicked");
        bool isFirstGameToMultiplayerVersion = PrefsKeysMain.getLastVersion() > 0 &&
            PrefsKeysMain.getLastVersion() < 2000 &&
            PrefsKeysMain.getCurrentVersion() >= 2000 &&
            PrefsKeysMain.getCurrentVersion() > PrefsKeysMain.getLastVersion(); 
        // The "first presentation" argument is the negation of the stored flag, read before the
        // next line sets it. Because multiplayerClicked sets the same flag, only the first click
        // on either button reports true.
        MultiplayerAnalyticsController.reportMultiOrSingleClicked(false, !PrefsKeysMultiplayer.getMultiplayerOptionPresented(), PrefsKeysMain.getFirstLaunch(), isFirstGameToMultiplayerVersion);
        PrefsKeysMultiplayer.setMultiplayerOptionPresented(true);
    }

    public static void multiplayerClicked()
    {
        // Mirrors singleplayerClicked but reports true for the multiplayer choice. It shares the
        // version test and the presented flag, so whichever button is clicked first gets the
        // first-presentation report.
        Log("multiplayerClicked");
        bool isFirstGameToMultiplayerVersion = PrefsKeysMain.getLastVersion() > 0 &&
            PrefsKeysMain.getLastVersion() < 2000 &&
            PrefsKeysMain.getCurrentVersion() >= 2000 &&
            PrefsKeysMain.getCurrentVersion() > PrefsKeysMain.getLastVersion();
        MultiplayerAnalyticsController.reportMultiOrSingleClicked(true, !PrefsKeysMultiplayer.getMultiplayerOptionPresented(), PrefsKeysMain.getFirstLaunch(), isFirstGameToMultiplayerVersion);
        PrefsKeysMultiplayer.setMultiplayerOptionPresented(true);
    }

    public static void multiplayerSelectSceneOpened(bool connectedToPhoton, string regionCode, float ping)
    {
        Log("multiplayerSelectSceneOpened isConnected: " + connectedToPhoton + " region:" + regionCode + "ping: " + ping);
        // The scene-opened report is sent at most once per stored flag. The connection state,
        // region and ping only reach the log here.
        if (!PrefsKeysMultiplayer.getMultiplayerSceneOpened())
        {
            MultiplayerAnalyticsController.reportMultiplayerSceneOpened();
            PrefsKeysMultiplayer.setMultiplayerSceneOpened(true);
        }
    }

    public static void quickPlayClicked(bool connectedToPhoton, string regionCode, float ping, string playerName)
    {
        Log("quickPlayClicked isConnected: " + connectedToPhoton + " region:" + regionCode + "ping: " + ping + " playerName" + playerName + "");
        // Reports whether this is the first attempt before setting the shared attempted flag. The
        // custom join and create buttons read and set the same flag, so after any of them, later
        // quick plays report false.
        MultiplayerAnalyticsController.reportQuickPlayButtonClicked(!PrefsKeysMultiplayer.getAttemptedToPlayMultiplayer());
        PrefsKeysMultiplayer.setAttemptedToPlayMultiplayer(true);
    }

    public static void quickPlayClicked_error(bool connectedToPhoton, string regionCode, float ping, string playerName, string errorMessage, int errorCode = 0)
    {
        Log("quickPlayClicked_error isConnected: " + connectedToPhoton + " region:" + regionCode + "ping: " + ping + " playerName" + playerName + "");
        MultiplayerAnalyticsController.reportQuickPlayError(connectedToPhoton, regionCode);
    }

    public static void quickPlayClicked_tryToJoinRoom(bool connectedToPhoton, string regionCode, float ping, string playerName)
    {
        Log("quickPlayClicked_tryToJoinRoom isConnected: " + connectedToPhoton + " region:" + regionCode + "ping: " + ping + " playerName" + playerName + "");
        // Quick-play reports always pass true just before the tier argument, where most
        // custom-game reports pass false in that place. The player name is reduced to a
        // default-name flag by isDefaultName before it reaches analytics.
        MultiplayerAnalyticsController.reportQuickPlayJoinAttempt(connectedToPhoton, regionCode, ping, isDefaultName(playerName), true, getTier());
    }

    public static void quickPlayClicked_OnJoinRoomSuccess(bool connectedToPhoton, string regionCode, float ping, string playerName, float waitTime, int numberOfPlayers, LevelParams level)
    {
        Log("quickPlayClicked_OnJoinRoomSuccess isConnected: " + connectedToPhoton + " region:" + regionCode + "ping: " + ping + " playerName" + playerName + "waitTime: " + waitTime);
        // Only the join-success report carries the level and the number of players already in the
        // room.
        MultiplayerAnalyticsController.reportQuickPlayJoinSuccess(connectedToPhoton, regionCode, ping, isDefaultName(playerName), waitTime, true, getTier(), level, numberOfPlayers);
    }

    public static void quickPlayClicked_OnJoinRoomFailed(bool connectedToPhoton, string regionCode, float ping, string playerName, float waitTime, string errorMessage, int errorCode = 0)
    {
        Log("quickPlayClicked_OnJoinRoomFailed isConnected: " + connectedToPhoton + " region:" + regionCode + "ping: " + ping + " playerName" + playerName + "waitTime: " + waitTime);
        MultiplayerAnalyticsController.reportQuickPlayJoinFailure(connectedToPhoton, regionCode, ping, isDefaultName(playerName), waitTime, true, getTier(), errorMessage);
    }

    public static void quickPlayClicked_tryToCreateRoom(bool connectedToPhoton, string regionCode, float ping, string playerName, float waitTime, LevelParams level, bool isTimeChallenge)
    {
        Log("quickPlayClicked_tryToCreateRoom isConnected: " + connectedToPhoton + " region:" + regionCode + "ping: " + ping + " playerName" + playerName + "waitTime: " + waitTime);
        // waitTime goes last here, while the success and failure reports put it right after the
        // default-name flag.
        MultiplayerAnalyticsController.reportQuickPlayCreateAttempt(connectedToPhoton, regionCode, ping, isDefaultName(playerName), true, getTier(), waitTime);
    }

    public static void quickPlayClicked_OnCreateRoomSuccess(bool connectedToPhoton, string regionCode, float ping, string playerName, float waitTime, LevelParams level, bool isTimeChallenge)
    {
        Log("quickPlayClicked_OnCreateRoomSuccess isConnected: " + connectedToPhoton + " region:" + regionCode + "ping: " + ping + " playerName" + playerName + "waitTime: " + waitTime);
        MultiplayerAnalyticsController.reportQuickPlayCreateSuccess(connectedToPhoton, regionCode, ping, isDefaultName(playerName), waitTime, true, getTier(), level);
    }

    public static void quickPlayClicked_OnCreateRoomFailed(bool connectedToPhoton, string regionCode, float ping, string playerName, float waitTime, LevelParams level, bool isTimeChallenge, string errorMessage, int errorCode = 0)
    {
        Log("quickPlayClicked_OnCreateRoomFailed isConnected: " + connectedToPhoton + " region:" + regionCode + "ping: " + ping + " playerName" + playerName + "waitTime: " + waitTime);
        MultiplayerAnalyticsController.reportQuickPlayCreateFailure(connectedToPhoton, regionCode, ping, isDefaultName(playerName), waitTime, true, getTier(), errorMessage);
    }

    /****************** custom *********************/

    public static void menuJoinCustomGameClicked(bool connectedToPhoton, string regionCode, float ping, string playerName)
    {
        // Reads the attempted flag without setting it, so opening the custom-join menu several
        // times keeps reporting true until a real join or create is clicked.
        Log("menuJoinCustomGameClicked isConnected: " + connectedToPhoton + " region:" + regionCode + "ping: " + ping + " playerName" + playerName + "");
        MultiplayerAnalyticsController.reportJoinCustomClicked(!PrefsKeysMultiplayer.getAttemptedToPlayMultiplayer());
    }

    public static void joinCustomGameClicked(bool connectedToPhoton, string regionCode, float ping, string playerName, string roomName)
    {
        Log("joinCustomGameClicked isConnected: " + connectedToPhoton + " region:" + regionCode + "ping: " + ping + " playerName" + playerName + "");
        // The flag is read for the click report before the next line sets it. The join attempt is
        // then reported with both custom-game booleans false.
        MultiplayerAnalyticsController.reportJoinCustomJoinClicked(!PrefsKeysMultiplayer.getAttemptedToPlayMultiplayer());
        PrefsKeysMultiplayer.setAttemptedToPlayMultiplayer(true);
        MultiplayerAnalyticsController.reportCustomGameJoinAttempt(connectedToPhoton, regionCode, ping, isDefaultName(playerName), false, false, getTier());
    }

    public static void joinCustomGame_invalidRoomName(bool connectedToPhoton, string regionCode, float ping, string playerName, string roomName)
    {
        Log("joinCustomGame_invalidRoomName isConnected: " + connectedToPhoton + " region:" + regionCode + "ping: " + ping + " playerName" + playerName + "");
        // The boolean tells the report apart from createCustomGame_invalidRoomName, which passes
        // true for the create side.
        MultiplayerAnalyticsController.reportInvalidRoomName(false, roomName);
    }

    public static void menuCreateCustomGameClicked(bool connectedToPhoton, string regionCode, float ping, string playerName)
    {
        Log("menuCreateCustomGameClicked isConnected: " + connectedToPhoton + " region:" + regionCode + "ping: " + ping + " playerName" + playerName + "");
        // Like menuJoinCustomGameClicked, this leaves the attempted flag unchanged.
        MultiplayerAnalyticsController.reportCreateCustomClicked(!PrefsKeysMultiplayer.getAttemptedToPlayMultiplayer());
    }

    public static void createCustomGameClicked(bool connectedToPhoton, string regionCode, float ping, string playerName, bool isTimeChallenge, bool isPrivate, LevelParams level, string roomName)
    {
        Log("createCustomGameClicked isConnected: " + connectedToPhoton + " region:" + regionCode + "ping: " + ping + " playerName" + playerName + "");
        // Same read-then-set order as joinCustomGameClicked. Only the attempt report that follows
        // carries the chosen privacy, challenge mode and level.
        MultiplayerAnalyticsController.reportCreateCustomCreateClicked(!PrefsKeysMultiplayer.getAttemptedToPlayMultiplayer());
        PrefsKeysMultiplayer.setAttemptedToPlayMultiplayer(true);
        MultiplayerAnalyticsController.reportCustomGameCreateAttempt(connectedToPhoton, regionCode, ping, isDefaultName(playerName), isPrivate, isTimeChallenge, getTier(), level);
    }

    public static void createCustomGame_invalidRoomName(bool connectedToPhoton, string regionCode, float ping, string playerName, bool isTimeChallenge, bool isPrivate, LevelParams level, string roomName)
    {
        Log("createCustomGame_invalidRoomName isConnected: " + connectedToPhoton + " region:" + regionCode + "ping: " + ping + " playerName" + playerName + "");
        MultiplayerAnalyticsController.reportInvalidRoomName(true, roomName);
    }

    public static void joinCustomGame_success(bool connectedToPhoton, string regionCode, float ping, string playerName, string roomName, float waitTime)
    {
        Log("joinCustomGame_success isConnected: " + connectedToPhoton + " region:" + regionCode + "ping: " + ping + " playerName" + playerName + "waitTime: " + waitTime);
        // The two false constants sit before and after the tier, where quick-play join success
        // passes true and the player count.
        MultiplayerAnalyticsController.reportCustomGameJoinSuccess(connectedToPhoton, regionCode, ping, isDefaultName(playerName), waitTime, false, getTier(), false);
    }

    public static void joinCustomGame_error(bool connectedToPhoton, string regionCode, float ping, string playerName, string roomName, float waitTime, string errorMessage, int errorCode = 0)
    {
        Log("joinCustomGame_error isConnected: " + connectedToPhoton + " region:" + regionCode + "ping: " + ping + " playerName" + playerName + "waitTime: " + waitTime);
        MultiplayerAnalyticsController.reportCustomGameJoinFailure(connectedToPhoton, regionCode, ping, isDefaultName(playerName), waitTime, false, getTier(), errorMessage, false);
    }

    public static void createCustomGame_success(bool connectedToPhoton, string regionCode, float ping, string playerName, string roomName, float waitTime, LevelParams level)
    {
        Log("createCustomGame_success isConnected: " + connectedToPhoton + " region:" + regionCode + "ping: " + ping + " playerName" + playerName + "waitTime: " + waitTime);
        // Privacy comes from the static MultiplayerGameConfig.Private, not from a parameter. It
        // must still hold the value that was used when the room was created, which is the same
        // field RoomConnectionController reads.
        MultiplayerAnalyticsController.reportCustomGameCreateSuccess(connectedToPhoton, regionCode, ping, isDefaultName(playerName), waitTime, false, getTier(), level, MultiplayerGameConfig.Private);
    }

    public static void createCustomGame_error(bool connectedToPhoton, string regionCode, float ping, string playerName, string roomName, float waitTime, string errorMessage, int errorCode = 0)
    {
        Log("createCustomGame_error isConnected: " + connectedToPhoton + " region:" + regionCode + "ping: " + ping + " playerName" + playerName + "waitTime: " + waitTime);
        // Reads the same static privacy setting as createCustomGame_success, so it must not be
        // changed between the create attempt and this callback.
        MultiplayerAnalyticsController.reportCustomGameCreateFailure(connectedToPhoton, regionCode, ping, isDefaultName(playerName), waitTime, false, getTier(), errorMessage, MultiplayerGameConfig.Private);
    }

    /************** multiplayer game ****************/

    public static void multiplayerLevelLoaded(string regionCode, float ping, float waitTime, LevelParams level, bool isFromQuickPlay, bool createdRoom, bool isPrivate, bool isTimeChallenge, int numberOfPlayers)
    {
        // level.makeString() is called while the message is built, so a null level throws before
        // any counter is updated.
        Log("multiplayerLevelLoaded region:" + regionCode + "ping: " + ping + "waitTime: " + waitTime + "Level: " + level.makeString() + "quickPlay: " + isFromQuickPlay + " created: " + createdRoom + " numberOfPlayers: " + numberOfPlayers);
        PrefsKeysMultiplayer.setMultiplayerPlayed(true);
        // "Played with others" is set when the player joined someone else's room, or created one
        // that already holds more than one player. A room created alone with one player leaves it
        // unset, and firstPersonJoinedRoomCreatedByMe sets it later when someone arrives.
        if (!createdRoom || numberOfPlayers > 1)
        {
            PrefsKeysMultiplayer.setMultiplayerPlayedWithOthers(true);
        }
        PrefsKeysMultiplayer.addMultiplayerGamesStarted(1);
        // The per-level counter is raised in memory and then written through PrefsKeys. It is
        // keyed by the Levels.Instance active level rather than the level argument, so the active
        // level must already be the loaded one.
        Levels.Instance.getActiveLevelData().levelPrefs.gamesStartedMultiplayer++;
        PrefsKeys.setLevelKeyInt(Levels.Instance.getActiveLevel(), PrefsKeys.LevelKey.MultiGamesStarted, Levels.Instance.getActiveLevelData().levelPrefs.gamesStartedMultiplayer);
    } 

    public static void multiplayerLevelExit(string regionCode, float avgPing, float timeFromLevelLaunched, LevelParams level, bool isFromQuickPlay, bool createdRoom, bool isPrivate, bool isTimeChallenge, bool hasSomeoneJoied, int numberOfPlayersIncludingSelf)
    {
        Log("multiplayerLevelExit region:" + regionCode + "avgping: " + avgPing + "timeInLevel: " + timeFromLevelLaunched + "Level: " + level.makeString() + "quickPlay: " + isFromQuickPlay + " created: " + createdRoom + " numberOfPlayers: " + numberOfPlayersIncludingSelf);
        if (createdRoom && !hasSomeoneJoied)
        {
            // The average ping is rounded to the nearest whole number for the report, so 87.6 is
            // sent as 88.
            MultiplayerAnalyticsController.reportPlayerWait(false, timeFromLevelLaunched, isFromQuickPlay, isTimeChallenge, isPrivate, getTier(), level.makeString(), regionCode, Mathf.RoundToInt(avgPing));
        }
        // The leave report keeps the unrounded average ping.
        MultiplayerAnalyticsController.reportLeaveMultiplayerGame(regionCode, avgPing, timeFromLevelLaunched, createdRoom, isFromQuickPlay, isTimeChallenge, hasSomeoneJoied, numberOfPlayersIncludingSelf);
    }

    public static void firstPersonJoinedRoomCreatedByMe(string regionCode, float avgPing, float timeFromLevelLaunched, LevelParams level, bool isFromQuickPlay, bool isPrivate, bool isTimeChallenge)
    {
        Log("firstPersonJoinedRoomCreatedByMe region:" + regionCode + "avgPing: " + avgPing + "timeInLevel: " + timeFromLevelLaunched + "Level: " + level.makeString() + "quickPlay: " + isFromQuickPlay);
        PrefsKeysMultiplayer.setMultiplayerPlayedWithOthers(true);
        // Reports the time since the level was launched as the wait, with true marking that
        // someone did join.
        MultiplayerAnalyticsController.reportPlayerWait(true, timeFromLevelLaunched, isFromQuickPlay, isTimeChallenge, isPrivate, getTier(), level.makeString(), regionCode, Mathf.RoundToInt(avgPing));
    }

    public static void roundStarted(int numberOfPlayers, LevelParams level)
    {
        Log("roundStarted numberOfPlayers:" + numberOfPlayers + " Level: " + level.makeString());
        // The global count and the active level's count are raised together, the same way
        // multiplayerLevelLoaded does it.
        PrefsKeysMultiplayer.addMultiplayerRoundsStarted(1);
        Levels.Instance.getActiveLevelData().levelPrefs.roundsStartedMultiplayer++;
        PrefsKeys.setLevelKeyInt(Levels.Instance.getActiveLevel(), PrefsKeys.LevelKey.MultiRoundsStarted, Levels.Instance.getActiveLevelData().levelPrefs.roundsStartedMultiplayer);
        // Stopping with a save before restarting stores the time gathered so far, so each round's
        // time begins from zero.
        LevelStatsManager.Instance.stopCountingTimeAndSave();
        LevelStatsManager.Instance.startCountingTime();
    }

    public static void roundCompleted(int numberOfPlayers, LevelParams level, bool hasWon)
    {
        Log("roundCompleted numberOfPlayers:" + numberOfPlayers + " Level: " + level.makeString() + " hasWon: " + hasWon);
        PrefsKeysMultiplayer.addMultiplayerRoundsCompleted(1);
        if (hasWon)
        {
            PrefsKeysMultiplayer.addMultiplayerRoundsWon(1);
        }
        // Stops counting without restarting, and the next roundStarted starts it again. Time
        // between rounds is therefore not counted.
        LevelStatsManager.Instance.stopCountingTimeAndSave();
        Levels.Instance.getActiveLevelData().levelPrefs.roundsFinishedMultiplayer++;
        PrefsKeys.setLevelKeyInt(Levels.Instance.getActiveLevel(), PrefsKeys.LevelKey.MultiRoundsFinished, Levels.Instance.getActiveLevelData().levelPrefs.roundsFinishedMultiplayer);
        // Wins update both the global and the per-level won counters. The in-a-row value is
        // updated on both branches, receiving 1 after a win and 0 after a loss.
        if (hasWon)
        {
            Levels.Instance.getActiveLevelData().levelPrefs.roundsWonMultiplayer++;
            PrefsKeys.setLevelKeyInt(Levels.Instance.getActiveLevel(), PrefsKeys.LevelKey.MultiRoundsWon, Levels.Instance.getActiveLevelData().levelPrefs.roundsWonMultiplayer);
            PrefsKeysMultiplayer.addOrResetGamesWonInTheRow(1);
        }
        else 
        {
            PrefsKeysMultiplayer.addOrResetGamesWonInTheRow(0);
        }
    }

    /// <summary>
    /// Prefixes the class name and adds the colour tag. For example, Log("x") with colour lime
    /// prints &lt;color='lime'&gt;MultiplayerPrefsAndReporting.x&lt;/color&gt;.
    /// </summary>
    private static void Log(string key)
    {
        if (!logsEnabled)
        {
            return;
        }
        string fullLog = "MultiplayerPrefsAndReporting." + key;
        if (color != string.Empty)
        {
            fullLog = "<color='" + color + "'>" + fullLog + "</color>";
        }
        Debug.Log(fullLog);
    }

    private static int getTier()
    {
        // The tier is passed through its string form and parsed as an integer.
        Tier tier = PlayerTierManager.getTierForPlayer();
        int tierInt = 2;
        // int.TryParse writes its out value on every call, and on a parse failure it writes 0, so
        // a non-numeric tier string returns 0.
        int.TryParse(tier.ToString(), out tierInt);
        return tierInt;
    }

    private static bool isDefaultName(string playerName)
    {
        // The match is exact and case-sensitive on two spellings only, so "PLAYER", a name with
        // spaces or null all count as not default.
        return playerName == "player" || playerName == "Player" ? true : false;
    }

    public static void multiplayerTutorialYesClicked()
    {
        // The tutorial hooks skip Log and only forward the choice.
        MultiplayerAnalyticsController.reportMultiplayerTutorialClicked(true);
    }

    public static void multiplayerTutorialNoClicked()
    {
        MultiplayerAnalyticsController.reportMultiplayerTutorialClicked(false);
    }

    public static void kickedForPing(float ping, string region, float avgPings)
    {
        Log("kickedForPing ping: " + ping + " region: " + region + " avgPings: " + avgPings);
        // The kick hooks log and forward the same values. kickedForIdle also passes the time since
        // the level started, which only reaches the report.
        MultiplayerAnalyticsController.reportKickedForPing(ping, region, avgPings);
    }

    public static void kickedForIdle(float ping, string region, float avgPings, float timeFromLevelStart)
    {
        Log("kickedForIdle ping: " + ping + " region: " + region + " avgPings: " + avgPings);
        MultiplayerAnalyticsController.reportKickedForIdle(ping, region, avgPings, timeFromLevelStart);
    }

    public static void kickedOnPause(float ping, string region, float avgPings)
    {
        Log("kickedOnPause ping: " + ping + " region: " + region + " avgPings: " + avgPings);
        MultiplayerAnalyticsController.reportKickedOnPause(ping, region, avgPings);
    }

    public static void kickedOnDisconnect(float ping, string region, float avgPings)
    {
        Log("kickedOnDisconnect ping: " + ping + " region: " + region + " avgPings: " + avgPings);
        MultiplayerAnalyticsController.reportKickedOnDisconnect(ping, region, avgPings);
    }
}
