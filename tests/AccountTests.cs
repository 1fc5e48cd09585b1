/*
 * Drives the main menu's account popups through Host by sending clicks and typed text to named
 * objects, then checks labels, local prefs and what BrainCloudBackend holds. The helpers build on
 * one another: Click sends OnClick and steps one frame, Message reads the validation text and then
 * dismisses it, and Register, SignIn and RegisterFromMenu chain clicks in the order the panels
 * open. CloudEntity and GardenPurchasedInTheCloud read back the signed-in profile's entities.
 * NewInstall resets the engine and switches to a new data folder but leaves the backend's
 * accounts, so a second device can sign in to them.
 */
using System;
using System.IO;
using BrainCloud;
using LitJson;
using UnityEngine;
using Xunit;

/// <summary>
/// The e-mail account from the main menu's account popups, as a player clicks and types them,
/// against the brainCloud stand-in: register, sign in on another install, reset the password, log
/// out and sign in again, the cloud backup; and the messages for wrong inputs.
/// </summary>
public class AccountTests : GameTest
{
	/// <summary>
	/// The trimmed, lowercase address. Tests that type it with spaces or capitals expect this exact
	/// string back.
	/// </summary>
	const string Email = "cat@example.com";
	/// <summary>
	/// Seven characters, which clears the six-character minimum that the "12345" case runs into.
	/// </summary>
	const string Password = "secret1";

	static void ToMainMenu()
	{
		StartToMainMenu();
		// Half a second of frames lets the menu settle before the first click.
		Host.Run(0.5f);
	}

