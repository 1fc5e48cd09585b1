using System.Collections.Generic;
using UnityEngine;
using WellFired;

/// <summary>
/// The level scenes: the House ("House"), House 1's upstairs part ("HouseUpstairs"), the Garden
/// ("Garden") and the House by night ("HouseNight"); each level of the catalogue plays on one of
/// them. A level's builder makes what its scripts look up: the gameflow with its initializer, spawn points, input, movement and cameras, the HUD with its popups, the
/// interaction hub, doors, a ladder, a time-challenge activator, the floor, the replay frame, the
/// upgrade nag's panel, an info popup, the first level's tutorial, the Garden's pickups and the
/// networked objects, which single play removes (AddNetworkObjects). The game's one catalogue of levels,
/// characters and accessories is filled here (FillCatalogues), for the boot and for a scene opened on
/// its own.
/// Buttons answer "send GuiBindings &lt;pausePressed|resumePressed|jumpPressed|...&gt;"; the tip's TipOk, TipYes
/// and TipNo and the daily bonus's CollectButton answer OnClick.
/// </summary>
public static partial class Scenes
{
	public const int PlayerLayer = 15;
	public const string Skybox = "mount_ice";
	public const int LadderLayer = 9;
	public const int GroundLayer = 10;

	public static readonly LevelParams House = new LevelParams(PrefsKeys.LevelType.House, 0, 0);
	public static readonly LevelParams Garden = new LevelParams(PrefsKeys.LevelType.Garden, 0, 0);
	public static readonly LevelParams HouseOne = new LevelParams(PrefsKeys.LevelType.House, 1, 0);
	public static readonly LevelParams Upstairs = new LevelParams(PrefsKeys.LevelType.House, 1, 1);
	public static readonly LevelParams HouseNight = new LevelParams(PrefsKeys.LevelType.House, GameModeController.NIGHT_LEVELS_START, 0);

	static partial void RegisterLevels()
	{
		Host.RegisterScene("House", () => BuildLevel(House, new[] { Upstairs, Garden }, Upstairs));
		Host.RegisterScene("HouseUpstairs", () => BuildLevel(Upstairs, new[] { HouseOne }, HouseOne));
		Host.RegisterScene("Garden", () => BuildLevel(Garden, new[] { House }, House));
		Host.RegisterScene("HouseNight", () => BuildLevel(HouseNight, new[] { House }, House));
	}

	/// <summary>
	/// The one catalogue of the game, kept for the whole run: its levels, characters and
	/// accessories. Each part is filled once, when it is empty.
	/// </summary>
	static partial void FillCatalogues(Levels levels, MainCharacters characters, StuffSingleton stuff)
	{
		FillLevelCatalogue(levels);
		FillCharacterCatalogue(characters);
		FillStuffCatalogue(stuff);
	}

	/// <summary>
	/// The catalogue, numbered as the game's code names its levels: by day House 0, Garden 0, House 1
	/// (two parts; its upstairs is open), Garden 2 to 4; by night, from 1000, House 1000 and 1001,
	/// Garden 1000 and 1002 to 1004. Each level opens with a star of the one before it (House 0 is
	/// open) or for 30 gems, its night twin with three. The Houses play on "House" (House 1's upstairs
	/// on "HouseUpstairs"), the night Houses on "HouseNight", the Gardens on "Garden". Levels that a
	/// test or an earlier scene already put in are kept.
	/// </summary>
	public static void FillLevelCatalogue(Levels levels)
	{
		if (levels.levels == null)
			levels.levels = new List<LevelData>();
		LevelParams[] day = { House, Garden, HouseOne, Level(PrefsKeys.LevelType.Garden, 2), Level(PrefsKeys.LevelType.Garden, 3), Level(PrefsKeys.LevelType.Garden, 4) };
		LevelParams[] night = { HouseNight, Level(PrefsKeys.LevelType.Garden, 1000), Level(PrefsKeys.LevelType.House, 1001), Level(PrefsKeys.LevelType.Garden, 1002), Level(PrefsKeys.LevelType.Garden, 1003), Level(PrefsKeys.LevelType.Garden, 1004) };
		for (int i = 0; i < day.Length; i++)
		{
			AddLevel(levels, day[i], SceneOf(day[i]), i == 0, i + 1 < day.Length ? new[] { Unlocks(day[i + 1], 1), Unlocks(night[i], 3) } : new[] { Unlocks(night[i], 3) });
			if (i == 2)
				AddLevel(levels, Upstairs, "HouseUpstairs", true);
		}
		for (int i = 0; i < night.Length; i++)
			AddLevel(levels, night[i], SceneOf(night[i]), false);
		levels.firstLevelParams = House;
		levels.firstNightModeLevelParams = HouseNight;
		// Quick play makes its rooms in House 0 (so the daily bonus waits there too); upstairs is a
		// part of House 1, not a level of its own.
		for (int i = 0; i < levels.levels.Count; i++)
		{
			if (levels.levels[i].multiplayerParams != null)
				levels.levels[i].multiplayerParams.randomRoomProbability = i == levels.getLevelIndex(House) ? 1f : 0f;
		}
		levels.getLevelData(Upstairs).multiplayerParams.availableInMultiplayer = false;
	}

