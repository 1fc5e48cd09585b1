/*
 * Orbits a camera around a pivot. The camera's parent is rotated by yaw and pitch, and the camera
 * is then placed behind it at constantDistance or shortDistance, pulled in front of any obstacle
 * on the mask, and aimed at lookAtPoint. rotate applies drag input. While MoveState reports no
 * rotation, LateUpdate calls slowComeback, which eases yaw toward the followed transform's heading
 * and pitch back toward its starting value.
 */
using UnityEngine;

public class MoveCamera3rdPerson : MoveCamera {
	public Transform rotateAroundTransform = null;
	private Transform rotatingCentralPoint;
	
	public Transform lookAtPoint;
		
	
	public float damping = 1;
	
	public float followDamping = 8;
	
	public float closeAngleFollowDamping = 8;
	
	public LayerMask mask;
	
	private RaycastHit hit;
	
	public float cameraDimensions = 0.5f;
	
	public float shortDistance = 0.7f;
	
	public float constantDistance = 2.25f;
	
	public bool slowComebackMovingX = true;
	public bool slowComebackMovingY = true;
	
	public bool slowComebackStaticX = false;
	public bool slowComebackStaticY = false;
	
	public FollowPoint followingCameraPoint;
	
	
	void Start () {
		base.Start();
		
		if (camTransform != null) {
			rotatingCentralPoint = camTransform.parent;
		}
	
		// Requires camTransform to have a parent; its starting local angles become the reference
		// pitch that slowComeback returns to.
		startRotationX = rotatingCentralPoint.localRotation.eulerAngles.y;
		startRotationY = rotatingCentralPoint.localRotation.eulerAngles.x;
		
		rotationX = startRotationX;
		rotationY = startRotationY;
		
		prevRotationX = rotationX;
		prevRotationY = rotationY;
		
		targetRotationX = rotationX;
		targetRotationY = rotationY;

		rotate(Vector2.zero); // to position everything correctly
	}
	
	
	void LateUpdate() {
		
		if (!MoveState.Instance.IsRotating) {
						
			slowComeback();
		}
	}
	
	public void rotate(Vector2 deltaPosition) {
		
		prevRotationX = rotationX;
		prevRotationY = rotationY;
		
		if (shouldSmoothRotation) {
			makeAverageDeltaPosition(deltaPosition);
		} else {
			avgDeltaPosition = deltaPosition;
		}
					
		rotationX += avgDeltaPosition.x * sensitivityX;
		rotationY -= avgDeltaPosition.y * sensitivityY;
				
		// Clamping runs before wrapping, so correctRotationBoundries sees the last wrapped 0..360
		// pitch plus this frame's change.
		correctRotationBoundries();
				
		updateCentralPointRotation();
		
		snapUpdateCamera();
	
		keepRotationReadable();
	}
	
	public void updateCentralPointRotation() {
		rotatingCentralPoint.rotation = Quaternion.Euler(rotationY, rotationX, 0);
	}

	public void endRotation(Vector2 deltaPosition) {
		if (shouldProcessLastMove) {
			rotate(deltaPosition);
		}
	}
	
	public void snapUpdateCamera() {
		Vector3 targetCenter = rotatingCentralPoint.position - rotatingCentralPoint.forward * constantDistance;
		
		if (MoveState.Instance.UseShortCamera) {
			targetCenter = rotatingCentralPoint.position - rotatingCentralPoint.forward * shortDistance;
		}
		
		Vector3 targetDir = (targetCenter - lookAtPoint.position).normalized;
		
		if (MoveState.Instance.RaycastsAllowed) {
			// The sphere cast always reaches constantDistance, even when the short distance is in
			// use.
			if (Physics.SphereCast(lookAtPoint.position, cameraDimensions, targetDir, out hit, constantDistance, mask)) {
				targetCenter = hit.point + hit.normal * cameraDimensions;
			}
		} else {
			if (Physics.Raycast(lookAtPoint.position + targetDir * cameraDimensions, targetDir, out hit, constantDistance, mask)) {
				
				// With cameraDimensions 0.5 the squared threshold is 1.25, about 1.12 units. Hits
				// nearer than that place the camera on the hit point itself.
				if ((hit.point - lookAtPoint.position).sqrMagnitude > 5 * cameraDimensions * cameraDimensions) {
					targetCenter = hit.point - targetDir * cameraDimensions;
				} else {
					targetCenter = hit.point ;
				}
			}
		}

		camTransform.position = targetCenter;
		
		camTransform.LookAt(lookAtPoint);
	}
	
	public void slowComeback() {
		// Starts from the pivot's actual world angles, so any rotation applied to the pivot
		// elsewhere is picked up.
		prevRotationX = rotatingCentralPoint.rotation.eulerAngles.y;
		prevRotationY = rotatingCentralPoint.rotation.eulerAngles.x;

		if (rotateAroundTransform != null) {
			targetRotationX = rotateAroundTransform.eulerAngles.y;
		}

		targetRotationY = prevRotationY;
	
		float currentDamping = damping;
		bool shouldProcessX = false;
		bool shouldProcessY = false;
		
		// Only the moving and static branches can set the process flags. While rotating, both
		// flags stay false and the current angles are kept.
		if (MoveState.Instance.IsRotating) {
			currentDamping = 0;
		} else if (MoveState.Instance.IsMoving) {
			currentDamping = followDamping;
			if (slowComebackMovingX && rotationX != targetRotationX) {
				shouldProcessX = true;
			}
			if (slowComebackMovingY && rotationY != targetRotationY) {
				shouldProcessY = true;
			}
		} else {
			if (slowComebackStaticX && rotationX != targetRotationX) {
				shouldProcessX = true;
			}
			if (slowComebackStaticY && rotationY != targetRotationY) {
				shouldProcessY = true;
			}
		}
		
		if (shouldProcessX) {	
			float speed = 1;
			
			if (Mathf.Abs(targetRotationX - prevRotationX) < 30 && currentDamping == 0) {
				currentDamping = closeAngleFollowDamping;
			}
			
			// Example: at 50 frames per second with followDamping 8 the blend factor is 0.16, so
			// yaw covers 16% of the remaining angle each frame.
			float tempRotationX = Mathf.LerpAngle(prevRotationX, targetRotationX, Time.deltaTime * currentDamping * speed);

			rotationX = tempRotationX;
		} else {
			rotationX = prevRotationX;
		}
		
		if (shouldProcessY) {
			targetRotationY = startRotationY;
			float speed = 1;
			// Within 8 degrees the step is boosted. At 2 degrees away the speed is 4, so the pitch
			// settles instead of creeping.
			if (Mathf.Abs(targetRotationY - prevRotationY) < 8) {
				speed = Mathf.Abs(8 / (targetRotationY - prevRotationY));
			}
			float tempRotationY = Mathf.LerpAngle(prevRotationY, targetRotationY, Time.deltaTime * currentDamping * speed);

			rotationY = tempRotationY;
		} else {
			rotationY = prevRotationY;
		}
				
		updateCentralPointRotation();
		
		snapUpdateCamera();

		prevRotationX = rotationX;
		prevRotationY = rotationY;
	}
}
