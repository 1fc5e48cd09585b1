/*
 * Drives the multiplayer menu and a networked level through the test host and PhotonHost, which
 * the tests use to open rooms as another player, add and remove remote players, make the server
 * unreachable, drop the connection and read the RPCs sent. OpenMultiplayerMenu reaches the menu
 * connected and ready, EnterLevelByQuickPlay goes on from it into a new room's level with the
 * local cat spawned, AddRemoteCat brings in a second player, and State reads the level's network
 * state machine. Rooms carry four lobby properties: C0 the level's string form, C1 the
 * time-challenge flag, C2 the tier and C3 the private flag, as OpenRoom writes them and the
 * quick-play and custom-room tests read them back. Region switches changed by a test are restored
 * in finally blocks.
 */
using System.Linq;
using BrainCloud;
using ExitGames.Client.Photon;
using UnityEngine;
using Xunit;

public class MultiplayerTests : GameTest
{
	/// <summary>
	/// xUnit builds a new instance for each test, so this constructor resets the two static values
	/// before every test; as statics they would otherwise carry over from the previous one.
	/// </summary>
	public MultiplayerTests()
	{
		RoomConnectionController.ErrorMsg = null;
		ReconnectDialog.PauseTime = 0;
	}

	/// <summary>From the start through the character screen's multiplayer choice to the multiplayer
	/// menu, connected to the room server; settings that the boot would overwrite from the backend are
	/// set once it is done.</summary>
	static void OpenMultiplayerMenu(System.Action settings = null)
	{
		StartToMainMenu();
		if (settings != null)
		{
			settings();
		}
		// The customization scene is loaded directly instead of by clicking through the main menu,
		// with one step before its Play button is clicked.
		Host.LoadScene(SceneManager.catCustomization);
		Host.Step();
		Click("PlayButton");
		Click("MultiplayerButton");
		// Allows 2 seconds for the menu scene, then 5 for Photon to report connected and ready.
		Assert.True(Host.RunUntil(() => Application.loadedLevelName == SceneManager.multiplayerGameSelect, 2f));
		Assert.True(Host.RunUntil(() => PhotonNetwork.connectedAndReady, 5f));
	}

	static LevelData FirstMultiplayerLevel()
	{
		// First throws if no level is available in multiplayer.
		return Levels.Instance.levels.First(l => l.multiplayerParams.availableInMultiplayer);
	}

	/// <summary>A room another player made, as quick play would have made it for that level and tier.</summary>
	static Room OpenRoom(string name, LevelData level, int timeChallenge, Tier tier, int isPrivate)
	{
		RoomOptions options = new RoomOptions();
		options.maxPlayers = 6;
		// C0 holds the level's string form, C1 whether it is a time challenge, C2 the tier as an
		// int and C3 whether the room is private.
		options.customRoomProperties = new Hashtable { { "C0", level.levelParams.makeString() }, { "C1", timeChallenge }, { "C2", (int)tier }, { "C3", isPrivate } };
		// Listing all four keys for the lobby makes them visible to lobby queries, which the SQL
		// lobby below can filter on.
		options.customRoomPropertiesForLobby = new[] { "C0", "C1", "C2", "C3" };
		// The room is made by a player named "Tom" in the SQL lobby "mainSqlLobby".
		return PhotonHost.OpenRoom(name, options, new TypedLobby("mainSqlLobby", LobbyType.SqlLobby), "Tom");
	}

	static void Click(string button)
	{
		// A failed send fails the assertion; one host step lets the click be handled.
		Assert.True(Host.Send(button, "OnClick"));
		Host.Step();
	}

	/// <summary>Quick play from the menu into a new room's level, with the local cat spawned.</summary>
	static void EnterLevelByQuickPlay()
	{
		OpenMultiplayerMenu();
		Click("QuickPlayButton");
		// Waits for the local NetworkPlayer and the state machine to exist, then runs 4 more
		// seconds in the level.
		Assert.True(Host.RunUntil(() => NetworkPlayer.MyInstance != null && Object.FindObjectOfType<NetworkGameStateMachine>() != null, 10f));
		Host.Run(4f);
	}

