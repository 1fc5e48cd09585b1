/*
 * Runs the pre-round countdown display. Start disables it, the Countdown state turns on per-frame
 * updates, and any state other than Countdown or Summary stops it, clears the display and plays
 * the end beep.
 */
using UnityEngine;

public class Countdown : MonoBehaviour {

	NetworkTimer networkTimer;

	int countdownValue;
	int previousValue;

	void Awake() {
		networkTimer = GetComponent<NetworkTimer>();
	}

	void Start() {
		enabled = false;
	}

	void OnGameStateChanged(NetworkGameStateTransition transition) {
		if (transition.CurrentState == NetworkGameState.Countdown) {
			enabled = true;
		}
		else if (transition.CurrentState != NetworkGameState.Summary) {
			enabled = false;
			showCountdown(string.Empty);
			SoundManager.PlaySFX("beep_end");
		}
	}

	void Update() {
		// Remaining seconds round up, e.g. 4.3 left shows 5; the label and beep fire only when
		// this whole number changes.
		countdownValue = Mathf.CeilToInt(networkTimer.Duration - networkTimer.ElapsedTime);
		if (countdownValue != previousValue) {
			previousValue = countdownValue;
			showCountdown(countdownValue.ToString());
			SoundManager.PlaySFX("beep_one");
		}

	}

	void showCountdown(string value) {
		MultiplayerGameflowController.Instance.showCountdown(value);
	}
}
