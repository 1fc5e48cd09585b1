using UnityEngine;

/// <summary>
/// A timer shared by the room: StartTimer sends the start (on the server's clock) and the duration to
/// every client, a player who comes in later gets the running one from the owner, and each client sends
/// OnNetworkTimerComplete to the scripts on this object when it runs out.
/// </summary>
[RequireComponent(typeof(PhotonView))]
public class NetworkTimer : Photon.PunBehaviour
{
	private double startTime;
	private float duration;
	private bool running;

	public float Duration
	{
		get
		{
			return duration;
		}
	}

	/// <summary>
	/// Seconds since the start, from 0 up to Duration.
	/// </summary>
	public float ElapsedTime
	{
		get
		{
			return Mathf.Clamp((float)(PhotonNetwork.time - startTime), 0f, duration);
		}
	}

	public void StartTimer(float duration)
	{
		photonView.RPC("startTimer", PhotonTargets.All, PhotonNetwork.time, duration);
	}

	[PunRPC]
	void startTimer(double startTime, float duration)
	{
		this.startTime = startTime;
		this.duration = duration;
		running = true;
	}

	void OnPhotonPlayerConnected(PhotonPlayer newPlayer)
	{
		if (photonView.isMine && running)
		{
			photonView.RPC("startTimer", newPlayer, startTime, duration);
		}
	}

	void Update()
	{
		if (running && PhotonNetwork.time - startTime >= duration)
		{
			running = false;
			SendMessage("OnNetworkTimerComplete", SendMessageOptions.DontRequireReceiver);
		}
	}
}