	static LevelParams Level(PrefsKeys.LevelType type, int number)
	{
		return new LevelParams(type, number, 0);
	}

	static string SceneOf(LevelParams level)
	{
		if (level.type == PrefsKeys.LevelType.Garden)
			return "Garden";
		return level.number >= GameModeController.NIGHT_LEVELS_START ? "HouseNight" : "House";
	}

	static RewardData Unlocks(LevelParams level, int stars)
	{
		return new RewardData { type = RewardData.RewardType.Level, levelParams = level, starsToUnlock = stars };
	}

	static void AddLevel(Levels levels, LevelParams level, string scene, bool open, params RewardData[] rewards)
	{
		if (levels.getLevelIndex(level) >= 0)
			return;
		LevelData data = new LevelData
		{
			displayName = level.type + " " + level.number, sceneName = scene, levelParams = level, unlockedByDefault = open, gems = 30,
			pointsOneStar = 1000, pointsTwoStar = 3000, pointsThreeStar = 6000, pointsForOneGold = 100, gemsOneStar = 1,
			gemsTwoStar = 2, gemsThreeStar = 3, levelPrefs = new LevelPrefs(), multiplayerParams = new MultiplayerLevelStats(),
			rewards = new List<RewardData>(rewards)
		};
		levels.levels.Add(data);
	}

	/// <summary>
	/// Three characters: Tom, free; Ginger, for gold; Shadow, for gems. Each is a playable cat.
	/// </summary>
	public static void FillCharacterCatalogue(MainCharacters characters)
	{
		if (characters.characters == null)
			characters.characters = new List<CharacterData>();
		if (characters.characters.Count > 0)
			return;
		characters.characters.Add(Character("Tom", 0, 0, 3f, 5f));
		characters.characters.Add(Character("Ginger", 1000, 0, 4f, 5.4f));
		characters.characters.Add(Character("Shadow", 0, 20, 5f, 6f));
	}

	static CharacterData Character(string name, int gold, int gems, float runSpeed, float jumpSpeed)
	{
		CharacterData cat = new CharacterData { displayName = name, gold = gold, gems = gems, characterPrefab = MakeCatPrefab(name), mass = 2f, lookatHeight = 0.3f };
		cat.stats._RUN_SPEED = runSpeed;
		cat.stats._JUMP_SPEED = jumpSpeed;
		cat.stats.climbUpSpeed = 1f;
		cat.stats.climbDownSpeed = 2f;
		cat.stats.MaxJumpFlyingTime = 1.5f;
		cat.attackStats.force = 100f;
		return cat;
	}

	/// <summary>
	/// Hats, glasses, collars and shoes; the party hat (hat 2) stays hidden until a reward unlocks it.
	/// </summary>
	public static void FillStuffCatalogue(StuffSingleton stuff)
	{
		if (stuff.hats == null || stuff.hats.Count == 0)
		{
			stuff.hats = new List<StuffData> { Stuff("Crown", 100, 0), Stuff("Cap", 0, 5), Stuff("Party hat", 300, 0) };
			stuff.glasses = new List<StuffData> { Stuff("Sunglasses", 150, 0) };
			stuff.collars = new List<StuffData> { Stuff("Bell collar", 50, 0) };
			stuff.shoes = new List<StuffData> { Shoes("Sneakers", 200, 0) };
			stuff.HATS_notVissibleByDefault = new[] { 2 };
		}
		stuff.collars = stuff.collars ?? new List<StuffData>();
		stuff.glasses = stuff.glasses ?? new List<StuffData>();
		stuff.shoes = stuff.shoes ?? new List<StuffData>();
		stuff.HATS_notVissibleByDefault = stuff.HATS_notVissibleByDefault ?? new int[0];
		stuff.COLLARS_notVissibleByDefault = stuff.COLLARS_notVissibleByDefault ?? new int[0];
		stuff.SHOES_notVissibleByDefault = stuff.SHOES_notVissibleByDefault ?? new int[0];
		stuff.GLASSES_notVissibleByDefault = stuff.GLASSES_notVissibleByDefault ?? new int[0];
	}

