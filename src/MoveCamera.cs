/*
 * Base class holding the rotation state and helpers shared by the orbiting cameras. It scales drag
 * sensitivity to the screen, smooths drag deltas over a short history, clamps pitch to a range and
 * wraps angles into 0 to 360. The subclass feeds rotationX as yaw and rotationY as pitch, in
 * degrees, and calls these helpers after each change.
 */
using UnityEngine;
using System.Collections.Generic;

public class MoveCamera : MonoBehaviour {
	public bool sensitivityScreenDependant = true;
	public bool sensitivityTimeDependant = false;
	
	public float sensitivityX = 1f;
	public float sensitivityY = 1f;
	
	// We'll need this to limit camera from rotating too high or too low
	public float minimumY;
	public float maximumY = 30f;
		
	protected float rotationX;
	protected float rotationY;
	
	protected float prevRotationX;
	protected float prevRotationY;
	
	protected float startRotationX;
	protected float startRotationY;
	
	protected float targetRotationX;
	protected float targetRotationY;
		
	public Transform camTransform;
	
	public bool shouldSmoothRotation = false;
	protected List<Vector2> deltaPositions;
	protected Vector2 avgDeltaPosition;
	public int maxPositions = 10;
	
	public bool shouldProcessLastMove;
	
	protected void Start () {
		deltaPositions = new List<Vector2>();
				
		if (sensitivityScreenDependant) {
			// In the editor the sensitivities are kept as set, and deltaPositions is created
			// before this return, so smoothing still works there.
			if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor) {
				return;
			}
			
			// dpi is clamped to 1..1000, so a reading of 0 cannot cause a division by zero below.
			float dpi = Screen.dpi;
			if (dpi > 1000) {
				dpi = 1000;
			} else if (dpi < 1) {
				dpi = 1;
			}
			
			float screenHeightInches = (Screen.width / dpi);
			float screenWidthInches = (Screen.height / dpi);
			sensitivityX = sensitivityX / screenHeightInches;
			sensitivityY = sensitivityY / screenWidthInches;
		}
	}
	
	public void toggleActive(bool isActive) {
		camTransform.camera.enabled = isActive;
		AudioListener audioListener = camTransform.GetComponent<AudioListener>();
		if (audioListener) {
			audioListener.enabled = isActive;
		}
	}
	
	public void correctSensitivity() {
		// Example: on a 1600-pixel-wide screen sensitivityX is halved. Each call scales the values
		// again.
		sensitivityX = sensitivityX * 800 / Screen.width;
		sensitivityY = sensitivityY * 480 / Screen.height;
	}
	
	public void makeAverageDeltaPosition(Vector2 deltaPosition) {
		if (deltaPositions.Count >= maxPositions) {
			deltaPositions.RemoveAt(0);
		}
		deltaPositions.Add(deltaPosition);
		
		avgDeltaPosition = Vector2.zero;
		
		foreach(Vector2 delta in deltaPositions) {
			avgDeltaPosition += delta;
		}
		avgDeltaPosition = avgDeltaPosition / deltaPositions.Count;
		
		// Short histories are damped: with 1 sample the average is scaled by 0.35, with 2 by 0.56,
		// with 3 by 0.7, and from 4 samples on it is not scaled at all.
		if (deltaPositions.Count < 4) {
			avgDeltaPosition *= 0.7f; // just to make turns reasonable
			if (deltaPositions.Count == 2) {
				avgDeltaPosition *= 0.8f; // just to make turns reasonable
			} else if (deltaPositions.Count == 1) {
				avgDeltaPosition *= 0.5f; // just to make turns reasonable
			}
		}
	}
	
	public void clearDeltaPositions() {
		avgDeltaPosition = Vector2.zero;
		deltaPositions.Clear();
	}
	
	public void correctRotationBoundries() {
		// A negative minimum is stored wrapped, so -20 is held as 340. With minimumY -20 and
		// maximumY 30, a pitch of 200 is 140 from 340 and 170 from 30, so it snaps to -20. A pitch
		// of 100 snaps to 30.
		if (minimumY < 0) {
			if (maximumY > 0) {
				if (rotationY < 360 + minimumY && rotationY > maximumY) {
					if (360 + minimumY - rotationY > rotationY - maximumY) {
						rotationY = maximumY;
					} else {
						rotationY = minimumY;
					}
				}
			} else {
				if (rotationY - 360 < minimumY) {
					rotationY = minimumY + 360;
				} else if (rotationY - 360 > maximumY) {
					rotationY = maximumY + 360;
				}
			}
		} else {
			if (rotationY < minimumY) {
				rotationY = minimumY;
			} else if (rotationY > maximumY) {
				rotationY = maximumY;
			}
		}
	}
	
	
	public void keepRotationReadable() {
		if (rotationX > 360) {
			rotationX -= 360;
		}
		if (rotationX < 0) {
			rotationX += 360;
		}
		
		if (rotationY > 360) {
			rotationY -= 360;
		}
		if (rotationY < 0) {
			rotationY += 360;
		}
	}
}
