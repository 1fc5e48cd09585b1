// Stand-in for Photon PUN 1.x's PhotonNetwork (with NetworkingPeer and ServerSettings): a local room
// server inside the process. Answers to this client's operations and events from other players wait
// in a queue that PhotonHandler delivers each frame while isMessageQueueRunning, as PUN's service loop does.
using System;
using System.Collections.Generic;
using UnityEngine;
using Hashtable = ExitGames.Client.Photon.Hashtable;
using MatchmakingMode = ExitGames.Client.Photon.MatchmakingMode;

public class NetworkingPeer
{
	public CloudRegionCode CloudRegion { get; internal set; }

	public ServerConnection server { get; internal set; }
}

public class ServerSettings
{
	public CloudRegionCode PreferredRegion;
}

public static class PhotonNetwork
{
	public const int MAX_VIEW_IDS = 1000;

	public static ServerSettings PhotonServerSettings = new ServerSettings();
	public static NetworkingPeer networkingPeer = new NetworkingPeer();
	public static bool offlineMode;
	public static bool isMessageQueueRunning = true;
	public static int sendRate = 20;
	public static int sendRateOnSerialize = 10;

	internal static readonly List<Room> rooms = new List<Room>();
	private static readonly Queue<Action> incoming = new Queue<Action>();
	private static PhotonHandler handler;
	private static ConnectionState state = ConnectionState.Disconnected;
	/// <summary>True while a room operation waits for its answer.</summary>
	private static bool busy;
	private static PhotonPlayer localPlayer = new PhotonPlayer(true, -1, string.Empty);
	private static Room currentRoom;
	private static CloudRegionCode bestRegion = CloudRegionCode.none;
	private static int serialMatchCount;
	private static float nextSerializeTime;

	public static ConnectionState connectionState
	{
		get { return state; }
	}

	public static bool connected
	{
		get { return state == ConnectionState.Connected; }
	}

	/// <summary>Connected and not waiting for a room operation: on the master server or in a room.</summary>
	public static bool connectedAndReady
	{
		get { return state == ConnectionState.Connected && !busy; }
	}

	public static PhotonPlayer player
	{
		get { return localPlayer; }
	}

	public static string playerName
	{
		get { return localPlayer.name; }
		set { localPlayer.name = value; }
	}

	public static Room room
	{
		get { return currentRoom; }
	}

	public static bool isMasterClient
	{
		get { return currentRoom != null && currentRoom.masterClientId == localPlayer.ID; }
	}

	/// <summary>The server's clock in seconds.</summary>
	public static double time
	{
		get { return Time.realtimeSinceStartup; }
	}

	/// <summary>The round trip to the server: none inside the process.</summary>
	public static int GetPing()
	{
		return 0;
	}

	/// <summary>Makes this region the best one for the next ConnectToBestCloudServer.</summary>
	public static bool OverrideBestCloudServer(CloudRegionCode region)
	{
		bestRegion = region;
		return true;
	}

	/// <summary>Connects to the chosen region (the override, else the preferred one); the next frame sends
	/// OnConnectedToPhoton and OnJoinedLobby, or OnFailedToConnectToPhoton when the host made the server unreachable.</summary>
	public static bool ConnectToBestCloudServer(string gameVersion)
	{
		if (state != ConnectionState.Disconnected)
		{
			Debug.LogWarning("Connect ignored: already " + state + ".");
			return false;
		}
		state = ConnectionState.Connecting;
		Enqueue(() =>
		{
			if (state != ConnectionState.Connecting)
			{
				return;
			}
			if (!PhotonHost.ServerReachable)
			{
				state = ConnectionState.Disconnected;
				SendMonoMessage("OnFailedToConnectToPhoton", true, DisconnectCause.ExceptionOnConnect);
				SendMonoMessage("OnDisconnectedFromPhoton", false, null);
				return;
			}
			networkingPeer.CloudRegion = bestRegion != CloudRegionCode.none ? bestRegion : PhotonServerSettings.PreferredRegion;
			networkingPeer.server = ServerConnection.MasterServer;
			state = ConnectionState.Connected;
			SendMonoMessage("OnConnectedToPhoton", false, null);
			SendMonoMessage("OnJoinedLobby", false, null);
		});
		return true;
	}

	/// <summary>Leaves any room (its instantiated objects are destroyed here) and sends OnDisconnectedFromPhoton.</summary>
	public static void Disconnect()
	{
		if (state == ConnectionState.Disconnected || state == ConnectionState.Disconnecting)
		{
			return;
		}
		state = ConnectionState.Disconnecting;
		Enqueue(() => Disconnected(false));
	}

