/*
 * Each frame, turns the object toward the "3rdPersonCamera" object around the vertical axis only.
 * If no such object exists at Start, the object never turns.
 */
using UnityEngine;

public class LookAtCameraAdvanced : MonoBehaviour 
{
	
	#region UNITY_METHODS	
	
	private Transform _transform;
	private Transform cameraTransform;
	
	private Vector3 lookAtPosition;
	
	
	void Start () 
    {
		_transform = base.transform;
        GameObject cam = GameObject.Find("3rdPersonCamera");
        if (cam != null)
        {
            cameraTransform = cam.transform;
        }
        
	}
	
	void Update () 
    {
        if (cameraTransform == null)
            return;
        lookAtPosition = cameraTransform.position;
        // Setting the target to the object's own height keeps it level, so LookAt never tilts it
        // up or down.
        lookAtPosition.y = _transform.position.y;

        _transform.LookAt(lookAtPosition);
	}
	
	#endregion	

}
