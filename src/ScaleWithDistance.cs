/*
 * Ten times a second, rescales the object uniformly by its distance from the "3rdPersonCamera"
 * object, starting from its initial x scale. A random start delay spreads instances across
 * different frames.
 */
using UnityEngine;

public class ScaleWithDistance : MonoBehaviour 
{
	private const float REPEAT_RATE = 0.1f;
	
	private const float MAX_SIZE = 0.3f;
	private float minSize;
	private float currentScale;
	private const float MAX_DISTANCE = 50f;
	private const float MIN_DISTANCE = 10f;
	private float currentDistance;
	
	private Transform _cameraTransform;
	private Transform _transform;
	
	private void Awake () 
	{
		_transform = GetComponent<Transform>();
        _cameraTransform = GameObject.Find("3rdPersonCamera").transform;
	}
	
	private void Start () 
	{		
		minSize = _transform.localScale.x;
		InvokeRepeating("changeScaleBasedOnDistance", Random.Range(0.0f, 1.0f), REPEAT_RATE);
	}
	
	private void changeScaleBasedOnDistance()
	{
		currentDistance = (_transform.position - _cameraTransform.position).magnitude;
		// Example with minSize 0.1 at a distance of 30: 0.1 + clamp(20 * 0.2 / 50 = 0.08) = 0.18.
		// Within 10 units the scale stays at minSize, and the added part is capped at 0.3.
		currentScale = minSize + Mathf.Clamp((currentDistance - MIN_DISTANCE)*((MAX_SIZE - minSize)/MAX_DISTANCE), 0, MAX_SIZE);
		_transform.localScale = Vector3.one * currentScale;
	}
}
