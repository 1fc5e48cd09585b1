/*
 * Initializes the game services and the notification state, then loads the second splash scene
 * within the same Start.
 */
using UnityEngine;


public class SplashScreen : MonoBehaviour
{
	
	#region UNITY_METHODS
	
	private void Start () {

        GPGameServices.Instance.init();
        NotificationController.Instance.StartState();

		loadNextScene();
    }
	
	#endregion

	#region PRIVATE_METHODS
	
	private void loadNextScene(){
		Application.LoadLevel(SceneManager.secondSplashScreen);
	}
	#endregion
}
