using UnityEngine;

/// <summary>
/// What every NPC AI state has: its sound, its animations, speeds, the rigidbody's kinematic flag
/// and whether obstacle raycasts run. The per-state classes in StateStatsSerializable.cs extend
/// it; ChangeStateParams copies these fields onto an NPC's state.
/// </summary>
[System.Serializable]
public class StateStatsSerializable
{
	public StateAudio audio = new StateAudio();
	public NpcStateAnimation animationData = new NpcStateAnimation();
	/// <summary>
	/// Plays animationData.ALT_ANIMATION_NAME instead of the state's animation where the state
	/// allows it.
	/// </summary>
	public bool useAlternateAnimation;

	/// <summary>
	/// 0 takes the NPC's own speed (see correctSpeedIfZero).
	/// </summary>
	public float speed;
	public float turnSpeed;

	public bool isKinematicDefault;
	public bool raycastEnabled = true;

	/// <summary>
	/// Fills a speed left at 0 with the NPC's inspector value.
	/// </summary>
	public void correctSpeedIfZero(float defaultSpeed, float defaultTurnSpeed)
	{
		if (speed == 0)
		{
			speed = defaultSpeed;
		}
		if (turnSpeed == 0)
		{
			turnSpeed = defaultTurnSpeed;
		}
	}

	/// <summary>
	/// The clip speed that matches the movement: speed over the animation's base speed, e.g. 9
	/// over 6 gives 1.5. A base speed of 0 or less plays at normal speed.
	/// </summary>
	public float getAnimationRelativeSpeed()
	{
		if (animationData == null || animationData.baseSpeed <= 0)
		{
			return 1f;
		}
		return speed / animationData.baseSpeed;
	}
}
