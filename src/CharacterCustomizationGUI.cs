/*
 * Acts as the view layer of the character customization screen. CharacterCustomization calls the
 * show and set methods here to animate panels in or out through PanelAnimationInfo.Animate, fill
 * labels and switch sprites and colliders. The parameterless button callbacks send user input
 * straight back to that same controller. Every widget reference comes from the serialized
 * GUIElements bundle. Start must run before CharacterRadioButtonActive, since Start is where the
 * two description children under buyConfirmationText are found.
 */
using UnityEngine;

public class CharacterCustomizationGUI : MonoBehaviour
{
	private const int HIDE_POSITION_Y = 10000;

	public GUIElements elements;
	public SocialPopupController socialPopup;
	public CharacterCustomization characterCustomization;
	public RewardPopup rewardPopup;
	public PanelAnimationInfo WouldYouLikeToBuyPanelAnimation;
	public Transform buyConfirmationText;
	private GameObject descriptionCharacter;
	private GameObject descriptionItem;

	void Start() {
		
		// Any child not named DescriptionItem becomes descriptionCharacter. With several such
		// children, the last one in hierarchy order wins. If no child matches a field, that field
		// stays null.
		foreach(Transform child in buyConfirmationText) {
			if(child.gameObject.name.Equals("DescriptionItem")) {
				descriptionItem = child.gameObject;
			}
			else {
				descriptionCharacter = child.gameObject;
			}
		}
		
	}

	public void showPlay(bool show) {
		// Toggling the collider on the label's parent controls whether the play button takes
		// touches, separately from its show or hide animation.
		elements.PlayLabel.transform.parent.collider.enabled = show;
		elements.playButtonAnimation.Animate(show);
	}
	
	public void changePlayLabelText(string text) {
		elements.PlayLabel.text = text;
	}

	public void changeDisplayName(string name) {
		elements.DisplayName.text = name;
	}

	public void setPrice(bool gold, int value) {
		// Exactly one currency icon is enabled: gold when the flag is true, gems otherwise.
		elements.GoldSprite.enabled = gold;
		elements.GemSprite.enabled = !gold;
		
		elements.BuyLabel.text = value.ToString();
	}

	public void showPrice(bool show) {
		elements.buyButtonAnimation.Animate(show);
	}

	public void showPhotoButton(bool show) {
		elements.photoButtonAnimation.Animate(show);
	}

	public void showPhotoMode(bool show) {
		// Photo mode hides the editing controls and the stats panel and shows only the share
		// button. Passing false reverses every one of these toggles.
		elements.radioButtonsAnimation.Animate(!show);
		elements.characterStatsPanelAnimation.Animate(!show);
		elements.shopAnimation.Animate(!show);
		elements.takeEverythingOffAnimation.Animate(!show);
		elements.arrowsNNameAnimation.Animate(!show);
		elements.shareFacebookAnimation.Animate(show);
	}

	/// <summary>
	/// Unlike photo mode, the share button is hidden whichever way the in-app popup is toggled.
	/// </summary>
	public void showInApps(bool show){
		elements.inAppsGUI.showPopup(show);
		elements.radioButtonsAnimation.Animate(!show);
		elements.characterStatsPanelAnimation.Animate(!show);
		elements.shopAnimation.Animate(!show);
		elements.takeEverythingOffAnimation.Animate(!show);
		elements.arrowsNNameAnimation.Animate(!show);
		elements.shareFacebookAnimation.Animate(false);
	}

	/// <summary>
	/// Hides the editing controls for the forced-purchase flow. Unlike showInApps, it leaves the
	/// character stats panel as it is.
	/// </summary>
	public void forceBuyhideGUI(){
		elements.inAppsGUI.showPopup(false);
		elements.radioButtonsAnimation.Animate(false);
		elements.shopAnimation.Animate(false);
		elements.takeEverythingOffAnimation.Animate(false);
		elements.arrowsNNameAnimation.Animate(false);
		elements.shareFacebookAnimation.Animate(false);
	}

	/// <summary>
	/// The three failure outcomes differ only in the localization key and the two flags passed to
	/// showPopup.
	/// </summary>
	public void authorizationFailed() {
		socialPopup.showPopup(Localization.Get("authorization failed"), true, true);
	}
	
	public void postSuccess() {
	}
	
	public void postCanceled() {
		socialPopup.showPopup(Localization.Get("post not send"), true, false);
	}
	
	public void postFailed() {
		socialPopup.showPopup(Localization.Get("post not send"), false, true);
	}

	public void showFacebookShareButton(bool show) {
		elements.shareFacebookAnimation.Animate(show);
	}

	public void hideSocialInfoPopup() {
		socialPopup.hidePopup();
	}

	public void showLeftArrow(bool show) {
		elements.LeftArrowSprite.enabled = show;
	}

	public void showRightArrow(bool show) {
		elements.RightArrowSprite.enabled = show;
	}

	public void showLoadingPanel(bool show) {
		elements.loadingPanelAnimation.Animate(show);
	}

	public void showRewardPopup(bool rewardInGold, int rewardValue) {
		rewardPopup.showReward(rewardInGold, rewardValue);
	}

	public void showBuyButtonPulse(bool show) {
		// Disabling the tween freezes the pulse wherever it happens to be. The scale is therefore
		// reset to one so the button is not left enlarged or shrunk.
		elements.buyButtonPulse.enabled = show;
		if(!show) {
			elements.buyButtonPulse.transform.localScale = Vector3.one;		
		}
	}

	public void showWouldYouLikeToBuyPopup(bool show) {
		WouldYouLikeToBuyPanelAnimation.Animate(show);
	}

	public void showBuyTip(bool show) {
		elements.forceBuyTipAnimation.Animate(show);
	}

