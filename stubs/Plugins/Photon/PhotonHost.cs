// Host-side handle of the Photon stand-in (not part of PUN; for the start and the tests only): plays the
// other clients of the local room server. It opens rooms and joins or removes players as they would, spawns
// their objects, can make the server unreachable or drop the connection, and records RPCs sent to them.
using System.Collections.Generic;
using UnityEngine;

public static class PhotonHost
{
	/// <summary>An RPC this client sent to remote players.</summary>
	public class Rpc
	{
		public readonly string Method;
		public readonly PhotonPlayer[] Receivers;

		public Rpc(string method, PhotonPlayer[] receivers)
		{
			this.Method = method;
			this.Receivers = receivers;
		}
	}

	/// <summary>False: the next connect fails with OnFailedToConnectToPhoton.</summary>
	public static bool ServerReachable = true;

	public static readonly List<Rpc> SentRpcs = new List<Rpc>();

	/// <summary>Another player creates a room (and is its master). Only the keys in
	/// options.customRoomPropertiesForLobby are seen by matchmaking. Null when the name is taken.</summary>
	public static Room OpenRoom(string roomName, RoomOptions options, TypedLobby lobby, string playerName)
	{
		if (PhotonNetwork.FindRoom(roomName) != null)
		{
			Debug.LogWarning("PhotonHost.OpenRoom: a room named " + roomName + " exists already.");
			return null;
		}
		Room room = new Room(roomName, options, lobby);
		PhotonNetwork.rooms.Add(room);
		room.Add(new PhotonPlayer(false, -1, playerName));
		return room;
	}

	/// <summary>A remote player joins the local player's room: OnPhotonPlayerConnected follows on the next frame.</summary>
	public static PhotonPlayer AddRemotePlayer(string playerName)
	{
		return AddRemotePlayer(PhotonNetwork.room, playerName);
	}

	/// <summary>A remote player joins that room; null when there is no such room or it is full.</summary>
	public static PhotonPlayer AddRemotePlayer(Room room, string playerName)
	{
		if (room == null || !PhotonNetwork.rooms.Contains(room) || room.IsFull)
		{
			Debug.LogWarning("PhotonHost.AddRemotePlayer: no open room with space for " + playerName + ".");
			return null;
		}
		PhotonPlayer other = new PhotonPlayer(false, -1, playerName);
		room.Add(other);
		if (room == PhotonNetwork.room)
		{
			PhotonNetwork.RemotePlayerJoined(other);
		}
		return other;
	}

	/// <summary>A remote player leaves its room: in the local player's room, its objects go and
	/// OnPhotonPlayerDisconnected follows on the next frame; the lowest remaining actor becomes master.</summary>
	public static void RemoveRemotePlayer(PhotonPlayer other)
	{
		foreach (Room room in PhotonNetwork.rooms.ToArray())
		{
			if (!other.isLocal && room.players.Contains(other))
			{
				room.Remove(other);
				if (room == PhotonNetwork.room)
				{
					PhotonNetwork.RemotePlayerLeft(other);
				}
			}
		}
	}

	/// <summary>A remote player in the local player's room instantiates a prefab: this client's copy, not its own.</summary>
	public static GameObject Instantiate(PhotonPlayer owner, string prefabName, Vector3 position, Quaternion rotation, object[] data)
	{
		Room room = PhotonNetwork.room;
		if (owner == null || owner.isLocal || room == null || !room.players.Contains(owner))
		{
			Debug.LogError("PhotonHost.Instantiate: the owner must be a remote player in the local player's room.");
			return null;
		}
		return PhotonNetwork.DoInstantiate(owner.ID, prefabName, position, rotation, data);
	}

	/// <summary>The server drops this client: OnConnectionFail, then OnDisconnectedFromPhoton, on the next frame.</summary>
	public static void DropConnection()
	{
		PhotonNetwork.Enqueue(() => PhotonNetwork.Disconnected(true));
	}

	/// <summary>Back to the start: disconnected, no rooms, nothing recorded.</summary>
	public static void Reset()
	{
		PhotonNetwork.Reset();
		ServerReachable = true;
		SentRpcs.Clear();
	}
}
