using UnityEngine;

/// <summary>
/// A spawn point in the level
/// Has a reference to a gameflow's levelparams of level, where this spawnpoint should be active
/// </summary>
public class CharacterSpawnPoint : MonoBehaviour {
	
	/// <summary>
	/// For which door is this spawn point
	/// </summary>
	public LevelParams cameFromLevel;
}
