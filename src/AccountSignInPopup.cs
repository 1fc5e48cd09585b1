/*
 * Holds the sign-in panel's email and password inputs in the same way as the register popup: the
 * controller clears them on open and close, and saves them before reading them from PlayerPrefs.
 */
using UnityEngine;


public class AccountSignInPopup : MonoBehaviour 
{	
	public PanelAnimationInfo signInPanel;
	public UIInput emailLabel;
	public UIInput passwordLabel;
	
	public void showPanel(bool show)
	{
		signInPanel.Animate(show);
	}

	public void setEmailInputData(bool isSelected, string inputTextLabel, string textLabel)
	{
		emailLabel.isSelected = isSelected;
		emailLabel.value = inputTextLabel;
		emailLabel.label.text = textLabel;
	}

	public void setPasswordInputData(bool isSelected, string inputTextLabel, string textLabel)
	{
		passwordLabel.isSelected = isSelected;
		passwordLabel.value = inputTextLabel;
		passwordLabel.label.text = textLabel;
	}

	public void save()
	{
		saveEmailValue();
		savePasswordValue();
	}

	/// <summary>
	/// Public, unlike the password save, so OnResetPassword can store only the email.
	/// </summary>
	public void saveEmailValue()
	{
		emailLabel.SaveValue();
	}

	private void savePasswordValue()
	{
		passwordLabel.SaveValue();
	}
}
