/*
 * Binds an NGUI UISlider in the 0 to 1 range to the parent receiver. init and setSliderValue set
 * the slider without notifying the parent. setSliderValueTouch copies the slider's current value
 * and notifies the parent, so only that path feeds edits back to SettingsController.
 */
using UnityEngine;

public class SettingsGUIReceiverSlider : MonoBehaviour, SettingsGUIReceiver {

    private float sliderValue;
    
    private SettingsGUIReceiverParent parentReceiver;
    
    private UISlider slider;
    
    // ******************** MONO METHODS **********************************
    void Awake() {
        slider = GetComponent<UISlider>();
		parentReceiver = transform.parent.GetComponent<SettingsGUIReceiverParent>();
    }
    
    private float getValue() {
        return sliderValue;
    }
    
    // methods to set value of slider
    public void init(int intValue) {
		// Only 0 and 1 are accepted as integers; any other value logs a warning and leaves the
		// slider unchanged.
		if(intValue == 0 || intValue == 1) {
			setSliderValue(intValue);
		} else {
			showWarning((float)intValue);
		}
    }
    
	/**
	 * undefined, cannot init with string
	 */
    public void init(string stringValue) {
		showWarning(stringValue);
    }
    
    public void init(float floatValue) {
		// Both ends are included, so 0 and 1 are valid; a value outside the range leaves the
		// slider and sliderValue as they were.
		if(floatValue < 0 || floatValue > 1) {
			showWarning(floatValue);
		} else {
			slider.value = (floatValue);
	        sliderValue = floatValue;
		}
    }
    //======================================================================
    
    // public method to update parent's value
    public void notifyParent() {
	    if(parentReceiver != null) {
	        parentReceiver.updateValues(sliderValue); // notifying parent about change
	    } else {
	    	showWarningNoParent();
	    }
    }
    
    /// <summary>
    /// Reads slider.value because the user moved the handle, and then notifies the parent.
    /// </summary>
    public void setSliderValueTouch() {
        sliderValue = slider.value;
        notifyParent();
    }

    /// <summary>
    /// Unlike init(float), this does not check the range.
    /// </summary>
    public void setSliderValue(float value) {
        slider.value = value;
        sliderValue = value;
    }
    
    // ======================== DEBUG FUNCTIONS
	private void showWarning(float floatValue) {
		Debug.LogWarning("SettingsGUIReceiverSlider, init(int/float), intValue/floatValue = " + floatValue + ". value should be 0.0 - 1.0, wrong init method?");
	}
	
	private void showWarning(string stringValue) {
		Debug.LogWarning("SettingsGUIReceiverSlider, init(int), stringValue = " + stringValue + ". String is invalid for slider, value should be 0.0 - 1.0, wrong init method?");
	}
	
	private void showWarningNoParent() {
		Debug.LogWarning("SettingsGUIReceiverSlider, notifyParent(), Parent is == null, message cannot be sent");
	}
    
	public void printReceiver() {
	}
}
