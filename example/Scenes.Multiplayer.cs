using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The multiplayer scenes: the game select menu (MultiplayerSelection), the networked objects that a
/// level's scene holds (the round cycle, its HUD, spawn points, the local cat's spawner) and the
/// networked cats that PhotonNetwork.Instantiate makes. Buttons answer "send &lt;button&gt; OnClick".
/// </summary>
public static partial class Scenes
{
	/// <summary>Spawn points in a networked level: one for each player a room can hold.</summary>
	public const int NetworkSpawnPoints = 6;

	static partial void RegisterMultiplayer()
	{
		Host.RegisterScene(SceneManager.multiplayerGameSelect, BuildMultiplayerSelection);
	}

	/// <summary>
	/// The multiplayer menu (quick play, custom game popups with the level tiles, the shop), the room
	/// connection with its dialogs, and the connection indicators; the networked cats are registered.
	/// Buttons: QuickPlayButton, JoinCustomGameButton, CreateCustomGameButton, ShopButton, BackButton;
	/// in the popups CreateGameButton, CloseCreatePopupButton, FreerunToggle, PrivateToggle,
	/// "BuyLevelButton &lt;level&gt;", JoinGameButton, CloseJoinPopupButton; CloseShopButton,
	/// ConnectionDialogOkButton, ReconnectYesButton, ReconnectNoButton.
	/// </summary>
	static void BuildMultiplayerSelection()
	{
		RegisterNetworkCats();

		GameObject menu = new GameObject("MultiplayerMenu");
		MultiplayerMenuController controller = menu.AddComponent<MultiplayerMenuController>();
		MultiplayerMenuGUIController gui = menu.AddComponent<MultiplayerMenuGUIController>();
		controller.guiController = gui;
		gui.multiplayerController = controller;
		gui.connectionIcon = MenuChild(menu, "ConnectionIcon").AddComponent<UISprite>();
		gui.connectionStatusLabel = MenuChild(menu, "ConnectionStatusLabel").AddComponent<UILabel>();

		GameObject main = MenuChild(menu, "MainPanel");
		gui.mainPanelAnimations = new[] { main.AddComponent<PanelAnimationInfo>() };
		gui.NicknameInput = MpInput(main, "NicknameInput");
		gui.nameInput = gui.NicknameInput.label;
		UIInputPrefs nickname = gui.NicknameInput.gameObject.AddComponent<UIInputPrefs>();
		nickname.SaveAs = "PlayerNickname";
		gui.NicknameInput.value = "Player";
		gui.InvalidNickname = MenuChild(main, "InvalidNickname").AddComponent<InvalidInputMessageController>();
		MenuClick(main, "QuickPlayButton", gui.quickPlayPressed);
		gui.joinCustomGameButton = MenuClick(main, "JoinCustomGameButton", gui.joinCustomGamePressed);
		gui.createCustomGameButton = MenuClick(main, "CreateCustomGameButton", gui.createCustomGamePressed);
		MenuClick(main, "ShopButton", gui.openShop);
		MenuClick(main, "BackButton", gui.backPressed);

		GameObject create = MenuChild(menu, "CreateGamePopup");
		gui.customGameCreatePopupAnimationPanel = create.AddComponent<PanelAnimationInfo>();
		gui.CreateRoomNameLabel = MpInput(create, "CreateRoomNameInput");
		gui.InvalidCreateRoomName = MenuChild(create, "InvalidCreateRoomName").AddComponent<InvalidInputMessageController>();
		gui.gameMode = MenuChild(create, "GameMode");
		gui.gameModeLabel = gui.gameMode.AddComponent<UILabel>();
		gui.FreerunToggle = MenuChild(gui.gameMode, "FreerunToggle").AddComponent<UIToggle>();
		gui.FreerunToggle.listeners.Add(gui.gameModeValueChanged);
		gui.FreerunToggle.listeners.Add(gui.showFreerunInfoLabel);
		gui.gameType = MenuChild(create, "GameType");
		gui.gameTypeLabel = gui.gameType.AddComponent<UILabel>();
		gui.PrivateToggle = MenuChild(gui.gameType, "PrivateToggle").AddComponent<UIToggle>();
		gui.PrivateToggle.listeners.Add(gui.gameTypeValueChanged);
		gui.publicGameFreerunInfo = MenuChild(create, "FreerunInfo");
		gui.CreateGameButton = MenuClick(create, "CreateGameButton", gui.createGamePressed);
		MenuClick(create, "CloseCreatePopupButton", gui.closeCustomGameCreatePopup);
		gui.LevelSelectorGrid = MenuChild(create, "LevelGrid").AddComponent<UICenterOnChild>();
		if (Levels.Instance != null)
		{
			foreach (LevelData level in Levels.Instance.levels)
			{
				if (level.multiplayerParams != null && level.multiplayerParams.availableInMultiplayer)
				{
					AddLevelTile(gui, level.levelParams);
				}
			}
		}
		create.SetActive(false);

		GameObject join = MenuChild(menu, "JoinGamePopup");
		gui.customGameJoinPopupAnimationPanel = join.AddComponent<PanelAnimationInfo>();
		gui.JoinRoomNameLabel = MpInput(join, "JoinRoomNameInput");
		gui.InvalidJoinRoomName = MenuChild(join, "InvalidJoinRoomName").AddComponent<InvalidInputMessageController>();
		MenuClick(join, "JoinGameButton", gui.joinGamePressed);
		MenuClick(join, "CloseJoinPopupButton", gui.closeCustomGameJoinPopup);
		join.SetActive(false);

		GameObject shop = MenuChild(menu, "Shop");
		shop.AddComponent<PanelAnimationInfo>();
		shop.AddComponent<MenuStartsHidden>();
		gui.shop = shop.AddComponent<InAppGUIController>();
		MenuClick(shop, "CloseShopButton", gui.closeShop);

		// An ad as the menu opens; after a room error it waits, so that joining a room cancels it.
		new GameObject("AdDisplayer").AddComponent<AdDisplayer>().adDelay = 3f;

		GameObject rooms = new GameObject("RoomConnection");
		RoomConnectionController connection = rooms.AddComponent<RoomConnectionController>();
		rooms.AddComponent<RoomConnector>();

		GameObject dialog = new GameObject("ConnectionDialog");
		connection.ConnectionDialog = dialog.AddComponent<ConnectionDialog>();
		connection.ConnectionDialog.MessageLabel = MenuChild(dialog, "Message").AddComponent<UILabel>();
		connection.ConnectionDialog.LoadingIndicator = MenuChild(dialog, "Loading");
		MenuClick(dialog, "ConnectionDialogOkButton", connection.ConnectionDialog.Hide);
		dialog.SetActive(false);

		GameObject reconnect = new GameObject("ReconnectDialog");
		reconnect.AddComponent<PanelAnimationInfo>();
		reconnect.AddComponent<MenuStartsHidden>();
		connection.ReconnectDialog = reconnect.AddComponent<ReconnectDialog>();
		connection.ReconnectDialog.MsgLabel = MenuChild(reconnect, "Message").AddComponent<UILabel>();
		MenuClick(reconnect, "ReconnectYesButton", connection.ReconnectDialog.TryLoadLevel);
		MenuClick(reconnect, "ReconnectNoButton", connection.ReconnectDialog.Hide);

		GameObject status = new GameObject("ConnectionStatus");
		MenuChild(status, "Icon").AddComponent<UISprite>();
		MenuChild(status, "Label").AddComponent<UILabel>();
		status.AddComponent<ConnectionStatus>();
		GameObject simpleStatus = new GameObject("ConnectionSimpleStatus");
		MenuChild(simpleStatus, "Label").AddComponent<UILabel>();
		simpleStatus.AddComponent<ConnectionSimpleStatus>();
	}

