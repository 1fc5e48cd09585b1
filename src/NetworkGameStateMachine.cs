using UnityEngine;

/// <summary>
/// The round cycle's state, shared by the room. The client that owns this view sets CurrentState; every
/// client takes the new state by RPC (a player who comes in later gets it from the owner) and tells the
/// scripts on this object through OnGameStateChanged(NetworkGameStateTransition). The owner starts in
/// Freerun.
/// </summary>
[RequireComponent(typeof(PhotonView))]
public class NetworkGameStateMachine : Photon.PunBehaviour
{
	private NetworkGameState currentState = NetworkGameState.None;

	public NetworkGameState CurrentState
	{
		get
		{
			return currentState;
		}
		set
		{
			// Enums go as int, as PUN serializes no enums.
			photonView.RPC("setGameState", PhotonTargets.All, (int)value);
		}
	}

	void Start()
	{
		if (photonView.isMine && currentState == NetworkGameState.None)
		{
			CurrentState = NetworkGameState.Freerun;
		}
	}

	void OnPhotonPlayerConnected(PhotonPlayer newPlayer)
	{
		if (photonView.isMine)
		{
			photonView.RPC("setGameState", newPlayer, (int)currentState);
		}
	}

	[PunRPC]
	void setGameState(int state)
	{
		NetworkGameState next = (NetworkGameState)state;
		if (next == currentState)
		{
			return;
		}
		NetworkGameStateTransition transition = new NetworkGameStateTransition();
		transition.PreviousState = currentState;
		transition.CurrentState = next;
		currentState = next;
		SendMessage("OnGameStateChanged", transition, SendMessageOptions.DontRequireReceiver);
	}
}
