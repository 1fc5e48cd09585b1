/*
 * Drives one information popup: setInfoData fills its text, chooses a picture and stores an
 * optional callback, and showPopup animates the panel together with the buttons for the chosen
 * close type. callbackIfExist then runs the stored callback. Both setInfoData overloads do the
 * same work, one from separate arguments and one from a PopupInfoPriority. A static helper maps
 * level parameters to the matching level-unlocked picture.
 */
using UnityEngine;

public class PopupInfo : MonoBehaviour{

	[System.Serializable]
	public class PopupPictures{
		public GameObject Picture;
		public infoPopupPictureType pictureType;
		
		public PopupPictures(){
	
		}
	}

	public enum infoPopupCloseType{
		Close,
		Ok,
		YesNo
	}
	
	/// <summary>
	/// Unity stores serialized enum fields such as pictureType as numbers, so adding a member
	/// anywhere but the end shifts the meaning of the stored values after it.
	/// </summary>
	public enum infoPopupPictureType{
		None,
		NewCatUnlocked,
		NewStuffUnlocked,
		NewLevelUnlocked_Garden_0,
		NewLevelUnlocked_House_1_0,
		NewLevelUnlocked_House_1_1,
		NewLevelUnlocked_Garden_2,
		NewLevelUnlocked_Garden_3,
        NewLevelUnlocked_Garden_1,
		AbortTimeChallenge,
		FirstTimeChallenge,
		RateOurGame,
		NewLevelUnlocked_Garden_4,
		
		NewLevelUnlocked_House_0_0_NIGHT,
        NewLevelUnlocked_Garden_0_NIGHT,
		NewLevelUnlocked_House_1_0_NIGHT,
		NewLevelUnlocked_House_1_1_NIGHT,
		NewLevelUnlocked_Garden_2_NIGHT,
		NewLevelUnlocked_Garden_3_NIGHT,
		NewLevelUnlocked_Garden_4_NIGHT,
		
		NewLevelUnlocked_House_0_0
	}

	[System.Serializable]
	public class GUIElements{
		public UILabel mainLabel;
		public UILabel titleBarText;
		public UISprite titleBar;
		
		public PanelAnimationInfo mainData;

		public PanelAnimationInfo close;
		public PanelAnimationInfo yes;
		public PanelAnimationInfo no;
		public PanelAnimationInfo ok;
		
		public PopupPictures[] pictures;
	}
	
	public GUIElements elements;
	/// <summary>
	/// Defaults to Ok, so calling showPopup before any setInfoData shows only the Ok button.
	/// </summary>
	private infoPopupCloseType closeType = infoPopupCloseType.Ok;
	
	private string text;
	
	private PopupCallbackManager.popupCallbackMethod callbackMethod;
	private object[] args;
	
	/// <summary>
	/// Level numbers of 1000 and above select the night pictures. Only the listed combinations have
	/// a picture: House 1 with part 1 gives House_1_1, while House 1 with part 2, or Garden 1,
	/// falls through to the warning and returns None.
	/// </summary>
	public static infoPopupPictureType levelParamsToPopupPictureType(LevelParams level){
		if(level.type == PrefsKeys.LevelType.Garden){
			if(level.number == 0){
				return infoPopupPictureType.NewLevelUnlocked_Garden_0;
			}else if(level.number == 2){
				return infoPopupPictureType.NewLevelUnlocked_Garden_2;
			}else if(level.number == 3){
				return infoPopupPictureType.NewLevelUnlocked_Garden_3;
			}else if(level.number == 4){
				return infoPopupPictureType.NewLevelUnlocked_Garden_4;
			}else if(level.number == 1000){
				return infoPopupPictureType.NewLevelUnlocked_Garden_0_NIGHT;
			}else if(level.number == 1002){
				return infoPopupPictureType.NewLevelUnlocked_Garden_2_NIGHT;
			}else if(level.number == 1003){
				return infoPopupPictureType.NewLevelUnlocked_Garden_3_NIGHT;
			}else if(level.number == 1004){
				return infoPopupPictureType.NewLevelUnlocked_Garden_4_NIGHT;
			}
		}else if(level.type == PrefsKeys.LevelType.House){
			if(level.number == 0){
				return infoPopupPictureType.NewLevelUnlocked_House_0_0;
			}else if(level.number == 1){
				if(level.partNumber == 0){
					return infoPopupPictureType.NewLevelUnlocked_House_1_0;
				}else if(level.partNumber == 1){
					return infoPopupPictureType.NewLevelUnlocked_House_1_1;
				}
			}else if(level.number == 1000){
				return infoPopupPictureType.NewLevelUnlocked_House_0_0_NIGHT;
			}else if(level.number == 1001){
				return infoPopupPictureType.NewLevelUnlocked_House_1_0_NIGHT;
			}
		}
		
		Debug.LogWarning("PopupInfo, levelParamsToPopupPictureType(), level enum does not exist!");
		return infoPopupPictureType.None;
	}
	
