using UnityEngine;

/// <summary>
/// The level's tip popup, reachable from any script: a TipPopup with a scene-wide Instance, which
/// TipInvoke uses. GameGUIController shows its tips through the same popup.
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
}
