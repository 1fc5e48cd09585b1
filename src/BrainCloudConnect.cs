using UnityEngine;
using System.Collections;
using BrainCloud;

/// <summary>
/// The brainCloud session and the "Connect" scene. In that scene it signs in through the profile
/// that the wrapper keeps (the e-mail account's, once one is registered or signed in here), then
/// has BrainCloudStats read the remote settings and BrainCloudFiles the file list, while
/// BundleDownloader loads the asset bundles. The scene moves on to the main menu when the backend
/// allows it and the bundles are done, failed or timed out; without a connection, or after
/// HARD_TIMEOUT_BACKEND seconds, it moves on with the settings cached in prefs. Account requests
/// (register, sign in, password reset, logout) answer through the events below.
/// </summary>
public class BrainCloudConnect : MonoBehaviour
{
	public delegate void InvalidCredentialsDelegate();
	public delegate void MergeErrorDelegate();
	public delegate void RegistrationDelegate();
	public delegate void ResetPasswordDelegate();
	public delegate void LoginDelegate();
	public delegate void GeneralErrorDelegate();

	public event InvalidCredentialsDelegate InvalidEmailEvent;
	public event InvalidCredentialsDelegate PasswordTooShortEvent;
	public event MergeErrorDelegate WrongPasswordEvent;
	public event MergeErrorDelegate EmailNotRegisteredEvent;
	public event RegistrationDelegate OnEmailAlreadyTakenEvent;
	public event RegistrationDelegate OnRegistrationCompletedEvent;
	public event ResetPasswordDelegate UserDoesNotExistEvent;
	public event ResetPasswordDelegate PasswordResetSuccessEvent;
	/// <summary>
	/// An e-mail account was signed in on this device for the first time (its cloud data is read).
	/// </summary>
	public event LoginDelegate OnLoginFirstTimeCompletedEvent;
	/// <summary>
	/// The saved e-mail account signed in again at a later start (local data is sent).
	/// </summary>
	public event LoginDelegate OnLoginNextTimeCompletedEvent;
	public event LoginDelegate OnEmailAuthenticatedStateEvent;
	public event GeneralErrorDelegate LoggedOutByOtherLogin;
	public event GeneralErrorDelegate SessionExpired;
	public event GeneralErrorDelegate InternetConnectionError;
	public event GeneralErrorDelegate MissingIdentityLogin;
	public event GeneralErrorDelegate MissingIdentityRegister;
	public event GeneralErrorDelegate SessionNotFound;
	public event GeneralErrorDelegate UniversalError;

	/// <summary>
	/// Set by the account popup while its handlers are subscribed.
	/// </summary>
	public bool ListenersAdded = false;

	public const string EMAIL_KEY = "user_email";
	private const int MIN_PASSWORD_LENGTH = 6;

	public string serverUrl = "YOUR_BRAINCLOUD_SERVER_URL";
	public string secretKey = "YOUR_BRAINCLOUD_SECRET";
	public string appId = "YOUR_BRAINCLOUD_APP_ID";

	private bool connecting = false;
	private bool sceneLoadRequested = false;

	private static BrainCloudConnect instance;

	public static BrainCloudConnect Instance
	{
		get
		{
			if (instance == null)
			{
				instance = FindObjectOfType<BrainCloudConnect>();
				if (instance == null)
				{
					instance = new GameObject("BrainCloudConnect").AddComponent<BrainCloudConnect>();
				}
				DontDestroyOnLoad(instance.gameObject);
			}
			return instance;
		}
	}

	#region UNITY_METHODS

