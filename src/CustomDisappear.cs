/*
 * Removes an NPC by unregistering it from the NPC controller, when one is set, and destroying its
 * object; with no NPC assigned, it takes one from the CustomTrigger on this object.
 */
using UnityEngine;

public class CustomDisappear : MonoBehaviour {
	
	public NPC_AI objectToRemove;
	public NPCController npcController;
	CustomTrigger triggerThatCalled;
	
	// Use this for initialization
	void Start () {
		triggerThatCalled = this.gameObject.GetComponent<CustomTrigger>();
	}
	
	public void removeNPC()
	{
		if (objectToRemove != null)
		{
			if (npcController != null)
			{
				npcController.removeNPC(objectToRemove);
			}
			
			Destroy(objectToRemove.gameObject);
		}
		else if (triggerThatCalled != null && triggerThatCalled.ObjectThatTriggered != null)
		{
			objectToRemove = triggerThatCalled.ObjectThatTriggered.GetComponent<NPC_AI>();
						
			if (objectToRemove != null)
			{
				// Runs once more, now through the first branch, since objectToRemove is set.
				removeNPC();
			}
		}
	}
	
}
