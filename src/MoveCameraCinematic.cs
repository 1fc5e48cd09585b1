/*
 * Controls a cinematic camera. Enabling or disabling toggles both its Camera and its
 * AudioListener. Following reparents the camera onto a target with zero local offset, so it moves
 * with that target. Awake records the starting parent, which endFollow restores.
 */
using UnityEngine;

public class MoveCameraCinematic : MonoBehaviour 
{
	private Transform cinematicCameraTransform;
	private AudioListener cinematicCameraAudioListener;
	public Transform followTarget;
	private Transform defaultParent;
	
	// Use this for initialization
	void Awake () 
	{
		cinematicCameraAudioListener = gameObject.GetComponent<AudioListener>();
		cinematicCameraTransform = transform;
		defaultParent = cinematicCameraTransform.parent;
	}
	
	/// <summary>
	/// Snaps the camera onto the target's pivot and orientation, relying on the transform cached in
	/// Awake.
	/// </summary>
	public void startFollow(Transform target)
	{
		followTarget = target;
		cinematicCameraTransform.parent = followTarget;
		cinematicCameraTransform.localPosition = Vector3.zero;
        cinematicCameraTransform.localRotation = Quaternion.identity;
	}
	
	public void endFollow()
	{
		followTarget = null;
		// Unity keeps the world pose on reparenting, so the camera stays where the target left it.
		cinematicCameraTransform.parent = defaultParent;
	}
	
	public void activate()
	{
		camera.enabled = true;
		cinematicCameraAudioListener.enabled = true;
	}
	
	public void desactivate()
	{
		camera.enabled = false;
		cinematicCameraAudioListener.enabled = false;		
	}
	
	public void activateAndFollow(Transform target)
	{
		activate();
		startFollow(target);
	}
	
	/// <summary>
	/// Disables before unparenting, the reverse of activateAndFollow.
	/// </summary>
	public void desactivateAndEndFollow()
	{
		desactivate();
		endFollow();
	}
	
	public void positionCinematicCamera(Vector3 position, Quaternion rotation)
	{
		cinematicCameraTransform.position = position;
		cinematicCameraTransform.rotation = rotation;	
	}

    /// <summary>
    /// Sets the world pose first and then reparents; because Unity keeps world pose on reparenting,
    /// the camera stays where it was placed under the new parent.
    /// </summary>
    public void positionCinematicCamera(Vector3 position, Quaternion rotation,Transform newParent)
    {
        positionCinematicCamera(position, rotation);
        cinematicCameraTransform.parent = newParent;
    }
}
