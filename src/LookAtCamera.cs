/*
 * Each frame, rotates the object so its forward axis points along the line from the
 * "3rdPersonCamera" object through itself, which turns it away from the camera.
 */
using UnityEngine;

public class LookAtCamera : MonoBehaviour 
{
	
	#region UNITY_METHODS	
	
	private Transform transform;
	private Transform cameraTransform;
	
	
	void Start () {
		transform = base.transform;
        cameraTransform = GameObject.Find("3rdPersonCamera").transform;
	}
	
	void Update () {
		transform.rotation = Quaternion.LookRotation(transform.position - cameraTransform.position);	
	}
	
	#endregion	

}