	static StuffData Stuff(string name, int gold, int gems)
	{
		GameObject prefab = Host.NewPrefab(name);
		return new StuffData { displayName = name, gold = gold, gems = gems, Prefab = prefab, CenterPoint = new[] { PrefabPart("Center", prefab, new Vector3(0, 0.1f, 0)) } };
	}

	/// <summary>
	/// A pair of shoes: one piece for each foot.
	/// </summary>
	static StuffData Shoes(string name, int gold, int gems)
	{
		StuffData data = Stuff(name, gold, gems);
		GameObject prefab = (GameObject)data.Prefab;
		ShoesList list = prefab.AddComponent<ShoesList>();
		list.frontLeft = PrefabPart("ShoeFrontLeft", prefab, Vector3.zero);
		list.frontRight = PrefabPart("ShoeFrontRight", prefab, Vector3.zero);
		list.backLeft = PrefabPart("ShoeBackLeft", prefab, Vector3.zero);
		list.backRight = PrefabPart("ShoeBackRight", prefab, Vector3.zero);
		data.CenterPoint = new[] { list.frontLeft, list.frontRight, list.backLeft, list.backRight };
		return data;
	}

	/// <summary>
	/// The kept catalogues, for a scene opened without the boot (a test, a developer's scene): made
	/// and filled where the boot did not.
	/// </summary>
	static void EnsureKeptObjects()
	{
		if (GameObject.Find("Levels") == null)
			new GameObject("Levels").AddComponent<Levels>();
		UnityEngine.Object.DontDestroyOnLoad(Levels.Instance.gameObject);
		FillCatalogues(Levels.Instance, MainCharacters.Instance, StuffSingleton.Instance);
	}

