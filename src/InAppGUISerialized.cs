/*
 * Groups the inspector references of one shop entry. The gem and gold labels are private and
 * unserialized, and InAppData assigns them at Start.
 */
using UnityEngine;

[System.Serializable]
public class InAppGUISerialized
{
	public Transform GemContainer;
	private UILabel gems;

	public UILabel Gems {
		get {
			return gems;
		}
		set {
			gems = value;
		}
	}

	public Transform GoldContainer;
	private UILabel gold;

	public UILabel Gold {
		get {
			return gold;
		}
		set {
			gold = value;
		}
	}

	public UILabel Title;
	public UILabel Cost;
}
