using UnityEngine;

/// <summary>
/// The flow of a single-player level. Start spawns the selected character with its accessories
/// (ObjectInitializer), tells the level's objects the player is set (onLevelSet) and, after the
/// quality-dependent loading time, hides the loading screen, plays the music and starts the game,
/// or the tutorial on the first launch. Then it answers the HUD's buttons: pause and resume
/// (Time.timeScale), the interaction, restart, the time challenge, doors and locked levels, the
/// shop, and the way out to the menu. In multiplayer MultiplayerSceneInitializer removes it.
/// </summary>
public class GameflowController : MonoBehaviour, SocialControllerInterface
{
	public delegate void LevelSetHandler();

	/// <summary>
	/// Sent once the player is in the level, before play starts.
	/// </summary>
	public event LevelSetHandler onLevelSet;

	public ObjectInitializer initializer;
	public MusicPlayer musicPlayer;
	public TimeChallengeActivator[] timeChallengeActivators;
	public MovementController moveController;
	public GameGUIController guiController;
	public InteractionController interactionController;
	public DoorController doorController;
	public TimeToUpgradeCharacter timeToUpgrade;

	/// <summary>
	/// Seconds a time challenge lasts; the timer turns warningColor in its last warningTime.
	/// </summary>
	public float timeChallengeDuration = 120f;
	public float warningTime = 10f;
	public Color warningColor = Color.red;

	private bool gameStarted;
	private bool timeChallengeRunning;
	private float timeChallengeLeft;

	void Awake()
	{
		if (GameState.MultiplayerMode)
		{
			return;
		}
		GameState.Instance.StartState(PrefsKeys.getTimeChallengeActive());
		GameState.Instance.timeChallengeFinished = false;
	}

	void Start()
	{
		if (GameState.MultiplayerMode)
		{
			return;
		}
		if (interactionController == null)
		{
			interactionController = InteractionController.Instance;
		}
		if (Levels.Instance.activeLevelIndex >= 0)
		{
			Levels.Instance.loadActiveLevelData();
		}
		guiController.hideHud();
		initializer.initializeScene(this);
		if (onLevelSet != null)
		{
			onLevelSet();
		}
		if (TutorialSingleton.Instance != null)
		{
			TutorialSingleton.Instance.setGameFlowController(this);
		}
		// Invoke runs on game time, so a paused load waits with it.
		Invoke("actualSceneInitialized", QualityController.Instance.getTimeToLaunchGame());
	}

	/// <summary>
	/// Hands the spawned character to the controllers that move it and reach it.
	/// </summary>
	public void setPlayerObject(GameObject player)
	{
		moveController.setPlayerObject(player);
		if (interactionController != null)
		{
			interactionController.setPlayerObject(player);
		}
	}

	void actualSceneInitialized()
	{
		if (PrefsKeysMain.getMusicVolume() > 0 && musicPlayer != null)
		{
			musicPlayer.playMusic();
		}
		guiController.hideMainLoading();
		TimeToUpgradeController.checkConditions(GameplayResources.Instance.Gold);
		GameState.Instance.initializedScene = true;
		MoveState.Instance.currentMoveState = MoveState.moveState.Walk;

		// The tutorial runs until the first game has started; it starts the game when it ends.
		TutorialSingleton tutorial = TutorialSingleton.Instance;
		if (tutorial != null)
		{
			if (PrefsKeysMain.getFirstLaunch() && !GameState.Instance.timeChallenge)
			{
				// The level stays frozen under the tutorial's steps (it waits on real time) until its end.
				Time.timeScale = 0f;
				tutorial.nextState();
				return;
			}
			tutorial.disableTutorial();
		}
		actualGameStart();
	}

	/// <summary>
	/// Starts play once: time runs, the HUD shows with the saved resources, the level's stats count,
	/// and the time challenge starts, or in free play its activators wait for the player.
	/// </summary>
	public void actualGameStart()
	{
		if (gameStarted)
		{
			return;
		}
		gameStarted = true;
		Time.timeScale = 1f;
		AudioListener.volume = 1f;
		AudioListener.pause = false;
		PrefsKeysMain.setFirstLaunch(false);

		MoveState.Instance.currentMoveState = MoveState.moveState.Walk;
		moveController.endMove(Vector2.zero);
		GameState.Instance.activeMainGameplay = true;

		GameplayResources.Instance.LoadFromPrefs();
		guiController.setResources(GameplayResources.Instance.Gold, GameplayResources.Instance.Gems);
		guiController.updatePoints(0);
		guiController.showHud(true, GameState.Instance.timeChallenge, false, true);

		LevelStatsManager.Instance.startCountingTime();
		LevelStatsManager.Instance.startLevelStats();
		AchievementsController.Instance.UpdateWithLevelStart();

		for (int i = 0; i < timeChallengeActivators.Length; i++)
		{
			if (GameState.Instance.timeChallenge)
			{
				timeChallengeActivators[i].desactivate();
			}
			else
			{
				timeChallengeActivators[i].activate(this);
			}
		}
		if (GameState.Instance.timeChallenge)
		{
			startTimeChallenge();
		}
		// The upgrade push, decided when the level loaded (the first or the second character), opens
		// its panel as play starts.
		if (timeToUpgrade != null && TimeToUpgradeController.shouldAppear())
		{
			timeToUpgrade.show();
		}
	}

