/*
 * Shows or hides the special offer button panel, and while it is visible, updates its label every
 * frame with elapsed-time text from InfoFeedback. On enable, it asks InfoFeedback whether the
 * button may appear, and if so, Update shows it on the next frame. The panel animates in only when
 * FirstInappOfferConfig.showSpecialOffer is set. A press reports the whole seconds since the
 * stored first offer time to analytics, then forwards the press to InfoFeedback.
 */
using UnityEngine;

public class SpecialOfferButton : MonoBehaviour
{
	public PanelAnimationInfo buttonPanelAnimation;
	
	public UILabel offerTime;
	
	private bool isVisible = false;
    private bool buttonEnabled = false;
	
	//-----------
	// Instance
	//-----------
	private static SpecialOfferButton instance = null;
	public static SpecialOfferButton Instance {
		get {
			return instance;
		}
	}
	
	//-----------
	// Functions
	//-----------
    void Awake() {
		// Whichever button awakes last becomes the shared instance.
		instance = this;
    }
	
	void Update() {
        if(isVisible) {
            offerTime.text = InfoFeedback.Instance.getDayPassed();
        }
        
        if(buttonEnabled)
        {
        	buttonEnabled = false;
        	show(true);
        }
	}

	public void show(bool show)
	{
		isVisible = show;
		if(FirstInappOfferConfig.showSpecialOffer)
			buttonPanelAnimation.Animate(show, false);
		else
			buttonPanelAnimation.Animate(false, false);
	}
	
	void OnEnable() {
		// FIX para que el PanelFeedback actualize al obtenerse dicho componente.
		if(InfoFeedback.Instance != null) {
			if(InfoFeedback.Instance.canShowSpecialOfferButton()) {
                buttonEnabled = true;
			}
			else {
                buttonEnabled = false;
			}
		}
	}
	
	public void buttonPressed()
    {
        float secondsWithoutDecimal = 0;
        // Integer division of ticks by TicksPerSecond gives whole seconds. For example,
        // 36,000,000,000 ticks gives 3600.
        float.TryParse(((System.DateTime.Now.Ticks - PrefsKeysMain.getFirstSpecialOfferTime(System.DateTime.Now.Ticks)) / System.TimeSpan.TicksPerSecond).ToString(), out secondsWithoutDecimal);

        FirstOfferAnalytics.specialOfferButtonClicked(FirstInappOfferConfig.isFirstInapp, secondsWithoutDecimal);		
		InfoFeedback.Instance.specialOfferButtonPressed();
	}
}
