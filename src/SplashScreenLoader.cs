/*
 * Waits three seconds after start, then loads the scene "GUI test".
 */
using UnityEngine;

public class SplashScreenLoader : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		Invoke("startLevel", 3);
	}
	
	private void startLevel() {
		Application.LoadLevel( "GUI test" );
	}
}
