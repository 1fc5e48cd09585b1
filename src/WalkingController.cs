using UnityEngine;

/// <summary>
/// Moves the player on foot, as MovementController asks: runs where the input points relative to
/// the camera, speeding up by ACCELERATION to RUN_SPEED and turning by ROTATE_SPEED; jumps and
/// double jumps at JUMP_SPEED; climbs ladders at climbUpSpeed and climbDownSpeed. It keeps
/// MoveState's flying and climbing flags and plays the character's AnimationManager clips.
/// Falling and landing are left to physics: a ground contact ends the jump (CollisionHandler).
/// </summary>
public class WalkingController : MonoBehaviour
{
	/// <summary>
	/// False: input does not steer in the air, and after maxJumpTimeAfterCollision seconds since the
	/// last contact in the air the jump is ended instead.
	/// </summary>
	public bool controlWhenMidAir = true;
	public float maxJumpTimeAfterCollision = 0.5f;
	/// <summary>
	/// The second jump's speed as a share of JUMP_SPEED.
	/// </summary>
	public float doubleJumpFactor = 1f;

	private GameObject playerObject;
	private Transform playerTransform;
	private Rigidbody playerRigidbody;
	private AnimationManager animationManager;
	private WalkingStats walkingStats;

	private float currentSpeed;
	private bool doubleJumpUsed;
	private Ladder ladder;
	private float ladderFraction;
	private bool wasKinematic;

	private WalkingStatsSerializable Stats
	{
		get { return walkingStats.data; }
	}

	public void setPlayerObject(GameObject go)
	{
		playerObject = go;
		playerTransform = go.transform;
		playerRigidbody = go.rigidbody;
		animationManager = go.GetComponent<AnimationManager>();
		currentSpeed = 0f;
		ladder = null;
	}

	public void setWalkingStats(WalkingStats stats)
	{
		walkingStats = stats;
	}

	void Update()
	{
		// A jump never keeps the player flying longer than MaxJumpFlyingTime.
		if (playerObject != null && MoveState.Instance.isFlying && Time.time - MoveState.Instance.lastJumpTime > Stats.MaxJumpFlyingTime)
		{
			jumpEnd();
		}
	}

	/// <summary>
	/// A zero input stops the run. Otherwise the player turns toward the input, read in the
	/// camera's heading, and moves along it at the current speed.
	/// </summary>
	public void move(Vector2 input, Quaternion cameraRotation)
	{
		if (playerObject == null)
		{
			return;
		}
		float amount = Mathf.Min(1f, Mathf.Sqrt(input.sqrMagnitude));
		if (amount < 0.01f)
		{
			currentSpeed = 0f;
			if (!MoveState.Instance.isFlying && animationManager != null)
			{
				animationManager.playIdleAnimation();
			}
			return;
		}

		Quaternion heading = Quaternion.Euler(0f, cameraRotation.eulerAngles.y, 0f);
		Vector3 direction = (heading * new Vector3(input.x, 0f, input.y)).normalized;

		float targetSpeed = Stats.RUN_SPEED * amount;
		if (Stats.ACCELERATION > 0f && currentSpeed < targetSpeed)
		{
			currentSpeed = Mathf.Min(targetSpeed, currentSpeed + Stats.ACCELERATION * Time.deltaTime);
		}
		else
		{
			currentSpeed = targetSpeed;
		}

		Quaternion facing = Quaternion.LookRotation(direction);
		playerTransform.rotation = Stats.ROTATE_SPEED > 0f ? Quaternion.Slerp(playerTransform.rotation, facing, Stats.ROTATE_SPEED * Time.deltaTime) : facing;

		Vector3 target = playerTransform.position + direction * currentSpeed * Time.deltaTime;
		if (playerRigidbody != null)
		{
			playerRigidbody.MovePosition(target);
		}
		else
		{
			playerTransform.position = target;
		}

		if (!MoveState.Instance.isFlying && animationManager != null)
		{
			animationManager.playWalkAnimation(currentSpeed, Stats.RUN_SPEED);
		}
	}

	/// <summary>
	/// No jump while one is in the air or on a ladder.
	/// </summary>
	public void jump()
	{
		if (playerObject == null || MoveState.Instance.isFlying || MoveState.Instance.isClimbing)
		{
			return;
		}
		doubleJumpUsed = false;
		launch(Stats.JUMP_SPEED);
	}

