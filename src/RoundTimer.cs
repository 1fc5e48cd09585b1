/*
 * Displays the round's remaining time as mm:ss every frame, but only while the state is Round. Any
 * other state calls restartRound on the gameflow controller and stops the updates.
 */
using UnityEngine;

[RequireComponent(typeof(NetworkTimer))]
public class RoundTimer : MonoBehaviour {

	public UILabel TimerLabel;

	NetworkTimer networkTimer;

	void Awake() {
		networkTimer = GetComponent<NetworkTimer>();
	}

	void Start() {
		enabled = false;
	}

	void OnGameStateChanged(NetworkGameStateTransition transition) {
	
		if (transition.CurrentState == NetworkGameState.Round) {
			enabled = true;
		}
		else {
			MultiplayerGameflowController.Instance.restartRound();
			enabled = false;
		}
	}

	void Update() {
		TimerLabel.text = formatTime(networkTimer.Duration - networkTimer.ElapsedTime);
	}

	/// <summary>
	/// Truncates rather than rounds, e.g. 125.7 seconds gives 2 minutes and 5 seconds, shown as
	/// "02:05".
	/// </summary>
	string formatTime(float time) {
		int minutes = (int)time / 60;
		time %= 60;
		int seconds = (int)time;
		string s = minutes.ToString("00") + ":" + seconds.ToString("00");
		return s;
	}

}
