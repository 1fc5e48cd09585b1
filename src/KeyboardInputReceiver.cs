/*
 * Polls Unity's input axes and buttons each frame and turns them into calls on an InputController.
 * The main axes drive move and endMove, the Jump button drives jump or doubleJump, and the h key
 * drives attack1. Each kind of input can be switched off with its enabled flag.
 */
using UnityEngine;

public class KeyboardInputReceiver : MonoBehaviour {
    public InputController inputController;

    public bool moveEnabled = true;
    public bool jumpEnabled = true;
    public bool attackEnabled = true;
    public bool pauseEnabled = true;

    private float moveUp;
    private float moveLeft;

    private bool wasMovingPreviousFrame;

    public bool doubleJumpEnabled = true;

    public float doubleJumpTime = 0.3f;
    private float lastJumpTime = -50;

    private float sqrt2;

	public string verticalMainAxis = "VerticalMain";
	public string horizontalMainAxis = "HorizontalMain";
		
    void Start() {
        // Holds sqrt(2)/2, about 0.707, which is used to scale diagonal movement.
        sqrt2 = Mathf.Sqrt(2) / 2;
        wasMovingPreviousFrame = false;
    }

    void Update() {
        if (moveEnabled) {
            moveUp = 0;
            moveLeft = 0;

            moveUp = Input.GetAxis(verticalMainAxis);

            moveLeft = Input.GetAxis(horizontalMainAxis);

            if (moveUp != 0 || moveLeft != 0) {
                // Both axes at 1 would give a vector of length about 1.41; scaling by 0.707 brings
                // (1, 1) down to length 1.
                if (moveUp != 0 && moveLeft != 0) {
                    inputController.move(new Vector2(moveLeft, moveUp) * sqrt2);
                } else {
                    inputController.move(new Vector2(moveLeft, moveUp));
                }
                wasMovingPreviousFrame = true;
            } else {
                // endMove is sent once, on the first idle frame after movement, not on every idle
                // frame.
                if (wasMovingPreviousFrame) {
                    inputController.endMove(Vector2.zero);
                }
                wasMovingPreviousFrame = false;
            }
        }

        if (jumpEnabled) {
            if (Input.GetButtonDown("Jump")) { 
				if (doubleJumpEnabled) {
                    float timeNow = Time.time;
    
                    // Example: presses at 5.0 and 5.2 seconds give jump and then doubleJump.
                    // Resetting lastJumpTime to -50 makes a third press at 5.4 a plain jump again.
                    if (timeNow - lastJumpTime < doubleJumpTime) {
                        inputController.doubleJump();
                        lastJumpTime = -50;
                    } else {
                        lastJumpTime = timeNow;
                        inputController.jump();
                    }
                } else {
                    inputController.jump();
                }
            }
        }

        if (attackEnabled) {
            if (Input.GetKeyDown("h")) {
                inputController.attack1();
            }
        }

        if (pauseEnabled) {
            if (Input.GetButtonDown("Pause")) {
            }
        }
    }
}
