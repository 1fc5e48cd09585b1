/*
 * Reacts when a collider on a layer in collisionMask enters this trigger, provided it has the
 * required tag when one is set. It counts a use on a RandomSpawner and sends messages to the
 * configured receivers. It then destroys the listed objects, activates the interaction and finally
 * destroys itself.
 */
using UnityEngine;
using System.Collections.Generic;

public class KeyCollision : MonoBehaviour {

	public LayerMask collisionMask;
	public bool tagRequired;
	public string tagIfRequired;
	public GameObject eventReceiver;
	public string methodName;
	public Interaction keyInteraction;
    public List<EventReceiverData> otherObjectsToCall;

	public RandomSpawner spawner;

	public List<GameObject> objectsToDestroyOnCollect;

	public bool isActive = true;

	public void OnTriggerEnter(Collider col)
	{
		int layer = col.gameObject.layer;
		Transform parent = this.transform.parent;
		if( ( 1 << layer & collisionMask.value) != 0 && (!tagRequired || col.gameObject.tag == tagIfRequired) ){
			// When no spawner is assigned, the parent's RandomSpawner is looked up and kept in the
			// field.
			if(spawner == null && parent != null){
				spawner = parent.gameObject.GetComponent<RandomSpawner>();
			}
			if(spawner){
				spawner.addUsedCount(1);
			}
			if( eventReceiver != null){
				StaticHelpers.SendCustomMessage(eventReceiver,methodName,gameObject);
			}
            if (otherObjectsToCall != null) {
                // Null entries are skipped; each entry names its own receiver and method.
                for (int i = 0, list_length = otherObjectsToCall.Count; i < list_length; i++) {
                    if (otherObjectsToCall[i] != null) {
                        StaticHelpers.SendCustomMessage(otherObjectsToCall[i].receiver, otherObjectsToCall[i].method, gameObject);
                    }
                }
            }
			if(objectsToDestroyOnCollect != null && objectsToDestroyOnCollect.Count > 0){
				for(int i = 0; i < objectsToDestroyOnCollect.Count;i++){
					if(objectsToDestroyOnCollect[i] != null){
						Destroy(objectsToDestroyOnCollect[i]);
					}	
				}
			}
			if(keyInteraction != null){
				keyInteraction.activateInteraction();
			}
			Destroy(gameObject);
		}		
	}
}
