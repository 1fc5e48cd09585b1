// Stand-in for Photon PUN 1.x's Room, RoomOptions and PhotonPlayer. The in-process server and the client share one Room object per room.
using System.Collections.Generic;
using Hashtable = ExitGames.Client.Photon.Hashtable;

public class RoomOptions
{
	/// <summary>0 means no limit.</summary>
	public byte maxPlayers;
	public bool isVisible = true;
	public Hashtable customRoomProperties;
	/// <summary>The property keys that the lobby lists, and so the only ones that matchmaking filters can see.</summary>
	public string[] customRoomPropertiesForLobby;
}

public class PhotonPlayer
{
	public readonly bool isLocal;

	public PhotonPlayer(bool isLocal, int actorID, string name)
	{
		this.isLocal = isLocal;
		this.ID = actorID;
		this.name = name;
	}

	/// <summary>The actor number in the current room, -1 outside a room.</summary>
	public int ID { get; internal set; }

	public string name { get; set; }

	public override string ToString()
	{
		return this.name + " (player " + this.ID + ")";
	}
}

public class Room
{
	internal readonly List<PhotonPlayer> players = new List<PhotonPlayer>();
	internal readonly int maxPlayers;
	internal readonly bool visible;
	internal readonly string[] propsListedInLobby;
	internal readonly TypedLobby lobby;
	internal int masterClientId;
	private int lastActorID;

	internal Room(string name, RoomOptions options, TypedLobby lobby)
	{
		options = options ?? new RoomOptions();
		this.name = name;
		this.maxPlayers = options.maxPlayers;
		this.visible = options.isVisible;
		this.customProperties = new Hashtable();
		if (options.customRoomProperties != null)
		{
			foreach (KeyValuePair<object, object> pair in options.customRoomProperties)
			{
				this.customProperties[pair.Key] = pair.Value;
			}
		}
		this.propsListedInLobby = options.customRoomPropertiesForLobby ?? new string[0];
		this.lobby = lobby ?? TypedLobby.Default;
	}

	public string name { get; private set; }

	public Hashtable customProperties { get; private set; }

	public int playerCount
	{
		get { return this.players.Count; }
	}

	internal bool IsFull
	{
		get { return this.maxPlayers > 0 && this.players.Count >= this.maxPlayers; }
	}

	internal bool InLobby(TypedLobby other)
	{
		other = other ?? TypedLobby.Default;
		return this.lobby.Type == other.Type && (this.lobby.Name ?? string.Empty) == (other.Name ?? string.Empty);
	}

	/// <summary>The properties a lobby shows of this room: only the listed keys.</summary>
	internal Hashtable LobbyProperties()
	{
		Hashtable listed = new Hashtable();
		foreach (string key in this.propsListedInLobby)
		{
			if (this.customProperties.ContainsKey(key))
			{
				listed[key] = this.customProperties[key];
			}
		}
		return listed;
	}

	internal PhotonPlayer Find(int actorID)
	{
		return this.players.Find(p => p.ID == actorID);
	}

	/// <summary>The player gets the next actor number; the first one in is master.</summary>
	internal void Add(PhotonPlayer player)
	{
		player.ID = ++this.lastActorID;
		this.players.Add(player);
		if (this.Find(this.masterClientId) == null)
		{
			this.masterClientId = player.ID;
		}
	}

	/// <summary>When the master leaves, the player with the lowest actor number takes over; an empty room closes.</summary>
	internal void Remove(PhotonPlayer player)
	{
		this.players.Remove(player);
		if (player.ID == this.masterClientId)
		{
			this.masterClientId = 0;
			foreach (PhotonPlayer p in this.players)
			{
				if (this.masterClientId == 0 || p.ID < this.masterClientId)
				{
					this.masterClientId = p.ID;
				}
			}
		}
		if (this.players.Count == 0)
		{
			PhotonNetwork.rooms.Remove(this);
		}
	}
}