	/// <summary>A level's tile in the create popup's grid, with its buy button; a tap centres the grid on it.</summary>
	static void AddLevelTile(MultiplayerMenuGUIController gui, LevelParams level)
	{
		GameObject tile = MenuChild(gui.LevelSelectorGrid.gameObject, "Level " + level.makeString());
		tile.AddComponent<MenuButton>().click = () => gui.LevelSelectorGrid.CenterOn(tile.transform);
		MultiplayerLevelData data = tile.AddComponent<MultiplayerLevelData>();
		data.level = level;
		data.buttonSprite = tile.AddComponent<UISprite>();
		data.houseNumber = MenuChild(tile, "HouseNumber").AddComponent<UILabel>();
		data.levelIcon = MenuChild(tile, "Icon").AddComponent<UISprite>();
		data.levelIcon.spriteName = "level_" + level.makeString();
		data.levelName = MenuChild(tile, "Name").AddComponent<UILabel>();
		GameObject buy = MenuClick(tile, "BuyLevelButton " + level.makeString(), () => gui.buyCurrentLevel(data));
		data.buyLevelButton = buy.AddComponent<PanelAnimationInfo>();
		data.unlockPrice = MenuChild(buy, "Price").AddComponent<UILabel>();
	}

	/// <summary>
	/// The networked objects of a level's scene, for the level's builder to add under a root of the level,
	/// all on "NetworkControllers": the round cycle (state machine, timer, countdown, round timer,
	/// leaderboard, summary, player list, lock, idle kick, reset, spawning, skins, the room's connection
	/// handler), the spawn points, the local cat's spawner with its ping checker, the multiplayer
	/// gameflow with its quit panel (QuitGameButton, ResumeGameButton), and the
	/// MultiplayerSceneInitializer, which removes "NetworkControllers" in single player and otherwise
	/// strips single play: it needs the level's GameflowController,
	/// DoorController, InteractionController and EveryplayReplayer, and takes the level's single-player
	/// quests with them. The level's "Controllers" child, if it has one, is switched on once the local cat
	/// is in; the HUD's timer label counts the round when the level has a GameGUIController.
	/// </summary>
	static void AddNetworkObjects(GameObject level)
	{
		GameObject network = MenuChild(level, "NetworkControllers");
		network.AddComponent<PhotonView>();
		network.AddComponent<NetworkPlayerList>();
		// Before the state machine, so that their Starts, which hide them until a countdown or a round,
		// run first; the round timer brings its NetworkTimer.
		network.AddComponent<Countdown>();
		RoundTimer timer = network.AddComponent<RoundTimer>();
		GameGUIController hud = UnityEngine.Object.FindObjectOfType<GameGUIController>();
		timer.TimerLabel = hud != null && hud.hud != null && hud.hud.timerLabel != null ? hud.hud.timerLabel : MenuChild(network, "RoundTimerLabel").AddComponent<UILabel>();
		network.AddComponent<NetworkGameStateMachine>();
		network.AddComponent<PlayerLock>();
		network.AddComponent<NetworkGameStateController>();
		network.AddComponent<NetworkGameStateHandler>();
		network.AddComponent<NetworkReset>();
		network.AddComponent<NetworkSpawnController>();
		network.AddComponent<NetworkIdleKick>();
		network.AddComponent<RoomConnectionHandler>();
		NetworkCatMaterialManager skins = network.AddComponent<NetworkCatMaterialManager>();
		for (int i = 0; i < NetworkSpawnPoints; i++)
		{
			skins.CatMaterials.Add(new Material(Shader.Find("Diffuse")) { name = "CatSkin" + i });
		}

		Leaderboard leaderboard = network.AddComponent<Leaderboard>();
		leaderboard.LeaderboardPanel = MenuChild(network, "LeaderboardPanel");
		leaderboard.EntryContainer = leaderboard.LeaderboardPanel.transform;
		GameObject entry = Host.NewPrefab("LeaderboardEntry");
		LeaderboardEntry entryLabels = entry.AddComponent<LeaderboardEntry>();
		entryLabels.name = MenuChild(entry, "Name").AddComponent<UILabel>();
		entryLabels.name.height = 20;
		entryLabels.points = MenuChild(entry, "Points").AddComponent<UILabel>();
		leaderboard.LeaderboardEntryPrefab = entry;

		RoundSummary summary = network.AddComponent<RoundSummary>();
		GameObject summaryPanel = MenuChild(network, "RoundSummaryPanel");
		summary.SummaryPanel = summaryPanel.AddComponent<PanelAnimationInfo>();
		summary.SpawnSummaryEntryParent = MenuChild(summaryPanel, "Entries").transform;
		summary.SummaryEntryPrefab = SummaryEntryPrefab();

		for (int i = 0; i < NetworkSpawnPoints; i++)
		{
			GameObject point = MenuChild(network, "NetworkSpawnPoint" + i);
			point.transform.position = new Vector3(i * 2f, 0f, 0f);
			point.AddComponent<PhotonView>();
			point.AddComponent<NetworkSpawnPoint>();
		}

		// The level's bounds: a cat of mine that leaves them ("send SafetyVolume OnTriggerExit Player") is put back at its spawn point.
		GameObject safety = MenuChild(network, "SafetyVolume");
		BoxCollider bounds = safety.AddComponent<BoxCollider>();
		bounds.isTrigger = true;
		bounds.size = new Vector3(60, 30, 60);
		safety.AddComponent<NetworkSafetyCollider>();

		GameObject spawner = MenuChild(network, "NetworkPlayerInitializer");
		NetworkPlayerInitializer spawning = spawner.AddComponent<NetworkPlayerInitializer>();
		spawner.AddComponent<PingChecker>();
		Transform controllers = level.transform.Find("Controllers");
		spawning.Controllers = controllers != null ? controllers.gameObject : MenuChild(level, "Controllers");
		spawning.stuffInitializer = UnityEngine.Object.FindObjectOfType<StuffInitializer>();
		if (spawning.stuffInitializer == null)
		{
			spawning.stuffInitializer = spawner.AddComponent<StuffInitializer>();
		}

		GameObject gameflow = MenuChild(network, "MultiplayerGameflowController");
		MultiplayerGameflowController multiplayerGameflow = gameflow.AddComponent<MultiplayerGameflowController>();
		GameObject quit = MenuChild(gameflow, "MultiplayerQuitPanel");
		multiplayerGameflow.MultiplayerQuitPanel = quit.AddComponent<PanelAnimationInfo>();
		MenuClick(quit, "QuitGameButton", multiplayerGameflow.quitGamePressed);
		MenuClick(quit, "ResumeGameButton", multiplayerGameflow.resumeGamePressed);
		quit.SetActive(false);
		// The single-player quests go with the rest of single play.
		MultiplayerSceneInitializer initializer = MenuChild(network, "MultiplayerSceneInitializer").AddComponent<MultiplayerSceneInitializer>();
		initializer.additionalObjectsToDestroy = new List<GameObject>();
		foreach (BulldogFood quest in UnityEngine.Object.FindObjectsOfType<BulldogFood>())
		{
			initializer.additionalObjectsToDestroy.Add(quest.gameObject);
		}
		foreach (PuppyFood quest in UnityEngine.Object.FindObjectsOfType<PuppyFood>())
		{
			initializer.additionalObjectsToDestroy.Add(quest.gameObject);
		}
	}

