/*
 * Freezes or frees the local player's movement through the shared MoveState flags and switches the
 * HUD. Lock sets the flags to true, ends any jump and move in progress, and only then clears them;
 * keep that order.
 */
using UnityEngine;

public class PlayerLock : MonoBehaviour
{
    private MovementController moveController;

	void Awake ()
	{
        moveController = FindObjectOfType<MovementController>();
	}
	
	public void Lock()
	{
        MoveState.Instance.canWalk = true;
        MoveState.Instance.canJump = true;
        if(moveController != null)
        {
            moveController.tryToEndJump();
            moveController.endMove(Vector2.zero);
        }

        MoveState.Instance.canWalk = false;
        MoveState.Instance.canJump = false;
        MultiplayerGameflowController.Instance.showHUD(false, true);
	}

    public void Unlock(bool round)
    {
        MoveState.Instance.canWalk = true;
        MoveState.Instance.canJump = true;
        MultiplayerGameflowController.Instance.showHUD(true, round);
    }
}
