/*
 * Routes player input to the walking, camera and attack controllers, gated by GameState and
 * MoveState. Nearly every entry point returns while a cinematic is active. When the player's
 * parent is switched, the entry point disables the switcher first; some then stop, and others
 * continue. Walk and Climb are the only move states that produce movement here. setPlayerObject
 * must run before movement, climbing or attack input, because it sets charStats and wires the
 * sub-controllers. Start calls it when playerObject is assigned in advance.
 */
using UnityEngine;

public class MovementController : MonoBehaviour 
{
	public WalkingController walkController;
	public CameraController camController;
	public AttackController attackController;
	public GameObject playerObject;
	private CharacterStats charStats;

	// Use this for initialization
	void Start () 
	{
		if(playerObject != null)
		{
			setPlayerObject(playerObject);		
		}
	}
	
	public void setPlayerObject(GameObject go)
	{
		playerObject = go;
		// CharacterStats from the new object supplies the walking stats, camera target, look
		// height and camera distance used below.
		charStats = go.GetComponent<CharacterStats>();
		walkController.setPlayerObject(playerObject);
		if(attackController != null)
		{
			attackController.setPlayerObject(playerObject);
		}
		
		walkController.setWalkingStats(charStats.walkStats); 
		camController.setTarget(charStats.followTransform);
		camController.setLookHeight(charStats.lookatHeight);
		
		// A camera distance of 0 leaves the camera controller's existing distance unchanged.
		if(charStats.cameraDistance != 0)
		{
			camController.setCamera3pDistace(charStats.cameraDistance);
		}

		AnimationManager aM = playerObject.GetComponent<AnimationManager>();
		CollisionHandler cH = playerObject.GetComponent<CollisionHandler>();
		
		if(cH != null)
		{
			// Gives the player's collision handler a back reference to this controller.
			cH.moveController = this;
		}
		
		if(aM != null)
		{
			aM.InitializeScale(playerObject.transform.localScale.z);
		}
	}
	
	public void tryToMove(Vector2 moveValue)
	{
		if(GameState.Instance.cinematicAcive) return;
		
		// While the parent is switched, a move input is used only to disable the switcher, and no
		// movement happens on that call.
		if(GameState.Instance.parentSwitched && MoveState.Instance.parentSwitcher != null)
		{
			MoveState.Instance.parentSwitcher.disableSwitcher();
			return;
		}

		
		if(MoveState.Instance.currentMoveState == MoveState.moveState.Walk)
		{		
			if(MoveState.Instance.CanWalk && walkController != null)
			{		
				// When mid-air control is off and the player is flying, input cannot steer. The
				// jump is ended only after the grace time. For example, with lastJumpCollisionTime
				// 3.0 and maxJumpTimeAfterCollision 0.2, jumpEnd is called once Time.time passes
				// 3.2.
				if(!walkController.controlWhenMidAir && MoveState.Instance.isFlying)
				{
					if(Time.time > (walkController.maxJumpTimeAfterCollision + MoveState.Instance.lastJumpCollisionTime))
					{walkController.jumpEnd();}
				}
				else
				{
					// IsMoving is set here, which lets endMove later send the final input and
					// clear the flag.
					MoveState.Instance.IsMoving = true;
					walkController.move(moveValue, camController.getCameraRotation());
				}
			}
		}
		else if(MoveState.Instance.currentMoveState == MoveState.moveState.Climb)
		{
			if(MoveState.Instance.CanWalk && walkController != null)
			{					
				walkController.climb(moveValue);
			}
		}
	}
	
	public void tryToJump()
	{
		if(GameState.Instance.cinematicAcive) return;

		if(GameState.Instance.parentSwitched && MoveState.Instance.parentSwitcher != null)
		{
			// A jump is made only if disableSwitcher returns true. In either case, the method
			// returns without reaching the normal path below.
			if(MoveState.Instance.parentSwitcher.disableSwitcher())
			{
				if(MoveState.Instance.currentMoveState == MoveState.moveState.Walk)
				{		
					if(MoveState.Instance.CanJump && walkController != null)
					{					
						walkController.jump();
					}
				}
			}
			return;
		}
		
		if(MoveState.Instance.currentMoveState == MoveState.moveState.Walk)
		{		
			if(MoveState.Instance.CanJump && walkController != null)
			{					
				walkController.jump();
			}
		}
	}
	
