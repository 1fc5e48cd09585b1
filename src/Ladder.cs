using UnityEngine;

/// <summary>
/// A climbable ladder: a trigger on the climb layer that CollisionHandler hands to the movement
/// controller. The player climbs the straight line from bottom to top, facing the ladder, and
/// steps off at topExit when it reaches the top.
/// </summary>
public class Ladder : MonoBehaviour
{
	public Transform bottom;
	public Transform top;
	/// <summary>
	/// Where the player stands after climbing out at the top; none leaves it at the top.
	/// </summary>
	public Transform topExit;

	/// <summary>
	/// 0 at the bottom, 1 at the top: the point of the ladder's line nearest to position.
	/// </summary>
	public float getHeightFraction(Vector3 position)
	{
		Vector3 line = top.position - bottom.position;
		float length = line.sqrMagnitude;
		if (length <= 0f)
		{
			return 0f;
		}
		return Mathf.Clamp01(Vector3.Dot(position - bottom.position, line) / length);
	}

	public Vector3 getPoint(float fraction)
	{
		return Vector3.Lerp(bottom.position, top.position, Mathf.Clamp01(fraction));
	}

	public float Length
	{
		get { return (top.position - bottom.position).magnitude; }
	}
}
