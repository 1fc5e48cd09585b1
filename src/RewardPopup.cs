/*
 * Fills in and animates in a reward panel that shows an amount with a gold or gems icon. It does
 * nothing when the Facebook reward flag in ConfigData is off.
 */
using UnityEngine;

public class RewardPopup : MonoBehaviour {

	public PanelAnimationInfo panelAnimation;
	
	public UILabel RewardValue;
	
	public GameObject GoldObject;
	public GameObject GemsObject;
	
	private int rewardValue;
	private bool rewardInGold = true;
	
	void Start () {
		
	}
	
	public void showReward(bool rewardInGold, int rewardValue){
		if(!ConfigData.FACEBOOK_REWARD_ENABLED){
			return;
		}
		// Exactly one icon is active: gold when rewardInGold is true, gems otherwise.
		NGUITools.SetActive(GoldObject, rewardInGold);
		NGUITools.SetActive(GemsObject, !rewardInGold);
		
		RewardValue.text = rewardValue.ToString();
		
		this.rewardValue = rewardValue;
		this.rewardInGold = rewardInGold;
		
		panelAnimation.Animate(true);
	}
	
	public void closeRewardPanel(){
		panelAnimation.Animate(false);
	}
}