	/// <summary>The app is started on another device: its own data folder, the same server.</summary>
	static void NewInstall()
	{
		Host.Reset();
		// A fresh Guid folder gives the install empty local data, so its gold differs from what
		// was registered.
		Host.SetDataPath(Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N")));
		Scenes.RegisterAll();
		// The list is static, so it is emptied here as the start of a new run would leave it.
		ABTestSettings.activeTests.Clear();
		ToMainMenu();
	}

	static void Click(string button)
	{
		// Send returns false when no object of that name takes the message, and the assert then
		// names the missing button. The Step lets the click's handlers run before the next input.
		Assert.True(Host.Send(button, "OnClick"), "no " + button);
		Host.Step();
	}

	static void Type(string input, string text)
	{
		// No frame is stepped here: the text sits in the input until the next Click steps.
		Assert.True(Host.Send(input, "type", text), "no " + input);
	}

	static string Label(string name)
	{
		GameObject shown = GameObject.Find(name);
		// GameObject.Find sees only active objects, so a hidden label gives null instead of
		// throwing.
		return shown == null ? null : shown.GetComponent<UILabel>().text;
	}

	/// <summary>The message the validation popup shows; OK closes it.</summary>
	static string Message()
	{
		// The text is read before OK is clicked, because once the popup closes Label would return
		// null.
		string text = Label("ValidationText");
		Click("ValidationOkButton");
		Host.Run(0.5f);
		return text;
	}

	static void Register(string email, string password, string repeat)
	{
		Click("RegisterButton");
		RegisterAgain(email, password, repeat);
	}

	/// <summary>The register panel stays open after a wrong input: the player types again.</summary>
	static void RegisterAgain(string email, string password, string repeat)
	{
		Type("RegisterEmail", email);
		Type("RegisterPassword", password);
		Type("RegisterPasswordRepeat", repeat);
		Click("RegisterOkButton");
	}

	static void SignIn(string email, string password)
	{
		// The Yes click must come before the email and password inputs can be reached.
		Click("SignInButton");
		Click("SignInYesButton");
		Type("SignInEmail", email);
		Type("SignInPassword", password);
		Click("SignInOkButton");
	}

	static void RegisterFromMenu()
	{
		Click("AccountButton");
		Register(Email, Password, Password);
		// Message also closes the popup, so the caller carries on from the menu.
		Assert.Equal(Email + " account has been created", Message());
	}

	/// <summary>The data of the signed-in profile's entity of that type, as the server holds it.</summary>
	static JsonData CloudEntity(string type)
	{
		JsonData found = null;
		// found is read right after the call, so a result counts only if the success callback runs
		// during it. Otherwise null comes back.
		new BrainCloudEntity(BrainCloudWrapper.GetBC()).GetEntitiesByType(type, (json, cb) =>
		{
			JsonData list = JsonMapper.ToObject(json)["data"]["entities"];
			// Only the first entity of the type is used, and an empty list gives null.
			found = list.Count > 0 ? list[0]["data"] : null;
		}, null);
		return found;
	}

	static bool GardenPurchasedInTheCloud()
	{
		foreach (JsonData level in CloudEntity("levels")["levelsList"])
		{
			if ((string)level["levelType"] == "Garden" && (int)level["levelNumber"] == Scenes.Garden.number)
				return (bool)level["purchased"];
		}
		// Throwing keeps a missing level from being read as one not bought.
		throw new InvalidOperationException("no Garden in the backup");
	}

	[Fact]
	public void RegisterAttachesTheTrimmedEmailToThePlayersProfile()
	{
		ToMainMenu();
		// Read before registering. The later equality shows that the email is attached to this
		// same profile and no new one is made.
		string profile = BrainCloudWrapper.GetInstance().GetStoredProfileId();
		Assert.Equal("sign in", Label("AccountButtonLabel"));

		Click("AccountButton");
		// Typed with spaces and capitals. The message and LogoutEmail both show Email, so the
		// address is trimmed and lowercased.
		Register("  Cat@Example.COM ", Password, Password);

		Assert.Equal(Email + " account has been created", Message());
		Assert.Equal("logged", Label("AccountButtonLabel"));
		Assert.Equal(profile, BrainCloudWrapper.GetInstance().GetStoredProfileId());
		Click("AccountButton");
		// While signed in, the account button opens the logout panel, which names the account.
		Host.Run(0.5f);
		Assert.Equal(Email, Label("LogoutEmail"));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void SignInOnAnotherInstallBringsTheAccountsProgressBack()
	{
		ToMainMenu();
		// Set before registering so that the backup made at registration holds 321 gold and 12
		// gems.
		PrefsKeysMain.setGold(321);
		PrefsKeysMain.setGems(12);
		RegisterFromMenu();

		NewInstall();
		// The new install starts with other gold, so the 321 seen later has to come from the
		// cloud.
		Assert.NotEqual(321, PrefsKeysMain.getGold());
		Click("AccountButton");
		SignIn(Email, Password);

		// There is no space between "as" and the address. The assert matches the text exactly.
		Assert.Equal("successfully logged in as" + Email, Message());
		Assert.Equal(321, PrefsKeysMain.getGold());
		Assert.Equal(12, PrefsKeysMain.getGems());
		Assert.Equal("logged", Label("AccountButtonLabel"));
		Assert.True(PrefsKeysCloudFlags.getUsedLogin());
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void ResetPasswordSendsTheMailAndSaysSo()
	{
		// The account exists only on the backend and is never registered through the menu in this
		// run.
		BrainCloudBackend.AddEmailUser(Email, Password);
		ToMainMenu();
		Click("AccountButton");
		Click("SignInButton");
		Click("SignInYesButton");
		// The password is not needed. The reset list records Email, so the leading space and
		// capitals are normalised first.
		Type("SignInEmail", " CAT@example.com");
		Click("ResetPasswordButton");

		Assert.Equal("Check your email for new password", Message());
		Assert.Equal(new[] { Email }, BrainCloudBackend.PasswordResetEmails);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void GoldABoughtLevelAndAnAccessorySurviveLogOutAndSignInAgain()
	{
		ToMainMenu();
		Click("PlayButton");
		Assert.True(Host.RunUntil(() => Application.loadedLevelName == SceneManager.catCustomization, 10f));
		Host.Run(0.5f);
		PrefsKeysMain.setGold(500);
		Click("HatRadio");
		Click("RightArrow");
		Click("BuyButton");
		int gold = PrefsKeysMain.getGold();
		// The hat cost some of the 500 gold. This amount is what sign-in has to bring back.
		Assert.True(gold < 500);
		// What the level chooser's buy button does once the gems are taken.
		LevelUnlockController.unlockLevel(30, Scenes.Garden);
		Click("BackButton");
		Assert.True(Host.RunUntil(() => Application.loadedLevelName == SceneManager.mainMenu, 10f));
		Host.Run(0.5f);
		// Registering after the purchases puts the hat, Garden and the lowered gold into the
		// backup.
		RegisterFromMenu();

		Click("AccountButton");
		Click("LogoutButton");
		Click("LogoutYesButton");
		// Authentication is already gone while logoutHandler is showing. The menu then returns
		// within 30 seconds of frames.
		Assert.True(Host.RunUntil(() => Application.loadedLevelName == SceneManager.logoutHandler, 1f));
		Assert.False(BrainCloudWrapper.GetBC().Authenticated);
		Assert.True(Host.RunUntil(() => Application.loadedLevelName == SceneManager.mainMenu, 30f));
		Host.Run(0.5f);
		Assert.NotEqual(gold, PrefsKeysMain.getGold());
		Assert.False(PrefsKeys.getStuffParams(PrefsKeys.StuffType.Hat, 0).purchased);
		Assert.Equal("sign in", Label("AccountButtonLabel"));

		Click("AccountButton");
		SignIn(Email, Password);
		// Only dismissed: the result shows in the prefs.
		Message();

		Assert.Equal(gold, PrefsKeysMain.getGold());
		Assert.True(PrefsKeys.loadLevelData(Scenes.Garden).purchased);
		Assert.True(PrefsKeys.loadLevelData(Scenes.Garden).unlocked);
		Assert.True(PrefsKeys.getStuffParams(PrefsKeys.StuffType.Hat, 0).purchased);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void RegistrationBacksUpProgressAndABoughtLevelUpdatesTheBackup()
	{
		ToMainMenu();
		PrefsKeysMain.setGold(250);
		RegisterFromMenu();

		Assert.Equal(250, (int)CloudEntity("playerKeys")["gold"]);
		// The levels backup holds one entry for each level in the catalogue.
		Assert.Equal(Levels.Instance.levels.Count, CloudEntity("levels")["levelsList"].Count);
		Assert.Equal(MainCharacters.Instance.characters.Count, CloudEntity("characters")["charactersList"].Count);
		Assert.True(CloudEntity("stuff")["stuffList"].Count > 0);
		// With "" as the default, a non-empty result shows that the levels entity's id was stored
		// locally.
		Assert.NotEqual("", PrefsKeysCloudEntities.getLevelsCloudEntityId(""));
		Assert.False(GardenPurchasedInTheCloud());

		// Buying a level updates the backup at once, with no new sign-in.
		LevelUnlockController.unlockLevel(30, Scenes.Garden);

		Assert.True(GardenPurchasedInTheCloud());
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void NextStartSignsTheAccountInAgainAndSendsTheLocalProgress()
	{
		ToMainMenu();
		RegisterFromMenu();
		// Changed after registering, so the cloud still holds the older gold until the next start.
		PrefsKeysMain.setGold(777);

		// RestartApp keeps the data folder, so the next start signs in by email again and sends
		// 777.
		RestartApp();
		ToMainMenu();

		Assert.Equal("logged", Label("AccountButtonLabel"));
		Assert.True(BrainCloudConnect.Instance.IsEmailAuthenticated());
		Assert.Equal(777, (int)CloudEntity("playerKeys")["gold"]);
		Assert.Equal(0, CloudEntity("multipleABTests")["multipleABTests"].Count);

		// The test is set on the backend, and the following start records it in the cloud entity.
		SetAbTest("speed", "fast");
		RestartApp();
		ToMainMenu();

		Assert.Equal("speed", (string)CloudEntity("multipleABTests")["multipleABTests"][0]["id"]);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void WrongInputsGiveTheirMessages()
	{
		BrainCloudBackend.AddEmailUser(Email, Password);
		ToMainMenu();
		Click("AccountButton");

		// Five characters, one short of the minimum.
		Register("dog@example.com", "12345", "12345");
		Assert.Equal("password should be at least 6 characters long", Message());
		RegisterAgain("dog@example.com", "secret2", "secret3");
		Assert.Equal("passwords do not match", Message());
		// The address has no dot after the @, which gives the format message.
		RegisterAgain("dog@example", "secret2", "secret2");
		Assert.Equal("email address is incorrect", Message());
		RegisterAgain(Email, "secret2", "secret2");
		Assert.Equal("This email address is already taken!", Message());
		// The register panel must be closed before the sign-in panel can open.
		Click("RegisterCloseButton");

		SignIn(Email, "wrong12");
		Assert.Equal("password incorrect", Message());
		Click("SignInCloseButton");
		SignIn("dog@example.com", Password);
		Assert.Equal("given email address has not been registered", Message());
		Click("ResetPasswordButton");
		Assert.Equal("account does not exist", Message());

		// With the backend unreachable, pressing OK again on the same inputs gives the network
		// message, and the player stays signed out.
		BrainCloudBackend.Reachable = false;
		Click("SignInOkButton");
		Assert.Equal("Network error. Check your internet connection and try again later.", Message());
		Assert.Equal("sign in", Label("AccountButtonLabel"));
		Assert.Empty(Host.Exceptions);
	}
}