	/// <summary>
	/// One part of a level: doors to the given levels, and a spawn point for arriving from
	/// cameFrom's door.
	/// </summary>
	static void BuildLevel(LevelParams level, LevelParams[] doorsTo, LevelParams cameFrom)
	{
		EnsureKeptObjects();
		GameObject root = new GameObject("Level");
		new GameObject("GameState").AddComponent<GameState>();
		MoveState move = new GameObject("MoveState").AddComponent<MoveState>();
		move.canWalk = move.canJump = move.canDoubleJump = move.canRotate = move.canAttack = true;
		QualityController quality = new GameObject("QualityController").AddComponent<QualityController>();
		// Each quality level sees further: fog, far clip and the small props' (FoodLayer) culling distance.
		quality.qualityCullingMasks = new List<LayerMask> { 1 << FoodLayer };
		quality.iosSettings = quality.otherSettings = new List<QualityLevelParams>();
		quality.androidSettings = new List<QualityLevelParams>();
		// From quality 2 up a level shows its skybox.
		quality.skyboxName = Skybox;
		for (int i = 0; i < QualitySettings.names.Length; i++)
			quality.androidSettings.Add(new QualityLevelParams { sceneLoadTime = 1f, useCubemap = i >= 2, fogStart = 10f + 10f * i, fogEnd = 20f + 10f * i, cameraDistance = 30f + 10f * i, cullingDistances = new List<float> { 10f + 5f * i } });
		new GameObject("GameModeController").AddComponent<GameModeController>();
		new GameObject("GameplayResources").AddComponent<GameplayResources>();

		GameGUIController gui = BuildHud();
		PointController points = new GameObject("PointController").AddComponent<PointController>();
		points.guiController = gui;

		// Movement, cameras and input.
		GameObject movement = new GameObject("MovementController");
		MovementController moveController = movement.AddComponent<MovementController>();
		moveController.walkController = movement.AddComponent<WalkingController>();
		moveController.attackController = movement.AddComponent<AttackController>();
		moveController.attackController.layersToHit = 1;
		moveController.attackController.otherPlayerLayer = LayerMask.NameToLayer("OtherPlayers");
		moveController.attackController.layersToHitMultiplayer = 1 << moveController.attackController.otherPlayerLayer;
		moveController.camController = BuildCameras();

		GameObject flow = new GameObject("Gameflow");
		GameflowController gameflow = flow.AddComponent<GameflowController>();
		gameflow.moveController = moveController;
		gameflow.guiController = gui;
		gameflow.timeChallengeDuration = 60f;
		gameflow.timeToUpgrade = BuildUpgradePanel(gui.gameObject);

		GameObject inputObject = new GameObject("InputController");
		InputController input = inputObject.AddComponent<InputController>();
		input.moveController = moveController;
		input.gameflowController = gameflow;
		inputObject.AddComponent<KeyboardInputReceiver>().inputController = input;
		inputObject.AddComponent<TouchBindings>().inputController = input;
		GuiBindings bindings = new GameObject("GuiBindings").AddComponent<GuiBindings>();
		bindings.inputController = input;

		InteractionController interactions = new GameObject("InteractionController").AddComponent<InteractionController>();
		interactions.gameflow = gameflow;
		interactions.guiController = gui;
		interactions.moveController = moveController;
		gameflow.interactionController = interactions;

		// Where the character comes in.
		GameObject init = new GameObject("ObjectInitializer");
		ObjectInitializer initializer = init.AddComponent<ObjectInitializer>();
		initializer.characterInit = init.AddComponent<MainCharacterInitializer>();
		initializer.stuffInitializer = init.AddComponent<StuffInitializer>();
		initializer.characterInit.defaultSpawnPoint = Point("SpawnPoint", new Vector3(0, 0, 0));
		initializer.characterInit.timeChallengeSpawnPoint = Point("TimeChallengeSpawnPoint", new Vector3(0, 0, -5));
		CharacterSpawnPoint doorSpawn = Point("SpawnFrom" + cameFrom.makeString(), new Vector3(8, 0, 0)).gameObject.AddComponent<CharacterSpawnPoint>();
		doorSpawn.cameFromLevel = cameFrom;
		initializer.characterInit.doorSpawnPoints = new List<CharacterSpawnPoint> { doorSpawn };
		gameflow.initializer = initializer;

		GameObject music = new GameObject("Music");
		music.AddComponent<AudioSource>().loop = true;
		gameflow.musicPlayer = music.AddComponent<MusicPlayer>();

		// The floor, doors, a ladder and the time challenge's clock.
		GameObject floor = new GameObject("Floor");
		floor.layer = GroundLayer;
		floor.AddComponent<BoxCollider>().size = new Vector3(40, 1, 40);

		GameObject doorsRoot = new GameObject("Doors");
		DoorController doors = doorsRoot.AddComponent<DoorController>();
		doors.playerLayer = 1 << PlayerLayer;
		doors.guiController = gui;
		gameflow.doorController = doors;
		for (int i = 0; i < doorsTo.Length; i++)
		{
			GameObject door = new GameObject("DoorTo" + doorsTo[i].makeString());
			door.transform.parent = doorsRoot.transform;
			door.transform.position = new Vector3(10, 0, i * 4);
			door.AddComponent<BoxCollider>().isTrigger = true;
			door.AddComponent<Doors>().levelToOpen = doorsTo[i];
		}

		GameObject ladderObject = new GameObject("Ladder");
		ladderObject.layer = LadderLayer;
		ladderObject.transform.position = new Vector3(-5, 0, 5);
		ladderObject.AddComponent<BoxCollider>().isTrigger = true;
		Ladder ladder = ladderObject.AddComponent<Ladder>();
		ladder.bottom = Point("LadderBottom", new Vector3(-5, 0, 5), ladderObject.transform);
		ladder.top = Point("LadderTop", new Vector3(-5, 3, 5), ladderObject.transform);
		ladder.topExit = Point("LadderExit", new Vector3(-5, 3, 6), ladderObject.transform);

		GameObject clock = new GameObject("TimeChallengeClock");
		clock.transform.position = new Vector3(-5, 0, -5);
		clock.AddComponent<BoxCollider>().isTrigger = true;
		TimeChallengeActivator activator = clock.AddComponent<TimeChallengeActivator>();
		activator.inner = new GameObject("ClockFace");
		activator.inner.transform.parent = clock.transform;
		gameflow.timeChallengeActivators = new[] { activator };

		GameObject box = new GameObject("Box");
		box.transform.position = new Vector3(0, 0, 1.5f);
		box.AddComponent<Rigidbody>().mass = 1f;
		box.AddComponent<BoxCollider>();
		PointsOnCollision boxPoints = box.AddComponent<PointsOnCollision>();
		boxPoints.PointsForMess = 50;
		boxPoints.instantPointsMask = 1 << PlayerLayer;

		// The daily bonus waits here when it is this level's turn: "send DailyBonusReward(Clone) OnTriggerEnter Player".
		GameObject reward = Host.NewPrefab("DailyBonusReward");
		reward.AddComponent<SphereCollider>().isTrigger = true;
		reward.AddComponent<DailyBonusCollectible>();
		DailyBonusSpawner bonus = new GameObject("DailyBonusSpawner").AddComponent<DailyBonusSpawner>();
		bonus.transform.position = new Vector3(3, 0, -3);
		bonus.dailyReward = reward;

		AddReplayer();
		AddScoreProps(root);
		AddInteractionProps(root);
		if (level.type == PrefsKeys.LevelType.Garden)
			AddGardenPickups(root.transform, initializer.stuffInitializer);
		if (level.makeString() == Levels.Instance.firstLevelParams.makeString())
			AddTutorial(root.transform, gui.gameObject);
		AddNetworkObjects(root);
	}

