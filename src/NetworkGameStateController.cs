/*
 * Drives the round cycle on the client that owns this PhotonView; other clients return early from
 * every handler. A player registration can start a countdown from free run, and a disconnect can
 * cancel it. Each timer completion steps Countdown to Round and Round to Summary. Summary then
 * goes back to Countdown or to Freerun, depending on the player count.
 */
using UnityEngine;

[RequireComponent(typeof(NetworkGameStateMachine))]
[RequireComponent(typeof(PhotonView))]
public class NetworkGameStateController : Photon.PunBehaviour
{
    /// <summary>
    /// This is the fewest registered players needed to start or restart a round.
    /// </summary>
    private const int MIN_ROUND_PLAYERS = 2;

    private NetworkGameStateMachine gameStateMachine;
    private NetworkPlayerList playerList;

    void Awake()
    {
        gameStateMachine = GetComponent<NetworkGameStateMachine>();
        playerList = FindObjectOfType<NetworkPlayerList>();
    }

    private void OnPlayerRegistered(NetworkPlayer player)
    {
        if (!photonView.isMine)
        {
            return;
        }

        // Room property C1 is the time-challenge flag written by RoomConnector, so rounds start
        // automatically only in time-challenge rooms.
        if (gameStateMachine.CurrentState == NetworkGameState.Freerun && playerList.NumPlayers >= MIN_ROUND_PLAYERS && (int)PhotonNetwork.room.customProperties["C1"] == 1)
        {
            gameStateMachine.CurrentState = NetworkGameState.Countdown;
        }


    }

    public override void OnPhotonPlayerDisconnected(PhotonPlayer player)
    {
        if (!photonView.isMine)
        {
            return;
        }

        // Only a countdown is cancelled; a Round or Summary already in progress carries on with
        // fewer players.
        if (gameStateMachine.CurrentState == NetworkGameState.Countdown && playerList.NumPlayers < MIN_ROUND_PLAYERS)
        {
            gameStateMachine.CurrentState = NetworkGameState.Freerun;
        }
    }

    private void OnNetworkTimerComplete()
    {
        if (!photonView.isMine)
        {
            return;
        }

        if (gameStateMachine.CurrentState == NetworkGameState.Countdown)
        {
            gameStateMachine.CurrentState = NetworkGameState.Round;
        }
        else if (gameStateMachine.CurrentState == NetworkGameState.Round)
        {
            gameStateMachine.CurrentState = NetworkGameState.Summary;
        }
        else if (gameStateMachine.CurrentState == NetworkGameState.Summary)
        {
            if (playerList.NumPlayers >= MIN_ROUND_PLAYERS)
            {
                gameStateMachine.CurrentState = NetworkGameState.Countdown;
            }
            else
            {
                gameStateMachine.CurrentState = NetworkGameState.Freerun;
            }
        }
    }
}
