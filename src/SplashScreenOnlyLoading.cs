/*
 * Does no work of its own: on Start it loads the splash screen scene at once.
 */
using UnityEngine;

public class SplashScreenOnlyLoading : MonoBehaviour 
{

	#region UNITY_METHODS
	
	void Start () {
		loadNextScene();
    }
	
	#endregion
	
	#region PRIVATE_METHODS

	void loadNextScene(){
		Application.LoadLevel(SceneManager.splashScreen);
	}
	#endregion
}
