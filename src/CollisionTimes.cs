using UnityEngine;

/// <summary>
/// One contact the player holds, with the time it began; CollisionHandler keeps a list of them to
/// find contacts held long enough to end a jump.
/// </summary>
public class CollisionTimes
{
	public float time;
	public Collider collider;

	public CollisionTimes(float time, Collider collider)
	{
		this.time = time;
		this.collider = collider;
	}

	/// <summary>
	/// True once the contact has lasted at least minTime seconds of game time.
	/// </summary>
	public bool checkIfQualifiesForCheck(float minTime)
	{
		return Time.time - time >= minTime;
	}
}
