// Stand-in for EasyTouch's Gesture, MovingJoystick and EasyJoystick: the data its messages carry and the joystick's size settings; touches and joystick moves come from the host.
using UnityEngine;

public class Gesture
{
	public Vector2 position;
	public Vector2 deltaPosition;
}

public class MovingJoystick
{
	public Vector2 joystickValue;
}

public class EasyJoystick : MonoBehaviour
{
	public float ZoneRadius = 100f;
	public float TouchSize = 30f;
	public Vector2 JoystickPositionOffset;
}