	/// <summary>
	/// The first level's tutorial, which the gameflow runs on a first launch and removes otherwise:
	/// its tip box over a black background, the touch layer that skips a step while it is live
	/// ("send TutorialTouch OnClick"), a mark on the time challenge's clock, and the combo tutorial: a
	/// cutscene that starts by itself, shows three tips and then starts play.
	/// </summary>
	static void AddTutorial(Transform level, GameObject hud)
	{
		GameObject tutorialObject = new GameObject("TutorialSingleton");
		tutorialObject.transform.parent = level;
		TutorialSingleton tutorial = tutorialObject.AddComponent<TutorialSingleton>();
		tutorial.BlackBackground = Sprite("TutorialBackground", hud);
		tutorial.BlackBackground.enabled = false;
		tutorial.tutorialInfoBoxAnimation = Panel("TutorialBox", hud, false);
		tutorial.TutorialTipPosition = Point("TutorialTip", Vector3.zero, tutorial.tutorialInfoBoxAnimation.transform);
		tutorial.TutorialText = Label("TutorialText", tutorial.TutorialTipPosition.gameObject);
		GameObject touch = new GameObject("TutorialTouch");
		touch.transform.parent = hud.transform;
		tutorial.TouchLayer = touch.AddComponent<BoxCollider>();
		tutorial.TouchLayer.enabled = false;
		touch.AddComponent<MenuButton>().click = tutorial.nextState;
		tutorial.clockRenderer = Point("TutorialClockMark", new Vector3(-5, 1, -5), level).gameObject.AddComponent<MeshRenderer>();
		tutorial.clockRenderer.enabled = false;
		tutorial.invokesToDisable = level.GetComponentsInChildren<TipInvoke>();

		Interaction combo = MakeInteraction("ComboTutorial", level, new Vector3(0, 0, 2), InteractionController.InteractionType.scratch);
		combo.startAutomatically = combo.ignoreCollision = true;
		combo.saveToPrefs = false;
		string[] steps = { "ComboTutorial_1", "ComboTutorial_2", "ComboTutorial_3", "finishComboTutorial" };
		for (int i = 0; i < steps.Length; i++)
		{
			CallCustomMethod step = Event<CallCustomMethod>(combo.sequence.gameObject, i * 3f, 0f);
			step.eventReceiver = tutorialObject;
			step.methodName = steps[i];
		}
		Event<CustomEndSequence>(combo.sequence.gameObject, 9.1f, 0f);
		tutorial.comboTutorialinteraction = combo;
	}

	/// <summary>
	/// The upgrade nag's panel, hidden until the gameflow opens it; "send GuiBindings
	/// mainMenuPressedWithForceCharacterUpgrade" takes the push to the character screen and
	/// UpgradeLater closes it.
	/// </summary>
	static TimeToUpgradeCharacter BuildUpgradePanel(GameObject hud)
	{
		PanelAnimationInfo panel = Panel("TimeToUpgrade", hud, false);
		TimeToUpgradeCharacter upgrade = panel.gameObject.AddComponent<TimeToUpgradeCharacter>();
		upgrade.panelAnimation = panel;
		Panel("UpgradeLater", panel.gameObject, true).gameObject.AddComponent<MenuButton>().click = upgrade.hide;
		return upgrade;
	}

	static Transform Point(string name, Vector3 position, Transform parent = null)
	{
		Transform t = new GameObject(name).transform;
		t.parent = parent;
		t.position = position;
		return t;
	}

