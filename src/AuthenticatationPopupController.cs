/*
 * Drives the account popups. Start reads the email-authenticated state from the BrainCloudConnect
 * singleton to label the sign-in button, caches localized prompts, subscribes handlers to the
 * singleton's events and hides the settings popup. Button methods open and close the settings,
 * register, sign-in, confirmation and logout panels; the OK handlers show a loading bar, save the
 * inputs, read them back from PlayerPrefs, normalise the email and pass the credentials to
 * BrainCloudConnect. Results come back as events: each handler hides the loading bar and shows a
 * ValidationPopup message, and the success handlers also close every panel.
 */
using UnityEngine;

public class AuthenticatationPopupController : MonoBehaviour 
{
	public PanelAnimationInfo popupBackground;
	public PanelAnimationInfo accountSettingsPopup;
	public AccountRegisterPopup registerPopup;
	public AccountSignInPopup signInPopup;
	public ValidationPopup validationPopup;
	public PanelAnimationInfo logoutPopup;
	public PanelAnimationInfo logoutConfirmationPopup;
	public PanelAnimationInfo signInConfirmationPopup;
	public UILabel logoutPopupEmail;
	public UILabel signInButtonLabel;

	#region CONSTS
	/// <summary>
	/// Passed to showLoadingBar by both OK handlers; in the normal path the bar is hidden sooner by
	/// whichever result handler fires.
	/// </summary>
	private const float LOADING_BAR_TIMEOUT = 12.0f;
	#endregion

	#region CACHED_DATA
	/// <summary>
	/// Filled in Start and reused whenever the register or sign-in fields are cleared, so those
	/// panels must not be shown before Start has run.
	/// </summary>
	private string emailAddressLabelDefaultText;
	private string passwordLabelDefaultText;
	private string confirmPasswordLabelDefaultText;

	/// <summary>
	/// Refreshed in Start and again in showPopup, so a login made after Start is seen when the
	/// popup is next opened.
	/// </summary>
	private bool isEmailAuthenticated;
	#endregion

	/// <summary>
	/// The prompts are cached before anything can open a panel, and the closing call at the end
	/// hides both the background and the settings popup.
	/// </summary>
	public void Start()
	{
		isEmailAuthenticated = BrainCloudConnect.Instance.IsEmailAuthenticated();

		if(isEmailAuthenticated)
		{
			SetEmailAuthenticatedState();
		}
		else
		{
			SetAnonymousState();
		}
		
		emailAddressLabelDefaultText = Localization.Get("Enter e-mail address");
		passwordLabelDefaultText = Localization.Get("Enter password");
		confirmPasswordLabelDefaultText = Localization.Get("Confirm password");

		addListenersToBCConnect();

		showAccountSettingsPopup(false);
	}

