/*
 * Filters collisions by layer mask and, optionally, by an exact tag. It forwards each match by
 * name to eventReceiver and to every entry in otherObjectsToCall, passing this gameObject.
 * isActive gates only OnCollisionEnter. processCustomCollision still forwards when called
 * directly.
 */
using UnityEngine;
using System.Collections.Generic;

public class CustomCollision : MonoBehaviour 
{
	public LayerMask collisionMask;
	public bool tagRequired = false;
	public string tagIfRequired;
	public GameObject eventReceiver;
	public string methodName;
	public bool isActive = true;

	public List<EventReceiverData> otherObjectsToCall;

	public void OnCollisionEnter(Collision collision) 
	{
		if(!isActive) return;
		
		int layer = collision.collider.gameObject.layer;
		if(((1 << layer) & collisionMask.value) != 0)
		{
			// When tagRequired is false, any tag passes. Otherwise the collider's tag must equal
			// tagIfRequired exactly.
			if(!tagRequired || tagIfRequired == collision.collider.tag)
			{
				processCustomCollision();
			}
		}
	}
	
	public void processCustomCollision()
	{
		if(eventReceiver != null)
		{
			StaticHelpers.SendCustomMessage(eventReceiver, methodName, gameObject);
		}

		if(otherObjectsToCall != null)
		{
			int cnt = otherObjectsToCall.Count;
			// The count is read once before the loop. Null entries are skipped, and each remaining
			// entry uses its own receiver and method.
			for(int i = 0; i < cnt; i ++)
			{
				if(otherObjectsToCall[i] != null)
				{
					StaticHelpers.SendCustomMessage(otherObjectsToCall[i].receiver, otherObjectsToCall[i].method, gameObject);
				}
			}
		}
	}
	
	public void disableCustomCollision()
	{
		isActive = false;
	}
	
	public void enableCustomCollision()
	{
		isActive = true;
	}
}
