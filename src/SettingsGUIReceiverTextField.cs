/*
 * Cycles a UILabel through a list of localized entries set in the inspector, each with its own
 * color, and reports the selected index to the parent receiver as a float. init picks an entry by
 * index, clamped to the list, or by localization key. switchTextFieldValue advances with
 * wrap-around and notifies the parent.
 */
using UnityEngine;

public class SettingsGUIReceiverTextField : MonoBehaviour, SettingsGUIReceiver {

    private int dataCount;
    private int currentData;
    
    public TextFieldData[] Data;
	
    public UILabel label;

    private string labelValue;

    private SettingsGUIReceiverParent parentReceiver;
    
    [System.Serializable]
    public class TextFieldData
    {
		public string LocalizationKey;
        public Color color;
    }
    
    // ******************** MONO METHODS **********************************
    void Awake() {
		parentReceiver = transform.parent.GetComponent<SettingsGUIReceiverParent>();
        // The entry count is cached in Awake; init and switchTextFieldValue rely on it.
        dataCount = Data.Length;
    }
    
    private string getValue() {
        return labelValue;
    }
    
    // methods to set text of textField
    public void init(int intValue) {
		// Example with three entries: -1 logs a warning and selects 0; 5 silently selects 2.
		if(intValue < 0) {
			showWarning((float)intValue);
			setTextFieldValue(0);
		} else if (intValue >= dataCount) {
			setTextFieldValue(dataCount - 1);
		} else {
			setTextFieldValue(intValue);
		}
    }
    
	/**
	 * String should be one of Data options
	 */
    public void init(string stringValue) {
		setTextFieldValue(stringValue);
    }
    
    public void init(float floatValue) {
        init((int)floatValue);
    }
    //======================================================================
    
    //update parents value
    public void notifyParent() {
		if(parentReceiver != null) {
	        // The index is sent as a float, for example 2 becomes 2.0, which SettingsController
	        // casts back to an int.
	        parentReceiver.updateValues(((float)currentData)); // notifying parent about change
		}
    }

    public void switchTextFieldValue() {
        currentData++;
        // Example with three entries: index 2 advances to 3, which wraps to 0.
        if(currentData >= dataCount) {
            currentData = 0;
        }
		label.text = Localization.Get(Data[currentData].LocalizationKey);
        
        label.color = Data[currentData].color;
        labelValue = Localization.Get(Data[currentData].LocalizationKey);
        notifyParent();
    }
    
    public void setTextFieldValue(int value) {
        label.color = Data[value].color;
        labelValue = Localization.Get(Data[value].LocalizationKey);
		label.text = labelValue;
        currentData = value;
    }
    
    /**
     * Value should be set as attribute in inspector so that there is no typo;)
     */
    public void setTextFieldValue(string value) {
        for(int i = 0; i < dataCount; i++) {
            // Keys must match exactly, case included; an unknown key logs an error and leaves the
            // label and index unchanged.
            if(value.Equals(Data[i].LocalizationKey)) {
				label.text = Localization.Get(value);
				label.color = Data[i].color;
                labelValue = value;
                currentData = i;
                return;
            }
        }
        showError(value);
    }
    
    
    // ======================== DEBUG FUNCTIONS
	private void showWarning(float floatValue) {
		Debug.LogWarning("SettingsGUIReceiverTextField, init(int/float), Value = " + floatValue + ". value should be >= 0 and < dataCount! Highiest quality level will be set - " + Data[dataCount - 1].LocalizationKey);
	}
	
	private void showError(string stringValue) {
		Debug.LogError("SettingsGUIReceiverTextField, setTextFieldValue(string), stringValue = " + stringValue + ". String value should be as defined in SettingsGUIReceiverTextField inspector");
	}
	
	public void printReceiver() {
	}
}
