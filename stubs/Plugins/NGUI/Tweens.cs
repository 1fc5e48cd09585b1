// Stand-in for NGUI's tweens (UITweener, TweenScale, TweenAlpha, TweenPosition): a playing tween moves from its start value to its end value over its duration on the frame loop, then sends callWhenFinished to eventReceiver.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public float duration = 1f;
	public GameObject eventReceiver;
	public string callWhenFinished;

	float mFactor;

	/// <summary>
	/// Steps on unscaled time, as NGUI tweens ignore the time scale by default.
	/// </summary>
	void Update()
	{
		float delta = Time.unscaledDeltaTime;
		mFactor = duration > 0f ? mFactor + delta / duration : 1f;
		if (mFactor >= 1f)
		{
			mFactor = 1f;
			OnUpdate(1f);
			enabled = false;
			if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
			{
				eventReceiver.SendMessage(callWhenFinished, SendMessageOptions.DontRequireReceiver);
			}
			return;
		}
		OnUpdate(mFactor);
	}

	/// <summary>
	/// Plays from where the tween stands; after a finished run it starts again from the beginning.
	/// </summary>
	public void PlayForward()
	{
		if (mFactor >= 1f)
		{
			mFactor = 0f;
		}
		enabled = true;
	}

	public void ResetToBeginning()
	{
		mFactor = 0f;
		OnUpdate(0f);
	}

	protected abstract void OnUpdate(float factor);
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	protected override void OnUpdate(float factor)
	{
		transform.localScale = Vector3.Lerp(from, to, factor);
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate(float factor)
	{
		transform.localPosition = Vector3.Lerp(from, to, factor);
	}
}

/// <summary>
/// Fades the widget on its GameObject, or else its panel.
/// </summary>
public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	protected override void OnUpdate(float factor)
	{
		float a = Mathf.Lerp(from, to, factor);
		UIWidget widget = GetComponent<UIWidget>();
		if (widget != null)
		{
			widget.alpha = a;
			return;
		}
		UIPanel panel = GetComponent<UIPanel>();
		if (panel != null)
		{
			panel.alpha = a;
		}
	}
}
