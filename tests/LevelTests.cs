/*
 * Enters the House, HouseOne and Garden levels through EnterLevel and plays them by calling
 * GuiBindings methods, setting input axes and reporting trigger contacts. It then checks the
 * player object, MoveState, which panels are shown, Time.timeScale, and the prefs that each action
 * writes. Press calls a GuiBindings method and runs half a second so its effect can show. Tests
 * that need a single frame use Send and Step directly. The first-launch test resets
 * TutorialSingleton's private static before and after it runs, because a finished tutorial would
 * otherwise carry over into later tests in the same process.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// Playing a level (House), entered as the level chooser enters it: through Levels and the
/// loading screen.
/// </summary>
public class LevelTests : GameTest
{
	/// <summary>
	/// The tutorial ends once a run of the app (a static); each test is a new run.
	/// </summary>
	static void NewRunOfTheTutorial()
	{
		// Reflection writes the private static field. The null target marks it as static.
		typeof(TutorialSingleton).GetField("tutorialFinished", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, false);
	}

	static void Press(string method)
	{
		// The assert fails if no GuiBindings object takes the method. The half second lets the
		// resulting animations and panels settle.
		Assert.True(Host.Send("GuiBindings", method));
		Host.Run(0.5f);
	}

	[Fact]
	public void LevelStartsWithTheSelectedCatAndItsHat()
	{
		PrefsKeys.setSelectedStuff(PrefsKeys.StuffType.Hat, 0);
		GPGameServices.Instance.init();
		// Services are initialised first so the play-the-game achievement can be unlocked on
		// entry, which the assert at the end checks.
		Assert.True(Host.RunUntil(() => GPGameServices.Instance.isInited, 2f));
		EnterLevel(Scenes.House);

		Assert.Equal("House", Application.loadedLevelName);
		// Single play: the scene's networked objects are gone.
		Assert.Null(GameObject.Find("NetworkControllers"));
		// Unity's Vector3 == compares within a small tolerance, so a spawn placement with float
		// error still passes.
		Assert.True(Player.transform.position == GameObject.Find("SpawnPoint").transform.position);
		Assert.NotNull(Player.GetComponent<CharacterStats>().hatGrip.FindChild("hat"));
		Assert.Equal(2f, Player.rigidbody.mass);
		Assert.True(Shown("Points") && Shown("JumpButton") && !Shown("LoadingPanel") && !Shown("Timer"));
		// The music and the skybox (quality 2) come from the Resources folder that the start lists.
		Assert.True(GameObject.Find("Music").audio.isPlaying);
		Assert.Equal("175_full_clowning-around_0105", GameObject.Find("Music").audio.clip.name);
		Assert.Equal(Scenes.Skybox, RenderSettings.skybox.name);
		// The first entry counts as one play. A restart raises this to 2.
		Assert.Equal(1, PrefsKeys.getLevelKeyInt(Scenes.House, PrefsKeys.LevelKey.TimesPlayed));
		Assert.True(GooglePlayManager.instance.GetAchievement(AchievementsAndroid.ID_PLAY_THE_GAME).unlocked);
		Assert.Empty(Host.Exceptions);
	}

	/// <summary>
	/// On a first launch the first level waits, frozen, under the tutorial: each step shows its tip
	/// and reveals its button, moving on at a touch or by itself; then the combo tutorial's cutscene
	/// shows its tips and starts play.
	/// </summary>
	[Fact]
	public void FirstLaunchTutorialRevealsTheButtonsStepByStepThenStartsPlay()
	{
		NewRunOfTheTutorial();
		// With firstLaunch set, EnterLevel does not wait for gameplay, so the test waits for the
		// tutorial box itself.
		EnterLevel(Scenes.House, false, true);
		Assert.True(Host.RunUntil(() => Shown("TutorialBox"), 15f));
		Host.Run(0.5f);
		// The level is frozen under the tutorial: only the joystick is shown and the tip names it.
		Assert.Equal(0f, Time.timeScale);
		Assert.True(Shown("Joystick") && !Shown("JumpButton") && !Shown("Points"));
		Assert.Equal("tutorial joystick", GameObject.Find("TutorialText").GetComponent<UILabel>().text);

		// Each touch hides the joystick and reveals the next button, in the order jump, scratch,
		// interaction.
		foreach (string button in new[] { "JumpButton", "ScratchButton", "InteractionButton" })
		{
			Assert.True(Host.Send("TutorialTouch", "OnClick"));
			Host.Run(0.5f);
			Assert.True(Shown(button) && !Shown("Joystick"));
		}
		Assert.True(Host.Send("TutorialTouch", "OnClick"));
		// After the fourth touch the clock mark shows the step moving on by itself. Gameplay is
		// still off.
		Assert.True(GameObject.Find("TutorialClockMark").renderer.enabled);
		Assert.False(GameState.Instance.activeMainGameplay);

		// Time runs again once the combo cutscene starts, which can take up to 16 seconds.
		Assert.True(Host.RunUntil(() => GameState.Instance.cinematicAcive, 16f));
		Assert.Equal(1f, Time.timeScale);
		// The combo tutorial's tips, each closed with its OK as they come.
		UILabel tip = Object.FindObjectOfType<GameGUIController>().tipPopup.guiElements.tipText;
		foreach (string text in new[] { "Get points by destroying items", "Destroy group of objects to perform combo", "Break these vases" })
		{
			// Each tip gets up to 5 seconds to appear with its OK, and play stays off until the
			// last one is closed.
			Assert.True(Host.RunUntil(() => tip.text == text && Shown("TipOk"), 5f), text);
			Assert.False(GameState.Instance.activeMainGameplay);
			Assert.True(Host.Send("TipOk", "OnClick"));
		}
		Assert.True(Host.RunUntil(() => GameState.Instance.activeMainGameplay, 5f));
		Host.Run(0.5f);
		Assert.Null(GameObject.Find("TutorialSingleton"));
		// Finishing the tutorial clears the first-launch flag and removes TutorialSingleton.
		Assert.False(PrefsKeysMain.getFirstLaunch());
		Assert.True(Shown("Joystick") && Shown("JumpButton") && Shown("Points"));
		Assert.Empty(Host.Exceptions);
		// Reset again so that later tests do not start with a finished tutorial.
		NewRunOfTheTutorial();
	}

	[Fact]
	public void KeysWalkTheCatAndTheCameraFollows()
	{
		EnterLevel(Scenes.House);
		Vector3 start = Player.transform.position;

		Host.SetAxis("VerticalMain", 1f);
		// One second at full forward input moves the cat between 2.5 and 3.5 units along z. The
		// 0.2 seconds at zero let it stop.
		Host.Run(1f);
		Host.SetAxis("VerticalMain", 0f);
		Host.Run(0.2f);

		float walked = Player.transform.position.z - start.z;
		Assert.InRange(walked, 2.5f, 3.5f);
		Assert.False(MoveState.Instance.isMoving);
		// The camera rig sits exactly on the player after walking.
		Assert.True(GameObject.Find("Cameras").transform.position == Player.transform.position);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void JumpDoubleJumpAndLanding()
	{
		EnterLevel(Scenes.House);
		Rigidbody body = Player.rigidbody;

		Press("jumpPressed");
		Assert.True(MoveState.Instance.isFlying);
		// One press sets the upward speed to 5.
		Assert.Equal(5f, body.velocity.y);

		// Falling now; a second press soon after another pushes up again, a third does nothing.
		body.velocity = Vector3.zero;
		// Both presses arrive before a single Step. The speed then reads 5 once, not 10.
		Assert.True(Host.Send("GuiBindings", "jumpPressed"));
		Assert.True(Host.Send("GuiBindings", "jumpPressed"));
		Host.Step();
		Assert.Equal(5f, body.velocity.y);
		body.velocity = Vector3.zero;
		// After the double jump, a further press leaves the speed at 0.
		Press("jumpPressed");
		Assert.Equal(0f, body.velocity.y);

		// A collision with Floor while falling ends the flight and marks the cat grounded.
		body.velocity = new Vector3(0, -1, 0);
		Player.SendMessage("OnCollisionEnter", new Collision { collider = GameObject.Find("Floor").collider });
		Assert.False(MoveState.Instance.isFlying);
		Assert.True(MoveState.Instance.IsGrounded);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void ClimbsTheLadderAndStepsOffAtTheTop()
	{
		EnterLevel(Scenes.House);
		GameObject ladder = GameObject.Find("Ladder");

		// Entering the ladder's trigger switches to Climb and makes the body kinematic, so physics
		// doesn't pull it down.
		Touch("OnTriggerEnter", Player, ladder);
		Assert.Equal(MoveState.moveState.Climb, MoveState.Instance.currentMoveState);
		Assert.True(Player.rigidbody.isKinematic);

		Host.SetAxis("VerticalMain", 1f);
		Host.Run(1.5f);
		// After 1.5 seconds of climbing the height is between 1 and 2. Climbing then ends by
		// itself within 2 more seconds.
		Assert.InRange(Player.transform.position.y, 1f, 2f);
		Assert.True(Host.RunUntil(() => !MoveState.Instance.isClimbing, 2f));
		Host.SetAxis("VerticalMain", 0f);

		Assert.Equal(MoveState.moveState.Walk, MoveState.Instance.currentMoveState);
		Assert.False(MoveState.Instance.isClimbing);
		// At the top the cat is set at LadderExit, walks again, and is no longer kinematic.
		Assert.True(Player.transform.position == GameObject.Find("LadderExit").transform.position);
		Assert.False(Player.rigidbody.isKinematic);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void AttackPlaysAndPushesWhatItHits()
	{
		EnterLevel(Scenes.House);
		GameObject box = GameObject.Find("Box");

		int points = PointController.Instance.Points;
		Press("hitPressed");
		Assert.True(Player.GetComponent<AnimationManager>().isPlayingAttackAnimation);

		// The hit pushes the box along +z and scores 50 points.
		Assert.True(box.rigidbody.velocity.z > 0f);
		Assert.Equal(points + 50, PointController.Instance.Points);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void PauseFreezesTheLevelUntilResumed()
	{
		EnterLevel(Scenes.House);

		Press("pausePressed");
		// Pausing sets the time scale to 0, shows the pause popup and hides the points.
		Assert.Equal(0f, Time.timeScale);
		Assert.True(GameState.Instance.pausedGame);
		Assert.True(Shown("PausePopup") && !Shown("Points"));

		Press("resumePressed");
		Assert.Equal(1f, Time.timeScale);
		Assert.True(!Shown("PausePopup") && Shown("Points"));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void ExitToMenuSavesThePlayTime()
	{
		EnterLevel(Scenes.House);
		Host.Run(2f);

		// Leaving the level goes to catCustomization with time running and records House as the
		// door the player came from.
		Press("mainMenuPressed");

		Assert.Equal(SceneManager.catCustomization, Application.loadedLevelName);
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(PrefsKeys.LevelType.House, PrefsKeys.getDoorFrom().type);
		Assert.False(Levels.Instance.isLevelActive);
		// The level's prefs are reloaded, so the assert checks the saved time and not an in-memory
		// value.
		Levels.Instance.loadDataFromPrefs(Scenes.House);
		// The 2 seconds of play plus the half second of Press fall in the 2 to 3 range, both for
		// the level and in total.
		Assert.InRange(Levels.Instance.getLevelPrefs(Scenes.House).totalTime, 2f, 3f);
		Assert.InRange(PrefsKeysMain.getTotalTimePlayed(), 2f, 3f);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void RestartPlaysTheLevelAgainInFreePlay()
	{
		EnterLevel(Scenes.House);

		Press("restartPressed");
		Assert.True(Host.RunUntil(() => Application.loadedLevelName == "House" && GameState.Instance.activeMainGameplay, 15f));

		// A restart counts as a second play and stays out of the time challenge.
		Assert.Equal(2, PrefsKeys.getLevelKeyInt(Scenes.House, PrefsKeys.LevelKey.TimesPlayed));
		Assert.False(GameState.Instance.timeChallenge);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void RestartAsTimeChallengeStartsItsTimer()
	{
		EnterLevel(Scenes.House);

		Press("restartTimeChallengePressed");
		Assert.True(Host.RunUntil(() => Application.loadedLevelName == "House" && GameState.Instance.activeMainGameplay, 15f));

		Assert.True(GameState.Instance.timeChallenge);
		// A time challenge starts at TimeChallengeSpawnPoint instead of SpawnPoint and shows the
		// timer.
		Assert.True(Player.transform.position == GameObject.Find("TimeChallengeSpawnPoint").transform.position);
		Assert.True(Shown("Timer"));
		Host.Run(10.5f);
		Assert.Equal("00:49", GameObject.Find("TimerLabel").GetComponent<UILabel>().text);
		// Starting a time challenge counts once under TimeChallengesStarted.
		Assert.Equal(1, PrefsKeys.getLevelKeyInt(Scenes.House, PrefsKeys.LevelKey.TimeChallengesStarted));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void ShopOpensOverThePausedLevel()
	{
		EnterLevel(Scenes.House);

		Press("shopPressed");

		// The shop pauses the level and replaces the pause popup.
		Assert.True(GameState.Instance.pausedGame);
		Assert.True(Shown("ShopPopup") && !Shown("PausePopup"));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void OpenDoorShowsItsButtonAndLeadsToTheNextPartAtThatDoor()
	{
		EnterLevel(Scenes.HouseOne);

		// Standing in an open door's trigger shows the door button, and pressing it loads the part
		// behind that door.
		Touch("OnTriggerEnter", Player, GameObject.Find("DoorToHouse_1_1"));
		Host.Run(0.5f);
		Assert.True(Shown("DoorButton"));

		Press("doorsPressed");
		Assert.True(Host.RunUntil(() => Application.loadedLevelName == "HouseUpstairs" && GameState.Instance.activeMainGameplay, 15f));

		// The player arrives at the spawn matching the door taken.
		Assert.True(Player.transform.position == GameObject.Find("SpawnFromHouse_1_0").transform.position);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void LockedDoorOpensItsPopupOnceAndPauses()
	{
		EnterLevel(Scenes.House);
		GameObject door = GameObject.Find("DoorToGarden_0_0");

		Touch("OnTriggerEnter", Player, door);
		Host.Run(0.5f);
		Assert.True(Shown("LockedDoorPopup"));
		// The time scale is checked against a bound, not 0, and the popup names the level behind
		// the door.
		Assert.True(GameState.Instance.pausedGame && Time.timeScale < 0.001f);
		Assert.Equal("Garden 0", GameObject.Find("LevelName").GetComponent<UILabel>().text);

		Press("resumePressed");
		Assert.False(Shown("LockedDoorPopup"));
		// Leaving and entering again does not reopen the popup: the door button shows instead.
		Touch("OnTriggerExit", Player, door);
		Touch("OnTriggerEnter", Player, door);
		Host.Run(0.5f);
		Assert.False(Shown("LockedDoorPopup"));
		Assert.True(Shown("DoorButton"));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void PartyHatInTheGardenIsWornAndKeptAndComesOnlyOnce()
	{
		EnterLevel(Scenes.Garden);

		// Picking up the hat unlocks hat 2, selects it and puts it on the cat. The pickup is gone
		// half a second later.
		Touch("OnTriggerEnter", Player, GameObject.Find("PartyHat"));
		Assert.NotNull(Player.GetComponent<CharacterStats>().hatGrip.FindChild("hat"));
		Assert.True(PrefsKeys.getStuffParams(PrefsKeys.StuffType.Hat, 2).unlocked);
		Assert.Equal(2, PrefsKeys.getSelectedStuff(PrefsKeys.StuffType.Hat));
		Host.Run(0.5f);
		Assert.Null(GameObject.Find("PartyHat"));

		// The Garden is loaded again, and the hat does not come back.
		Levels.Instance.loadLevel(Scenes.Garden, true, false);
		Host.Step();
		Assert.True(Host.RunUntil(() => Player != null && GameState.Instance.activeMainGameplay, 15f));
		Assert.Null(GameObject.Find("PartyHat"));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void LockedLevelIsBoughtWithGemsOrTheShopOpens()
	{
		EnterLevel(Scenes.House);
		InputController input = Object.FindObjectOfType<InputController>();

		// With no gems to pay, the shop opens instead.
		input.unlockLevel(30, Scenes.Garden);
		Host.Run(0.5f);
		Assert.True(Shown("ShopPopup"));

		PrefsKeysMain.setGems(50);
		// 50 gems minus the price of 30 leaves 20, and the Garden then loads unlocked.
		input.unlockLevel(30, Scenes.Garden);
		Assert.True(Host.RunUntil(() => Application.loadedLevelName == "Garden" && GameState.Instance.activeMainGameplay, 15f));
		Assert.Equal(20, PrefsKeysMain.getGems());
		Assert.True(Levels.Instance.getLevelPrefs(Scenes.Garden).unlocked);
		Assert.Empty(Host.Exceptions);
	}
}
