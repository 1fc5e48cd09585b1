// Stand-in for NGUI's controls (UIInput, UIToggle, UISlider, UIButton, UICenterOnChild): they keep their values; clicks and changes come from the host.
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
	public bool value;
	/// <summary>
	/// The state the toggle takes on Start.
	/// </summary>
	public bool startsActive;

	void Start()
	{
		value = startsActive;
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
