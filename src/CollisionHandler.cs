/*
 * Turns physics contacts into movement state. Ground contacts set the shared MoveState grounded
 * flag and try to end a jump. Other contacts record a time and ask for an end-of-jump check, and
 * ladder triggers start climbing. Each contact is logged with its start time, and a repeating
 * timer rechecks the log while the character is flying.
 */
using UnityEngine;
using System.Collections.Generic;

public class CollisionHandler : MonoBehaviour {
	
	private CharacterStats charStats;
	public MovementController moveController;
	
	public LayerMask groundMask = 0;
	public LayerMask climbMask = 0; 

	public List<CollisionTimes> collisionStayColliders;
	
	/// <summary>
	/// Interval in seconds between checkCollisions calls, also used as the delay before the first
	/// call.
	/// </summary>
	public float stillCollisionCheckTime = 0.1f;
	/// <summary>
	/// Passed to each logged contact's own qualification check while flying.
	/// </summary>
	public float stillCollisionMinTime = 0.2f;
	
	void Awake () {
		charStats = this.gameObject.GetComponent<CharacterStats>();
		collisionStayColliders = new List<CollisionTimes>();
		
		// The schedule is fixed here in Awake, so changing stillCollisionCheckTime afterwards does
		// not change the timing.
		InvokeRepeating("checkCollisions", stillCollisionCheckTime, stillCollisionCheckTime);
	}
	
	public CharacterStats CharStats{
		get{return charStats;}
	}
	
	void OnCollisionEnter(Collision collision){
		// Without a movement controller no contact is logged and the grounded flag is left
		// unchanged.
		if(moveController == null){
			return;
		}
		
		int layer = collision.collider.gameObject.layer;
		
		// Layer-in-mask test: layer 8 gives 1 << 8 = 256, which is nonzero only if bit 8 of the
		// mask is set. A mask of 0 matches nothing, so every contact takes the else branch.
		if(((1 << layer) & groundMask.value) != 0){
			MoveState.Instance.IsGrounded = true;
			if(moveController != null){
				moveController.tryToEndJump();
			}
		}else{
			MoveState.Instance.lastJumpCollisionTime = Time.time;
			if(moveController != null){
				moveController.tryToCheckEndJump();
			}
		}
		
		// Ground and non-ground contacts are both logged, so entering the same collider twice adds
		// two entries.
		addCollision(collision.collider);
	}
	
	void OnTriggerEnter(Collider collider){
		if(moveController == null){
			return;
		}
		int layer = collider.gameObject.layer;
		if(((1 << layer) & climbMask.value) != 0){//climbmask
			Ladder ladderObj = collider.gameObject.GetComponent<Ladder>();
			if(ladderObj != null && moveController != null){
				moveController.tryStartClimb(ladderObj);
			}
		}
	}
	
	void OnCollisionExit(Collision collision){
		if(moveController == null){
			return;
		}
		int layer = collision.gameObject.layer;
		if(((1 << layer) & groundMask.value) != 0){
			MoveState.Instance.IsGrounded = false;
		}
		
		// Only the first entry for this collider is removed, so each exit balances one enter.
		removeCollision(collision.collider);
	}
	
	void checkCollisions(){
		if(MoveState.Instance.isFlying){
			if(shouldCheckCollisions(stillCollisionMinTime)){
				if(moveController != null){
					moveController.tryToCheckEndJump();
				}
			}
		}
	}
	
	private void addCollision(Collider col){
		collisionStayColliders.Add(new CollisionTimes(Time.time, col));
	}
	
	private void removeCollision(Collider col){
		int colCount = collisionStayColliders.Count;
		if(colCount > 0){
			for(int i=0; i<colCount; ++i){
				if(collisionStayColliders[i].collider == col){
					collisionStayColliders.RemoveAt(i);
					break;
				}
			}
		}
	}
	
	private bool shouldCheckCollisions(float mintime){
		int colCount = collisionStayColliders.Count;
		if(colCount > 0){
			for(int i=0; i<colCount; ++i){
				// Stops at the first qualifying entry, and an empty list yields false, so no
				// end-of-jump check happens without contacts.
				if(collisionStayColliders[i].checkIfQualifiesForCheck(mintime)){
					return true;
				}
			}
		}
		return false;
	}
}
