/*
 * Shows one tip at a time, closed either by an OK button or by yes and no buttons. A new tip goes
 * through switchToNewTip, which first hides a visible tip and waits TIP_SWITCH_DURATION real
 * seconds before applying the new text. The optional autoHide coroutine is started by name so the
 * next tip can cancel it with StopCoroutine. A time-challenge tip blocks ordinary tips until
 * hideTip clears the flag, and the yes button runs the stored callback.
 */
using UnityEngine;
using System.Collections;

public class TipPopup : MonoBehaviour {

	private const float TIP_SWITCH_DURATION = 1f;

	/// <summary>
	/// Holds a tip's arguments unchanged while switchToNewTip waits, so the current tip's settings
	/// stay in place until the swap.
	/// </summary>
	public class tipData {
		private float autoFadeDuration;
		private bool closeWithOk;
		private string text;
		private bool timeChallenge;
		private PopupCallbackManager.popupCallbackMethod callbackMethod;
		private object[] args;

		public tipData(float autoFadeDuration, bool closeWithOk, string text, bool timeChallenge, PopupCallbackManager.popupCallbackMethod callbackMethod = null, params object[] args) {
			this.autoFadeDuration = autoFadeDuration;
			this.closeWithOk = closeWithOk;
			this.text = text;
			this.timeChallenge = timeChallenge;
			this.callbackMethod = callbackMethod;
			this.args = args;
		}

		public float AutoFadeDuration {
			get {
				return autoFadeDuration;
			}
		}

		public bool CloseWithOk {
			get {
				return closeWithOk;
			}
		}

		public string Text {
			get {
				return text;
			}
		}

		public bool TimeChallenge {
			get {
				return timeChallenge;
			}
		}

		public PopupCallbackManager.popupCallbackMethod CallbackMethod {
			get {
				return callbackMethod;
			}
		}

		public object[] Args {
			get {
				return args;
			}
		}
	}

	[System.Serializable]
	public class tipGUI {
		public UILabel tipText;
		public PanelAnimationInfo backgroundAnimation;
		public PanelAnimationInfo okAnimation;
		public PanelAnimationInfo noAnimation;
		public PanelAnimationInfo yesAnimation;
		public UITexture timeChallengeSymbol;
	}
	bool isVisible = false;
	public tipGUI guiElements;
	
	float autoFadeDuration = 0;
	bool closeWithOk = true;
	string text = string.Empty;
	bool timeChallenge = false;
	PopupCallbackManager.popupCallbackMethod callbackMethod;
	object[] args;

	// Use this for initialization
	void Start () {
		timeChallenge = false;
		autoFadeDuration = 0;
		closeWithOk = true;
		text = string.Empty;
		isVisible = false;
	}

	void setTip(bool closeWithOk, string text, float autoFadeDuration = 0, PopupCallbackManager.popupCallbackMethod callbackMethod = null, params object[] args) {
		this.text = text;
		this.autoFadeDuration = autoFadeDuration;
		this.closeWithOk = closeWithOk;
		guiElements.tipText.text = text;
		this.callbackMethod = callbackMethod;
		this.args = args;
		isVisible = true;
		// Reads the timeChallenge field rather than the tip's own value, so showTimeChallengeTip
		// sets that field before starting the switch.
		if(timeChallenge) {
			guiElements.timeChallengeSymbol.enabled = true;
		} else {
			guiElements.timeChallengeSymbol.enabled = false;
		}
	}

	public void showTip(bool closeWithOk, string text, float autoFadeDuration = 0, PopupCallbackManager.popupCallbackMethod callbackMethod = null, params object[] args) {
		// While a time-challenge tip is up, ordinary tips are dropped, not queued.
		if(timeChallenge)
			return;

		StopCoroutine("autoHide");

		if(autoFadeDuration > 0) {
			// TIP_SWITCH_DURATION is added to cover the switch wait. Example: autoFadeDuration 3
			// hides the tip 4 real seconds after this call.
			StartCoroutine("autoHide", autoFadeDuration + TIP_SWITCH_DURATION);
		}

		StartCoroutine(switchToNewTip(new tipData(autoFadeDuration, closeWithOk, text, false, callbackMethod, args)));
	}

	public void showTimeChallengeTip(bool closeWithOk, string text, PopupCallbackManager.popupCallbackMethod callbackMethod = null, params object[] args) {
		// No autoHide is started, so a time-challenge tip stays until hideTip runs.
		StopCoroutine("autoHide");
		timeChallenge = true;
		StartCoroutine(switchToNewTip(new tipData(0, closeWithOk, text, true, callbackMethod, args)));
	}

	public void hideTip() {
		timeChallenge = false;
		animateShow(false);
		isVisible = false;
	}

	IEnumerator switchToNewTip(tipData tip) {
		if(isVisible) {
			// The hide runs before setTip, so closeWithOk still holds the old tip's mode and the
			// correct buttons are animated out.
			animateShow(false);
			float startTime = Time.realtimeSinceStartup;
			while(Time.realtimeSinceStartup < startTime + TIP_SWITCH_DURATION) {
				yield return null;
			}
		}
		setTip(tip.CloseWithOk, tip.Text, tip.AutoFadeDuration, tip.CallbackMethod, tip.Args);
		animateShow(true);
	}

	void animateShow(bool show) {
		if(show) {
			SoundManager.PlayCappedSFX("tip", "gameGUISounds", SoundManager.GetVolumeSFX(), SoundManager.GetPitchSFX(), Vector3.zero);
		}
		// closeWithOk chooses between the OK button and the yes/no pair. The unused set is always
		// animated out.
		if(closeWithOk) {
			guiElements.okAnimation.Animate(show);
			guiElements.noAnimation.Animate(false);
			guiElements.yesAnimation.Animate(false);
		} else {
			guiElements.okAnimation.Animate(false);
			guiElements.noAnimation.Animate(show);
			guiElements.yesAnimation.Animate(show);
		}
		guiElements.backgroundAnimation.Animate(show);
	}

	/// <summary>
	/// Waits in real time, so the countdown keeps going even when timeScale is near zero.
	/// </summary>
	IEnumerator autoHide(float autoFadeDuration) {
		float startTime = Time.realtimeSinceStartup;
		while(Time.realtimeSinceStartup < startTime + autoFadeDuration) {
			yield return null;
		}
		hideTip();
	}

	/// <summary>
	/// Hides first, then passes the stored args to the callback, if any.
	/// </summary>
	public void tipYesPressed() {
		hideTip();
		if(callbackMethod != null) {
			callbackMethod(args);
		}
	}

	/// <summary>
	/// Closes the tip without running the callback.
	/// </summary>
	public void tipNoPressed() {
		hideTip();
	}
}
