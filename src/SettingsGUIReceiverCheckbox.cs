/*
 * Binds an NGUI UIToggle to the SettingsGUIReceiverParent on the parent transform, turning 0 or 1
 * into checkbox state and back. The init overloads set the toggle without notifying the parent.
 * toggleCheckBox, once init has run, flips the state and sends getValue upward. reverseCheckbox
 * inverts the mapping both ways, so a checked box then reports 0.
 */
using UnityEngine;

public class SettingsGUIReceiverCheckbox : MonoBehaviour, SettingsGUIReceiver {

    private bool checkBoxActive;

    private SettingsGUIReceiverParent parentReceiver;

    public bool reverseCheckbox;

    private UIToggle toggle;

    /// <summary>
    /// Guards toggleCheckBox, so toggle events fired before the first init cannot overwrite the
    /// parent's value.
    /// </summary>
    private bool initialized = false;
    
    void Awake() {
        toggle = GetComponent<UIToggle>();
		parentReceiver = transform.parent.GetComponent<SettingsGUIReceiverParent>();
    }
    
    /// <summary>
    /// Example: checked with reverseCheckbox on gives 0; unchecked with it on gives 1.
    /// </summary>
    private float getValue() {
    	if(checkBoxActive) {
    		if(reverseCheckbox)
	        	return 0f;
    		else
	        	return 1f;
    	} else {
    		if(reverseCheckbox)
	        	return 1f;
    		else
	        	return 0f;
    	}
    }
    
    // methods to set isActive attribute of checkbox
    public void init(int intValue) {
    	
    	initialized = true;
    	
        if (intValue == 0) {
    		if(reverseCheckbox)
				toggleCheckbox(true);
			else
				toggleCheckbox(false);
		} else if(intValue == 1) {
			if(reverseCheckbox)
				toggleCheckbox(false);
			else
				toggleCheckbox(true);
		} else {
			showWarning(intValue);
		}
    }
    
    public void init(string stringValue) {
    	
    	initialized = true;
    	
		// Accepts "true" in any letter case or "1", and "false" in any case or "0".
		if(string.Equals(stringValue.ToLower(), "true") || string.Equals(stringValue, "1")) {
			init(1);
		} else if(string.Equals(stringValue.ToLower(), "false") || string.Equals(stringValue, "0")) {
			init(0);
		} else {
			showWarning(stringValue);
		}
    }
    
    public void init(float floatValue) {
		initialized = true;
		// Truncates, so 0.9 counts as 0 (unchecked) and only values from 1 up to just below 2
		// count as checked.
		init((int)floatValue);
    }
    //======================================================================
    
    // public method to update parent's value
    public void notifyParent() {
    	if(parentReceiver != null) {
    		parentReceiver.updateValues(getValue()); // notifying parent about change
    	} else {
    		showWarningNoParent();
    	}
    }
    
    /// <summary>
    /// Public entry for the toggle's change event; the lowercase-b toggleCheckbox below sets the
    /// state directly and does not notify.
    /// </summary>
    public void toggleCheckBox() {
    	if(!initialized)
    		return;
    	
    	checkBoxActive = !checkBoxActive;
    	notifyParent();
    }
    
    //************************ PRIVATE METHODS ***********************************
    private void toggleCheckbox(bool active) {
		toggle.value = active;
		checkBoxActive = active;
    }
    
	// ======================== DEBUG FUNCTIONS
	private void showWarning(int intValue) {
		Debug.LogWarning("SettingsGUIReceiverCheckBox, init(int), intValue = " + intValue + ". value should be 0 or 1, wrong init method?");
	}
	
	private void showWarning(string stringValue) {
		Debug.LogWarning("SettingsGUIReceiverCheckBox, init(string), stringValue = " + stringValue + ". value should be '0' or '1', wrong init method?");
	}
	
	private void showWarningNoParent() {
		Debug.LogWarning("SettingsGUIReceiverCheckBox, notifyParent(), Parent is == null, message cannot be sent");
	}
    
	public void printReceiver() {
	}
}
