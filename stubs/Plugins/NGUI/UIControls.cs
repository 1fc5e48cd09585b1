// Stand-in for NGUI's controls (UIInput, UIToggle, UISlider, UIButton, UICenterOnChild): they keep their values; clicks and
// typed text come from the host. The calls that a scene wires to a control's change are its listeners.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIInput : MonoBehaviour
{
	public UILabel label;
	/// <summary>
	/// PlayerPrefs key: the value is loaded from it on Start and written by SaveValue.
	/// </summary>
	public string savedAs;
	public bool isSelected;

	string mValue = "";

	public string value
	{
		get { return mValue; }
		set
		{
			mValue = value ?? "";
			if (label != null)
			{
				label.text = mValue;
			}
		}
	}

	void Start()
	{
		if (!string.IsNullOrEmpty(savedAs) && PlayerPrefs.HasKey(savedAs))
		{
			value = PlayerPrefs.GetString(savedAs);
		}
	}

	/// <summary>The calls that the scene wires to the typed text's change.</summary>
	public List<Action> listeners = new List<Action>();

	/// <summary>The player types text into the field ("send &lt;input&gt; type &lt;text&gt;").</summary>
	void type(string text)
	{
		value = text;
		foreach (Action listener in listeners.ToArray())
		{
			listener();
		}
	}

	public void SaveValue()
	{
		if (!string.IsNullOrEmpty(savedAs))
		{
			PlayerPrefs.SetString(savedAs, mValue);
		}
	}
}

public class UIToggle : MonoBehaviour
{
	/// <summary>
	/// The state the toggle takes on Start; a value set before Start is kept here.
	/// </summary>
	public bool startsActive;
	/// <summary>The calls that the scene wires to the toggle's change; they run when the value changes after Start.</summary>
	public List<Action> listeners = new List<Action>();
	bool started;
	bool mValue;

	public bool value
	{
		get { return started ? mValue : startsActive; }
		set
		{
			if (!started)
			{
				startsActive = value;
				return;
			}
			if (mValue == value)
			{
				return;
			}
			mValue = value;
			foreach (Action listener in listeners.ToArray())
			{
				listener();
			}
		}
	}

	void Start()
	{
		started = true;
		mValue = startsActive;
	}

	/// <summary>A click flips the toggle.</summary>
	void OnClick()
	{
		value = !value;
	}
}

public class UISlider : MonoBehaviour
{
	public float value;
}

public class UIButton : MonoBehaviour
{
	/// <summary>
	/// A button takes clicks while it and its collider are enabled; setting this switches the collider.
	/// </summary>
	public bool isEnabled
	{
		get
		{
			Collider c = GetComponent<Collider>();
			return enabled && c != null && c.enabled;
		}
		set
		{
			Collider c = GetComponent<Collider>();
			if (c != null)
			{
				c.enabled = value;
			}
		}
	}
}

public class UICenterOnChild : MonoBehaviour
{
	public delegate void OnCenterCallback(GameObject centeredObject);

	public OnCenterCallback onCenter;

	public GameObject centeredObject { get; private set; }
	bool started;

	/// <summary>On start and when enabled it centres on the active child nearest to its middle.</summary>
	void Start()
	{
		started = true;
		centerOnNearest();
	}

	void OnEnable()
	{
		if (started)
		{
			centerOnNearest();
		}
	}

	void centerOnNearest()
	{
		Transform nearest = null;
		foreach (Transform child in transform)
		{
			if (child.gameObject.activeSelf && (nearest == null || (child.position - transform.position).sqrMagnitude < (nearest.position - transform.position).sqrMagnitude))
			{
				nearest = child;
			}
		}
		CenterOn(nearest);
	}

	public void CenterOn(Transform target)
	{
		if (target == null)
		{
			return;
		}
		centeredObject = target.gameObject;
		if (onCenter != null)
		{
			onCenter(centeredObject);
		}
	}
}