	void Update()
	{
		if (!timeChallengeRunning || GameState.Instance.pausedGame)
		{
			return;
		}
		timeChallengeLeft -= Time.deltaTime;
		if (timeChallengeLeft <= 0f)
		{
			timeChallengeLeft = 0f;
			finishTimeChallenge();
			return;
		}
		guiController.updateTimer(formatTime(timeChallengeLeft), timeChallengeLeft <= warningTime ? warningColor : Color.white);
	}

	/// <summary>
	/// Points start from zero, with the resources, record and stars noted to be compared at the end.
	/// </summary>
	void startTimeChallenge()
	{
		PointController.Instance.createActiveTimeChallengeData();
		AnalyticsController.reportTimeChallengeGA(Levels.Instance.getActiveLevel().makeString(), true, false, 0);
		timeChallengeRunning = true;
		timeChallengeLeft = timeChallengeDuration;
		GameState.Instance.timeChallengeStarting = false;
		guiController.updateTimer(formatTime(timeChallengeLeft), Color.white);
	}

	/// <summary>
	/// Time is up: the player stops where it is, the HUD goes and the level's time is saved.
	/// </summary>
	void finishTimeChallenge()
	{
		timeChallengeRunning = false;
		GameState.Instance.timeChallengeFinished = true;
		moveController.endMove(Vector2.zero);
		MoveState.Instance.currentMoveState = MoveState.moveState.None;
		guiController.updateTimer(formatTime(0f), warningColor);
		guiController.hideHud();
		LevelStatsManager.Instance.stopCountingTimeAndSave();
		// Counted in the stats before saveAndGetTimeChallengeFinishedData sets the points back to zero.
		PointController.Instance.saveTimeChallengePoints();
		saveTimeChallengeResult(PointController.Instance.saveAndGetTimeChallengeFinishedData());
	}

	/// <summary>
	/// Saves the level's new stars and record, pays the stars' gold and gems and the level's rewards
	/// newly reached, and counts them up on the record popup, with a share reward when one is due.
	/// </summary>
	void saveTimeChallengeResult(TimeChallengeData result)
	{
		LevelData level = Levels.Instance.getActiveLevelData();
		string levelName = level.levelParams.makeString();
		level.levelPrefs.timeChallengesFinished++;
		// An attempt at the next star: the time challenges finished since the last new star.
		if (result.previousStarsReceived < 3)
		{
			AnalyticsController.reportStarsAttempt(levelName, result.previousStarsReceived + 1,
				level.levelPrefs.timeChallengesFinished - level.levelPrefs.lastNewStarAchievedTCFinished, result.starsReceived > result.previousStarsReceived);
		}
		if (result.starsReceived > result.previousStarsReceived)
		{
			level.levelPrefs.stars = result.starsReceived;
			level.levelPrefs.lastNewStarAchievedTCFinished = level.levelPrefs.timeChallengesFinished;
			AnalyticsController.reportStarsAchieved(levelName, result.starsReceived, level.levelPrefs.timeChallengesFinished);
		}
		if (result.recordAchieved)
		{
			level.levelPrefs.record = result.score;
		}
		PrefsKeys.saveLevelData(level);
		GPGameServices.Instance.submitScore(levelName, result.score);
		string character = MainCharacters.Instance.characters[PrefsKeys.getSelectedStuff(PrefsKeys.StuffType.Character)].displayName;
		AnalyticsController.reportScore(levelName, result.score, character, result.recordAchieved);
		AnalyticsController.reportScoreAdvanced(levelName, result.score, character, result.recordAchieved, result.previousRecord, level.levelPrefs.timeChallengesFinished);
		AnalyticsController.reportTimeChallengeGA(levelName, false, result.starsReceived > 0, result.score);
		if (CloudPrefsManager.Instance != null)
			CloudPrefsManager.Instance.timeChallengeEnd();
		GameplayResources.Instance.addGold(result.goldReceivedForStars, PrefsKeysMain.ResourcesSource.None);
		GameplayResources.Instance.addGems(result.gemsReceived1Star + result.gemsReceived2Star + result.gemsReceived3Star, PrefsKeysMain.ResourcesSource.None);
		foreach (RewardData reward in Levels.Instance.getRewardsFromScore(result.previousRecord, result.previousStarsReceived, result.score, level.levelParams))
		{
			GameplayResources.Instance.addReward(reward, PrefsKeysMain.ResourcesSource.None);
		}
		RecordPopup recordPopup = FindObjectOfType<RecordPopup>();
		if (recordPopup != null)
		{
			SocialRewardController.socialRewardData share = SocialRewardController.getReward();
			recordPopup.setRecordData(result.score, level.pointsOneStar, level.pointsTwoStar, level.pointsThreeStar, result.goldReceivedForStars,
				result.gemsReceived1Star, result.gemsReceived2Star, result.gemsReceived3Star, result.previousRecord, result.previousStarsReceived,
				result.recordAchieved, share != null, share != null && share.RewardInGold, share != null ? share.RewardValue : 0);
			recordPopup.showPopup(true, FindObjectOfType<EveryplayReplayer>());
		}
	}

