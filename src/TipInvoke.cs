/*
 * Shows a localized tip after a random delay, either on Awake or when invokeTip is called.
 * breakInvoke cancels a tip that is still pending. showTip can be limited to one use and to a
 * chance roll, and it never shows in multiplayer.
 */
using UnityEngine;

public class TipInvoke : MonoBehaviour {

	public bool closeTipWithOk;
	public string textLocalizationKey;
	public float autoFadeDuration;

	public float invokeAfterMin = 0.1f;
	public float invokeAfterMax = 0.1f;

	[Range(0.0f, 1.0f)]public float probability = 1.0f;

	public bool invokeOnStart = true;
	public bool activeTip = true;
	public bool activeOnlyOnce = true;

	// Use this for initialization
	void Awake () {

		// Hides any renderer on this object.
		if(renderer != null)
			renderer.enabled = false;

		//safety measure, just in case
		if(invokeAfterMin < 0.1f)
			invokeAfterMin = 0.1f;

		if(invokeAfterMax < invokeAfterMin)
			invokeAfterMax = invokeAfterMin;

		if(invokeOnStart)
		{
			Invoke ("showTip", Random.Range(invokeAfterMin, invokeAfterMax));
		}
	}

	public void invokeTip()
	{
		if(activeTip)
		{
			Invoke ("showTip", Random.Range(invokeAfterMin, invokeAfterMax));
		}
	}

	public void showTip()
	{
		// Cancels all pending invokes on this component, so repeated scheduling yields a single
		// tip.
		CancelInvoke();
		
		if(GameState.MultiplayerMode)
			return;
		
		// With activeOnlyOnce, the first call uses up activeTip even when the probability roll
		// fails. Later calls then return, and invokeTip stops scheduling.
		if(activeOnlyOnce)
		{	
			if(activeTip)
			{
				activeTip = false;
			}
			else
				return;
		}

		// A probability of 1 always passes. For example, 0.3 shows the tip about 30% of the time.
		if(Random.value <= probability)
		{	
			TipController.Instance.showTip(closeTipWithOk, Localization.Get(textLocalizationKey), autoFadeDuration);
		}
	}

	public void breakInvoke()
	{
		CancelInvoke("showTip");
	}


}
