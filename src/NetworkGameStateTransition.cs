/*
 * Pairs the previous and current network game state for one state change.
 */
using System;
using UnityEngine;

public class NetworkGameStateTransition : UnityEngine.Object
{
    public NetworkGameState PreviousState;
    public NetworkGameState CurrentState;
    public NetworkGameStateTransition()
    {
    }
}
