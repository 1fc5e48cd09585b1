/*
 * A door trigger that forwards player entry and exit to the DoorController on its parent. It also
 * remembers whether its unlock popup was already shown, optionally persisting that for each pair
 * of current level and target level.
 */
using UnityEngine;

public class Doors : MonoBehaviour {

	public LevelParams levelToOpen;
	public bool autoDisplayFirstTime = true;
	public bool autoDisplayNextTime;
	
	public bool hasBeenDisplayed;
	public bool saveDisplayInPrefs = true;
	
	DoorController doorController;
	
	// Use this for initialization
	void Start () {
		if(doorController == null){
        	Transform parent = this.transform.parent as Transform;
        	if(parent !=null ){
				DoorController dc = parent.gameObject.GetComponent<DoorController>();
				if(dc){
					doorController = dc;
				}
			}
		}
		
		
		if(saveDisplayInPrefs){
			// Read in Start, so Levels must already report the active level when this object
			// starts.
			hasBeenDisplayed = PrefsKeys.getDoorDisplayed(Levels.Instance.getActiveLevelData().levelParams,levelToOpen,false);
		}
	}

	
	public void saveDisplayed(){
		hasBeenDisplayed = true;
		
		if(saveDisplayInPrefs){
			PrefsKeys.setDoorDisplayed(Levels.Instance.getActiveLevelData().levelParams,levelToOpen,true);
		}
	}
	
    void OnTriggerEnter(Collider col){
        if(doorController == null){
        	return;
        }
		
		// Only colliders whose layer is in the controller's playerLayer mask count; without a
		// parent controller, triggers do nothing.
		int layerInMask = 1 << col.gameObject.layer;
		if((layerInMask & (doorController.playerLayer.value+0 )) != 0){
			doorController.doorsEntered(this);
		}
    }

    void OnTriggerExit(Collider col){
        if(doorController == null){
        	return;
        }
		
		int layerInMask = 1 << col.gameObject.layer;
		if((layerInMask & (doorController.playerLayer.value+0 )) != 0){
			doorController.doorsExit(this);
		}
    }
}