	/// <summary>
	/// On the ground it is a plain jump; in the air it gives one more push, once a jump, where
	/// MoveState allows double jumps.
	/// </summary>
	public void doubleJump()
	{
		if (playerObject == null || MoveState.Instance.isClimbing)
		{
			return;
		}
		if (!MoveState.Instance.isFlying)
		{
			jump();
			return;
		}
		if (doubleJumpUsed || !MoveState.Instance.CanDoubleJump)
		{
			return;
		}
		doubleJumpUsed = true;
		launch(Stats.JUMP_SPEED * doubleJumpFactor);
	}

	void launch(float speed)
	{
		MoveState.Instance.isFlying = true;
		MoveState.Instance.IsGrounded = false;
		MoveState.Instance.lastJumpTime = Time.time;
		if (playerRigidbody != null)
		{
			Vector3 velocity = playerRigidbody.velocity;
			velocity.y = speed;
			playerRigidbody.velocity = velocity;
		}
		if (animationManager != null)
		{
			animationManager.playJumpAnimation();
		}
	}

	public void jumpEnd()
	{
		if (!MoveState.Instance.isFlying)
		{
			return;
		}
		MoveState.Instance.isFlying = false;
		doubleJumpUsed = false;
		if (animationManager != null)
		{
			animationManager.playJumpEndAnimation();
		}
	}

	/// <summary>
	/// A contact in the air ends the jump once the body no longer rises.
	/// </summary>
	public void checkJumpEnd()
	{
		if (!MoveState.Instance.isFlying)
		{
			return;
		}
		if (playerRigidbody == null || playerRigidbody.velocity.y <= 0f)
		{
			jumpEnd();
		}
	}

	/// <summary>
	/// The player takes hold of the ladder at the height it touched it, facing it, ladderOffsetDist
	/// in front of it, and hangs there with its body held by the ladder.
	/// </summary>
	public void startClimb(Ladder newLadder)
	{
		if (playerObject == null || newLadder == null)
		{
			return;
		}
		ladder = newLadder;
		MoveState.Instance.isClimbing = true;
		MoveState.Instance.isFlying = false;
		currentSpeed = 0f;
		if (playerRigidbody != null)
		{
			wasKinematic = playerRigidbody.isKinematic;
			playerRigidbody.velocity = Vector3.zero;
			playerRigidbody.isKinematic = true;
		}
		ladderFraction = ladder.getHeightFraction(playerTransform.position);
		playerTransform.rotation = Quaternion.LookRotation(ladder.transform.forward);
		placeOnLadder();
		if (animationManager != null)
		{
			animationManager.playClimbStartAnimation(0.2f);
		}
	}

	/// <summary>
	/// Up input climbs, down input descends; past the top the player steps off at the ladder's
	/// exit, below the bottom it lets go.
	/// </summary>
	public void climb(Vector2 input)
	{
		if (ladder == null)
		{
			return;
		}
		float speed = input.y > 0f ? Stats.climbUpSpeed : Stats.climbDownSpeed;
		float length = ladder.Length;
		if (length > 0f)
		{
			ladderFraction += input.y * speed * Time.deltaTime / length;
		}
		if (ladderFraction >= 1f)
		{
			Transform exit = ladder.topExit;
			ladderFraction = 1f;
			placeOnLadder();
			endClimb();
			if (exit != null)
			{
				playerTransform.position = exit.position;
			}
			return;
		}
		if (ladderFraction <= 0f && input.y < 0f)
		{
			ladderFraction = 0f;
			placeOnLadder();
			endClimb();
			return;
		}
		ladderFraction = Mathf.Clamp01(ladderFraction);
		placeOnLadder();
		if (animationManager != null)
		{
			animationManager.playClimbAnimation(Mathf.Abs(input.y) * speed, true);
		}
	}

	public void endClimb()
	{
		if (ladder == null)
		{
			return;
		}
		ladder = null;
		MoveState.Instance.isClimbing = false;
		MoveState.Instance.currentMoveState = MoveState.moveState.Walk;
		if (playerRigidbody != null)
		{
			playerRigidbody.isKinematic = wasKinematic;
		}
		if (animationManager != null)
		{
			animationManager.playClimbEndAnimation(0.2f);
		}
	}

	void placeOnLadder()
	{
		playerTransform.position = ladder.getPoint(ladderFraction) - ladder.transform.forward * Stats.ladderOffsetDist;
	}
}
