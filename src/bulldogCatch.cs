using UnityEngine;


public class bulldogCatch : MonoBehaviour {

	public MovementController moveController;
	public float force = 1000;

	// Use this for initialization
	void Start () {
 		GameObject go = GameObject.Find("MovementController");
		if(go != null){
 			moveController = go.GetComponent<MovementController>() ;			
		}
		
	}

    /// <summary>
    /// attack cat if it is in range, to do this cat has to be walking, we stop its movement
    /// and send it in the air.
    /// </summary>
    public void attackCat()
    {
        // Only a walking cat can be knocked away; in any other move state the attack does nothing.
        if (MoveState.Instance.currentMoveState == MoveState.moveState.Walk)
        {
            if (moveController != null)
            {
                moveController.endMove(Vector2.zero);
            }

            // Walking is blocked and the state cleared so the cat cannot steer against the push
            // until reenableMovement runs.
            MoveState.Instance.CanWalk = false;
            MoveState.Instance.isFlying = false;
            MoveState.Instance.currentMoveState = MoveState.moveState.None;

            // Assumes this component sits under a parent that carries NPC_AI; a missing parent or
            // component throws here.
            NPC_AI catAI = transform.parent.GetComponent<NPC_AI>();
            if (catAI.player != null && catAI.player.rigidbody != null)
            {
                Vector3 dir = (catAI.player.position - catAI.transform.position).normalized;
                // The y component is set after normalizing, so the push always has an upward lift
                // of 0.35 whatever the height difference.
                dir.y = 0.35f;
                catAI.player.rigidbody.AddForce(dir * force);
            }
            Invoke("reenableMovement", 1);
        }
    }

    /// <summary>
    /// Reenable movement for cat, as we stopped movement when attack happened
    /// </summary>
    public void reenableMovement()
    {
        MoveState.Instance.CanWalk = true;
        MoveState.Instance.currentMoveState = MoveState.moveState.Walk;
    }
}