	/// <summary>Ends the connection, as a Disconnect or a server drop (which sends OnConnectionFail first).</summary>
	internal static void Disconnected(bool dropped)
	{
		if (state == ConnectionState.Disconnected)
		{
			return;
		}
		LeaveCurrentRoom();
		state = ConnectionState.Disconnected;
		busy = false;
		if (dropped)
		{
			SendMonoMessage("OnConnectionFail", true, DisconnectCause.DisconnectByServer);
		}
		SendMonoMessage("OnDisconnectedFromPhoton", false, null);
	}

	/// <summary>Fails (OnPhotonCreateRoomFailed) when the name is taken; a null name gets a new unique one.
	/// The creator is the room's master.</summary>
	public static bool CreateRoom(string roomName, RoomOptions roomOptions, TypedLobby typedLobby)
	{
		return RoomOperation("CreateRoom", () =>
		{
			if (roomName != null && FindRoom(roomName) != null)
			{
				SendMonoMessage("OnPhotonCreateRoomFailed", true, new object[] { (short)32766, "A room with that name exists." });
				return;
			}
			Room created = new Room(roomName ?? Guid.NewGuid().ToString(), roomOptions, typedLobby);
			rooms.Add(created);
			EnterRoom(created);
			SendMonoMessage("OnCreatedRoom", false, null);
			SendMonoMessage("OnJoinedRoom", false, null);
		});
	}

	public static bool JoinRoom(string roomName)
	{
		return RoomOperation("JoinRoom", () =>
		{
			Room found = FindRoom(roomName);
			if (found == null)
			{
				SendMonoMessage("OnPhotonJoinRoomFailed", true, new object[] { (short)32758, "No such room." });
			}
			else if (found.IsFull)
			{
				SendMonoMessage("OnPhotonJoinRoomFailed", true, new object[] { (short)32765, "The room is full." });
			}
			else
			{
				EnterRoom(found);
				SendMonoMessage("OnJoinedRoom", false, null);
			}
		});
	}

	/// <summary>Joins a visible, not full room of that lobby whose lobby-listed properties match the expected
	/// ones and the SQL-lobby filter; OnPhotonRandomJoinFailed when none does. FillRoom takes the oldest match,
	/// SerialMatching goes round the matches in turn, RandomMatching picks one at random.</summary>
	public static bool JoinRandomRoom(Hashtable expectedCustomRoomProperties, byte expectedMaxPlayers, MatchmakingMode matchingType, TypedLobby typedLobby, string sqlLobbyFilter)
	{
		return RoomOperation("JoinRandomRoom", () =>
		{
			Func<Hashtable, bool> filter = null;
			if (!string.IsNullOrEmpty(sqlLobbyFilter))
			{
				try
				{
					filter = SqlLobbyFilter.Parse(sqlLobbyFilter);
				}
				catch (FormatException e)
				{
					SendMonoMessage("OnPhotonRandomJoinFailed", true, new object[] { (short)-2, e.Message });
					return;
				}
			}
			List<Room> matches = new List<Room>();
			foreach (Room candidate in rooms)
			{
				if (!candidate.visible || candidate.IsFull || !candidate.InLobby(typedLobby))
				{
					continue;
				}
				if (expectedMaxPlayers > 0 && candidate.maxPlayers != expectedMaxPlayers)
				{
					continue;
				}
				Hashtable listed = candidate.LobbyProperties();
				if (filter != null && !filter(listed))
				{
					continue;
				}
				bool fits = true;
				if (expectedCustomRoomProperties != null)
				{
					foreach (KeyValuePair<object, object> pair in expectedCustomRoomProperties)
					{
						fits = fits && Equals(listed[pair.Key], pair.Value);
					}
				}
				if (fits)
				{
					matches.Add(candidate);
				}
			}
			if (matches.Count == 0)
			{
				SendMonoMessage("OnPhotonRandomJoinFailed", true, new object[] { (short)32760, "No room matches." });
				return;
			}
			int index = 0;
			if (matchingType == MatchmakingMode.SerialMatching)
			{
				index = serialMatchCount++ % matches.Count;
			}
			else if (matchingType == MatchmakingMode.RandomMatching)
			{
				index = UnityEngine.Random.Range(0, matches.Count);
			}
			EnterRoom(matches[index]);
			SendMonoMessage("OnJoinedRoom", false, null);
		});
	}

	/// <summary>Back to the lobby: sends OnLeftRoom, then OnJoinedLobby.</summary>
	public static bool LeaveRoom()
	{
		if (currentRoom == null)
		{
			Debug.LogWarning("LeaveRoom ignored: not in a room (" + state + ").");
			return false;
		}
		busy = true;
		Enqueue(() =>
		{
			busy = false;
			if (currentRoom == null || state != ConnectionState.Connected)
			{
				return;
			}
			LeaveCurrentRoom();
			SendMonoMessage("OnLeftRoom", false, null);
			SendMonoMessage("OnJoinedLobby", false, null);
		});
		return true;
	}

