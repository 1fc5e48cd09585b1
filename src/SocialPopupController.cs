/*
 * Drives a social info popup whose panel and buttons each animate through their own
 * PanelAnimationInfo. showPopup chooses between a plain text message and a reward layout, then
 * decides which buttons appear. hidePopup animates every part out.
 */
using UnityEngine;

public class SocialPopupController : MonoBehaviour {

	public PanelAnimationInfo SocialInfoPopupAnimation;
	public PanelAnimationInfo YesButtonAnimation;
	public PanelAnimationInfo NoButtonAnimation;
	public PanelAnimationInfo OkButtonAnimation;
	public PanelAnimationInfo CloseButtonAnimation;
	public UILabel PopupText;
	public UILabel PopupTextCongratulations;
	public UILabel PopupTextEarned;
	public UILabel PopupTextRewardValue;
	public UISprite GemSprite;
	public UISprite GoldSprite;
	
	void Start () {
	
	}
	
	public void showPopup(string text, bool showYesNoButtons, bool showOkButton, int reward = 0, bool rewardInGold = true){
		SocialInfoPopupAnimation.Animate(true);
		// Any positive reward switches to the reward layout and ignores text. Zero or a negative
		// value shows the text with every reward label and currency sprite off.
		if(reward > 0){
			this.PopupText.enabled = false;
			this.PopupTextCongratulations.enabled = true;
			this.PopupTextRewardValue.enabled = true;
			this.PopupTextEarned.enabled = true;
			PopupTextRewardValue.text = reward.ToString();
			if(rewardInGold){
				this.GoldSprite.enabled = true;
				this.GemSprite.enabled = false;
			}else{
				this.GoldSprite.enabled = false;
				this.GemSprite.enabled = true;
			}
		}else{
			this.PopupText.enabled = true;
			PopupText.text = text;
			this.GemSprite.enabled = false;
			this.GoldSprite.enabled = false;
			this.PopupTextRewardValue.enabled = false;
			this.PopupTextCongratulations.enabled = false;
			this.PopupTextEarned.enabled = false;
		}
		
		// Yes/No take priority over OK: when showYesNoButtons is true, OK is hidden even if
		// showOkButton is true.
		YesButtonAnimation.Animate(showYesNoButtons);
		NoButtonAnimation.Animate(showYesNoButtons);
		if(showYesNoButtons){
			OkButtonAnimation.Animate(false);
		}else{
			OkButtonAnimation.Animate(showOkButton);
		}
		
		// The close button appears in every layout.
		CloseButtonAnimation.Animate(true);
	}
	
	public void hidePopup(){
		SocialInfoPopupAnimation.Animate(false);
		YesButtonAnimation.Animate(false);
		NoButtonAnimation.Animate(false);
		OkButtonAnimation.Animate(false);
		CloseButtonAnimation.Animate(false);
	}
}
