using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The networked cats in the level, local and remote. Each NetworkPlayer registers itself; the list
/// sends OnPlayerRegistered(NetworkPlayer) to the scripts on this object. A cat that is destroyed, or
/// whose owner has left the room, no longer counts.
/// </summary>
public class NetworkPlayerList : MonoBehaviour
{
	private List<NetworkPlayer> players = new List<NetworkPlayer>();

	public int NumPlayers
	{
		get
		{
			return GetNetworkPlayers().Count;
		}
	}

	public void RegisterNetworkPlayer(NetworkPlayer player)
	{
		if (!players.Contains(player))
		{
			players.Add(player);
		}
		SendMessage("OnPlayerRegistered", player, SendMessageOptions.DontRequireReceiver);
	}

	public List<NetworkPlayer> GetNetworkPlayers()
	{
		players.RemoveAll(player => player == null || player.photonView.owner == null);
		return new List<NetworkPlayer>(players);
	}

	/// <summary>
	/// The cat owned by that player (its actor ID), or null.
	/// </summary>
	public NetworkPlayer GetNetworkPlayerByID(int playerID)
	{
		foreach (NetworkPlayer player in GetNetworkPlayers())
		{
			if (player.photonView.ownerId == playerID)
			{
				return player;
			}
		}
		return null;
	}
}