	/// <summary>
	/// Minutes and seconds, zero-padded: 125.7 gives "02:05".
	/// </summary>
	static string formatTime(float time)
	{
		int seconds = (int)time;
		return (seconds / 60).ToString("00") + ":" + (seconds % 60).ToString("00");
	}

	#region Pause
	/// <summary>
	/// Freezes the level (time scale 0, sound paused) under the pause popup. Not before play has
	/// started, nor twice.
	/// </summary>
	public void pauseGame()
	{
		if (!gameStarted || GameState.Instance.pausedGame)
		{
			return;
		}
		moveController.endMove(Vector2.zero);
		GameState.Instance.pausedGame = true;
		Time.timeScale = 0f;
		AudioListener.pause = true;
		guiController.hideHud();
		guiController.showPausePopup(true);
	}

	/// <summary>
	/// Closes what paused the level (the pause popup, the locked-door popup, the shop) and lets
	/// time run again.
	/// </summary>
	public void resumeGame()
	{
		if (!GameState.Instance.pausedGame)
		{
			return;
		}
		GameState.Instance.pausedGame = false;
		Time.timeScale = 1f;
		AudioListener.pause = false;
		guiController.showPausePopup(false);
		guiController.showShop(false);
		if (doorController != null && doorController.PopupWasDisplayed)
		{
			guiController.hideDoorInteractionPopup();
			doorController.PopupWasDisplayed = false;
			guiController.showDoorInteractionButton(doorController.activeDoors != null);
		}
		guiController.showHud(true, GameState.Instance.timeChallenge, false);
	}

	public void togglePause()
	{
		if (GameState.Instance.pausedGame)
		{
			resumeGame();
		}
		else
		{
			pauseGame();
		}
	}
	#endregion

	public void toggleInteraction()
	{
		if (interactionController != null)
		{
			interactionController.startActiveInteraction();
		}
	}

	/// <summary>
	/// Everyplay's replay of the run, where recording is supported.
	/// </summary>
	public void playRecording()
	{
		AnalyticsController.reportEveryplayReplayClicked(Application.loadedLevelName);
		if (Everyplay.IsRecordingSupported())
		{
			Everyplay.PlayLastRecording();
		}
	}

	#region Leaving the level
	/// <summary>
	/// Plays this level again from the start, in free play.
	/// </summary>
	public void restartLevel()
	{
		leaveTo(Levels.Instance.getActiveLevel(), false);
	}

	public void restartTimeChallenge()
	{
		leaveTo(Levels.Instance.getActiveLevel(), true);
	}

	/// <summary>
	/// Plays the time challenge of the level a locked level requires.
	/// </summary>
	public void getTimeChallengeForThisLevel(LevelParams levelRequired)
	{
		leaveTo(levelRequired, true);
	}

	/// <summary>
	/// The door button: through an unlocked door to the next part, whose spawn point is that door;
	/// a locked one opens its popup.
	/// </summary>
	public void openDoors()
	{
		if (doorController == null || doorController.activeDoors == null)
		{
			return;
		}
		LevelParams target = doorController.activeDoors.levelToOpen;
		if (Levels.Instance.getLevelPrefs(target).unlocked)
		{
			leaveTo(target, false);
		}
		else
		{
			doorController.showUnlockPopup(target);
		}
	}

