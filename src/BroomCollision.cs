/*
 * When a collider on the player layer hits this object while the player is walking, the player's
 * walk input is ended and the player is knocked away from it, then walking is restored after
 * timeConfused seconds. All movement gating goes through the shared MoveState singleton. While the
 * state is None, further hits do nothing.
 */
using UnityEngine;

public class BroomCollision : MonoBehaviour
{
	public LayerMask playerLayer;
	
	private MovementController moveController;
	public float force = 100f;
	public float timeConfused = 1f;
	
	void Start()
	{
		GameObject mc = GameObject.Find("MovementController");
		if(mc != null)
		{
			moveController = mc.GetComponent<MovementController>();
		}
	}

	public void attackCat(Rigidbody rigidbody_, Transform transform_)
	{
		if(MoveState.Instance.currentMoveState == MoveState.moveState.Walk)
		{
			if(moveController != null)
			{
				moveController.endMove(Vector2.zero);
			}
			
			MoveState.Instance.CanWalk = false;
			MoveState.Instance.isFlying = false;
			MoveState.Instance.currentMoveState = MoveState.moveState.None; 
			
			// The direction is normalized before y is replaced, so the pushed vector is not unit
			// length. For example, (1,0,0) becomes (1,0.35,0), and with force 100 the push is
			// (100,35,0).
			Vector3 moveDir = (transform_.position - transform.position).normalized;
			moveDir.y = 0.35f;
			rigidbody_.AddForce(moveDir * force);
			// reenableMovement runs by name after the delay and sets the state back to Walk,
			// whatever the state is by then.
			Invoke("reenableMovement", timeConfused);	
		}
	}
	
	void OnCollisionEnter(Collision collision)
	{
		int layer = collision.collider.gameObject.layer;
		// This tests the collider's layer bit against the mask. Layer 8 gives 1<<8 = 256, which
		// matches only if bit 8 is set in playerLayer.
		if(((1 << layer) & playerLayer.value) != 0)
		{	
			if(collision.collider.rigidbody != null)
			{
				attackCat(collision.collider.rigidbody, collision.collider.transform);
			}
		}
	}
	
	public void reenableMovement()
	{
		MoveState.Instance.CanWalk = true;
		MoveState.Instance.currentMoveState = MoveState.moveState.Walk; 
	}
}
