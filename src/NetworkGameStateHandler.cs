/*
 * Reacts to every game-state transition. Only the owner starts the NetworkTimer, with a fixed
 * length per state, and the controller turns its completion into the next transition. Freerun
 * starts no timer, so it lasts until a player registration moves it on. All clients reset players,
 * lock or unlock movement and the HUD, and report the start of a round.
 */
using UnityEngine;

[RequireComponent(typeof(NetworkGameStateMachine)), RequireComponent(typeof(PhotonView))]
public class NetworkGameStateHandler : Photon.PunBehaviour
{
    private const float COUNTDOWN_TIME = 3.0f;
    /// <summary>
    /// This is not const because Awake overwrites it from MultiplayerConfigData.RoundTime; being
    /// static, the value is shared by all instances.
    /// </summary>
    private static float ROUND_TIME = 60.0f;
    private const float SUMMARY_TIME = 5.0f;

    private NetworkTimer timer;
    private NetworkReset reset;
    private PlayerLock playerLock;

    void Awake()
    {
        timer = GetComponent<NetworkTimer>();
        reset = FindObjectOfType<NetworkReset>();
        playerLock = GetComponent<PlayerLock>();
        ROUND_TIME = MultiplayerConfigData.RoundTime;
    }

    private void OnGameStateChanged(NetworkGameStateTransition transition)
    {
        StaticHelpers.Log("Transition: " + transition.PreviousState + " -> " + transition.CurrentState);

        if (photonView.isMine)
        {
            switch (transition.CurrentState)
            {
                case NetworkGameState.Countdown:
                    timer.StartTimer(COUNTDOWN_TIME);
                    break;
                case NetworkGameState.Round:
                    timer.StartTimer(ROUND_TIME);
                    break;
                case NetworkGameState.Summary:
                    timer.StartTimer(SUMMARY_TIME);
                    break;
            }
        }

        // Reset runs when a countdown starts from free run and on any exit from Summary, so each
        // new round starts from freshly assigned spawn points.
        if (CheckTransition(transition, NetworkGameState.Freerun, NetworkGameState.Countdown))
        {
            reset.ResetAll();
        }else if (transition.PreviousState == NetworkGameState.Summary)
        {
            reset.ResetAll();
        }

        if (transition.CurrentState == NetworkGameState.Freerun || transition.CurrentState == NetworkGameState.Round)
        {
            // Movement is free in Freerun and Round and locked in Countdown and Summary; the flag
            // tells the HUD whether a round is running.
            playerLock.Unlock(transition.CurrentState == NetworkGameState.Round);
        }
        else
            playerLock.Lock();

        if (transition.CurrentState == NetworkGameState.Round)
        {
            // Room property C0 holds the level string written by RoomConnector.
            LevelParams level = Levels.Instance.getLevelByString((string)PhotonNetwork.room.customProperties["C0"]);
            MultiplayerPrefsAndReporting.roundStarted(PhotonNetwork.room.playerCount, level);
        }
    }

    private bool CheckTransition(NetworkGameStateTransition transition, NetworkGameState previousState, NetworkGameState currentState)
    {
        if (transition.PreviousState == previousState && transition.CurrentState == currentState)
        {
            return true;
        }

        return false;
    }
}
