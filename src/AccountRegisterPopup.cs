/*
 * Wraps the register panel's three NGUI inputs. The controller clears them through the set methods
 * each time the panel opens or closes, and calls save before it reads the typed values back from
 * PlayerPrefs.
 */
using UnityEngine;


public class AccountRegisterPopup : MonoBehaviour 
{	
	public PanelAnimationInfo registerPanel;
	public UIInput emailLabel;
	public UIInput passwordLabel;
	public UIInput passwordConfirmationLabel;

	public void showPanel(bool show)
	{
		registerPanel.Animate(show);
	}

	/// <summary>
	/// Sets selection, value and label text together; the controller passes an empty value and a
	/// localized prompt to reset the field.
	/// </summary>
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

	public void setConfirmationPasswordInputData(bool isSelected, string inputTextLabel, string textLabel)
	{
		passwordConfirmationLabel.isSelected = isSelected;
		passwordConfirmationLabel.value = inputTextLabel;
		passwordConfirmationLabel.label.text = textLabel;
	}

	/// <summary>
	/// Stores all three fields under their savedAs keys, which registerOkPressed reads back right
	/// after this call.
	/// </summary>
	public void save()
	{
		saveEmailValue();
		savePasswordValue();
		saveConfirmationPasswordValue();
	}

	private void saveEmailValue()
	{
		emailLabel.SaveValue();
	}

	private void savePasswordValue()
	{
		passwordLabel.SaveValue();
	}

	private void saveConfirmationPasswordValue()
	{
		passwordConfirmationLabel.SaveValue();
	}
}
