/*
 * A trigger zone that tells the GameflowController when an object on layer 15 enters or leaves it.
 * Triggers are ignored until activate supplies the controller and shows the inner object and
 * collider. desactivate hides them again and makes triggers ignored.
 */
using UnityEngine;

public class TimeChallengeActivator : MonoBehaviour
{
	bool initialized = false;
	GameflowController gameflow;
	
	public static int playerLayerNumber = 15;
	public GameObject inner;
	
	void OnTriggerEnter(Collider col) {
		if(!initialized) {
			return;	
		}
		
		int layerNumber = col.gameObject.layer;
		if(layerNumber == playerLayerNumber) {
			gameflow.timeChallengeActivatorEntered();
		}
	}

	void OnTriggerExit(Collider col) {
		if(!initialized) {
			return;	
		}
		
		int layerNumber = col.gameObject.layer;
		if(layerNumber == playerLayerNumber) {		
			gameflow.timeChallengeActivatorLeft();
		}
	}

	public void activate(GameflowController gf) {
		gameflow = gf;
		initialized = true;
		inner.SetActive(true);
		collider.enabled = true;
	}

	public void desactivate() {
		initialized = false;
		inner.SetActive(false);
		collider.enabled = false;
	}
}
