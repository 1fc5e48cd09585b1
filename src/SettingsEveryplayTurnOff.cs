using UnityEngine;

/// <summary>
/// Hides its object when Everyplay is disabled in ConfigData.
/// </summary>
public class SettingsEveryplayTurnOff : MonoBehaviour {

	// Use this for initialization
	void Start () {
		if(!ConfigData.EVERYPLAY_ENABLED) {
			NGUITools.SetActive(gameObject, false);
		}
	}
}