	/// <summary>One line of the round summary: name, points, reward with its icons, crown.</summary>
	static GameObject SummaryEntryPrefab()
	{
		GameObject entry = Host.NewPrefab("SummaryEntry");
		SummaryEntryController controller = entry.AddComponent<SummaryEntryController>();
		controller.nameLabel = MenuChild(entry, "Name").AddComponent<UILabel>();
		controller.pointsLabel = MenuChild(entry, "Points").AddComponent<UILabel>();
		controller.reward = MenuChild(entry, "Reward");
		controller.rewardLabel = MenuChild(controller.reward, "Amount").AddComponent<UILabel>();
		controller.goldIcon = MenuChild(controller.reward, "Gold");
		controller.gemIcon = MenuChild(controller.reward, "Gems");
		controller.crown = MenuChild(entry, "Crown");
		return entry;
	}

	/// <summary>
	/// The networked copy of each character of the catalogue, registered under the character prefab's
	/// name, where PhotonNetwork.Instantiate looks for it (Unity's Resources folder held these beside the
	/// plain prefabs that the customization shows). Made once.
	/// </summary>
	static void RegisterNetworkCats()
	{
		if (MainCharacters.Instance == null || MainCharacters.Instance.characters == null)
		{
			return;
		}
		foreach (CharacterData character in MainCharacters.Instance.characters)
		{
			GameObject registered = character.characterPrefab == null ? null : Resources.Load(character.characterPrefab.name, typeof(GameObject)) as GameObject;
			if (character.characterPrefab != null && (registered == null || registered.GetComponent<PhotonView>() == null))
			{
				Host.RegisterPrefab(character.characterPrefab.name, NetworkCatPrefab(character.characterPrefab.name));
			}
		}
	}

