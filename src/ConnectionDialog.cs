using UnityEngine;

/// <summary>
/// The multiplayer screens' message dialog: Show opens it with a message (and, when asked, the
/// loading sign of a connection under way); Hide, or its button, closes it.
/// </summary>
public class ConnectionDialog : MonoBehaviour
{
	public UILabel MessageLabel;
	public GameObject LoadingIndicator;

	public void Show(string message, bool showLoading = false)
	{
		MessageLabel.text = message;
		if (LoadingIndicator != null)
		{
			LoadingIndicator.SetActive(showLoading);
		}
		gameObject.SetActive(true);
	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}
}