	/// <summary>
	/// The ListenersAdded flag lives on the shared instance, so if another controller has already
	/// subscribed, this one returns without adding its handlers. Some events share a handler: both
	/// missing-identity events reuse the not-registered and already-taken messages.
	/// </summary>
	private void addListenersToBCConnect()
	{
		if(BrainCloudConnect.Instance.ListenersAdded)
		{
			return;
		}

		//Account Settings 
		BrainCloudConnect.Instance.InvalidEmailEvent += new BrainCloudConnect.InvalidCredentialsDelegate(OnInvalidEmail);
		BrainCloudConnect.Instance.PasswordTooShortEvent += new BrainCloudConnect.InvalidCredentialsDelegate(OnPasswordTooShort);
		BrainCloudConnect.Instance.WrongPasswordEvent += new BrainCloudConnect.MergeErrorDelegate(OnWrongPassword);
		BrainCloudConnect.Instance.OnEmailAlreadyTakenEvent += new BrainCloudConnect.RegistrationDelegate(OnEmailAlreadyTaken);
		BrainCloudConnect.Instance.UserDoesNotExistEvent += new BrainCloudConnect.ResetPasswordDelegate(OnUserDoesNotExist);
		BrainCloudConnect.Instance.OnRegistrationCompletedEvent += new BrainCloudConnect.RegistrationDelegate(OnRegistrationSuccess);
		BrainCloudConnect.Instance.OnLoginFirstTimeCompletedEvent += new BrainCloudConnect.LoginDelegate(OnSignInSuccess);
		BrainCloudConnect.Instance.EmailNotRegisteredEvent += new BrainCloudConnect.MergeErrorDelegate(OnEmailNotRegistered);
		BrainCloudConnect.Instance.PasswordResetSuccessEvent += new BrainCloudConnect.ResetPasswordDelegate(OnPasswordResetSuccess);
		BrainCloudConnect.Instance.OnEmailAuthenticatedStateEvent += new BrainCloudConnect.LoginDelegate(SetEmailAuthenticatedState);
		BrainCloudConnect.Instance.LoggedOutByOtherLogin += new BrainCloudConnect.GeneralErrorDelegate(OnLoggedOutByOtherLogin);
		BrainCloudConnect.Instance.SessionExpired += new BrainCloudConnect.GeneralErrorDelegate(OnSessionExpired);

		BrainCloudConnect.Instance.InternetConnectionError += new BrainCloudConnect.GeneralErrorDelegate(OnInternetConnectionError);
		BrainCloudConnect.Instance.MissingIdentityLogin += new BrainCloudConnect.GeneralErrorDelegate(OnEmailNotRegistered);
		BrainCloudConnect.Instance.MissingIdentityRegister += new BrainCloudConnect.GeneralErrorDelegate(OnEmailAlreadyTaken);

		BrainCloudConnect.Instance.SessionNotFound += new BrainCloudConnect.GeneralErrorDelegate(OnSessionNotFound);
		BrainCloudConnect.Instance.UniversalError += new BrainCloudConnect.GeneralErrorDelegate(OnUniversalError);

		BrainCloudConnect.Instance.ListenersAdded = true;
	}

	/// <summary>
	/// Removing a freshly built delegate works because C# delegate equality compares target and
	/// method. Clearing the flag lets the next controller subscribe again.
	/// </summary>
	public void removeListenersFromBCConnect()
	{
		if(!BrainCloudConnect.Instance.ListenersAdded)
		{
			return;
		}

		//Account Settings 
		BrainCloudConnect.Instance.InvalidEmailEvent -= new BrainCloudConnect.InvalidCredentialsDelegate(OnInvalidEmail);
		BrainCloudConnect.Instance.PasswordTooShortEvent -= new BrainCloudConnect.InvalidCredentialsDelegate(OnPasswordTooShort);
		BrainCloudConnect.Instance.WrongPasswordEvent -= new BrainCloudConnect.MergeErrorDelegate(OnWrongPassword);
		BrainCloudConnect.Instance.OnEmailAlreadyTakenEvent -= new BrainCloudConnect.RegistrationDelegate(OnEmailAlreadyTaken);
		BrainCloudConnect.Instance.UserDoesNotExistEvent -= new BrainCloudConnect.ResetPasswordDelegate(OnUserDoesNotExist);
		BrainCloudConnect.Instance.OnRegistrationCompletedEvent -= new BrainCloudConnect.RegistrationDelegate(OnRegistrationSuccess);
		BrainCloudConnect.Instance.OnLoginFirstTimeCompletedEvent -= new BrainCloudConnect.LoginDelegate(OnSignInSuccess);
		BrainCloudConnect.Instance.EmailNotRegisteredEvent -= new BrainCloudConnect.MergeErrorDelegate(OnEmailNotRegistered);
		BrainCloudConnect.Instance.PasswordResetSuccessEvent -= new BrainCloudConnect.ResetPasswordDelegate(OnPasswordResetSuccess);
		BrainCloudConnect.Instance.OnEmailAuthenticatedStateEvent -= new BrainCloudConnect.LoginDelegate(SetEmailAuthenticatedState);
		BrainCloudConnect.Instance.LoggedOutByOtherLogin -= new BrainCloudConnect.GeneralErrorDelegate(OnLoggedOutByOtherLogin);
		BrainCloudConnect.Instance.SessionExpired -= new BrainCloudConnect.GeneralErrorDelegate(OnSessionExpired);
		
		BrainCloudConnect.Instance.InternetConnectionError -= new BrainCloudConnect.GeneralErrorDelegate(OnInternetConnectionError);
		BrainCloudConnect.Instance.MissingIdentityLogin -= new BrainCloudConnect.GeneralErrorDelegate(OnEmailNotRegistered);
		BrainCloudConnect.Instance.MissingIdentityRegister -= new BrainCloudConnect.GeneralErrorDelegate(OnEmailAlreadyTaken);
		
		BrainCloudConnect.Instance.SessionNotFound -= new BrainCloudConnect.GeneralErrorDelegate(OnSessionNotFound);
		BrainCloudConnect.Instance.UniversalError -= new BrainCloudConnect.GeneralErrorDelegate(OnUniversalError);

		BrainCloudConnect.Instance.ListenersAdded = false;
	}

