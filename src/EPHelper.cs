/*
 * Reports the click with the current scene name, then opens Everyplay's game feed.
 */
using UnityEngine;

public class EPHelper : MonoBehaviour {

	public void everyplayLink(){
		AnalyticsController.reportEveryplayButtonClicked(Application.loadedLevelName);
		Everyplay.ShowWithPath("/feed/game");
	}

}
