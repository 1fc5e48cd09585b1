using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// The boot scenes, from the first splash to the backend connector, and the logout scene; and the
/// main menu's account popups.
/// </summary>
public static partial class Scenes
{
	/// <summary>
	/// Where BundleDownloader fetches the asset bundles (the folder URL, ending in "/"). Null: the
	/// "bundles" folder of the data path, as a file URL, so no run fetches an outside address.
	/// </summary>
	public static string BundleUrl;

	/// <summary>
	/// A new player's gold and gems (MainPrefsInitializer's GOLD and GEMS). None unless the host
	/// gives some: the start gives enough for an accessory and one level bought with gems.
	/// </summary>
	public static int StartingGold, StartingGems;

	static partial void RegisterBoot()
	{
		Host.RegisterScene(SceneManager.splashScreen, () => new GameObject("SplashScreen").AddComponent<SplashScreen>());
		Host.RegisterScene(SceneManager.secondSplashScreen, BuildSecondSplashScreen);
		Host.RegisterScene(SceneManager.backendConnector, BuildConnect);
		Host.RegisterScene(SceneManager.logoutHandler, () => new GameObject("LogoutHandler").AddComponent<LogoutHandler>());
	}

	/// <summary>
	/// The prefs initializer with its first-launch defaults, and the kept level, character and
	/// stuff catalogue (FillCatalogues), which a cloud restore writes into from the main menu on.
	/// </summary>
	static void BuildSecondSplashScreen()
	{
		GameObject splash = new GameObject("SecondSplashScreen");
		MainPrefsInitializer initializer = splash.AddComponent<MainPrefsInitializer>();
		initializer.currentVersion = 1200;
		initializer.musicOn = true;
		initializer.soundOn = true;
		initializer.musicVolume = 0.8f;
		initializer.soundVolume = 1f;
		initializer.GOLD = StartingGold;
		initializer.GEMS = StartingGems;
		initializer.qualityInit = splash.AddComponent<QualityInitializer>();
		initializer.qualityInit.androidSettings = splash.AddComponent<QualityAndroidSettings>();
		splash.AddComponent<SecondSplashScreen>().initializer = initializer;

		EnsureKeptObjects();
		StuffSingleton stuff = StuffSingleton.Instance;
		LoadStuffParams(stuff.hats, PrefsKeys.StuffType.Hat);
		LoadStuffParams(stuff.glasses, PrefsKeys.StuffType.Glasses);
		LoadStuffParams(stuff.collars, PrefsKeys.StuffType.Collar);
		LoadStuffParams(stuff.shoes, PrefsKeys.StuffType.Shoes);
	}

	/// <summary>
	/// The saved params of each item, which the items of Unity's scene carry serialized; a cloud
	/// restore finds an item by the type and number in them.
	/// </summary>
	static void LoadStuffParams(List<StuffData> items, PrefsKeys.StuffType type)
	{
		for (int i = 0; i < items.Count; i++)
		{
			if (items[i].prefsParams == null)
				items[i].prefsParams = PrefsKeys.getStuffParams(type, i);
		}
	}

	static partial void FillCatalogues(Levels levels, MainCharacters characters, StuffSingleton stuff);

	static void BuildConnect()
	{
		new GameObject("BrainCloudConnect").AddComponent<BrainCloudConnect>();
		new GameObject("CloudLoginEvents").AddComponent<CloudLoginEvents>();
		if (UnityEngine.Object.FindObjectOfType<BundleDownloader>() == null)
		{
			BundleDownloader downloader = new GameObject("BundleDownloader").AddComponent<BundleDownloader>();
			downloader.bundleUrl = BundleUrl != null ? BundleUrl : new Uri(Path.Combine(Application.persistentDataPath, "bundles") + Path.DirectorySeparatorChar).AbsoluteUri;
		}
	}