	/// <summary>
	/// Offline, it only shows the connection error. With an email login it opens the logout popup.
	/// Otherwise it starts authentication when the client is not yet authenticated and opens the
	/// settings popup without waiting for the result.
	/// </summary>
	public void showPopup()
	{
		if(ConnectionChecker.isConnectedToInternet())
		{
			isEmailAuthenticated = BrainCloudConnect.Instance.IsEmailAuthenticated();

			if(isEmailAuthenticated)
			{
				showLogoutPopup(true);
			}
			else
			{
				if(!BrainCloudWrapper.GetBC().IsAuthenticated())
				{
					BrainCloudConnect.Instance.TryAuthenticate();
				}

				showAccountSettingsPopup(true);
			}
		}
		else
		{
			validationPopup.showText(ValidationPopup.ValidationResponse.internetConnectionError);
		}
	}

	/// <summary>
	/// Saves only the email field and reads it back by its savedAs key. The result arrives through
	/// the UserDoesNotExist or PasswordResetSuccess events.
	/// </summary>
	public void OnResetPassword()
	{
		signInPopup.saveEmailValue();
		string email = PlayerPrefs.GetString(signInPopup.emailLabel.savedAs);
		email = ConvertEmailStringToProper(email);
		BrainCloudConnect.Instance.ResetPassword(email);
	}
	
	public void closePressed()
	{
		showAccountSettingsPopup(false);
	}

	public void signInClosePressed()
	{
		showSigninPopup(false);
	}

	public void registerClosePressed()
	{
		showRegisterPopup(false);
	}

	public void registerPressed()
	{
		showRegisterPopup(true);
	}

	/// <summary>
	/// The sign-in panel opens only after the confirmation's Yes button.
	/// </summary>
	public void signInPressed()
	{
		showSignInConfirmationPopup(true);
	}
	
	/// <summary>
	/// The parameters should be the register popup's own inputs, since registerPopup.save is what
	/// writes the values read by their savedAs keys. The length check runs first, so "abc12" (5
	/// characters) reports too short even if the confirmation differs. Both local failures go
	/// through handlers that hide the loading bar; only a passing pair reaches TryUpgradeAccount.
	/// </summary>
	public void registerOkPressed(UIInput _email, UIInput _password, UIInput _passwordConfirmation)
	{
		InfoFeedback.Instance.showLoadingBar(LOADING_BAR_TIMEOUT);

		registerPopup.save();

		string email = PlayerPrefs.GetString(_email.savedAs);
		email = ConvertEmailStringToProper(email);
		string password = PlayerPrefs.GetString(_password.savedAs);
		string passwordConfirmation = PlayerPrefs.GetString(_passwordConfirmation.savedAs);

		if(password.Length < 6)
		{
			OnPasswordTooShort();
		}
		else if(password.Equals(passwordConfirmation))
		{
			BrainCloudConnect.Instance.TryUpgradeAccount(email, password);
		}
		else
		{
			OnPasswordsDifferent();
		}
	}

	/// <summary>
	/// No local checks are made here; a wrong password or an unknown email comes back as an event
	/// from TryMergeAccount.
	/// </summary>
	public void signInOkPressed(UIInput _email, UIInput _password)
	{
		InfoFeedback.Instance.showLoadingBar(LOADING_BAR_TIMEOUT);

		signInPopup.save();

		string email = PlayerPrefs.GetString(_email.savedAs);
		email = ConvertEmailStringToProper(email);
		string password = PlayerPrefs.GetString(_password.savedAs);

		BrainCloudConnect.Instance.TryMergeAccount(email, password);
	}

