/*
 * Shows a localized account message for each ValidationResponse and remembers the last one so the
 * OK button can act on it. OK notifies CloudPrefsManager before closing only after a successful
 * sign-in. The registration and sign-in messages include PhotonNetwork.player.name.
 */
using UnityEngine;

public class ValidationPopup : MonoBehaviour {

	/// <summary>
	/// Every member has an explicit number, so reordering the members does not change their values.
	/// </summary>
	public enum ValidationResponse
	{
		emailIncorrect = 0,
		emailNotRegistered = 1,
		passwordTooShort = 2,
		passwordDoNotMatch = 3,
		passwordIncorrect = 4,
		accountAlreadyExists = 5,
		userDoesntExist = 6,
		checkEmailPassword = 7,
		registrationSuccess = 8,
		signInSuccess = 9,
		sessionNotFound = 10,
		sessionExpired = 11,
		loggedOutByOtherUser = 12,
		internetConnectionError = 13,
		universalError = 14
	}
	
	public UILabel popupText;

	public PanelAnimationInfo panelAnimation;

	/// <summary>
	/// Set on every showText call and read by okPressed.
	/// </summary>
	ValidationResponse lastResponse;

	private void showPopup(bool show)
	{
		panelAnimation.Animate(show);
	}
	
	public void showText(ValidationResponse response)
	{
		lastResponse = response;

		// Each enum member has its own case. A cast value outside the enum leaves the previous
		// text and still opens the popup.
		switch (response)
		{
			case ValidationResponse.emailIncorrect:
				popupText.text = Localization.Get("email address is incorrect");
				break;
				
			case ValidationResponse.emailNotRegistered:
				popupText.text = Localization.Get("given email address has not been registered");
				break;
				
			case ValidationResponse.passwordTooShort:
				popupText.text = Localization.Get("password should be at least 6 characters long");
				break;
				
			case ValidationResponse.passwordDoNotMatch:
				popupText.text = Localization.Get("passwords do not match");
				break;
				
			case ValidationResponse.passwordIncorrect:
				popupText.text = Localization.Get("password incorrect");
				break;
				
			case ValidationResponse.accountAlreadyExists:
				popupText.text = Localization.Get("This email address is already taken!");
				break;
				
			case ValidationResponse.userDoesntExist:
				popupText.text = Localization.Get("account does not exist");
				break;
				
			case ValidationResponse.checkEmailPassword:
				popupText.text = Localization.Get("Check your email for new password");
				break;
				
			case ValidationResponse.registrationSuccess:
				// Registration puts the player name first, followed by a space. Sign-in puts the
				// text first and appends the name directly after it.
				popupText.text = PhotonNetwork.player.name + " " + Localization.Get("account has been created");
				break;
				
			case ValidationResponse.signInSuccess:
				popupText.text = Localization.Get("successfully logged in as") + PhotonNetwork.player.name;
				break;
				
			case ValidationResponse.sessionNotFound:
				popupText.text = Localization.Get("Connection errror. Restart the app and try again later.");
				break;
				
			case ValidationResponse.sessionExpired:
				popupText.text = Localization.Get("Session expired. Restart the app and try again later.");
				break;
				
			case ValidationResponse.loggedOutByOtherUser:
				popupText.text = Localization.Get("Yo're logged in on another device. Plaese logout.");
				break;
				
			case ValidationResponse.internetConnectionError:
				popupText.text = Localization.Get("Network error. Check your internet connection and try again later.");
				break;
			case ValidationResponse.universalError:
				popupText.text = Localization.Get("Something went wrong. Please try again later");
				break;
		}
		
		showPopup(true);
	}

	public void okPressed()
	{
		// Any other response simply closes the popup.
		if(lastResponse == ValidationResponse.signInSuccess)
		{
			CloudPrefsManager.Instance.okButtonClickedAfterSuccessfulSingIn();
		}
		
		hidePopup();
	}
	
	public void hidePopup()
	{
		showPopup(false);	
	}
}
