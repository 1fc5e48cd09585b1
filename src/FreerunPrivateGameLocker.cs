/*
 * Checks this toggle for changes each frame. Switching it on forces the private button's toggle on
 * and disables the button; switching it off enables the button again.
 */
using UnityEngine;

public class FreerunPrivateGameLocker : MonoBehaviour {
	private UIToggle toggle;
	public UIButton privateButton;
	bool previousValue;
	

	// Use this for initialization
	void Awake () {
		toggle = GetComponent<UIToggle>();
		
	}
	
	// Update is called once per frame
	void Update () {
		if (previousValue && !toggle.value) {
			privateButton.isEnabled = true;
		} else if (!previousValue && toggle.value) {
			privateButton.GetComponent<UIToggle>().value = true;
			privateButton.isEnabled = false;
		}

		previousValue = toggle.value;
	}
}