	public void showFakeRadioButtons(bool show) {
		elements.forceBuyFakeRadioButtonsAnimation.Animate(show);
	}

	// CALLBACKS

	public void buyCurrentItem() {
		// Input callbacks in this section forward directly to CharacterCustomization without
		// touching widgets here.
		characterCustomization.buyCurrentItem();
	}

	public void changeItemPrevious() {
		characterCustomization.changeItemPrevious();
	}

	public void changeItemNext() {
		characterCustomization.changeItemNext();
	}

	public void radioButtonChooseCharacter() {
		characterCustomization.radioButtonChooseCharacter();
	}

	public void radioButtonChooseCollar() {
		characterCustomization.radioButtonChooseCollar();
	}

	public void radioButtonChooseHat() {
		characterCustomization.radioButtonChooseHat();
	}

	public void radioButtonChooseGlasses() {
		characterCustomization.radioButtonChooseGlasses();	
	}

	public void radioButtonChooseShoes() {
		characterCustomization.radioButtonChooseShoes();	
	}

	public void photoTouched() {
		characterCustomization.photoTouched();
	}

	public void openShop() {
		characterCustomization.openShop();
	}

	public void closeShop() {
		characterCustomization.closeShop();
	}

	public void takeEverythingOff() {
		characterCustomization.takeEverythingOff();
	}

	public void facebookShare() {
		characterCustomization.facebookShare();
	}

	public void closeSocialPopup() {
		characterCustomization.closeSocialPopup();
	}

	public void play() {
		characterCustomization.play();
	}

	public void backToMenu() {
		characterCustomization.backToMenu();
	}

	public void BuyCatYesPressed() {
		characterCustomization.BuyCatYesPressed();
	}

	public void BuyCatNoPressed() {
		characterCustomization.BuyCatNoPressed();
	}

	public void CatModelPressed() {
		characterCustomization.CatModelPressed();
	}

	public void showCatButton(bool show) {
		elements.catModelButtonCollider.enabled = show;
	}

	public void takePhoto() {
		characterCustomization.takePhoto();
	}

	public void showChooseGameModePopup(bool show) {
		elements.chooseGameModePanelAnimation.Animate(show);
	}

	public void chooseGameModeSinglePlayerPressed() {
		characterCustomization.chooseGameModeSinglePlayerPressed();
	}

	public void chooseGameModeMultiplayerPressed() {
		characterCustomization.chooseGameModeMultiplayerPressed();
	}

	public void closeForceUpgradeAddMoney() {
		elements.forceUpgradeAddMoneyPanel.Animate(false);
	}

	/// <summary>
	/// The required amount is written before the panel animates in. The fake shop opens alongside
	/// it, and the gold and gems labels are read from PrefsKeysMain at this moment. Any later
	/// balance change needs another refreshForceUpdateResources call.
	/// </summary>
	public void showForceUpgradeAddMoney(int requiredGold) {
		elements.addedGoldLabel.text = requiredGold.ToString();
		elements.forceUpgradeAddMoneyPanel.Animate(true);
		elements.forceUpgradeAddMoneyAnimation.Play();

		showFakeShop(true);
		refreshForceUpdateResources();
	}

	public void refreshForceUpdateResources() {
		elements.goldResources.text = PrefsKeysMain.getGold().ToString();
		elements.gemsResources.text = PrefsKeysMain.getGems().ToString();
	}

	public void showFakeShop(bool show) {
		elements.fakeShopPanelAnimation.Animate(show);
	}

	/// <summary>
	/// Depends on Start having found both description objects. Shows the character description when
	/// the character radio button is active and the item description otherwise.
	/// </summary>
	public void CharacterRadioButtonActive(bool isActive) {
		if(isActive) {
			descriptionCharacter.SetActive(true);
			descriptionItem.SetActive(false);
		} else {
			descriptionItem.SetActive(true);
			descriptionCharacter.SetActive(false);
		}
	}

	// INNER CLASSES

	[System.Serializable]
	public class GUIElements {
		
		/// <summary>
		/// Assigned in the Inspector. The outer class uses every field without null checks, so each
		/// one must be set.
		/// </summary>
		public UILabel PlayLabel;
		public PanelAnimationInfo playButtonAnimation;
		public UILabel DisplayName;
		public PanelAnimationInfo buyButtonAnimation;
		public PanelAnimationInfo radioButtonsAnimation;
		public PanelAnimationInfo shopAnimation;
		public PanelAnimationInfo takeEverythingOffAnimation;
		public PanelAnimationInfo arrowsNNameAnimation;
		public PanelAnimationInfo photoButtonAnimation;
		public PanelAnimationInfo shareFacebookAnimation;
		public InAppGUIController inAppsGUI;
		public PanelAnimationInfo loadingPanelAnimation;
		public PanelAnimationInfo characterStatsPanelAnimation;
		public UILabel BuyLabel;
		public UISprite GoldSprite;
		public UISprite GemSprite;
		public UISprite RightArrowSprite;
		public UISprite LeftArrowSprite;
		/// <summary>
		/// The scale tween behind the buy-button pulse. showBuyButtonPulse enables it, and resets
		/// localScale when it disables it.
		/// </summary>
		public TweenScale buyButtonPulse;
		public PanelAnimationInfo forceBuyTipAnimation;
		public PanelAnimationInfo forceBuyFakeRadioButtonsAnimation;
		public BoxCollider catModelButtonCollider;
		public PanelAnimationInfo chooseGameModePanelAnimation;
		public PanelAnimationInfo forceUpgradeAddMoneyPanel;
		public Animation forceUpgradeAddMoneyAnimation;
		public UILabel goldResources;
		public UILabel gemsResources;
		public UILabel addedGoldLabel;
		public PanelAnimationInfo fakeShopPanelAnimation;
	}
}
