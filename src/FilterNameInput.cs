/*
 * Replaces the input field's text with its Censorship.CorrectName result when correctInput is
 * called.
 */
using UnityEngine;

public class FilterNameInput : MonoBehaviour {
	public UIInput inputField;
	
	void Awake () {
		if( inputField == null ) {
			inputField = gameObject.GetComponent<UIInput>();
		}
	}

	public void correctInput() {
		inputField.value = Censorship.CorrectName(inputField.value);
	}
}
