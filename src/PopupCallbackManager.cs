using UnityEngine;

/// <summary>
/// The callback a popup runs when the player confirms it, with the arguments given when the popup
/// was shown.
/// </summary>
public class PopupCallbackManager
{
	public delegate void popupCallbackMethod(object[] args);
}
