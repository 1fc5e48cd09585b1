using UnityEngine;

/// <summary>
/// A character's attack tuning, kept in CharacterData.attackStats and handed to AttackStats.stats.
/// The capitalised members are what remote config and cached prefs write.
/// </summary>
[System.Serializable]
public class AttackPlayerStatsSerial
{
	public StatsAssets.AttackType type = StatsAssets.AttackType.Hand;

	/// <summary>
	/// Seconds that must pass after one attack before the next is accepted.
	/// </summary>
	public float timeBetweenAttacks = 1f;

	public float range = 1f;
	public float force = 100f;
	public float attackSphereRadius = 0.5f;

	public bool playAttackSound = true;
	public AnimationSoundSerialized soundOnAttack;
	/// <summary>
	/// Chance from 0 to 1 that an attack plays soundOnAttack.
	/// </summary>
	public float soundProbability = 1f;
	/// <summary>
	/// Above 0, the attack sound is played this many seconds after the attack.
	/// </summary>
	public float attackSoundDelay;
	public AnimationSoundSerialized soundOnHiOtherPlayers;

	public float Range
	{
		get { return range; }
		set { range = value; }
	}

	public float Force
	{
		get { return force; }
		set { force = value; }
	}

	public float AttackSphereRadius
	{
		get { return attackSphereRadius; }
		set { attackSphereRadius = value; }
	}

	public bool PlayAttackSound
	{
		get { return playAttackSound; }
		set { playAttackSound = value; }
	}
}