	public void tryToDoubleJump()
	{
		if(GameState.Instance.cinematicAcive) return;

		if(GameState.Instance.parentSwitched && MoveState.Instance.parentSwitcher != null)
		{
			// In the switched-parent case, this method performs a normal jump, not a double jump.
			if(MoveState.Instance.parentSwitcher.disableSwitcher())
			{
				if(MoveState.Instance.currentMoveState == MoveState.moveState.Walk)
				{		
					if(MoveState.Instance.CanJump && walkController != null)
					{					
						walkController.jump();
					}
				}
			}
			return;
		}

		if(MoveState.Instance.currentMoveState == MoveState.moveState.Walk)
		{		
			if(MoveState.Instance.CanJump && walkController != null)
			{	
				StaticHelpers.Log("movementController DOUBLE jump calls walk controller");
				walkController.doubleJump();
			}
		}
	}

	public void tryToCheckEndJump()
	{
		if(GameState.Instance.cinematicAcive) return;

		if(GameState.Instance.parentSwitched && MoveState.Instance.parentSwitcher != null)
		{
			// Unlike tryToMove, this method continues after disabling the switcher and still
			// checks for the jump end.
			MoveState.Instance.parentSwitcher.disableSwitcher();
		}
		
		if(MoveState.Instance.currentMoveState == MoveState.moveState.Walk)
		{		
			if(walkController != null && MoveState.Instance.isFlying)
			{					
				walkController.checkJumpEnd();
			}
		}
	}
	
	public void tryToEndJump()
	{
		if(GameState.Instance.cinematicAcive) return;
		
		if(GameState.Instance.parentSwitched && MoveState.Instance.parentSwitcher != null)
		{
			MoveState.Instance.parentSwitcher.disableSwitcher();
		}
		
		if(MoveState.Instance.currentMoveState == MoveState.moveState.Walk)
		{		
			if(walkController != null && MoveState.Instance.isFlying)
			{					
				walkController.jumpEnd();
			}
		}
	}
	
	public void endMove(Vector2 moveValue)
	{
		if(GameState.Instance.cinematicAcive) return;

		if(GameState.Instance.parentSwitched && MoveState.Instance.parentSwitcher != null)
		{
			MoveState.Instance.parentSwitcher.disableSwitcher();
		}

		if(MoveState.Instance.isMoving && MoveState.Instance.currentMoveState == MoveState.moveState.Walk)
		{
			// The final input is sent before IsMoving is cleared, because tryToMove sets IsMoving
			// to true again in the walking branch.
			tryToMove(moveValue);
			MoveState.Instance.IsMoving = false;
		}
		else if(MoveState.Instance.currentMoveState == MoveState.moveState.Climb)
		{
			// A zero climb input is sent when movement input ends while climbing.
			walkController.climb(Vector2.zero);
		}
	}
	
	public void rotateCamera(Vector2 moveValue)
	{		
		// Camera rotation ignores cinematics and parent switching. It is gated only by canRotate
		// and the pause flag.
		if(MoveState.Instance.canRotate && !GameState.Instance.pausedGame)
		{
			MoveState.Instance.IsRotating = true;
			camController.rotate(moveValue);
		}
	}
	
	public void endCameraRotation(Vector2 moveValue)
	{
		camController.endRotation(moveValue);
		MoveState.Instance.IsRotating = false;
	}

	public void tryStartClimb(Ladder ladder)
	{
		if(GameState.Instance.cinematicAcive) return;

		// While the parent is switched, climbing is refused outright, and the switcher is not
		// disabled.
		if(GameState.Instance.parentSwitched && MoveState.Instance.parentSwitcher != null)
		{
			return;
		}
		
		if(MoveState.Instance.currentMoveState == MoveState.moveState.Walk && walkController != null)
		{
			if(charStats.walkStats.data.canClimb)
			{	
				// The state is switched to Climb before startClimb is called.
				MoveState.Instance.currentMoveState = MoveState.moveState.Climb;
				walkController.startClimb(ladder);
			}
		}
	}

	public void attack()
	{
		if(GameState.Instance.cinematicAcive) return;

		if(MoveState.Instance.currentMoveState == MoveState.moveState.Walk)
		{
			if(attackController != null)
			{
				attackController.attack();
			}
		}
	}
}