	/// <summary>
	/// The main menu's account popups (AuthenticatationPopupController), opened by AccountButton,
	/// whose label says "sign in" or "logged". Settings: RegisterButton, SignInButton,
	/// CloseAccountButton. Register: RegisterEmail, RegisterPassword, RegisterPasswordRepeat
	/// ("send &lt;input&gt; type &lt;text&gt;"), RegisterOkButton, RegisterCloseButton. Sign in:
	/// SignInYesButton or SignInNoButton first, then SignInEmail, SignInPassword, SignInOkButton,
	/// ResetPasswordButton, SignInCloseButton. Messages: ValidationText, ValidationOkButton. Log
	/// out: LogoutEmail, LogoutButton, LogoutCloseButton, then LogoutYesButton or LogoutNoButton.
	/// </summary>
	static void AddAccountPopups(GameObject menu)
	{
		GameObject root = MenuChild(menu, "AccountPopups");
		AuthenticatationPopupController account = root.AddComponent<AuthenticatationPopupController>();
		GameObject accountButton = MenuClick(menu, "AccountButton", account.showPopup);
		account.signInButtonLabel = MenuChild(accountButton, "AccountButtonLabel").AddComponent<UILabel>();

		account.popupBackground = MenuPanel(root, "PopupBackground", false);
		account.accountSettingsPopup = MenuPanel(root, "AccountSettingsPopup", false);
		GameObject settings = account.accountSettingsPopup.gameObject;
		MenuClick(settings, "RegisterButton", account.registerPressed);
		MenuClick(settings, "SignInButton", account.signInPressed);
		MenuClick(settings, "CloseAccountButton", account.closePressed);

		AccountRegisterPopup register = MenuChild(root, "RegisterPopup").AddComponent<AccountRegisterPopup>();
		account.registerPopup = register;
		register.registerPanel = MenuPanel(register.gameObject, "RegisterPanel", false);
		GameObject registerPanel = register.registerPanel.gameObject;
		register.emailLabel = AccountInput(registerPanel, "RegisterEmail", "register_email");
		register.passwordLabel = AccountInput(registerPanel, "RegisterPassword", "register_password");
		register.passwordConfirmationLabel = AccountInput(registerPanel, "RegisterPasswordRepeat", "register_password_repeat");
		MenuClick(registerPanel, "RegisterOkButton", () => account.registerOkPressed(register.emailLabel, register.passwordLabel, register.passwordConfirmationLabel));
		MenuClick(registerPanel, "RegisterCloseButton", account.registerClosePressed);

		account.signInConfirmationPopup = MenuPanel(root, "SignInConfirmationPopup", false);
		MenuClick(account.signInConfirmationPopup.gameObject, "SignInYesButton", account.signInConfirmationPopupYesPressed);
		MenuClick(account.signInConfirmationPopup.gameObject, "SignInNoButton", account.signInConfirmationPopupNoPressed);
		AccountSignInPopup signIn = MenuChild(root, "SignInPopup").AddComponent<AccountSignInPopup>();
		account.signInPopup = signIn;
		signIn.signInPanel = MenuPanel(signIn.gameObject, "SignInPanel", false);
		GameObject signInPanel = signIn.signInPanel.gameObject;
		signIn.emailLabel = AccountInput(signInPanel, "SignInEmail", "sign_in_email");
		signIn.passwordLabel = AccountInput(signInPanel, "SignInPassword", "sign_in_password");
		MenuClick(signInPanel, "SignInOkButton", () => account.signInOkPressed(signIn.emailLabel, signIn.passwordLabel));
		MenuClick(signInPanel, "ResetPasswordButton", account.OnResetPassword);
		MenuClick(signInPanel, "SignInCloseButton", account.signInClosePressed);

		ValidationPopup validation = MenuChild(root, "ValidationPopup").AddComponent<ValidationPopup>();
		account.validationPopup = validation;
		validation.panelAnimation = MenuPanel(validation.gameObject, "ValidationPanel", false);
		validation.popupText = MenuChild(validation.panelAnimation.gameObject, "ValidationText").AddComponent<UILabel>();
		MenuClick(validation.panelAnimation.gameObject, "ValidationOkButton", validation.okPressed);

		account.logoutPopup = MenuPanel(root, "LogoutPopup", false);
		account.logoutPopupEmail = MenuChild(account.logoutPopup.gameObject, "LogoutEmail").AddComponent<UILabel>();
		MenuClick(account.logoutPopup.gameObject, "LogoutButton", account.logoutPressed);
		MenuClick(account.logoutPopup.gameObject, "LogoutCloseButton", account.logoutClosePressed);
		account.logoutConfirmationPopup = MenuPanel(root, "LogoutConfirmationPopup", false);
		MenuClick(account.logoutConfirmationPopup.gameObject, "LogoutYesButton", account.logoutPopupYesPressed);
		MenuClick(account.logoutConfirmationPopup.gameObject, "LogoutNoButton", account.logoutPopupNoPressed);
	}

	/// <summary>
	/// An input with its label; the account controller reads what was typed back from PlayerPrefs
	/// under savedAs.
	/// </summary>
	static UIInput AccountInput(GameObject parent, string name, string savedAs)
	{
		UIInput input = MenuChild(parent, name).AddComponent<UIInput>();
		input.label = MenuChild(input.gameObject, name + "Label").AddComponent<UILabel>();
		input.savedAs = savedAs;
		return input;
	}
}