	public void setInfoData(infoPopupCloseType infoCloseType, string text, infoPopupPictureType picture, bool onlyTitle = false, PopupCallbackManager.popupCallbackMethod callbackMethod = null, params object[] args){
		closeType = infoCloseType;
		
		// In title-only mode the text goes to the title bar and the main label is cleared;
		// otherwise it is the reverse, so leftover text from an earlier popup never stays.
		elements.titleBar.enabled = onlyTitle;
		
		if(onlyTitle){
			elements.titleBarText.text = text;
			elements.mainLabel.text = "";
		}else{
			elements.titleBarText.text = "";
			elements.mainLabel.text = text;
		}

		// Every picture whose type matches is activated and every other one is deactivated, so
		// passing None shows only entries typed None.
		for(int i = 0; i < elements.pictures.Length; i++){
			if(elements.pictures[i].pictureType == picture){
				NGUITools.SetActive(elements.pictures[i].Picture,true);
			}else{
				NGUITools.SetActive(elements.pictures[i].Picture,false);
			}
		}
		
		// Kept until the next setInfoData call; callbackIfExist does not clear it, so calling that
		// twice runs the callback twice.
		this.callbackMethod = callbackMethod;
		this.args = args;
	}
	public void setInfoData(PopupInfoPriority popupInfo){
		closeType = popupInfo.CloseType;
		
		elements.titleBar.enabled = popupInfo.TitleOnly;
		
		if(popupInfo.TitleOnly){
			elements.titleBarText.text = popupInfo.Text;
			elements.mainLabel.text = "";
		}else{
			elements.titleBarText.text = "";
			elements.mainLabel.text = popupInfo.Text;
		}
		
		for(int i = 0; i < elements.pictures.Length; i++){
			if(elements.pictures[i].pictureType == popupInfo.Picture){
				NGUITools.SetActive(elements.pictures[i].Picture,true);
			}else{
				NGUITools.SetActive(elements.pictures[i].Picture,false);
			}
		}
		
		callbackMethod = popupInfo.CallbackMethod;
		args = popupInfo.Args;
	}
	
	public void showPopup(bool show){
        
        elements.mainData.Animate(show,false);

		
		// Each branch hides the buttons of the other close types even when showing, so switching
		// close type between popups leaves no stale buttons.
		switch(closeType){
			case infoPopupCloseType.Close :
                elements.close.Animate(show,false);
                elements.yes.Animate(false,false);
                elements.no.Animate(false,false);
                elements.ok.Animate(false,false);
				break;
			case infoPopupCloseType.Ok:
                elements.close.Animate(false,false);
                elements.yes.Animate(false,false);
                elements.no.Animate(false,false);
                elements.ok.Animate(show,false);
				break;
			case infoPopupCloseType.YesNo:
				elements.close.Animate(false,false);
                elements.yes.Animate(show,false);
                elements.no.Animate(show,false);
                elements.ok.Animate(false,false);
				break;
		}
	}
	
	public void callbackIfExist(){
        if(callbackMethod!=null){
            callbackMethod(args);
        }
    }
}
