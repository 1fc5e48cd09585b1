/*
 * Forwards player input to the game. Movement, jumping, camera swipes and attacks go straight to
 * the MovementController in every mode. Pause, resume, menus, restarts, shop, sharing and
 * unlocking go to the GameflowController, and most of them are skipped in multiplayer mode. In
 * multiplayer, pause instead asks the multiplayer flow to show a quit confirmation. A single tap
 * casts a ray from the third-person camera. When that ray hits a time challenge activator within 8
 * units, the time challenge starts, but only if no cinematic is running, the scene is initialized
 * and the game is not paused.
 */
using UnityEngine;

public class InputController : MonoBehaviour {


	public MovementController moveController;
	public GameflowController gameflowController;
	public LayerMask timeChallengeLayer;

	// Objetos utilizados para manejar el TAP
	RaycastHit tapHit;
	Ray tapRay;
	
	/// <summary>
	/// The movement and camera methods have no multiplayer check, unlike the gameflow methods
	/// below.
	/// </summary>
	public void move(Vector2 moveDirection) {
		moveController.tryToMove(moveDirection);
	}

	public void endMove(Vector2 moveDirection)
	{
		moveController.endMove(moveDirection);
	}

	public void jump() {
		moveController.tryToJump();
	}
	
	public void processSwipe(Vector2 moveDirection) {
		moveController.rotateCamera(moveDirection);
	}
	
	public void endSwipeWithValue(Vector2 moveDirection) {
		moveController.endCameraRotation(moveDirection);
	}
	
	public void doubleJump() {
		moveController.tryToDoubleJump();
	}
	
	public void attack1() {
		moveController.attack();
	}
	
	/// <summary>
	/// In multiplayer the game is not paused; the panel only offers to quit, and nothing happens if
	/// there is no multiplayer flow instance.
	/// </summary>
	public void pause() {
        if (GameState.MultiplayerMode)
        {
            // [+] si es multiplayer mostramos un panel de confirmacion para salir de la partida
            if (MultiplayerGameflowController.Instance != null)
            {
                MultiplayerGameflowController.Instance.showQuitGamePanel(true);
            }
        }
        else
        {
		    gameflowController.pauseGame();
        }
	}
	
	public void resume() {
        // The empty branch makes this a no-op in multiplayer, and the same pattern repeats in the
        // methods below.
        if (GameState.MultiplayerMode)
        {
        }
        else
        {
		    gameflowController.resumeGame();
        }
	}
	
	public void togglePause()
    {
        if (GameState.MultiplayerMode)
        {
        }
        else
        {
		    gameflowController.togglePause();
        }
	}
	
	public void interactionPressed() {
        if (GameState.MultiplayerMode)
        {
        }
        else
        {
		    gameflowController.toggleInteraction();
        }
	}
	
	public void playRecording() {
        if (GameState.MultiplayerMode)
        {
        }
        else
        {
		    gameflowController.playRecording();
        }
	}
	
	public void restartGame() {
        if (GameState.MultiplayerMode)
        {
        }
        else
        {
		    gameflowController.restartLevel();
        }
	}

	public void restartTimeChallenge() {
        if (GameState.MultiplayerMode)
        {
        }
        else
        {
		    gameflowController.restartTimeChallenge();
        }
	}

	public void openDoors() {
        if (GameState.MultiplayerMode)
        {
        }
        else
        {
		    gameflowController.openDoors();
        }
	}
	
	public void unlockLevel(int gemCost, LevelParams levelToUnlock) {
        if (GameState.MultiplayerMode)
        {
        }
        else
        {
		    gameflowController.unlockLevel(gemCost, levelToUnlock);
        }
	}

	public void getTimeChallengeForThisLevel(LevelParams levelRequired) {
        if (GameState.MultiplayerMode)
        {
        }
        else
        {
		    gameflowController.getTimeChallengeForThisLevel(levelRequired);
        }
	}
	
	public void FBPressed() {
        if (GameState.MultiplayerMode)
        {
        }
        else
        {
		    gameflowController.FBPressed();
        }
	}
	
	public void TWPressed() {
        if (GameState.MultiplayerMode)
        {
        }
        else
        {
		    gameflowController.TWPressed();
        }
	}
	
	public void exitToMenu() {
        if (GameState.MultiplayerMode)
        {
        }
        else
        {
		    gameflowController.exitToMenu();
        }
	}
	
	public void openShop() {
        if (GameState.MultiplayerMode)
        {
        }
        else
        {
		    gameflowController.openShop();
        }
	}

	public void singleTap(Gesture gesture) {
        if (GameState.MultiplayerMode)
        {
        }
        else
        {
            // Turns the gesture's screen position into a ray through the third-person camera.
            tapRay = gameflowController.moveController.camController.camera3Person.camTransform.camera.ScreenPointToRay(new Vector3(gesture.position.x, gesture.position.y, 0f));
            // Only colliders on timeChallengeLayer within 8 units of the camera are tested, so
            // other objects never trigger the challenge.
            if (Physics.Raycast(tapRay, out tapHit, 8f, timeChallengeLayer)) {
                TimeChallengeActivator tca = tapHit.transform.GetComponent<TimeChallengeActivator>();
                // The hit object must carry a TimeChallengeActivator, and the game must be
                // playable: no cinematic, scene initialized and not paused.
                if (tca != null && !GameState.Instance.cinematicAcive && GameState.Instance.initializedScene && !GameState.Instance.pausedGame) {
                    gameflowController.timeChallengeActivatorEntered();
                }
            }
        }
	}

	/// <summary>
	/// This call has no multiplayer check, so it reaches the gameflow controller in both modes.
	/// </summary>
	public void saveTimeToUpgradePrefs() {
		gameflowController.saveTimeToUpgradePrefs();
	}
}