	void Awake()
	{
		// A copy placed in a later Connect scene gives way to the kept one, which reconnects in
		// OnLevelWasLoaded.
		if (instance != null && instance != this)
		{
			Destroy(gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad(gameObject);
	}

	void Start()
	{
		if (instance == this && Application.loadedLevelName == SceneManager.backendConnector)
		{
			startConnecting();
		}
	}

	void OnLevelWasLoaded(int level)
	{
		if (instance == this && Application.loadedLevelName == SceneManager.backendConnector)
		{
			startConnecting();
		}
	}

	#endregion

	#region CONNECTOR_SCENE

	/// <summary>
	/// Runs once for each load of the Connect scene.
	/// </summary>
	private void startConnecting()
	{
		if (connecting)
		{
			return;
		}
		connecting = true;
		sceneLoadRequested = false;
		Debug.Log("BrainCloudConnect: connecting to the backend");

		BrainCloudWrapper.GetInstance().Initialize(serverUrl, secretKey, appId, PrefsKeysMain.getCurrentVersion().ToString());
		// The kept downloader released an earlier Connect scene; this one waits for the backend again.
		BundleDownloader.Instance.canLoadNextSceneFromBraincloud = false;
		BundleDownloader.Instance.bundleDownloadSceneCompleted = false;
		BundleDownloader.Instance.loadOrDownloadBundles(true);
		StartCoroutine(hardTimeout());

		if (ConfigData.CONNECT_TO_BACKEND)
		{
			TryAuthenticate();
		}
		else
		{
			loadNextSceneAfterConnector();
		}
	}

	/// <summary>
	/// A backend that doesn't answer in time is given up; the settings cached in prefs stay.
	/// </summary>
	private IEnumerator hardTimeout()
	{
		yield return new WaitForSeconds(ConfigData.HARD_TIMEOUT_BACKEND);
		if (connecting && Application.loadedLevelName == SceneManager.backendConnector)
		{
			Debug.Log("BrainCloudConnect: backend timeout, going on with the cached settings");
			loadNextSceneAfterConnector();
		}
	}

	/// <summary>
	/// The backend's part is done (settings read, failed or skipped): the scene may move on as soon
	/// as BundleDownloader is done with the bundles.
	/// </summary>
	public void loadNextSceneAfterConnector()
	{
		Debug.Log("BrainCloudConnect: backend done");
		BundleDownloader.Instance.LoadScenePossibleFromBraincloud();
	}

	/// <summary>
	/// Leaves the Connect scene for the main menu, once.
	/// </summary>
	public void actualLoadNextSceneAfterConnector()
	{
		if (sceneLoadRequested || Application.loadedLevelName != SceneManager.backendConnector)
		{
			return;
		}
		sceneLoadRequested = true;
		connecting = false;
		Debug.Log("BrainCloudConnect: loading " + SceneManager.mainMenu);
		Application.LoadLevel(SceneManager.mainMenu);
	}

	#endregion

	#region AUTHENTICATION

	/// <summary>
	/// True while the session is the saved e-mail account's (false after logout or when only an
	/// anonymous profile was used).
	/// </summary>
	public bool IsEmailAuthenticated()
	{
		return PlayerPrefs.GetString(EMAIL_KEY, string.Empty) != string.Empty
			&& BrainCloudWrapper.GetInstance().GetStoredAuthenticationType() == AuthenticationType.Email;
	}

	/// <summary>
	/// Signs in with the anonymous and profile ids that the wrapper stores. An e-mail account
	/// registered or signed in on this device was attached or merged to that profile, so it comes
	/// back without its password. On success the remote settings and the file list are read, and the
	/// purchases left to verify are retried.
	/// </summary>
	public void TryAuthenticate()
	{
		bool emailAccount = IsEmailAuthenticated();
		if (emailAccount)
		{
			Debug.Log("BrainCloudConnect: authenticating " + PlayerPrefs.GetString(EMAIL_KEY));
			BrainCloudAnalytics.reportAuthenticateEmailTry();
			BrainCloudWrapper.GetInstance().AuthenticateAnonymous(OnEmailAuthenticated, OnAuthenticateFailed, true);
		}
		else
		{
			Debug.Log("BrainCloudConnect: authenticating anonymously");
			BrainCloudAnalytics.reportAuthenticateTry();
			BrainCloudWrapper.GetInstance().AuthenticateAnonymous(OnAnonymousAuthenticated, OnAuthenticateFailed, false);
		}
	}

	private void OnAnonymousAuthenticated(string responseData, object cbObject)
	{
		Debug.Log("BrainCloudConnect: authenticated");
		BrainCloudAnalytics.reportAuthenticateSuccess();
		afterLogin();
	}

	private void OnEmailAuthenticated(string responseData, object cbObject)
	{
		Debug.Log("BrainCloudConnect: authenticated with e-mail");
		BrainCloudAnalytics.reportAuthenticateEmailSuccess();
		// The wrapper records an anonymous sign-in; the profile is the e-mail account's.
		BrainCloudWrapper.GetInstance().SetStoredAuthenticationType(AuthenticationType.Email);
		if (OnEmailAuthenticatedStateEvent != null)
		{
			OnEmailAuthenticatedStateEvent();
		}
		if (OnLoginNextTimeCompletedEvent != null)
		{
			OnLoginNextTimeCompletedEvent();
		}
		afterLogin();
	}

	private void OnAuthenticateFailed(int status, int reasonCode, string jsonError, object cbObject)
	{
		Debug.Log("BrainCloudConnect: authentication failed " + status + " " + reasonCode);
		if ((bool)cbObject)
		{
			BrainCloudAnalytics.reportAuthenticateEmailError(status, reasonCode);
		}
		else
		{
			BrainCloudAnalytics.reportAuthenticateError(status, reasonCode);
		}
		if (!raiseCommonError(status, reasonCode))
		{
			if (reasonCode == ReasonCodes.TOKEN_DOES_NOT_MATCH_USER)
			{
				if (WrongPasswordEvent != null)
				{
					WrongPasswordEvent();
				}
			}
			else if (reasonCode == ReasonCodes.MISSING_IDENTITY_ERROR)
			{
				if (MissingIdentityLogin != null)
				{
					MissingIdentityLogin();
				}
			}
			else if (UniversalError != null)
			{
				UniversalError();
			}
		}

		if (Application.loadedLevelName == SceneManager.backendConnector)
		{
			loadNextSceneAfterConnector();
		}
	}

	private void afterLogin()
	{
		BrainCloudStats.Instance.ReadGlobalProperties();
		BrainCloudFiles.Instance.getAllFiles();
		IapVerifyRetrier.Instance.startRetryCoroutine();
	}

	#endregion

	#region ACCOUNT

	/// <summary>
	/// Gives the signed-in profile the e-mail account (registration); its data is then sent.
	/// </summary>
	public void TryUpgradeAccount(string email, string password)
	{
		if (!checkCredentials(email, password))
		{
			return;
		}
		BrainCloudAnalytics.reportUpgradeAccountTry();
		BrainCloudWrapper.GetBC().IdentityService.AttachEmailIdentity(email, password, OnUpgradeSuccess, OnUpgradeFailed, email);
	}

	private void OnUpgradeSuccess(string responseData, object cbObject)
	{
		Debug.Log("BrainCloudConnect: account registered");
		BrainCloudAnalytics.reportUpgradeAccountSuccess();
		saveAccount((string)cbObject);
		if (OnEmailAuthenticatedStateEvent != null)
		{
			OnEmailAuthenticatedStateEvent();
		}
		if (OnRegistrationCompletedEvent != null)
		{
			OnRegistrationCompletedEvent();
		}
	}

	private void OnUpgradeFailed(int status, int reasonCode, string jsonError, object cbObject)
	{
		BrainCloudAnalytics.reportUpgradeAccountError(status, reasonCode);
		if (raiseCommonError(status, reasonCode))
		{
			return;
		}
		if (reasonCode == ReasonCodes.MERGE_PROFILES || reasonCode == ReasonCodes.DUPLICATE_IDENTITY_TYPE)
		{
			if (OnEmailAlreadyTakenEvent != null)
			{
				OnEmailAlreadyTakenEvent();
			}
		}
		else if (reasonCode == ReasonCodes.MISSING_IDENTITY_ERROR)
		{
			if (MissingIdentityRegister != null)
			{
				MissingIdentityRegister();
			}
		}
		else if (UniversalError != null)
		{
			UniversalError();
		}
	}

	/// <summary>
	/// Signs in to an existing e-mail account; the anonymous profile is merged into it and its
	/// cloud data replaces the local data.
	/// </summary>
	public void TryMergeAccount(string email, string password)
	{
		if (!checkCredentials(email, password))
		{
			return;
		}
		BrainCloudAnalytics.reportMergeAccountTry();
		if (!BrainCloudWrapper.GetBC().IsAuthenticated())
		{
			BrainCloudWrapper.GetInstance().AuthenticateEmailPassword(email, password, false, OnMergeSuccess, OnMergeFailed, email);
			return;
		}
		BrainCloudWrapper.GetBC().IdentityService.MergeEmailIdentity(email, password, OnMergeSuccess, OnMergeFailed, email);
	}

	private void OnMergeSuccess(string responseData, object cbObject)
	{
		Debug.Log("BrainCloudConnect: signed in");
		BrainCloudAnalytics.reportMergeAccountSuccess();
		saveAccount((string)cbObject);
		if (OnEmailAuthenticatedStateEvent != null)
		{
			OnEmailAuthenticatedStateEvent();
		}
		if (OnLoginFirstTimeCompletedEvent != null)
		{
			OnLoginFirstTimeCompletedEvent();
		}
		IapVerifyRetrier.Instance.startRetryCoroutine();
	}

	private void OnMergeFailed(int status, int reasonCode, string jsonError, object cbObject)
	{
		BrainCloudAnalytics.reportMergeAccountError(status, reasonCode);
		if (raiseCommonError(status, reasonCode))
		{
			return;
		}
		if (reasonCode == ReasonCodes.TOKEN_DOES_NOT_MATCH_USER)
		{
			if (WrongPasswordEvent != null)
			{
				WrongPasswordEvent();
			}
		}
		else if (reasonCode == ReasonCodes.MISSING_IDENTITY_ERROR)
		{
			if (EmailNotRegisteredEvent != null)
			{
				EmailNotRegisteredEvent();
			}
		}
		else if (UniversalError != null)
		{
			UniversalError();
		}
	}

	public void ResetPassword(string email)
	{
		if (!isValidEmail(email))
		{
			if (InvalidEmailEvent != null)
			{
				InvalidEmailEvent();
			}
			return;
		}
		BrainCloudWrapper.GetBC().AuthenticationService.ResetEmailPassword(email, OnResetPasswordSuccess, OnResetPasswordFailed);
	}

	private void OnResetPasswordSuccess(string responseData, object cbObject)
	{
		if (PasswordResetSuccessEvent != null)
		{
			PasswordResetSuccessEvent();
		}
	}

	private void OnResetPasswordFailed(int status, int reasonCode, string jsonError, object cbObject)
	{
		if (raiseCommonError(status, reasonCode))
		{
			return;
		}
		if (reasonCode == ReasonCodes.MISSING_IDENTITY_ERROR)
		{
			if (UserDoesNotExistEvent != null)
			{
				UserDoesNotExistEvent();
			}
		}
		else if (UniversalError != null)
		{
			UniversalError();
		}
	}

	/// <summary>
	/// Ends the session and goes to the logout scene, which wipes the local data. A failed request
	/// (e.g. no connection) still logs out here.
	/// </summary>
	public void Logout()
	{
		BrainCloudAnalytics.reportLogoutTry();
		BrainCloudWrapper.GetBC().PlayerStateService.Logout(OnLogoutSuccess, OnLogoutFailed);
	}

	private void OnLogoutSuccess(string responseData, object cbObject)
	{
		Application.LoadLevel(SceneManager.logoutHandler);
	}

	private void OnLogoutFailed(int status, int reasonCode, string jsonError, object cbObject)
	{
		BrainCloudAnalytics.reportLogutError(status, reasonCode);
		Application.LoadLevel(SceneManager.logoutHandler);
	}

	#endregion

	#region HELPERS

	private bool checkCredentials(string email, string password)
	{
		if (!isValidEmail(email))
		{
			if (InvalidEmailEvent != null)
			{
				InvalidEmailEvent();
			}
			return false;
		}
		if (password == null || password.Length < MIN_PASSWORD_LENGTH)
		{
			if (PasswordTooShortEvent != null)
			{
				PasswordTooShortEvent();
			}
			return false;
		}
		return true;
	}

	/// <summary>
	/// One "@" with text before it and a dot in the domain after it, and no spaces.
	/// </summary>
	private static bool isValidEmail(string email)
	{
		if (string.IsNullOrEmpty(email) || email.Contains(" "))
		{
			return false;
		}
		int at = email.IndexOf('@');
		if (at < 1 || at != email.LastIndexOf('@'))
		{
			return false;
		}
		int dot = email.LastIndexOf('.');
		return dot > at + 1 && dot < email.Length - 1;
	}

	/// <summary>
	/// Keeps the e-mail (shown by the logout popup, and as the player's name) and the profile that
	/// it now belongs to; the password is not kept.
	/// </summary>
	private void saveAccount(string email)
	{
		PlayerPrefs.SetString(EMAIL_KEY, email);
		// The account's name in the registration and sign-in messages (ValidationPopup).
		PhotonNetwork.playerName = email;
		BrainCloudWrapper.GetInstance().SetStoredProfileId(BrainCloudWrapper.GetBC().AuthenticationService.ProfileId);
		BrainCloudWrapper.GetInstance().SetStoredAuthenticationType(AuthenticationType.Email);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Raises the event of the errors that any request can meet (no connection, session expired or
	/// missing); false for other errors, which the caller handles.
	/// </summary>
	private bool raiseCommonError(int status, int reasonCode)
	{
		if (status == StatusCodes.CLIENT_NETWORK_ERROR)
		{
			if (InternetConnectionError != null)
			{
				InternetConnectionError();
			}
			return true;
		}
		if (reasonCode == ReasonCodes.PLAYER_SESSION_EXPIRED)
		{
			if (SessionExpired != null)
			{
				SessionExpired();
			}
			return true;
		}
		if (reasonCode == ReasonCodes.NO_SESSION)
		{
			if (SessionNotFound != null)
			{
				SessionNotFound();
			}
			return true;
		}
		return false;
	}

	#endregion
}
