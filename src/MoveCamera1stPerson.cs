using UnityEngine;

/// <summary>
/// The first-person camera: it sits at the character's eyes and looks where they look.
/// CameraController switches between it and the third-person camera.
/// </summary>
public class MoveCamera1stPerson : MoveCamera
{
	public Transform eyePoint;

	void LateUpdate()
	{
		if (eyePoint == null || camTransform == null)
		{
			return;
		}
		camTransform.position = eyePoint.position;
		camTransform.rotation = eyePoint.rotation;
	}
}
