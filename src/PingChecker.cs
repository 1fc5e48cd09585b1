using UnityEngine;

/// <summary>
/// Measures this client's ping to the server once a second and keeps its running average in the
/// registered player's avgPing, which NetworkPlayer sends to the room.
/// </summary>
public class PingChecker : MonoBehaviour
{
	private NetworkPlayer player;
	private int samples;

	public void RegisterPlayer(NetworkPlayer player)
	{
		this.player = player;
		samples = 0;
		CancelInvoke("samplePing");
		InvokeRepeating("samplePing", 1f, 1f);
	}

	void samplePing()
	{
		if (player == null)
		{
			CancelInvoke("samplePing");
			return;
		}
		samples++;
		player.avgPing += (PhotonNetwork.GetPing() - player.avgPing) / samples;
	}
}
