/*
 * Enables or disables every collider in collidersToToggle; BulldogFood calls triggerOff to shut
 * its triggers. An empty or null list does nothing, and entries are not null-checked.
 */
using UnityEngine;
using System.Collections.Generic;

public class ToggleTrigger : MonoBehaviour 
{
	public List<Collider> collidersToToggle;

	public void triggerOn () 
	{
		if(collidersToToggle != null && collidersToToggle.Count > 0)
		{
			for(int i = 0; i < collidersToToggle.Count; i ++)
			{
				collidersToToggle[i].enabled = true;
			}
		}
	}
	
	public void triggerOff () 
	{
		if(collidersToToggle != null && collidersToToggle.Count > 0)
		{
			for(int i = 0; i < collidersToToggle.Count; i ++)
			{
				collidersToToggle[i].enabled = false;
			}
		}
	}
}
