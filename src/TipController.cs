using UnityEngine;

/// <summary>
/// The level's tip popup, reachable from any script: a TipPopup with a scene-wide Instance, which
/// TipInvoke uses. GameGUIController shows its tips through the same popup. The instance is kept
/// from Awake, since a closed popup is switched off and no longer found by a search.
/// </summary>
public class TipController : TipPopup
{
	private static TipController instance;

	public static TipController Instance
	{
		get
		{
			if (instance == null)
			{
				instance = FindObjectOfType<TipController>();
			}
			return instance;
		}
	}

	void Awake()
	{
		instance = this;
	}
}