	private void showAccountSettingsPopup(bool show)
	{
		popupBackground.Animate(show);
		accountSettingsPopup.Animate(show);
	}

	/// <summary>
	/// Fields are cleared on both opening and closing. The settings popup is animated to the
	/// opposite state, so closing sign-in brings it back.
	/// </summary>
	private void showSigninPopup(bool show)
	{
		signInPopup.showPanel(show);

		signInPopup.setEmailInputData(false, string.Empty, emailAddressLabelDefaultText);
		signInPopup.setPasswordInputData(false, string.Empty, passwordLabelDefaultText);

		accountSettingsPopup.Animate(!show);
	}
	
	/// <summary>
	/// Works like showSigninPopup, with a third field for the password confirmation.
	/// </summary>
	private void showRegisterPopup(bool show)
	{
		registerPopup.showPanel(show);
		
		registerPopup.setEmailInputData(false, string.Empty, emailAddressLabelDefaultText);
		registerPopup.setPasswordInputData(false, string.Empty, passwordLabelDefaultText);
		registerPopup.setConfirmationPasswordInputData(false, string.Empty, confirmPasswordLabelDefaultText);

		accountSettingsPopup.Animate(!show);
	}

	/// <summary>
	/// Also subscribed to OnEmailAuthenticatedStateEvent, so the label changes when that event
	/// fires as well as in Start.
	/// </summary>
	private void SetEmailAuthenticatedState()
	{
		signInButtonLabel.text = Localization.Get("logged");
	}

	private void SetAnonymousState()
	{
		signInButtonLabel.text = Localization.Get("sign in");
	}

	/// <summary>
	/// Each failure handler hides the loading bar before showing its message, which ends the
	/// loading bar started by an OK handler.
	/// </summary>
	private void OnInvalidEmail()
	{
		InfoFeedback.Instance.hideLoading();
		validationPopup.showText(ValidationPopup.ValidationResponse.emailIncorrect);
	}
	
	private void OnPasswordTooShort()
	{
		InfoFeedback.Instance.hideLoading();
		validationPopup.showText(ValidationPopup.ValidationResponse.passwordTooShort);
	}

	private void OnEmailAlreadyTaken()
	{
		InfoFeedback.Instance.hideLoading();
		validationPopup.showText(ValidationPopup.ValidationResponse.accountAlreadyExists);
	}

	private void OnEmailNotRegistered()
	{
		InfoFeedback.Instance.hideLoading();
		validationPopup.showText(ValidationPopup.ValidationResponse.emailNotRegistered);
	}

	private void OnWrongPassword()
	{
		InfoFeedback.Instance.hideLoading();
		validationPopup.showText(ValidationPopup.ValidationResponse.passwordIncorrect);
	}
	
	private void OnPasswordsDifferent()
	{
		InfoFeedback.Instance.hideLoading();
		validationPopup.showText(ValidationPopup.ValidationResponse.passwordDoNotMatch);
	}

	private void OnUserDoesNotExist()
	{
		InfoFeedback.Instance.hideLoading();
		validationPopup.showText(ValidationPopup.ValidationResponse.userDoesntExist);
	}
	
	/// <summary>
	/// Order matters: showSigninPopup(false) and showRegisterPopup(false) each animate the settings
	/// popup back in, so showAccountSettingsPopup(false) has to run last to leave everything
	/// closed.
	/// </summary>
	private void OnPasswordResetSuccess()
	{
		InfoFeedback.Instance.hideLoading();
		showSigninPopup(false);
		showRegisterPopup(false);
		showAccountSettingsPopup(false);
		validationPopup.showText(ValidationPopup.ValidationResponse.checkEmailPassword);
	}

	private void OnRegistrationSuccess()
	{
		InfoFeedback.Instance.hideLoading();
		showSigninPopup(false);
		showRegisterPopup(false);
		showAccountSettingsPopup(false);
		validationPopup.showText(ValidationPopup.ValidationResponse.registrationSuccess);
	}
	