	/// <summary>Makes the host's prefab (Resources.Load) with its PhotonViews owned by this player, and
	/// keeps the data for the views' instantiationData.</summary>
	public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, int group, object[] data)
	{
		if (currentRoom == null)
		{
			Debug.LogError(prefabName + " not instantiated: not in a room (" + state + ").");
			return null;
		}
		return DoInstantiate(localPlayer.ID, prefabName, position, rotation, data);
	}

	/// <summary>The master client may destroy anyone's instantiated objects, others only their own.</summary>
	public static void DestroyPlayerObjects(PhotonPlayer targetPlayer)
	{
		if (targetPlayer == null)
		{
			Debug.LogError("DestroyPlayerObjects: no player given.");
			return;
		}
		if (!isMasterClient && targetPlayer.ID != localPlayer.ID)
		{
			Debug.LogError("DestroyPlayerObjects: only the master client destroys another player's objects.");
			return;
		}
		DestroyInstantiated(targetPlayer.ID);
	}

	internal static GameObject DoInstantiate(int creator, string prefabName, Vector3 position, Quaternion rotation, object[] data)
	{
		GameObject prefab = Resources.Load(prefabName, typeof(GameObject)) as GameObject;
		if (prefab == null)
		{
			Debug.LogError(prefabName + " not instantiated: the host registered no such prefab.");
			return null;
		}
		PhotonView[] prefabViews = prefab.GetComponentsInChildren<PhotonView>();
		if (prefabViews.Length == 0)
		{
			Debug.LogError(prefabName + " not instantiated: it has no PhotonView.");
			return null;
		}
		List<int> ids = new List<int>();
		foreach (PhotonView v in prefabViews)
		{
			ids.Add(PhotonView.AllocateViewID(creator, ids));
		}
		int instantiationId = ids[0];
		PhotonView.instantiationDataById[instantiationId] = data;

		// The prefab's views carry the IDs into the copy, so the copy's scripts see them from Awake on.
		int[,] saved = new int[prefabViews.Length, 3];
		for (int i = 0; i < prefabViews.Length; i++)
		{
			saved[i, 0] = prefabViews[i].id;
			saved[i, 1] = prefabViews[i].ownerId;
			saved[i, 2] = prefabViews[i].instantiationId;
			prefabViews[i].id = ids[i];
			prefabViews[i].ownerId = creator;
			prefabViews[i].instantiationId = instantiationId;
		}
		GameObject copy;
		try
		{
			copy = (GameObject)UnityEngine.Object.Instantiate(prefab, position, rotation);
		}
		finally
		{
			for (int i = 0; i < prefabViews.Length; i++)
			{
				prefabViews[i].id = saved[i, 0];
				prefabViews[i].ownerId = saved[i, 1];
				prefabViews[i].instantiationId = saved[i, 2];
			}
		}
		PhotonView[] views = copy.GetComponentsInChildren<PhotonView>();
		for (int i = 0; i < views.Length && i < ids.Count; i++)
		{
			views[i].viewID = ids[i];
			views[i].instantiationId = instantiationId;
			views[i].instantiatedRoot = copy;
		}
		return copy;
	}

	/// <summary>Destroys the objects instantiated by that actor (all of them for -1).</summary>
	internal static void DestroyInstantiated(int creator)
	{
		HashSet<GameObject> doomed = new HashSet<GameObject>();
		foreach (PhotonView view in PhotonView.registry.Values)
		{
			if (view != null && view.instantiationId != 0 && (creator < 0 || view.instantiationId / MAX_VIEW_IDS == creator))
			{
				doomed.Add(view.instantiatedRoot != null ? view.instantiatedRoot : view.gameObject);
			}
		}
		foreach (GameObject go in doomed)
		{
			UnityEngine.Object.Destroy(go);
		}
	}

	internal static void RPC(PhotonView view, string methodName, PhotonTargets target, PhotonPlayer targetPlayer, object[] parameters)
	{
		if (currentRoom == null)
		{
			Debug.LogWarning("RPC " + methodName + " dropped: not in a room.");
			return;
		}
		List<PhotonPlayer> receivers = new List<PhotonPlayer>();
		if (targetPlayer != null)
		{
			receivers.Add(targetPlayer);
		}
		else
		{
			foreach (PhotonPlayer p in currentRoom.players)
			{
				if (target == PhotonTargets.All || (target == PhotonTargets.Others && p != localPlayer) || (target == PhotonTargets.MasterClient && p.ID == currentRoom.masterClientId))
				{
					receivers.Add(p);
				}
			}
		}
		List<PhotonPlayer> remote = receivers.FindAll(p => p != localPlayer);
		if (remote.Count > 0)
		{
			PhotonHost.SentRpcs.Add(new PhotonHost.Rpc(methodName, remote.ToArray()));
		}
		if (receivers.Contains(localPlayer))
		{
			view.ExecuteRpc(methodName, parameters, localPlayer);
		}
	}

	internal static Room FindRoom(string roomName)
	{
		return rooms.Find(r => r.name == roomName);
	}

	/// <summary>Room operations run from the master server, one at a time.</summary>
	private static bool RoomOperation(string name, Action answer)
	{
		if (!connectedAndReady || currentRoom != null)
		{
			Debug.LogError(name + " ignored: not connected, in a room, or waiting for another operation.");
			return false;
		}
		busy = true;
		Enqueue(() =>
		{
			busy = false;
			if (state == ConnectionState.Connected && currentRoom == null)
			{
				answer();
			}
		});
		return true;
	}

	private static void EnterRoom(Room entered)
	{
		entered.Add(localPlayer);
		currentRoom = entered;
		networkingPeer.server = ServerConnection.GameServer;
	}

	/// <summary>Leaves the room on the server and destroys this client's copies of the instantiated objects.</summary>
	private static void LeaveCurrentRoom()
	{
		if (currentRoom == null)
		{
			return;
		}
		DestroyInstantiated(-1);
		currentRoom.Remove(localPlayer);
		currentRoom = null;
		localPlayer.ID = -1;
		networkingPeer.server = ServerConnection.MasterServer;
	}

	/// <summary>Queues an answer or event for this client, delivered by PhotonHandler on a later frame.</summary>
	internal static void Enqueue(Action message)
	{
		incoming.Enqueue(message);
		if (handler == null)
		{
			GameObject go = new GameObject("PhotonHandler");
			handler = go.AddComponent<PhotonHandler>();
			UnityEngine.Object.DontDestroyOnLoad(go);
		}
	}

	/// <summary>One turn of the service loop: delivers what was queued before it (while the queue runs),
	/// then lets this client's views write their updates at sendRateOnSerialize when others are in the room.</summary>
	internal static void Service()
	{
		int count = incoming.Count;
		while (count-- > 0 && isMessageQueueRunning && incoming.Count > 0)
		{
			incoming.Dequeue()();
		}
		if (isMessageQueueRunning && currentRoom != null && currentRoom.playerCount > 1 && sendRateOnSerialize > 0 && Time.realtimeSinceStartup >= nextSerializeTime)
		{
			nextSerializeTime = Time.realtimeSinceStartup + 1f / sendRateOnSerialize;
			PhotonView.SerializeOwnViews();
		}
	}

	/// <summary>Sends a PUN callback to every script, as PUN does: GameObject.SendMessage on each object that has one.</summary>
	internal static void SendMonoMessage(string methodName, bool hasArgument, object argument)
	{
		HashSet<GameObject> reached = new HashSet<GameObject>();
		foreach (UnityEngine.MonoBehaviour script in UnityEngine.Object.FindObjectsOfType<UnityEngine.MonoBehaviour>())
		{
			if (script == null || script.gameObject == null || !reached.Add(script.gameObject))
			{
				continue;
			}
			if (hasArgument)
			{
				script.gameObject.SendMessage(methodName, argument, SendMessageOptions.DontRequireReceiver);
			}
			else
			{
				script.gameObject.SendMessage(methodName, SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	/// <summary>Back to the start: disconnected, no rooms, nothing queued.</summary>
	internal static void Reset()
	{
		incoming.Clear();
		rooms.Clear();
		PhotonView.registry.Clear();
		PhotonView.instantiationDataById.Clear();
		state = ConnectionState.Disconnected;
		busy = false;
		currentRoom = null;
		localPlayer = new PhotonPlayer(true, -1, string.Empty);
		bestRegion = CloudRegionCode.none;
		serialMatchCount = 0;
		nextSerializeTime = 0f;
		offlineMode = false;
		isMessageQueueRunning = true;
		networkingPeer = new NetworkingPeer();
		PhotonServerSettings = new ServerSettings();
	}

	/// <summary>Host side: a remote player came into or left the local player's room.</summary>
	internal static void RemotePlayerJoined(PhotonPlayer other)
	{
		Enqueue(() => SendMonoMessage("OnPhotonPlayerConnected", true, other));
	}

	internal static void RemotePlayerLeft(PhotonPlayer other)
	{
		Enqueue(() =>
		{
			DestroyInstantiated(other.ID);
			SendMonoMessage("OnPhotonPlayerDisconnected", true, other);
		});
	}
}
