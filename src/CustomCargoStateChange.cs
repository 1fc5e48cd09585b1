/*
 * Runs proceedChangeAll on this object's ActivateNpcsAndRigidbodies component 1.3 s after
 * changeToWalkAway is called.
 */
using UnityEngine;

public class CustomCargoStateChange : MonoBehaviour {
	public  ActivateNpcsAndRigidbodies changeWalkAway;
	
	// Use this for initialization
	void Start () {
		changeWalkAway = GetComponent<ActivateNpcsAndRigidbodies>();
	}
	
	public void changeToWalkAway(){
		Invoke("changeWithDelay",1.3f);
		
	}
	
	private void changeWithDelay(){
		changeWalkAway.proceedChangeAll();
	}
}