	private void OnSignInSuccess()
	{
		InfoFeedback.Instance.hideLoading();
		showSigninPopup(false);
		showRegisterPopup(false);
		showAccountSettingsPopup(false);
		validationPopup.showText(ValidationPopup.ValidationResponse.signInSuccess);
	}
	
	/// <summary>
	/// Public, but also subscribed in addListenersToBCConnect; it follows the same
	/// hide-then-message pattern as the other failure handlers.
	/// </summary>
	public void OnLoggedOutByOtherLogin()
	{
		InfoFeedback.Instance.hideLoading();
		validationPopup.showText(ValidationPopup.ValidationResponse.loggedOutByOtherUser);
	}

	public void OnSessionExpired()
	{
		InfoFeedback.Instance.hideLoading();
		validationPopup.showText(ValidationPopup.ValidationResponse.sessionExpired);
	}

	public void OnInternetConnectionError()
	{
		InfoFeedback.Instance.hideLoading();
		validationPopup.showText(ValidationPopup.ValidationResponse.internetConnectionError);
	}

	public void OnSessionNotFound()
	{
		InfoFeedback.Instance.hideLoading();
		validationPopup.showText(ValidationPopup.ValidationResponse.sessionNotFound);
	}

	public void OnUniversalError()
	{
		InfoFeedback.Instance.hideLoading();
		validationPopup.showText(ValidationPopup.ValidationResponse.universalError);
	}

	private string ConvertEmailStringToProper(string rawString)
	{
		if(rawString == null || rawString.Length < 1)
		{
			return string.Empty;
		}
		
		rawString = rawString.Replace("\n", string.Empty);
		rawString = rawString.Replace("\t", string.Empty);
		rawString = rawString.ToLower();

		//REMOVE WHITESPACES
		//BEGINNING
		while(rawString.Length > 0 && rawString[0].Equals(' '))
		{
			rawString = rawString.Substring(1);
		}
		//END
		while(rawString.Length > 0 && rawString[rawString.Length-1].Equals(' '))
		{
			rawString = rawString.Substring(0, rawString.Length-1);
		}

		rawString = rawString.ToLower();

		return rawString;
	}

	/// <summary>
	/// The FindObjectOfType check means handlers are only removed while a BrainCloudConnect object
	/// still exists in the loaded scenes.
	/// </summary>
	private void OnDestroy()
	{
		// Listeners are dropped when the controller goes with the main menu's scene, so the shared
		// instance stops calling into it and the next main menu's controller subscribes again.
		if(FindObjectOfType<BrainCloudConnect>() != null)
		{
			removeListenersFromBCConnect();
		}
	}

	public void showSignInConfirmationPopup(bool show)
	{
		signInConfirmationPopup.Animate(show);
	}

	public void signInConfirmationPopupYesPressed()
	{
		showSignInConfirmationPopup(false);
		showSigninPopup(true);
	}

	public void signInConfirmationPopupNoPressed()
	{
		showSignInConfirmationPopup(false);
		showAccountSettingsPopup(true);
	}

	/// <summary>
	/// The email shown is whatever PlayerPrefs holds under "user_email"; it is refreshed on both
	/// show and hide.
	/// </summary>
	public void showLogoutPopup(bool show)
	{
		logoutPopupEmail.text = PlayerPrefs.GetString("user_email");
		logoutPopup.Animate(show);
	}

	public void showLogoutConfirmationPopup(bool show)
	{
		logoutConfirmationPopup.Animate(show);
	}

	public void logoutClosePressed()
	{
		showLogoutPopup(false);
	}

	/// <summary>
	/// Hides the logout popup before the confirmation opens, so only one is visible.
	/// </summary>
	public void logoutPressed()
	{
		showLogoutPopup(false);
		showLogoutConfirmationPopup(true);
	}

	public void logoutPopupNoPressed()
	{
		showLogoutConfirmationPopup(false);
	}

	/// <summary>
	/// Only closes the confirmation and calls Logout; this class makes no other change here.
	/// </summary>
	public void logoutPopupYesPressed()
	{
		showLogoutConfirmationPopup(false);
		BrainCloudConnect.Instance.Logout();
	}
}