	/// <summary>
	/// A networked cat: the level's playable cat (MakeCatPrefab) as another player's copy (tag
	/// OtherPlayer, layer OtherPlayers; NetworkPlayerInitializer makes the local one the Player), with
	/// its animations mirrored to the room, its view, the network player with the nickname above it and
	/// the crown above that, its skin, the set-up from the instantiation data, hits received (with their
	/// sound) and the smoothed pose of remote copies.
	/// </summary>
	static GameObject NetworkCatPrefab(string name)
	{
		GameObject cat = MakeCatPrefab(name);
		cat.tag = "OtherPlayer";
		cat.layer = LayerMask.NameToLayer("OtherPlayers");
		// The interaction animations need an AnimationManager before them, so they follow the new one.
		AnimationManager animations = cat.GetComponent<AnimationManager>();
		WalkAnimations walking = animations.walking;
		InteractionAnimationManager interactions = cat.GetComponent<InteractionAnimationManager>();
		InteractionAnimations interactionAnimations = interactions.interaction;
		UnityEngine.Object.DestroyImmediate(interactions);
		UnityEngine.Object.DestroyImmediate(animations);
		cat.AddComponent<MultiplayerAnimationManager>().walking = walking;
		cat.AddComponent<InteractionAnimationManager>().interaction = interactionAnimations;

		cat.AddComponent<PhotonView>();
		GameObject nickname = MenuChild(cat, "Nickname");
		nickname.AddComponent<TextMesh>();
		MenuChild(nickname, "Crown").AddComponent<MeshRenderer>();
		cat.AddComponent<NetworkLerp>();
		cat.AddComponent<NetworkPlayer>();
		cat.AddComponent<NetworkCatMaterial>().renderer = cat.GetComponent<CharacterStats>().characterRenderer;
		cat.AddComponent<NetworkCharacterInitializer>();
		NetworkHitReceiver hits = cat.AddComponent<NetworkHitReceiver>();
		hits.soundOnReceiveHit = new AnimationSoundSerialized();
		hits.soundOnReceiveHit.clips = new List<AudioClip> { (AudioClip)Resources.Load("Sounds/hit", typeof(AudioClip)) };
		hits.soundOnHitOtherPlayers = new AnimationSoundSerialized();
		return cat;
	}

	static UIInput MpInput(GameObject parent, string name)
	{
		GameObject field = MenuChild(parent, name);
		UIInput input = field.AddComponent<UIInput>();
		input.label = MenuChild(field, "Label").AddComponent<UILabel>();
		return input;
	}
}