	static CameraController BuildCameras()
	{
		GameObject rig = new GameObject("Cameras");
		CameraController cameras = rig.AddComponent<CameraController>();
		FollowPoint follow = rig.AddComponent<FollowPoint>();
		Transform pivot = Point("CameraPivot", new Vector3(0, 1, 0), rig.transform);
		Transform cam3 = Point("Camera3rdPerson", new Vector3(0, 1, -3), pivot);
		cam3.gameObject.tag = "MainCamera";
		cam3.gameObject.AddComponent<Camera>();
		cam3.gameObject.AddComponent<AudioListener>();
		cam3.gameObject.AddComponent<CameraCullingQuality>();
		MoveCamera3rdPerson third = rig.AddComponent<MoveCamera3rdPerson>();
		third.camTransform = cam3;
		third.lookAtPoint = Point("LookAt", new Vector3(0, 0.2f, 0), rig.transform);
		third.followingCameraPoint = follow;
		cameras.camera3Person = third;

		Transform cam1 = Point("Camera1stPerson", Vector3.zero, rig.transform);
		cam1.gameObject.AddComponent<Camera>().enabled = false;
		MoveCamera1stPerson first = cam1.gameObject.AddComponent<MoveCamera1stPerson>();
		first.camTransform = cam1;
		first.enabled = false;
		cameras.camera1Person = first;

		GameObject cinematic = new GameObject("CinematicCamera");
		cinematic.AddComponent<Camera>().enabled = false;
		cinematic.AddComponent<AudioListener>().enabled = false;
		cameras.cameraCinematic = cinematic.AddComponent<MoveCameraCinematic>();
		return cameras;
	}

	/// <summary>
	/// The HUD, shown or hidden by its panels, and the popups over it, hidden until opened. The
	/// loading screen covers the level until the gameflow hides it.
	/// </summary>
	static GameGUIController BuildHud()
	{
		GameObject root = new GameObject("GUI");
		root.AddComponent<UIRoot>();
		GameGUIController gui = root.AddComponent<GameGUIController>();
		GameGUIController.HudElements hud = new GameGUIController.HudElements();
		gui.hud = hud;
		hud.pointsPanel = Panel("Points", root, true);
		hud.pointsLabel = Label("PointsLabel", hud.pointsPanel.gameObject);
		hud.resourcesPanel = Panel("Resources", root, true);
		hud.goldLabel = Label("GoldLabel", hud.resourcesPanel.gameObject);
		hud.gemsLabel = Label("GemsLabel", hud.resourcesPanel.gameObject);
		hud.timerPanel = Panel("Timer", root, true);
		hud.timerLabel = Label("TimerLabel", hud.timerPanel.gameObject);
		hud.countdownPanel = Panel("Countdown", root, true);
		hud.countdownLabel = Label("CountdownLabel", hud.countdownPanel.gameObject);
		hud.singlePointsLabel = Label("SinglePointsLabel", root);
		hud.partialComboLabel = Label("PartialComboLabel", root);
		hud.completedComboLabel = Label("CompletedComboLabel", root);
		hud.joystick = Panel("Joystick", root, true);
		hud.jumpButton = Panel("JumpButton", root, true);
		hud.scratchButton = Panel("ScratchButton", root, true);
		hud.interactionButton = Panel("InteractionButton", root, true);
		hud.pauseButton = Panel("PauseButton", root, true);
		hud.doorButton = Panel("DoorButton", root, true);
		hud.loadingPanel = Panel("LoadingPanel", root, true);

		PanelAnimationInfo pausePanel = Panel("PausePopup", root, true);
		PausePopup pause = pausePanel.gameObject.AddComponent<PausePopup>();
		pause.elements = new PausePopup.GUIElements
		{
			backgroundAnimation = pausePanel,
			restartButtonAnimation = Panel("RestartButton", pausePanel.gameObject, true),
			mainMenuButtonAnimation = Panel("MainMenuButton", pausePanel.gameObject, true),
			returnButtonAnimation = Panel("ReturnButton", pausePanel.gameObject, true),
			closeButtonAnimation = Panel("CloseButton", pausePanel.gameObject, true),
		};
		pause.elements.restartPosition = pause.elements.restartButtonAnimation.transform;
		pause.elements.mainMenuPosition = pause.elements.mainMenuButtonAnimation.transform;
		pause.elements.returnPosition = pause.elements.returnButtonAnimation.transform;
		gui.pausePopup = pause;

		// The popup stays active while its panel is hidden, so that a tip switching to the next runs to its end.
		GameObject tipPopup = new GameObject("TipPopup");
		tipPopup.transform.parent = root.transform;
		PanelAnimationInfo tipPanel = Panel("Tip", tipPopup, true);
		TipController tip = tipPopup.AddComponent<TipController>();
		tip.guiElements = new TipPopup.tipGUI
		{
			tipText = Label("TipText", tipPanel.gameObject),
			backgroundAnimation = tipPanel,
			okAnimation = Panel("TipOk", tipPanel.gameObject, true),
			noAnimation = Panel("TipNo", tipPanel.gameObject, true),
			yesAnimation = Panel("TipYes", tipPanel.gameObject, true),
			timeChallengeSymbol = new GameObject("TipClock").AddComponent<UITexture>(),
		};
		tip.guiElements.timeChallengeSymbol.transform.parent = tipPanel.transform;
		tip.guiElements.okAnimation.gameObject.AddComponent<MenuButton>().click = tip.tipYesPressed;
		tip.guiElements.yesAnimation.gameObject.AddComponent<MenuButton>().click = tip.tipYesPressed;
		tip.guiElements.noAnimation.gameObject.AddComponent<MenuButton>().click = tip.tipNoPressed;
		gui.tipPopup = tip;

		PanelAnimationInfo lockedPanel = Panel("LockedDoorPopup", root, true);
		UnlockLevelPopup locked = lockedPanel.gameObject.AddComponent<UnlockLevelPopup>();
		locked.levelIconHouse = Sprite("IconHouse", lockedPanel.gameObject);
		locked.levelIconGarden = Sprite("IconGarden", lockedPanel.gameObject);
		locked.levelIconFloor1 = Sprite("IconFloor1", lockedPanel.gameObject);
		locked.levelIconFloor2 = Sprite("IconFloor2", lockedPanel.gameObject);
		locked.levelNumber = Label("LevelNumber", lockedPanel.gameObject);
		locked.levelToUnlockName = Label("LevelName", lockedPanel.gameObject);
		locked.levelToUnlockCost = Label("LevelCost", lockedPanel.gameObject);
		locked.pictures = PopupPictures(lockedPanel.gameObject);
		gui.unlockLevelPopup = locked;

		GameObject shop = new GameObject("ShopPopup");
		shop.transform.parent = root.transform;
		gui.shopPopup = shop.AddComponent<InAppGUIController>();

		PanelAnimationInfo dailyPanel = Panel("DailyBonusPopup", root, true);
		DailyBonusGUIController daily = dailyPanel.gameObject.AddComponent<DailyBonusGUIController>();
		daily.dailyBonusPanel = dailyPanel;
		daily.collectButton = Panel("CollectButton", dailyPanel.gameObject, true);
		daily.collectButton.gameObject.AddComponent<MenuButton>().click = daily.Collect;
		DailyBonusDays(daily, dailyPanel.gameObject);
		daily.title = Label("DailyTitle", dailyPanel.gameObject);
		daily.info = Label("DailyInfo", dailyPanel.gameObject);
		daily.buttonLabel = Label("CollectLabel", dailyPanel.gameObject);
		gui.dailyBonusPopup = daily;
		dailyPanel.gameObject.SetActive(false);

		// The info popup: text or a title, one of its pictures, and its Ok or Yes (InfoOk, InfoYes) runs its callback.
		PanelAnimationInfo infoPanel = Panel("InfoPopup", root, false);
		PopupInfo info = infoPanel.gameObject.AddComponent<PopupInfo>();
		info.elements = new PopupInfo.GUIElements
		{
			mainLabel = Label("InfoText", infoPanel.gameObject), titleBarText = Label("InfoTitle", infoPanel.gameObject),
			titleBar = Sprite("InfoTitleBar", infoPanel.gameObject), mainData = infoPanel, close = Panel("InfoClose", infoPanel.gameObject, false),
			yes = Panel("InfoYes", infoPanel.gameObject, false), no = Panel("InfoNo", infoPanel.gameObject, false), ok = Panel("InfoOk", infoPanel.gameObject, false),
			pictures = PopupPictures(infoPanel.gameObject),
		};
		info.elements.ok.gameObject.AddComponent<MenuButton>().click = info.callbackIfExist;
		info.elements.yes.gameObject.AddComponent<MenuButton>().click = info.callbackIfExist;

		// The tip, the locked-door popup and the shop set themselves up when they first run, so they
		// start open under the loading screen and close with it; the others start closed.
		pausePanel.gameObject.SetActive(false);
		return gui;
	}

