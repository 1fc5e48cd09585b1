using UnityEngine;

/// <summary>
/// Follows one multiplayer attempt from the menu until the player leaves the level, for analytics: what
/// was tried (quick play, or create or join a custom room), how long the server took to answer, whether
/// the room was made or joined, the level's start, whether someone came into a room the player made, and
/// the leaving. Each step is reported once through MultiplayerPrefsAndReporting. Kept across scenes and
/// made on first use; it hears the PUN callbacks as every script does.
/// </summary>
public class NetworkAnalyticsHelper : MonoBehaviour
{
	private enum Attempt
	{
		None,
		Random,
		Create,
		Join
	}

	private static NetworkAnalyticsHelper instance;

	private Attempt attempt = Attempt.None;
	private float tryTime;
	private LevelParams level;
	private bool createdRoom;
	private bool inLevel;
	private float levelStartTime;
	private bool someoneJoined;

	public static NetworkAnalyticsHelper Instance
	{
		get
		{
			if (instance == null)
			{
				GameObject helper = new GameObject("NetworkAnalyticsHelper");
				DontDestroyOnLoad(helper);
				instance = helper.AddComponent<NetworkAnalyticsHelper>();
			}
			return instance;
		}
	}

	/// <summary>
	/// Quick play: a random room, or a new one of backupLevel when none matches.
	/// </summary>
	public void TryRandom(LevelParams backupLevel)
	{
		startAttempt(Attempt.Random);
		level = backupLevel;
	}

	public void TryCreate()
	{
		startAttempt(Attempt.Create);
	}

	public void TryJoin()
	{
		startAttempt(Attempt.Join);
	}

	public void TryLoadLevel(LevelParams level)
	{
		this.level = level;
	}

	public void LevelLoaded()
	{
		inLevel = true;
		levelStartTime = Time.realtimeSinceStartup;
		someoneJoined = !createdRoom;
		MultiplayerPrefsAndReporting.multiplayerLevelLoaded(NetworkUtils.CurrentRegion, PhotonNetwork.GetPing(), waitTime, level, attempt == Attempt.Random,
			createdRoom, roomFlag("C3"), roomFlag("C1"), playerCount);
	}

	/// <summary>
	/// Reports the leaving once, however many ways lead out of the level.
	/// </summary>
	public void LeaveLevel()
	{
		if (!inLevel)
		{
			return;
		}
		inLevel = false;
		MultiplayerPrefsAndReporting.multiplayerLevelExit(NetworkUtils.CurrentRegion, avgPing, Time.realtimeSinceStartup - levelStartTime, level,
			attempt == Attempt.Random, createdRoom, roomFlag("C3"), roomFlag("C1"), someoneJoined, playerCount);
	}

	private void startAttempt(Attempt attempt)
	{
		this.attempt = attempt;
		tryTime = Time.realtimeSinceStartup;
		createdRoom = false;
	}

	private float waitTime
	{
		get
		{
			return Time.realtimeSinceStartup - tryTime;
		}
	}

	private int playerCount
	{
		get
		{
			return PhotonNetwork.room != null ? PhotonNetwork.room.playerCount : 1;
		}
	}

	private float avgPing
	{
		get
		{
			return NetworkPlayer.MyInstance != null ? NetworkPlayer.MyInstance.avgPing : PhotonNetwork.GetPing();
		}
	}

	/// <summary>
	/// The room's 0/1 properties: C1 time challenge, C3 private.
	/// </summary>
	private static bool roomFlag(string key)
	{
		return PhotonNetwork.room != null && Equals(PhotonNetwork.room.customProperties[key], 1);
	}

	private static int errorCode(object[] codeAndMsg)
	{
		int code = 0;
		if (codeAndMsg != null && codeAndMsg.Length > 0 && codeAndMsg[0] != null)
		{
			int.TryParse(codeAndMsg[0].ToString(), out code);
		}
		return code;
	}

	private static string errorMessage(object[] codeAndMsg)
	{
		return codeAndMsg != null && codeAndMsg.Length > 1 ? codeAndMsg[1] as string : string.Empty;
	}

