using UnityEngine;

/// <summary>
/// Matchmaking tier; rooms carry (int)tier and random joins only match rooms of the same tier.
/// Players marked as hackers are kept apart from everybody else.
/// </summary>
public enum Tier
{
	Hackers = 0,
	Tier1 = 1,
	Tier2 = 2,
	Tier3 = 3
}
