/*
 * Handles connection events for the multiplayer scene. An unexpected disconnect quits with an
 * error and is reported. Pausing the app marks the disconnect as intentional, disconnects, and
 * offers to rejoin the same room. The master client removes a departing player's objects, and
 * destroying this component leaves the room.
 */
using UnityEngine;

public class RoomConnectionHandler : Photon.PunBehaviour
{
    private MultiplayerGameflowController gameflow;
    private bool intentionalDisconnect;

    void Awake()
    {
        gameflow = FindObjectOfType<MultiplayerGameflowController>();
    }

    void Start()
    {
        // Resumes Photon's processing of incoming messages, which stays off while
        // isMessageQueueRunning is false.
        PhotonNetwork.isMessageQueueRunning = true;
    }

    public override void OnDisconnectedFromPhoton()
    {
        if (!intentionalDisconnect)
        {
            gameflow.quitWithError(Localization.Get("disconnected from server"));
            MultiplayerPrefsAndReporting.kickedOnDisconnect(PhotonNetwork.GetPing(), NetworkUtils.CurrentRegion, NetworkPlayer.MyInstance.avgPing);
        }
    }

	void OnDestroy()
	{
        if (GameState.MultiplayerMode && PhotonNetwork.room != null)
        {
            StaticHelpers.Log("Leaving a room...");
            PhotonNetwork.LeaveRoom();
        }
	}

    public override void OnPhotonPlayerDisconnected(PhotonPlayer otherPlayer)
    {
        if (PhotonNetwork.isMasterClient)
        {
            PhotonNetwork.DestroyPlayerObjects(otherPlayer);
        }
    }

    void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus)
        {
            if (GameState.MultiplayerMode)
            {
                NetworkAnalyticsHelper.Instance.LeaveLevel();
            }

            MultiplayerPrefsAndReporting.kickedOnPause(PhotonNetwork.GetPing(), NetworkUtils.CurrentRegion, NetworkPlayer.MyInstance.avgPing);
            // The flag is set before Disconnect so the resulting OnDisconnectedFromPhoton skips
            // the error path.
            intentionalDisconnect = true;
            // The name is read while still in the room and passed to the rejoin prompt.
            string roomName = PhotonNetwork.room.name;
            PhotonNetwork.Disconnect();
            gameflow.quitWithErrorAndReconnect(Localization.Get("would you like to join the previous game?"), roomName);
            
        }
    }
}
