using UnityEngine;

/// <summary>
/// Shows or hides the panel it sits on over the frame loop, by fading it (its UIPanel's alpha, or
/// else its widget's) or by sliding it in from slideOffset. It runs on unscaled time, so popups
/// also animate while the game is paused. A shown panel ends active, opaque and in place; a hidden
/// one ends inactive. A receiver given to Animate gets its message when the animation has ended.
/// </summary>
public class PanelAnimationInfo : MonoBehaviour
{
	/// <summary>
	/// True fades the panel in and out; false slides it.
	/// </summary>
	public bool Fade = true;
	public float FadeDuration = 0.25f;
	public float SlideDuration = 0.35f;

	/// <summary>
	/// Where a sliding panel waits when hidden, relative to its shown place.
	/// </summary>
	public Vector3 slideOffset = new Vector3(0f, -1000f, 0f);

	bool initialized;
	Vector3 shownPosition;
	// 0 is hidden, 1 is shown.
	float visibility;
	bool animating;
	bool showing;
	GameObject notifyReceiver;
	string notifyMethod;

	void Awake()
	{
		init();
	}

	/// <summary>
	/// The panel's place in the scene is its shown place; an inactive panel counts as hidden.
	/// Also runs from Animate, which can come before Awake on a panel that starts inactive.
	/// </summary>
	void init()
	{
		if (initialized)
		{
			return;
		}
		initialized = true;
		shownPosition = transform.localPosition;
		visibility = gameObject.activeSelf ? 1f : 0f;
	}

	/// <summary>
	/// Shows (true) or hides (false) the panel with its animation.
	/// </summary>
	public void Animate(bool show)
	{
		Animate(show, false);
	}

	/// <summary>
	/// With instant set the panel takes its end state at once, e.g. when the player skips a
	/// screen's reveal.
	/// </summary>
	public void Animate(bool show, bool instant)
	{
		begin(show, instant, null, null);
	}

	/// <summary>
	/// Animates, then sends method to receiver once the panel is shown or hidden.
	/// </summary>
	public void Animate(bool show, GameObject receiver, string method)
	{
		begin(show, false, receiver, method);
	}

	/// <summary>
	/// Lets the player press the panel's buttons (true) or not (false), the panel and everything
	/// under it.
	/// </summary>
	public void enableCollider(bool enable)
	{
		Collider[] colliders = GetComponentsInChildren<Collider>(true);
		for (int i = 0; i < colliders.Length; i++)
		{
			colliders[i].enabled = enable;
		}
	}

	void begin(bool show, bool instant, GameObject receiver, string method)
	{
		init();
		showing = show;
		notifyReceiver = receiver;
		notifyMethod = method;

		if (show && !gameObject.activeSelf)
		{
			visibility = 0f;
			gameObject.SetActive(true);
		}

		// A panel that doesn't run frames (inactive itself or under an inactive parent) has
		// nothing to show in between, so it takes its end state at once.
		if (instant || !gameObject.activeInHierarchy)
		{
			visibility = show ? 1f : 0f;
			apply();
			finish();
			return;
		}

		animating = true;
		apply();
	}

	void Update()
	{
		if (!animating)
		{
			return;
		}
		float duration = Fade ? FadeDuration : SlideDuration;
		float step = duration > 0f ? Time.unscaledDeltaTime / duration : 1f;
		float end = showing ? 1f : 0f;
		visibility = showing ? Mathf.Min(visibility + step, end) : Mathf.Max(visibility - step, end);
		apply();
		if (visibility == end)
		{
			finish();
		}
	}

	void apply()
	{
		if (Fade)
		{
			setAlpha(visibility);
		}
		else
		{
			transform.localPosition = shownPosition + slideOffset * (1f - visibility);
		}
	}

	void setAlpha(float alpha)
	{
		UIPanel panel = GetComponent<UIPanel>();
		if (panel != null)
		{
			panel.alpha = alpha;
			return;
		}
		UIWidget widget = GetComponent<UIWidget>();
		if (widget != null)
		{
			widget.alpha = alpha;
		}
	}

	/// <summary>
	/// A hidden panel is switched off before the receiver hears of it, so the receiver may show
	/// it again at once.
	/// </summary>
	void finish()
	{
		animating = false;
		if (!showing)
		{
			gameObject.SetActive(false);
		}
		GameObject receiver = notifyReceiver;
		string method = notifyMethod;
		notifyReceiver = null;
		notifyMethod = null;
		if (receiver != null && !string.IsNullOrEmpty(method))
		{
			receiver.SendMessage(method);
		}
	}
}
