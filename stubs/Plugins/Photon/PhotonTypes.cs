// Stand-in for Photon PUN 1.x's small types: its enums, ExitGames' Hashtable and MatchmakingMode, and the PunRPC attribute.
using System;
using System.Collections.Generic;

public enum CloudRegionCode
{
	eu = 0,
	none = 4
}

public enum ConnectionState
{
	Disconnected,
	Connecting,
	Connected,
	Disconnecting
}

public enum DisconnectCause
{
	ExceptionOnConnect = 1023,
	DisconnectByServer = 1041
}

public enum ServerConnection
{
	MasterServer,
	GameServer
}

public enum PhotonTargets
{
	All,
	Others,
	MasterClient
}

public enum LobbyType : byte
{
	Default = 0,
	SqlLobby = 2
}

/// <summary>Marks a method that PhotonView.RPC may call.</summary>
[AttributeUsage(AttributeTargets.Method)]
public class PunRPC : Attribute
{
}

namespace ExitGames.Client.Photon
{
	public enum MatchmakingMode : byte
	{
		SerialMatching = 1,
		RandomMatching = 2
	}

	/// <summary>Photon's Hashtable: a dictionary whose indexer answers null for a missing key.</summary>
	public class Hashtable : Dictionary<object, object>
	{
		public new object this[object key]
		{
			get
			{
				object value;
				this.TryGetValue(key, out value);
				return value;
			}
			set
			{
				base[key] = value;
			}
		}
	}
}

namespace ExitGames.Client.GUI
{
	public enum GizmoType
	{
		WireSphere,
		Sphere,
		WireCube,
		Cube
	}
}
