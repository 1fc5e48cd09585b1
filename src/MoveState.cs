/*
 * A lazily created singleton holding the player's movement state and ability flags, shared across
 * components: MovementController reads it and BroomCollision writes it. Instance reuses an object
 * named "MoveState", adds the component to it if missing, or creates that object. The properties
 * only wrap the public fields. RaycastsAllowed and UseShortCamera have no setter, so within this
 * class they keep their initial values.
 */
using UnityEngine;

public class MoveState : MonoBehaviour {
	
	public enum moveState {None, Walk, Swim, Fly, Ragdoll, Climb}

	private static MoveState instance;
	public static MoveState Instance
	{
		get
		{
			// The lookup runs on first access, or again once the cached instance has been
			// destroyed, since Unity treats a destroyed object as null here.
			if (instance == null)
			{
				GameObject go = GameObject.Find("MoveState");
				
				if(go != null)
				{
					MoveState script = go.GetComponent<MoveState>();
					if(script != null)
					{
						instance = script;
					}
					else
					{
						// A GameObject with the name but no MoveState component gets one added, so
						// Instance does not return null while a matching object exists.
						instance = go.AddComponent<MoveState>();
					}
				}
				else
				{
					go = new GameObject("MoveState");
					instance = go.AddComponent<MoveState>();
				}
			}				
			return instance;
		}		
	}
	
	public bool canRotate = false;
	public bool canWalk = false;
	public bool canJump = false;
	public bool canDoubleJump = false;
	public bool canAttack = false;
	
	public moveState currentMoveState = moveState.None;
	
	public bool isMoving = false;
	public bool isRotating = false;
	
	private bool useShortCamera = false;
	
	private bool raycastsAllowed = true;
	public int minimumQualityForRaycasts = 0;
	
	public bool isGrounded = false;
	public bool isFlying = false;

	public float lastJumpTime = 0;
	public float lastJumpCollisionTime = 0;
	
	public bool isClimbing = false;

	public bool isAttacking = false;
	
	public SwitchPlayersParent parentSwitcher;
	
	void Awake()
	{	
		// Movement, rotation and flying are cleared on Awake. The other flags keep their field or
		// inspector values.
		isMoving = false;
		isRotating = false;
		isFlying = false;
	}

	public bool CanWalk{
		get { return canWalk; }
		set { canWalk = value; }
	}

	public bool CanJump{
		get { return canJump; }
		set { canJump = value; }
	}

	public bool CanDoubleJump{
		get { return canDoubleJump; }
		set { canDoubleJump = value; }
	}

	public bool IsMoving{
		get { return isMoving; }
		set { isMoving = value; }
	}

	public bool IsRotating{
		get { return isRotating; }
		set { isRotating = value; }
	}
	
	public bool RaycastsAllowed{
		get { return raycastsAllowed; }
	}
	
	public bool UseShortCamera{
		get { return useShortCamera; }
	}
	
	public bool IsGrounded{
		get { return isGrounded; }
		set { isGrounded = value; }
	}
}
