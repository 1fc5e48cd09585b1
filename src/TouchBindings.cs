/*
 * Receives gesture and joystick callbacks and forwards them to an InputController. Drags and
 * swipes feed processSwipe while held and endSwipeWithValue on release. The jump button jumps or
 * double-jumps, and joystick movement drives move and endMove.
 */
using UnityEngine;

public class TouchBindings : MonoBehaviour {
    public InputController inputController;

    public float doubleJumpTime = 0.3f;
    private float lastJumpTime = -50;

    public void touchDown(Gesture gesture) {
        
    }

    public void touchStay(Gesture gesture) {
        inputController.processSwipe(gesture.deltaPosition);
    }

    public void touchUp(Gesture gesture) {
        inputController.endSwipeWithValue(gesture.deltaPosition);
    }

    public void swipeDown(Gesture gesture) {
        inputController.processSwipe(gesture.deltaPosition);
    }

    public void buttonJumpDown(){
        // A second press within doubleJumpTime of the last jump double-jumps. Resetting
        // lastJumpTime to -50 makes the next press a plain jump.
        if (Time.time < lastJumpTime + doubleJumpTime) {
            inputController.doubleJump();
            lastJumpTime = -50;
        } else {
            inputController.jump();
            lastJumpTime = Time.time;
        }
    }

    public void swipeStay(Gesture gesture) {
        inputController.processSwipe(gesture.deltaPosition);
    }

    public void swipeUp(Gesture gesture) {
        inputController.endSwipeWithValue(gesture.deltaPosition);
    }

    public void singleTap(Gesture gesture) {
        inputController.singleTap(gesture);
    }

    /// <summary>
    /// A double tap double-jumps directly, without the timing window.
    /// </summary>
    public void doubleTap(Gesture gesture) {
        inputController.doubleJump();
    }

    public void joystickMoveStart(MovingJoystick move) {

    }

    public void joystickMoveStay(MovingJoystick move) {
        inputController.move(move.joystickValue);
    }

    public void joystickMoveEnd(MovingJoystick move)  {
        // The joystick's last value is passed on at release.
        inputController.endMove(move.joystickValue);
    }
}
