/*
 * Copies a target Transform's position, and optionally its rotation, onto this object every frame.
 * The work runs in LateUpdate when lateUpdate is true and in Update otherwise, so only one of the
 * two acts. The public Start and Stop methods only flip the two flags, and with no target nothing
 * moves.
 */
using UnityEngine;

/// <summary>
/// Make the script follow a point in scene.
/// </summary>
public class FollowPoint : MonoBehaviour
{
	public Transform target;
	private Transform _transform;
	public bool shouldFollowRotation = false;
	public bool shouldFollow = true;
	public bool lateUpdate = true;
	
	// Use this for initialization
	void Start ()
	{
		_transform = GetComponent<Transform>();
	}
	
	// Update is called once per frame
	void LateUpdate ()
	{
		if (!lateUpdate) return;
		if (target)
		{
			if (shouldFollow)transform.position = target.transform.position;
			if (shouldFollowRotation) transform.rotation = target.transform.rotation;
		}
	}
	
	void Update()
	{
		if (lateUpdate) return;
		if (target)
		{
			if (shouldFollow)transform.position = target.transform.position;
			if (shouldFollowRotation) transform.rotation = target.transform.rotation;
		}
	}
	
	public void StartFollowing()
	{
		shouldFollow = true;
	}
	
	public void StopFollowing()
	{
		shouldFollow = false;
	}
	
	public void StartRotating()
	{
		shouldFollowRotation = true;
	}
	
	public void StopRotating()
	{
		shouldFollowRotation = false;
	}
	
	public void StartFollowingAll()
	{
		StartFollowing();
		StartRotating();
	}
	
	public void StopFollowingAll()
	{
		StopFollowing();
		StopRotating();
	}
}
