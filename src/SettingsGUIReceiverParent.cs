/*
 * Holds one setting's value for a group of child receiver controls. init stores a value and pushes
 * it down to every child, and children call updateValues to send user edits back up, where
 * SettingsController reads floatValue or stringValue.
 */
using UnityEngine;
using System.Collections;

public class SettingsGUIReceiverParent : MonoBehaviour {
	
	private SettingsGUIReceiver[] childReceivers;
	private int childQuota;
	
	public string stringValue = string.Empty;
	public float floatValue = 1f;
	
	private void Awake() {
		// Collected once in Awake, so receivers added later are not reached by init;
		// GetComponentsInChildren also includes this object itself and skips inactive children.
		childReceivers = ConvertToArray<SettingsGUIReceiver>(GetComponentsInChildren(typeof(SettingsGUIReceiver)));
		childQuota = childReceivers.Length;
	}
	
	public void updateValues(string stringValue) {
		this.stringValue = stringValue;
	}
	
	public void updateValues(float floatValue) {
		this.floatValue = floatValue;
	}
	
	private static T[] ConvertToArray<T>(IList list) {
	    T[] array = new T[list.Count];
	    
	    list.CopyTo(array, 0);
	    return array;
	}
	
	// functions to init child Receivers =====================================
	public void init(int intValue) {
		// Stored as a float, so SettingsController reads integer settings back with a cast.
		floatValue = intValue;
		for(int i = 0; i < childQuota; i++)
			childReceivers[i].init(intValue);
	}
	
	public void init(string stringValue) {
		this.stringValue = stringValue;
		for(int i = 0; i < childQuota; i++)
			childReceivers[i].init(stringValue);
	}
	
	public void init(float floatValue) {
		this.floatValue = floatValue;
		for(int i = 0; i < childQuota; i++)
			childReceivers[i].init(floatValue);
	}
	
	// ============================== DEBUG methods
	private void logError(string childName) {
		Debug.LogError("SettingsGUIReceiverParent, Awake(), child: " + childName + " doesn't have 'SettingsGUIReceiver' component!");
	}
	
	public void printReceiver() {
	}
}
