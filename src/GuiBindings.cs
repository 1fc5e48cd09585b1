/*
 * Forwards UI button events to the shared inputController, one method per button. The only logic
 * of its own is jump handling, which may turn a quick second press into a double jump.
 */
using UnityEngine;

public class GuiBindings : MonoBehaviour {
	public InputController inputController;
	public bool doubleJumpEnabled = true;
	public float doubleJumpTime = 0.3f;
	float lastJumpTime = -50f;

	public void jumpPressed() {
		// With doubleJumpEnabled false, every press is an ordinary single jump.
		if(doubleJumpEnabled) {
			float now = Time.time;
			// Two presses less than doubleJumpTime apart make a double jump, and the timestamp is
			// then set back to -50 so a third press starts over. For example, with 0.3: a press at
			// 10.0 jumps, a press at 10.2 double-jumps, and a press at 10.25 jumps again, because
			// 10.25 - (-50) is not below 0.3.
			if(now - lastJumpTime < doubleJumpTime) {
				inputController.doubleJump();
				lastJumpTime = -50f;
			} else {
				lastJumpTime = now;
				inputController.jump();
			}
		} else {
			inputController.jump();
		}
	}
	
	public void pausePressed() {
		inputController.pause();
	}

	public void shopPressed() {
		inputController.openShop();
	}

	public void interactionPressed() {
		inputController.interactionPressed();
	}

	public void hitPressed() {
		inputController.attack1();
	}

	public void resumePressed() {
		inputController.resume();
	}

	public void restartPressed() {
		inputController.restartGame();
	}

	public void restartTimeChallengePressed() {
		inputController.restartTimeChallenge();
	}

	public void everyplayPressed() {
		inputController.playRecording();
	}

	public void mainMenuPressed() {
		inputController.exitToMenu();
	}

	public void mainMenuPressedWithForceCharacterUpgrade() {
		// The upgrade prefs are saved before leaving for the menu, so the menu can read them.
		inputController.saveTimeToUpgradePrefs ();
		inputController.exitToMenu();
	}

	public void doorsPressed() {
		inputController.openDoors();
	}
	
	public void unlockLevelPressed(int gemCost, LevelParams levelToUnlock) {
		inputController.unlockLevel(gemCost, levelToUnlock);
	}

	public void getTimeChallengeForThisLevel(LevelParams levelRequired) {
		inputController.getTimeChallengeForThisLevel(levelRequired);
	}

	public void FBPressed() {
		inputController.FBPressed();
	}
	
	public void TWPressed() {
		inputController.TWPressed();
	}
}
