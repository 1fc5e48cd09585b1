/*
 * Records the real time of the last activity, and resets it whenever the game state changes to
 * Round or Paused.
 */
using UnityEngine;

public class NetworkIdleKick : MonoBehaviour
{
    private float lastActivityTime;

    private void Awake()
    {
        // An idle time under 0.1 seconds removes this component immediately.
        if (MultiplayerConfigData.idleTimeToKick < 0.1f)
        {
            DestroyImmediate(this);
        }
        // Time.realtimeSinceStartup ignores time scale, so pauses don't stop this clock.
        this.lastActivityTime = Time.realtimeSinceStartup;
    }

    private void OnGameStateChanged(NetworkGameStateTransition transition)
    {
        if (transition.CurrentState == NetworkGameState.Round || transition.CurrentState == NetworkGameState.Paused)
        {
            this.lastActivityTime = Time.realtimeSinceStartup;
        }
    }
}
