using UnityEngine;

public class ChangeStateParams : MonoBehaviour {

    public NPC_AI aiToChange;	//NPC AI which we will modify

    public NPC_AI.AiState stateToModify; 	//which state we want to modify, for example normal state
    public StateStatsSerializable newStateParams;	//new state params which we will apply to NPC
    public bool switchStateAfter = true; 	//if after we modifying the state, we want to switch to that state

	public NPC_AI.AiState stateToSwitchTo;		//if we want to switch to another state after modyfing first state, rarely used
    public InvokeStateChange stateChangeActual;

    public bool isFacing;	//for normal state, if NPC should face player

    public bool checkEnabled;

	// Use this for initialization
	void Start () {
	    // Falls back to an NPC_AI on the same object when none is assigned.
	    if (aiToChange == null)
        {
            aiToChange = gameObject.GetComponent<NPC_AI>();
        }
	}

    /// <summary>
    /// apply new params to chosen state of NPC, optionally switch NPC to that state
    /// </summary>
    public void changeStateParams()
    {
        // Only the Normal state is handled; for any other stateToModify no parameters are copied,
        // though the switch below still runs.
        switch (stateToModify)
        {
            case NPC_AI.AiState.Normal:
                aiToChange.normalStats.audio = newStateParams.audio;
                aiToChange.normalStats.useAlternateAnimation = newStateParams.useAlternateAnimation;
                aiToChange.normalStats.animationData = newStateParams.animationData;
                // Facing comes from this component's isFacing field, not from newStateParams.
                aiToChange.normalStats.isFacingPlayer = isFacing;
                aiToChange.normalStats.isKinematicDefault = newStateParams.isKinematicDefault;
                aiToChange.normalStats.speed = newStateParams.speed;
                aiToChange.normalStats.turnSpeed = newStateParams.turnSpeed;
                break;
        }

        if (switchStateAfter)
        {
            // Switches to stateToModify; stateToSwitchTo is not read here.
            aiToChange.changeState(stateToModify);
        }

        // An optional InvokeStateChange runs after the parameters are applied and the state is
        // switched.
        if (stateChangeActual != null)
        {
            stateChangeActual.changeState();
        }
    }
}
