using UnityEngine;

/// <summary>
/// The NPC's Normal state (NPC_AI.normalStats), which scripted events retune through
/// ChangeStateParams, e.g. a fed puppy sleeping with its alternate animation and sound.
/// </summary>
[System.Serializable]
public class NormalStatsSerializable : StateStatsSerializable
{
	/// <summary>
	/// Turns the NPC toward the player while in this state.
	/// </summary>
	public bool isFacingPlayer;
}
