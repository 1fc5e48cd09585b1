/*
 * While activated, acts on every rigidbody that stays inside this trigger, on each physics step it
 * remains there. Only objects on layers in affectedLayersMask are affected. The flags select a
 * push toward world -z, a velocity set along +z, or both.
 */
using UnityEngine;

public class RepulseObjects : MonoBehaviour 
{
	public bool shouldAddVelocity, shouldAddForce;
	public float velocityValueToSet;
	public float force;
	public LayerMask affectedLayersMask;
	public bool activeOnStart;
	private bool activated;
	
	void Start () 
	{
		if (activeOnStart)
		{
			activateCollisionHandling();
		}
	}
	
	public void activateCollisionHandling()
	{
		activated = true;
	}
	
	public void deactivateCollisionHandling()
	{
		activated = false;
	}
	
	public void OnTriggerStay(Collider other)
	{
		if (!activated)
		{
			return;
		}
		if (IsInLayerMask(other.gameObject))
		{
			
			Rigidbody rigidbody = other.rigidbody;
			if (rigidbody != null)
			{
				if (shouldAddForce) rigidbody.AddForce(-force * Vector3.forward);
				// The velocity is replaced outright with +z times velocityValueToSet, while the
				// force points the other way, toward -z.
				if (shouldAddVelocity) rigidbody.velocity = Vector3.forward * velocityValueToSet;
			}
		}
	}
	
	private bool IsInLayerMask(GameObject obj)
	{
	    // For an object on layer 8, the bit tested is 1 << 8 = 256. The result is nonzero only if
	    // the mask includes that layer.
	    return ((affectedLayersMask.value & (1 << obj.layer)) > 0);
	}
}