	/// <summary>The end screen's replay frame, which shows the recording's thumbnail with its play button.</summary>
	static void AddReplayer()
	{
		EveryplayReplayer replayer = new GameObject("EveryplayReplayer").AddComponent<EveryplayReplayer>();
		EPFrame frame = MenuChild(replayer.gameObject, "ReplayFrame").AddComponent<EPFrame>();
		frame.frame = frame.gameObject.AddComponent<UITexture>();
		frame.replayPanel = MenuChild(frame.gameObject, "ReplayPanel");
		MenuClick(frame.replayPanel, "EveryplayFeedButton", frame.replayPanel.AddComponent<EPHelper>().everyplayLink);
		frame.replayPanel.SetActive(false);
		replayer.frames = new[] { frame };
		replayer.frame = frame;
	}

	static PanelAnimationInfo Panel(string name, GameObject parent, bool active)
	{
		GameObject go = MenuChild(parent, name);
		go.AddComponent<UIPanel>();
		PanelAnimationInfo panel = go.AddComponent<PanelAnimationInfo>();
		go.SetActive(active);
		return panel;
	}

	static UILabel Label(string name, GameObject parent)
	{
		return MenuChild(parent, name).AddComponent<UILabel>();
	}

	/// <summary>A popup's pictures, one for each picture type ("Picture_NewLevelUnlocked_Garden_0"), hidden until shown.</summary>
	static PopupInfo.PopupPictures[] PopupPictures(GameObject popup)
	{
		List<PopupInfo.PopupPictures> pictures = new List<PopupInfo.PopupPictures>();
		foreach (PopupInfo.infoPopupPictureType type in System.Enum.GetValues(typeof(PopupInfo.infoPopupPictureType)))
		{
			if (type != PopupInfo.infoPopupPictureType.None)
			{
				GameObject picture = MenuChild(popup, "Picture_" + type);
				picture.AddComponent<UITexture>();
				picture.SetActive(false);
				pictures.Add(new PopupInfo.PopupPictures { Picture = picture, pictureType = type });
			}
		}
		return pictures.ToArray();
	}

