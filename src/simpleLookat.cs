using UnityEngine;

public class simpleLookat : MonoBehaviour {

	public Transform target;

	
	// Update is called once per frame
	void LateUpdate () {
		transform.LookAt(target);
	}
}