	/// <summary>
	/// Buys a locked level with gems and goes there; without enough gems the shop opens.
	/// </summary>
	public void unlockLevel(int gemCost, LevelParams levelToUnlock)
	{
		if (PrefsKeysMain.getGems(0) >= gemCost)
		{
			PrefsKeysMain.addGems(-gemCost);
			LevelUnlockController.unlockLevel(gemCost, levelToUnlock);
			leaveTo(levelToUnlock, false);
		}
		else
		{
			openShop();
		}
	}

	/// <summary>
	/// Back to the character screen, as multiplayer's quit does.
	/// </summary>
	public void exitToMenu()
	{
		leave();
		Levels.Instance.unloadLevel();
		Application.LoadLevel(SceneManager.catCustomization);
	}

	void leaveTo(LevelParams level, bool timeChallenge)
	{
		leave();
		Levels.Instance.loadLevel(level, true, timeChallenge);
	}

	/// <summary>
	/// Time runs again and the level's play time is saved before the scene goes.
	/// </summary>
	void leave()
	{
		timeChallengeRunning = false;
		Time.timeScale = 1f;
		AudioListener.pause = false;
		GameState.Instance.pausedGame = false;
		LevelStatsManager.Instance.stopCountingTimeAndSave();
		if (musicPlayer != null)
		{
			musicPlayer.stopMusic();
		}
	}
	#endregion

	/// <summary>
	/// The shop opens over the paused level; resuming closes it.
	/// </summary>
	public void openShop()
	{
		if (!GameState.Instance.pausedGame)
		{
			pauseGame();
		}
		guiController.showPausePopup(false);
		guiController.showShop(true);
	}

	/// <summary>
	/// The daily reward found in the level: its popup opens over the paused level; collecting it
	/// resumes (DailyBonusController).
	/// </summary>
	public void showDailyReward()
	{
		pauseGame();
		guiController.showPausePopup(false);
		guiController.showDailyBonus(DailyBonusController.DaysInRow);
	}

	#region Time challenge activators
	/// <summary>
	/// Standing at an activator in free play offers the time challenge; yes restarts the level in
	/// that mode.
	/// </summary>
	public void timeChallengeActivatorEntered()
	{
		if (GameState.Instance.timeChallenge || !gameStarted)
		{
			return;
		}
		GameState.Instance.timeChallengeStarting = true;
		guiController.showTip(true, false, Localization.Get("time challenge start"), 0f, startTimeChallengeFromTip);
	}

	public void timeChallengeActivatorLeft()
	{
		if (!GameState.Instance.timeChallengeStarting)
		{
			return;
		}
		GameState.Instance.timeChallengeStarting = false;
		guiController.hideTip();
	}

	void startTimeChallengeFromTip(object[] args)
	{
		restartTimeChallenge();
	}
	#endregion

	/// <summary>
	/// Saves whether the character upgrade is to be pushed, and which character, before leaving
	/// for the menu (TimeToUpgradeController decided it when the level loaded).
	/// </summary>
	public void saveTimeToUpgradePrefs()
	{
		TimeToUpgradeController.savePrefs();
	}

	/// <summary>
	/// Shares a screenshot of the run with the last time challenge's points.
	/// </summary>
	public void FBPressed()
	{
		AnalyticsController.reportFacebookShareClicked(Application.loadedLevelName);
		SocialControllerPro.Instance.setReceiver(this);
		SocialControllerPro.Instance.postFBScreenShot(string.Empty, Localization.Get("share title"), shareText(), string.Empty, true);
	}

	public void TWPressed()
	{
		AnalyticsController.reportTwitterShareClicked(Application.loadedLevelName);
		SocialControllerPro.Instance.setReceiver(this);
		SocialControllerPro.Instance.postTWScreenShot(string.Empty, Localization.Get("share title"), shareText());
	}

	/// <summary>
	/// A shared run pays the share reward that the record popup offered.
	/// </summary>
	public void postSuccess()
	{
		AnalyticsController.reportFacebookShareSuccess(Application.loadedLevelName);
		if (SocialRewardController.grantCurrentReward() != null)
		{
			AnalyticsController.reportFacebookShareRewarded(Application.loadedLevelName);
		}
	}

	public void authorizationFailed() { }
	public void postCanceled() { }
	public void postFailed() { }

	static string shareText()
	{
		return Localization.Get("share points") + " " + SocialControllerPro.Instance.getLastTimeChallengePoints();
	}
}
