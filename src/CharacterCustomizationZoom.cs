/*
 * Toggles a camera zoom. Zooming in rewinds and replays this object's Animation; zooming out
 * disables it and snaps the transform back to the pose recorded in Start.
 */
using UnityEngine;

public class CharacterCustomizationZoom : MonoBehaviour {
	
	private Camera _camera;
	private Animation _animation;
	private Vector3 startPosition;
	private Quaternion startRotation;
	private bool zoomIn;
	private float rectX, rectY, rectW, rectH;
	
	void Start () {
		_camera = camera;
		_animation = animation;
		startPosition = transform.position;
		startRotation = transform.rotation;
	}

	public void zoom(bool zoomIn) {
		
		// A call that matches the current state is ignored, so a running zoom animation is not
		// restarted.
		if(zoomIn == this.zoomIn)
			return;
		this.zoomIn = zoomIn;	
		
		_animation.enabled = zoomIn;
		if(zoomIn) {
			animation.Rewind();
			animation.Play();
		} else {
			transform.position = startPosition;
			transform.rotation = startRotation;
		}
		
	}
}