	void OnPhotonRandomJoinFailed(object[] codeAndMsg)
	{
		if (attempt != Attempt.Random)
		{
			return;
		}
		MultiplayerPrefsAndReporting.quickPlayClicked_OnJoinRoomFailed(PhotonNetwork.connectedAndReady, NetworkUtils.CurrentRegion, PhotonNetwork.GetPing(), NetworkUtils.Nickname,
			waitTime, errorMessage(codeAndMsg), errorCode(codeAndMsg));
		// RoomConnector makes a room of the backup level next.
		MultiplayerPrefsAndReporting.quickPlayClicked_tryToCreateRoom(PhotonNetwork.connectedAndReady, NetworkUtils.CurrentRegion, PhotonNetwork.GetPing(), NetworkUtils.Nickname,
			waitTime, level, true);
	}

	void OnCreatedRoom()
	{
		createdRoom = true;
		if (attempt == Attempt.Random)
		{
			MultiplayerPrefsAndReporting.quickPlayClicked_OnCreateRoomSuccess(PhotonNetwork.connectedAndReady, NetworkUtils.CurrentRegion, PhotonNetwork.GetPing(), NetworkUtils.Nickname,
				waitTime, level, true);
		}
		else if (attempt == Attempt.Create)
		{
			MultiplayerPrefsAndReporting.createCustomGame_success(PhotonNetwork.connectedAndReady, NetworkUtils.CurrentRegion, PhotonNetwork.GetPing(), NetworkUtils.Nickname,
				PhotonNetwork.room.name, waitTime, Levels.Instance.getLevelByString(PhotonNetwork.room.customProperties["C0"] as string));
		}
	}

	void OnPhotonCreateRoomFailed(object[] codeAndMsg)
	{
		if (attempt == Attempt.Random)
		{
			MultiplayerPrefsAndReporting.quickPlayClicked_OnCreateRoomFailed(PhotonNetwork.connectedAndReady, NetworkUtils.CurrentRegion, PhotonNetwork.GetPing(), NetworkUtils.Nickname,
				waitTime, level, true, errorMessage(codeAndMsg), errorCode(codeAndMsg));
		}
		else if (attempt == Attempt.Create)
		{
			MultiplayerPrefsAndReporting.createCustomGame_error(PhotonNetwork.connectedAndReady, NetworkUtils.CurrentRegion, PhotonNetwork.GetPing(), NetworkUtils.Nickname,
				MultiplayerGameConfig.RoomName, waitTime, errorMessage(codeAndMsg), errorCode(codeAndMsg));
		}
	}

	void OnJoinedRoom()
	{
		if (createdRoom)
		{
			return;
		}
		if (attempt == Attempt.Random)
		{
			MultiplayerPrefsAndReporting.quickPlayClicked_OnJoinRoomSuccess(PhotonNetwork.connectedAndReady, NetworkUtils.CurrentRegion, PhotonNetwork.GetPing(), NetworkUtils.Nickname,
				waitTime, PhotonNetwork.room.playerCount, Levels.Instance.getLevelByString(PhotonNetwork.room.customProperties["C0"] as string));
		}
		else if (attempt == Attempt.Join)
		{
			MultiplayerPrefsAndReporting.joinCustomGame_success(PhotonNetwork.connectedAndReady, NetworkUtils.CurrentRegion, PhotonNetwork.GetPing(), NetworkUtils.Nickname,
				PhotonNetwork.room.name, waitTime);
		}
	}

	void OnPhotonJoinRoomFailed(object[] codeAndMsg)
	{
		if (attempt == Attempt.Join)
		{
			MultiplayerPrefsAndReporting.joinCustomGame_error(PhotonNetwork.connectedAndReady, NetworkUtils.CurrentRegion, PhotonNetwork.GetPing(), NetworkUtils.Nickname,
				MultiplayerGameConfig.RoomName, waitTime, errorMessage(codeAndMsg), errorCode(codeAndMsg));
		}
	}

	/// <summary>
	/// The first player to come into a room this player made ends its wait.
	/// </summary>
	void OnPhotonPlayerConnected(PhotonPlayer newPlayer)
	{
		if (!inLevel || someoneJoined)
		{
			return;
		}
		someoneJoined = true;
		MultiplayerPrefsAndReporting.firstPersonJoinedRoomCreatedByMe(NetworkUtils.CurrentRegion, avgPing, Time.realtimeSinceStartup - levelStartTime, level,
			attempt == Attempt.Random, roomFlag("C3"), roomFlag("C1"));
	}
}
