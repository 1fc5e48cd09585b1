/*
 * Tracks which door trigger the player stands in and decides whether entering it shows an
 * interaction button or an unlock popup. Doors call doorsEntered and doorsExit. Entry is ignored
 * for map doors while map doors are disabled, for the one level set through enableDoors(false,
 * level), and while the parent is switched or an interaction is running. The popup pauses the
 * game, and the two flags record what was shown until the same doors are left.
 */
using UnityEngine;

public class DoorController : MonoBehaviour{

	public LayerMask playerLayer;
	public GameGUIController guiController;
	public Doors activeDoors;
	public LevelData goToLevelData;
	public LevelData GoToLevelData{
		get{return goToLevelData;}
	}
	private bool popupWasDisplayed;
	public bool PopupWasDisplayed{
		get{return popupWasDisplayed;}
		set{popupWasDisplayed = value;}
	}
	private bool buttonWasDisplayed;
	public bool ButtonWasDisplayed{
		get{return buttonWasDisplayed;}
		set{buttonWasDisplayed = value;}
	}
	private bool mapDoorsEnabled;
	
	private LevelParams levelToDisable;
	
	public void doorsEntered(Doors doors){
		activeDoors = doors;
		
		goToLevelData = Levels.Instance.getLevelData(doors.levelToOpen);
		
		if(activeDoors!=null){
			//main map doors
			if(goToLevelData.levelParams.type == PrefsKeys.LevelType.Map && mapDoorsEnabled == false){
				return;
			}
			
			if(levelToDisable!=null && goToLevelData.levelParams.type == levelToDisable.type  &&  goToLevelData.levelParams.number == levelToDisable.number){
				return;
			}
			
			if(GameState.Instance.parentSwitched || InteractionController.Instance.activeInteraction!=null){
				return;
			}
		}
		
		if(goToLevelData.levelPrefs.unlocked){
			guiController.showDoorInteractionButton(true);
			buttonWasDisplayed = true;
		}else{
			// && binds before ||, so the popup opens automatically on a first visit if
			// autoDisplayFirstTime is set, or on later visits if autoDisplayNextTime is set;
			// otherwise only the button shows.
			if(doors.hasBeenDisplayed && doors.autoDisplayNextTime || !doors.hasBeenDisplayed && doors.autoDisplayFirstTime){
				showUnlockPopup(activeDoors.levelToOpen);
				doors.saveDisplayed();
				popupWasDisplayed = true;
				buttonWasDisplayed = true;
			}else{
				guiController.showDoorInteractionButton(true);
				buttonWasDisplayed = true;
			}
		}
	}
	
	public void showUnlockPopup(LevelParams level){
		LevelUnlockRequirments unlockReq = new LevelUnlockRequirments(activeDoors.levelToOpen, 0,0);
		if(findUnlockRequirements(level, out unlockReq)){
			guiController.showDoorInteractionPopup(activeDoors.levelToOpen, unlockReq.level, unlockReq.stars);
			guiController.hideHud();
			// Scales game time down to almost nothing while the popup is open.
			Time.timeScale = 0.0000001f;
			GameState.Instance.pausedGame = true;
			popupWasDisplayed = true;
			buttonWasDisplayed = true;
		}else{
		}
	}
	
	private bool findUnlockRequirements(LevelParams levelToUnlock, out LevelUnlockRequirments unlockRequirements){
		unlockRequirements = new LevelUnlockRequirments(levelToUnlock, 0,0);
		
		if(Levels.Instance.findUnlockRequirements(levelToUnlock, out unlockRequirements)){
			return true;
		}
		
		return false;
	}
	
	public void doorsExit(Doors doors){
		// Exits from any doors other than the active one are ignored, so leaving an overlapping
		// trigger does not hide the button.
		if(doors == activeDoors){
			activeDoors = null;
			goToLevelData = null;
			guiController.showDoorInteractionButton(false);
			popupWasDisplayed = false;
			buttonWasDisplayed = false;
		}else{
			//it is not my activeDoors
		}
	}
	
	public void enableDoors(bool enable, LevelParams level = null){
		if(enable){
			//enable doors
			levelToDisable = null;
		}else{
			//disable doors
			levelToDisable = level;
		}
	}
	
	public void setMapDoorsEnabled(bool enabled){
		mapDoorsEnabled = enabled;
	}
}