	/// <summary>A second player comes into the room and spawns its cat.</summary>
	static NetworkPlayer AddRemoteCat(string name)
	{
		PhotonPlayer other = PhotonHost.AddRemotePlayer(name);
		// The remote cat uses the first character's prefab, with five zero values as its
		// instantiation data.
		GameObject cat = PhotonHost.Instantiate(other, MainCharacters.Instance.characters[0].characterPrefab.name, Vector3.zero, Quaternion.identity, new object[] { 0, 0, 0, 0, 0 });
		NetworkPlayer player = cat.GetComponent<NetworkPlayer>();
		player.Nickname = name;
		// The step lets the level react to the new player before the caller checks the state.
		Host.Step();
		return player;
	}

	static NetworkGameState State
	{
		// FindObjectOfType returns null when no state machine exists, so reading State outside a
		// level throws NullReferenceException.
		get { return Object.FindObjectOfType<NetworkGameStateMachine>().CurrentState; }
	}

	[Fact]
	public void MenuConnectsAndReconnectsAfterADrop()
	{
		OpenMultiplayerMenu();
		Host.Step();
		Assert.Contains("Connected", GameObject.Find("ConnectionStatus").GetComponentInChildren<UILabel>().text);

		PhotonHost.DropConnection();
		// After the drop the client must report disconnected within a second, then be connected
		// and ready again within one reconnect delay plus a second.
		Assert.True(Host.RunUntil(() => !PhotonNetwork.connected, 1f));
		Assert.True(Host.RunUntil(() => PhotonNetwork.connectedAndReady, MultiplayerConfigData.ReconnectDelay + 1f));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void AFailedConnectIsRetriedUntilTheServerAnswers()
	{
		StartToMainMenu();
		// The server is unreachable before the menu opens, so after two reconnect delays and a
		// second the status must still read "Disconnected".
		PhotonHost.ServerReachable = false;
		Host.LoadScene(SceneManager.catCustomization);
		Host.Step();
		Click("PlayButton");
		Click("MultiplayerButton");
		Host.Run(MultiplayerConfigData.ReconnectDelay * 2 + 1f);
		Assert.False(PhotonNetwork.connected);
		Assert.Contains("Disconnected", GameObject.Find("ConnectionStatus").GetComponentInChildren<UILabel>().text);

		PhotonHost.ServerReachable = true;
		// Once the server answers, the next retry must connect within one delay plus a second.
		Assert.True(Host.RunUntil(() => PhotonNetwork.connectedAndReady, MultiplayerConfigData.ReconnectDelay + 1f));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void QuickPlayFindsNoRoomAndCreatesOneForItsLevel()
	{
		OpenMultiplayerMenu();
		Click("QuickPlayButton");

		Assert.True(Host.RunUntil(() => PhotonNetwork.room != null, 2f));
		Room room = PhotonNetwork.room;
		// With no room to join, quick play creates one: C1 is 1 for a time challenge, C2 the
		// player's tier, and C3 0 for public.
		Assert.Equal(1, room.customProperties["C1"]);
		Assert.Equal((int)PlayerTierManager.getTierForPlayer(), room.customProperties["C2"]);
		Assert.Equal(0, room.customProperties["C3"]);
		// The level is looked up from the C0 string and must be one that is available in
		// multiplayer.
		LevelData level = Levels.Instance.getLevelData(Levels.Instance.getLevelByString((string)room.customProperties["C0"]));
		Assert.True(level.multiplayerParams.availableInMultiplayer);
		Assert.True(Host.RunUntil(() => Application.loadedLevelName == level.sceneName, 5f));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void QuickPlayJoinsOnlyAPublicTimeChallengeRoomOfItsTier()
	{
		OpenMultiplayerMenu();
		LevelData level = FirstMultiplayerLevel();
		Tier tier = PlayerTierManager.getTierForPlayer();
		// Tier3 when the player is Tier2, otherwise Tier2, so this tier always differs from the
		// player's.
		Tier otherTier = tier == Tier.Tier2 ? Tier.Tier3 : Tier.Tier2;
		// Each decoy differs from "match" in one property: private, free run (C1 0), or another
		// tier.
		OpenRoom("private", level, 1, tier, 1);
		OpenRoom("freerun", level, 0, tier, 0);
		OpenRoom("stronger", level, 1, otherTier, 0);
		OpenRoom("match", level, 1, tier, 0);

		Click("QuickPlayButton");

		Assert.True(Host.RunUntil(() => PhotonNetwork.room != null, 2f));
		Assert.Equal("match", PhotonNetwork.room.name);
		// Two players: "Tom", who made the room, and the local player.
		Assert.Equal(2, PhotonNetwork.room.playerCount);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void EmptyNicknameStopsQuickPlay()
	{
		OpenMultiplayerMenu();
		// With an empty nickname quick play must show InvalidNickname and join no room.
		GameObject.Find("NicknameInput").GetComponent<UIInput>().value = string.Empty;

		Click("QuickPlayButton");
		Host.Run(3f);

		Assert.True(GameObject.Find("InvalidNickname") != null);
		Assert.Null(PhotonNetwork.room);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void CustomRoomIsCreatedOnceAndJoinErrorsShowTheDialog()
	{
		OpenMultiplayerMenu();
		MultiplayerMenuGUIController gui = Object.FindObjectOfType<MultiplayerMenuGUIController>();
		Click("CreateCustomGameButton");
		// The level grid centres on its first level by itself; the player types the name and ticks private.
		Assert.True(Host.Send("CreateRoomNameInput", "type", "Party"));
		Click("PrivateToggle");
		Assert.Equal(Localization.Get("private"), gui.gameTypeLabel.text);
		// The created room's name is the typed name in lower case, as "Mine" becoming "mine"
		// shows, so the typed "Party" clashes with this room "party".
		OpenRoom("party", FirstMultiplayerLevel(), 1, Tier.Tier2, 0);

		Click("CreateGameButton");
		Assert.True(Host.RunUntil(() => GameObject.Find("ConnectionDialog") != null, 3f));
		Assert.Equal(Localization.Get("Room with this name already exists"), GameObject.Find("ConnectionDialog").GetComponentInChildren<UILabel>().text);
		// Closing the dialog leaves the create form open for a second try with a new name.
		Click("ConnectionDialogOkButton");

		gui.CreateRoomNameLabel.value = "Mine";
		Click("CreateGameButton");
		Assert.True(Host.RunUntil(() => PhotonNetwork.room != null, 3f));
		Assert.Equal("mine", PhotonNetwork.room.name);
		// C3 is 1 because the private toggle clicked earlier is still on.
		Assert.Equal(1, PhotonNetwork.room.customProperties["C3"]);
		// The room uses the first multiplayer level, the one the grid centred on.
		Assert.Equal(FirstMultiplayerLevel().levelParams.makeString(), PhotonNetwork.room.customProperties["C0"]);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void JoiningARoomThatIsNotThereShowsTheDialog()
	{
		OpenMultiplayerMenu();
		Click("JoinCustomGameButton");
		Object.FindObjectOfType<MultiplayerMenuGUIController>().JoinRoomNameLabel.value = "nowhere";

		Click("JoinGameButton");

		Assert.True(Host.RunUntil(() => GameObject.Find("ConnectionDialog") != null, 3f));
		// An unknown room name shows "Room does not exist" and leaves the player in no room.
		Assert.Equal(Localization.Get("Room does not exist"), GameObject.Find("ConnectionDialog").GetComponentInChildren<UILabel>().text);
		Assert.Null(PhotonNetwork.room);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void RegionWithoutFreePlayOrPrivateGamesMakesPublicTimeChallengeRooms()
	{
		string region = NetworkUtils.CurrentRegion;
		OpenMultiplayerMenu(() =>
		{
			MultiplayerConfigData.SetFreePlayEnabled(region, false);
			MultiplayerConfigData.SetPrivateGamesEnabled(region, false);
		});
		try
		{
			MultiplayerMenuGUIController gui = Object.FindObjectOfType<MultiplayerMenuGUIController>();
			// With both options off for the region, the game mode and game type selectors are
			// hidden.
			Assert.False(gui.gameMode.activeSelf);
			Assert.False(gui.gameType.activeSelf);

			Click("CreateCustomGameButton");
			gui.LevelSelectorGrid.CenterOn(gui.LevelSelectorGrid.transform.GetChild(0));
			gui.CreateRoomNameLabel.value = "Mine";
			// The toggles are forced on directly, yet the room must still be a public time
			// challenge: C1 1 and C3 0.
			gui.FreerunToggle.value = true;
			gui.PrivateToggle.value = true;
			Click("CreateGameButton");

			Assert.True(Host.RunUntil(() => PhotonNetwork.room != null, 3f));
			Assert.Equal(1, PhotonNetwork.room.customProperties["C1"]);
			Assert.Equal(0, PhotonNetwork.room.customProperties["C3"]);
		}
		finally
		{
			// Restores both region switches even when an assertion failed.
			MultiplayerConfigData.SetFreePlayEnabled(region, true);
			MultiplayerConfigData.SetPrivateGamesEnabled(region, true);
		}
	}

	[Fact]
	public void ATappedLockedLevelHidesCreateUntilBoughtWithGemsThenHostsTheRoom()
	{
		OpenMultiplayerMenu();
		MultiplayerMenuGUIController gui = Object.FindObjectOfType<MultiplayerMenuGUIController>();
		// First throws if every multiplayer level is already unlocked.
		LevelData locked = Levels.Instance.levels.First(l => l.multiplayerParams.availableInMultiplayer && !l.levelPrefs.unlocked);
		// The check of 5 remaining gems after the purchase holds only when the player starts with
		// none.
		PrefsKeysMain.addGems(locked.gems + 5);
		Click("CreateCustomGameButton");
		// Multiplayer tiles are named "Level " with a space before the level's string form; their
		// buy buttons add the same string.
		Click("Level " + locked.levelParams.makeString());
		// A locked tile hides the create button.
		Assert.False(gui.CreateGameButton.activeSelf);

		Click("BuyLevelButton " + locked.levelParams.makeString());

		Assert.True(Levels.Instance.getLevelPrefs(locked.levelParams).unlocked);
		Assert.Equal(5, PrefsKeysMain.getGems(0));
		// The bought tile drops its greyscale icon.
		Assert.Equal("level_" + locked.levelParams.makeString(), GameObject.Find("Level " + locked.levelParams.makeString()).GetComponent<MultiplayerLevelData>().levelIcon.spriteName);
		// The create button is checked after another tile is selected and then the bought one
		// again.
		Click("Level " + FirstMultiplayerLevel().levelParams.makeString());
		Click("Level " + locked.levelParams.makeString());
		Assert.True(gui.CreateGameButton.activeSelf);
		gui.CreateRoomNameLabel.value = "Mine";
		Click("CreateGameButton");
		Assert.True(Host.RunUntil(() => PhotonNetwork.room != null, 3f));
		Assert.Equal(locked.levelParams.makeString(), PhotonNetwork.room.customProperties["C0"]);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void SecondPlayerStartsTheCountdownAndTheRoundEndsInASummary()
	{
		EnterLevelByQuickPlay();
		// Alone in the room the state machine stays in Freerun.
		Assert.Equal(NetworkGameState.Freerun, State);
		Assert.True(NetworkPlayer.MyInstance.GetComponent<NetworkCatMaterial>().materialID >= 0);
		int gold = PrefsKeysMain.getGold();

		NetworkPlayer tom = AddRemoteCat("Tom");
		// The second player moves the state to Countdown at once, and the round starts within 4
		// seconds.
		Assert.Equal(NetworkGameState.Countdown, State);
		Assert.True(Host.RunUntil(() => State == NetworkGameState.Round, 4f));
		// The round's clock counts down on the HUD.
		Host.Run(2f);
		// Two seconds into the round the timer label starts with "00:5", that is 50 to 59 seconds
		// left.
		Assert.StartsWith("00:5", GameObject.Find("TimerLabel").GetComponent<UILabel>().text);
		NetworkPlayer.MyInstance.Score = 1500;
		tom.Score = 1200;
		Assert.True(Host.RunUntil(() => State == NetworkGameState.Summary, MultiplayerConfigData.RoundTime + 1f));

		// Sorted by height, highest first, so entries[0] is the top row of the summary.
		SummaryEntryController[] entries = Object.FindObjectsOfType<SummaryEntryController>().OrderByDescending(e => e.transform.localPosition.y).ToArray();
		Assert.Equal(2, entries.Length);
		Assert.StartsWith("1. ", entries[0].nameLabel.text);
		Assert.Equal("1500", entries[0].pointsLabel.text);
		Assert.True(entries[0].crown.activeSelf);
		// The winner's row shows goldPerPlayer, and the saved gold rises by that much.
		Assert.Equal(MultiplayerGameRewards.goldPerPlayer.ToString(), entries[0].rewardLabel.text);
		Assert.Equal("2. Tom", entries[1].nameLabel.text);
		Assert.False(entries[1].crown.activeSelf);
		Assert.Equal(gold + MultiplayerGameRewards.goldPerPlayer, PrefsKeysMain.getGold());
		Assert.Equal(1, PrefsKeysMultiplayer.getMultiplayerRoundsWon());

		// After the summary a new countdown starts within 6 seconds with the local score back at
		// 0.
		Assert.True(Host.RunUntil(() => State == NetworkGameState.Countdown, 6f));
		Assert.Equal(0, NetworkPlayer.MyInstance.Score);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void ScoreBelowTheLevelsRequirementEarnsNothing()
	{
		EnterLevelByQuickPlay();
		int gold = PrefsKeysMain.getGold();
		NetworkPlayer tom = AddRemoteCat("Tom");
		Assert.True(Host.RunUntil(() => State == NetworkGameState.Round, 4f));
		tom.Score = 5000;
		// One point short of the level's requirement; with a requirement of 500 the score is 499.
		NetworkPlayer.MyInstance.Score = Levels.Instance.getActiveLevelData().multiplayerParams.pointsRequiredToGetReward - 1;

		Assert.True(Host.RunUntil(() => State == NetworkGameState.Summary, MultiplayerConfigData.RoundTime + 1f));

		// Below the requirement no gold is paid, the completed-rounds count stays 0 and the
		// second-place row hides its reward.
		Assert.Equal(gold, PrefsKeysMain.getGold());
		Assert.Equal(0, PrefsKeysMultiplayer.getMultiplayerRoundsCompleted());
		SummaryEntryController mine = Object.FindObjectsOfType<SummaryEntryController>().Single(e => e.nameLabel.text.StartsWith("2. "));
		Assert.False(mine.reward.activeSelf);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void PlayerLeavingCancelsTheCountdown()
	{
		EnterLevelByQuickPlay();
		NetworkPlayer tom = AddRemoteCat("Tom");
		Assert.Equal(NetworkGameState.Countdown, State);

		// Removing Tom during the countdown must return to Freerun and keep it there for 5
		// seconds.
		PhotonHost.RemoveRemotePlayer(tom.photonView.owner);
		Host.Step();

		Assert.Equal(NetworkGameState.Freerun, State);
		Host.Run(5f);
		Assert.Equal(NetworkGameState.Freerun, State);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void HitOnAnotherPlayerGoesToItsOwnerAndAHitOnMeKnocksMeBack()
	{
		EnterLevelByQuickPlay();
		NetworkPlayer tom = AddRemoteCat("Tom");
		Assert.True(Host.RunUntil(() => State == NetworkGameState.Round, 4f));

		Transform me = NetworkPlayer.MyInstance.transform;
		// Tom is placed one unit ahead along the local cat's forward direction, so the hit reaches
		// him.
		tom.transform.position = me.position + me.forward;
		Assert.True(Host.Send("GuiBindings", "hitPressed"));
		PhotonHost.Rpc sent = PhotonHost.SentRpcs.Last();
		Assert.Equal("applyForce", sent.Method);
		// The applyForce RPC goes to Tom's owner only, not to the whole room.
		Assert.Equal(tom.photonView.owner, sent.Receivers.Single());

		// A force along +x must give a positive x velocity and stop walking.
		NetworkPlayer.MyInstance.GetComponent<NetworkHitReceiver>().ApplyForce(new Vector3(100f, 0f, 0f));
		Assert.True(NetworkPlayer.MyInstance.rigidbody.velocity.x > 0f);
		Assert.False(MoveState.Instance.CanWalk);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void QuitFromTheHudLeavesTheRoomForTheMenu()
	{
		EnterLevelByQuickPlay();

		// Pause and then the quit button must lead back to the customization scene with no room
		// left.
		Assert.True(Host.Send("GuiBindings", "pausePressed"));
		Host.Run(0.5f);
		Click("QuitGameButton");

		Assert.True(Host.RunUntil(() => Application.loadedLevelName == SceneManager.catCustomization, 2f));
		Assert.Null(PhotonNetwork.room);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void PauseLeavesAndTheReconnectDialogRejoinsTheRoom()
	{
		EnterLevelByQuickPlay();
		AddRemoteCat("Tom");
		string roomName = PhotonNetwork.room.name;

		// Sends OnApplicationPause(true) to the handler the way Unity does when the app is paused.
		Object.FindObjectOfType<RoomConnectionHandler>().SendMessage("OnApplicationPause", true);

		Assert.True(Host.RunUntil(() => Application.loadedLevelName == SceneManager.multiplayerGameSelect, 2f));
		// The reconnect dialog and a ready connection must both be there within one reconnect
		// delay plus 2 seconds.
		Assert.True(Host.RunUntil(() => GameObject.Find("ReconnectDialog") != null && PhotonNetwork.connectedAndReady, MultiplayerConfigData.ReconnectDelay + 2f));
		Click("ReconnectYesButton");

		Assert.True(Host.RunUntil(() => PhotonNetwork.room != null, 4f));
		// Yes on the dialog rejoins the same room by name.
		Assert.Equal(roomName, PhotonNetwork.room.name);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void DroppedConnectionInALevelReturnsToTheMenuWithTheError()
	{
		EnterLevelByQuickPlay();

		PhotonHost.DropConnection();

		Assert.True(Host.RunUntil(() => GameObject.Find("ConnectionDialog") != null, 3f));
		Assert.Equal(SceneManager.multiplayerGameSelect, Application.loadedLevelName);
		// A drop during a level returns to the menu scene with the "disconnected from server"
		// dialog.
		Assert.Equal(Localization.Get("disconnected from server"), GameObject.Find("ConnectionDialog").GetComponentInChildren<UILabel>().text);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void LeavingTheSafetyVolumeSendsMyCatBackToItsSpawnPoint()
	{
		EnterLevelByQuickPlay();
		Rigidbody me = NetworkPlayer.MyInstance.rigidbody;
		Vector3 spawn = me.position;
		// The cat is moved well below the level before the exit message is sent.
		me.position = new Vector3(0, -50, 0);
		// The level's safety volume, left by the cat falling out of it.
		GameObject.Find("SafetyVolume").SendMessage("OnTriggerExit", me.GetComponent<Collider>());
		// The cat is put back at exactly the position it had before the fall.
		Assert.Equal(spawn, me.position);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void QuickPlayLevelsFollowLockAndRegionRules()
	{
		OpenMultiplayerMenu();
		LevelData locked = Levels.Instance.levels.First(l => l.multiplayerParams.availableInMultiplayer && !l.levelPrefs.unlocked);
		// By default a locked multiplayer level is among the quick-play levels.
		Assert.Contains(Matchmaking.getAvailableLevels(), l => l.makeString() == locked.levelParams.makeString());

		// With locked levels disallowed for the region, the same level must drop out of the list.
		MultiplayerConfigData.SetCanConnectToLockedLevels(NetworkUtils.CurrentRegion, false);
		try
		{
			Assert.DoesNotContain(Matchmaking.getAvailableLevels(), l => l.makeString() == locked.levelParams.makeString());
			foreach (LevelData level in Levels.Instance.levels)
			{
				// Probability 1 for unlocked and 0 for locked levels, so the random pick must be
				// an unlocked level.
				level.multiplayerParams.randomRoomProbability = level.levelPrefs.unlocked ? 1f : 0f;
			}
			Assert.True(Levels.Instance.getLevelPrefs(Matchmaking.getRandomLevel()).unlocked);
		}
		finally
		{
			MultiplayerConfigData.SetCanConnectToLockedLevels(NetworkUtils.CurrentRegion, true);
		}
	}
}
