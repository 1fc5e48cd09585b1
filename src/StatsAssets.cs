using UnityEngine;

/// <summary>
/// Shared kinds for the character stats assets. AttackController picks its attack by
/// AttackPlayerStatsSerial.type.
/// </summary>
public class StatsAssets
{
	/// <summary>
	/// Each kind has its own attack routine; Hand is one sphere cast per attack, with no prefab.
	/// </summary>
	public enum AttackType
	{
		Hand
	}
}