	static UISprite Sprite(string name, GameObject parent)
	{
		return MenuChild(parent, name).AddComponent<UISprite>();
	}

	/// <summary>
	/// A playable cat: a body on the player layer, tagged Player, with its stats, animations,
	/// collision handling, interaction parts and the grips its accessories hang on.
	/// </summary>
	public static GameObject MakeCatPrefab(string name)
	{
		GameObject cat = Host.NewPrefab(name);
		cat.tag = "Player";
		cat.layer = PlayerLayer;
		cat.AddComponent<Rigidbody>();
		cat.AddComponent<CapsuleCollider>();
		CharacterStats stats = cat.AddComponent<CharacterStats>();
		stats.walkStats = cat.AddComponent<WalkingStats>();
		stats.walkStats.data = new WalkingStatsSerializable();
		stats.attackStats = cat.AddComponent<AttackStats>();
		stats.characterRenderer = PrefabPart("Body", cat, Vector3.zero).gameObject.AddComponent<SkinnedMeshRenderer>();
		stats.hatGrip = PrefabPart("HatGrip", cat, new Vector3(0, 0.4f, 0.2f));
		stats.glassesGrip = PrefabPart("GlassesGrip", cat, new Vector3(0, 0.3f, 0.3f));
		stats.collarGrip = PrefabPart("CollarGrip", cat, new Vector3(0, 0.2f, 0.2f));
		stats.shoesFrontLeft = PrefabPart("ShoeFrontLeft", cat, Vector3.zero);
		stats.shoesFrontRight = PrefabPart("ShoeFrontRight", cat, Vector3.zero);
		stats.shoesBackLeft = PrefabPart("ShoeBackLeft", cat, Vector3.zero);
		stats.shoesBackRight = PrefabPart("ShoeBackRight", cat, Vector3.zero);
		cat.AddComponent<Animation>();
		WalkAnimations walk = cat.AddComponent<WalkAnimations>();
		walk.idle = "idle";
		walk.walk = "walk";
		walk.run = "run";
		walk.jump = "jump";
		walk.climbMiddle = "climb";
		walk.attackAnimations = new List<string> { "attack" };
		cat.AddComponent<AnimationManager>().walking = walk;
		CollisionHandler collisions = cat.AddComponent<CollisionHandler>();
		collisions.groundMask = 1 << GroundLayer;
		collisions.climbMask = 1 << LadderLayer;
		InteractionStats interactions = cat.AddComponent<InteractionStats>();
		interactions.interactionsAvailable = new List<InteractionController.InteractionType> { InteractionController.InteractionType.scratch, InteractionController.InteractionType.eat, InteractionController.InteractionType.climb };
		interactions.interactionHandle = stats.collarGrip;
		InteractionAnimations interactionAnimations = cat.AddComponent<InteractionAnimations>();
		interactionAnimations.scratchMiddle = "scratch";
		interactionAnimations.eatMiddle = "eat";
		cat.AddComponent<InteractionAnimationManager>().interaction = interactionAnimations;
		cat.AddComponent<CharacterAnimationSounds>();
		// Its walk's steps (animation events) sound on the floor.
		cat.AddComponent<Footsteps>().groundType = Footsteps.GroundType.Floor;
		return cat;
	}

	static Transform PrefabPart(string name, GameObject parent, Vector3 localPosition)
	{
		Transform part = Host.NewPrefab(name).transform;
		part.parent = parent.transform;
		part.localPosition = localPosition;
		return part;
	}
}
