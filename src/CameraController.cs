/*
 * Routes camera commands from input and gameplay code to up to three cameras: a third-person orbit
 * camera, a first-person camera and a cinematic camera. The public flags record which mode is
 * current. Start clears the flag of any camera left unassigned. rotate, endRotation,
 * getCameraRotation and getActiveCameraTransform act on the third-person camera only while its
 * flag is set. Switching cameras goes through each camera's toggleActive, so a camera's Camera and
 * AudioListener are turned on or off together.
 */
using UnityEngine;

public class CameraController : MonoBehaviour {
	public MoveCamera3rdPerson camera3Person;
	public MoveCamera1stPerson camera1Person;
	public MoveCameraCinematic cameraCinematic;

	public bool camera1pActive = false;
	public bool camera3pActive = true;
	public bool cameraCinematicActive = false;
	
	
	void Start () {
		if (camera3Person == null) {
			camera3pActive = false;
		}
		if (camera1Person == null) {
			camera1pActive = false;
		}
		if (cameraCinematic == null) {
			cameraCinematicActive = false;
		}	
	}
	
	public void rotate(Vector2 moveValue) {
		if (camera3pActive) {
			camera3Person.rotate(moveValue);
		}
	}
	
	public void endRotation(Vector2 moveValue) {
		if (camera3pActive) {
			camera3Person.endRotation(moveValue);
			// Dropping the smoothing history means the next drag starts a fresh average instead of
			// blending in deltas from this one.
			camera3Person.clearDeltaPositions();
		}
	}
	
	public void setLookHeight(float height) {
		if (camera3Person != null) {
			// Only the local height of the look-at point changes; its x and z are kept.
			Vector3 targetCenter = camera3Person.lookAtPoint.localPosition;
			targetCenter.y = height;
			
			camera3Person.lookAtPoint.localPosition = targetCenter;
		}
	}
	
	public void setCamera3pDistace(float distance) {
		if (camera3Person != null) {
			camera3Person.constantDistance = distance;
		}
	}
	
	/// <summary>
	/// At most one of first or third person is flagged active afterwards. The third-person flag is
	/// set only when that camera object exists.
	/// </summary>
	public void toggleActiveCamera(bool is3personActive) {
		camera1pActive = false;
		camera3pActive = false;
		if (is3personActive) {
			if (camera3Person != null) {
				camera3Person.enabled = true;
				camera3Person.toggleActive(true);
				if (camera1Person != null) {
					camera1Person.toggleActive(false);
					camera1Person.enabled = false;
				}
			}
			
			camera3pActive = camera3Person != null;
		} else {
			if (camera1Person != null) {
				camera1Person.enabled = true;
				camera1Person.toggleActive(true);
				if (camera3Person != null) {
					camera3Person.toggleActive(false);
					camera3Person.enabled = false;
				}
			}
			
			camera1pActive = true;
		}
	}
	
	public void toggleCinematic(bool isCinematicActive, bool correctposition) {
		// Falls back to this object's transform when no gameplay camera supplies a pose to copy.
		Transform referenceTransform = transform;
		
		if (isCinematicActive) {
			// camera3pActive chooses which camera is switched off and whose pose the cinematic
			// camera may copy, so the choice matches the mode last set by toggleActiveCamera.
			if (camera3pActive) {
				if (camera3Person != null) {
					camera3Person.toggleActive(false);
					referenceTransform = camera3Person.camTransform;
				}
			} else if (camera1Person != null) {
				referenceTransform = camera1Person.camTransform;
				camera1Person.toggleActive(false);
			}
			
			if (cameraCinematic != null) {
				cameraCinematic.activate();
			}
			
			if (correctposition && cameraCinematic != null) {
				// Only reached when a cinematic camera is assigned.
				cameraCinematic.positionCinematicCamera(referenceTransform.position, referenceTransform.rotation);
			}
			cameraCinematicActive = true;
		} else {
			// Leaving cinematic mode re-enables the same camera that was chosen on entry, as long
			// as camera3pActive has not changed in between.
			if (camera3pActive) {
				if (camera3Person != null) {
					camera3Person.toggleActive(true);
				}
			} else if (camera1Person != null) {
				camera1Person.toggleActive(true);
			}
			
			if (cameraCinematic != null) {
				cameraCinematic.desactivateAndEndFollow();
			}
		}
	}
	
	public void setCinematicTarget(Transform target) {
		if (cameraCinematic != null) {
			cameraCinematic.startFollow(target);
		}
	}
	
	public void setTarget(Transform tf) {
		if (camera3Person != null) {
			camera3Person.rotateAroundTransform = tf;
			camera3Person.followingCameraPoint.target = tf;
		}
	}
	
	public Quaternion getCameraRotation() {
		if (camera3pActive) {
			return camera3Person.camTransform.rotation;
		} else {
			return Quaternion.identity;
		}
	}
	
	public Transform getActiveCameraTransform() {
		if (camera3pActive) {
			return camera3Person.camTransform;
		}
		return transform;
	}
}
