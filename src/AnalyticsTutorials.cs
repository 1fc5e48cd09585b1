/*
 * Reports the upgrade-prompt and night mode tutorial funnels to Google Analytics and Unity
 * Analytics. Each method first logs, then returns early when
 * AnalyticsSettings.REPORT_UPGRADE_AND_NIGHTMODE is off. Otherwise it passes a per-event key to
 * PrefsKeysAnalytics.addEventsReported and sends only when that call returns 1. Keys that include
 * displayNumber are counted separately for each display number.
 */
using UnityEngine;

public class AnalyticsTutorials
{
	
	#region constants
	private const bool logsEnabled = false;
	
	// tags
	public const string upgradeTag       				= "TimeToUpgrade";
	public const string nightModeTag					= "NightMode";
	#endregion

	#region Time To Upgrade
	public static void timeToUpgradeDisplayed(int displayNumber) {
		Log("timeToUpgradeDisplayed: " + displayNumber);

		if (!AnalyticsSettings.REPORT_UPGRADE_AND_NIGHTMODE) {
			return;
		}

		// The key "TimeToUpgradeDisplayed2" for display 2 is counted apart from display 1, so each
		// display number gets its own chance to send.
		if (PrefsKeysAnalytics.addEventsReported ("TimeToUpgradeDisplayed" + displayNumber) == 1) {
			AnalyticsController.SendEventHitToGoogleAnalytics(upgradeTag, "Displayed", displayNumber.ToString(), 1);
			UnityAnalyticsController.Instance.timeToUpgradeDisplayed(displayNumber);
		}
	}
	
	/// <summary>
	/// Unlike the other methods, only the "First" hit here is gated on the count; the Unity event
	/// and the "Total" hit go out on every call while reporting is on.
	/// </summary>
	public static void timeToUpgradeDisplayedError() {
		Log("timeToUpgradeDisplayedError: ");
		if (!AnalyticsSettings.REPORT_UPGRADE_AND_NIGHTMODE) {
			return;
		}

		if (PrefsKeysAnalytics.addEventsReported ("TimeToUpgradeupgradeDisplayedEror") == 1) {
			AnalyticsController.SendEventHitToGoogleAnalytics(upgradeTag, "upgradeDisplayedEror", "First", 1);
		}
		UnityAnalyticsController.Instance.timeToUpgradeDisplayedError();
		AnalyticsController.SendEventHitToGoogleAnalytics(upgradeTag, "upgradeDisplayedEror", "Total", 1);
	}
	
	public static void timeToUpgradeClicked(int displayNumber) {
		Log("timeToUpgradeClicked: " + displayNumber);

		if (!AnalyticsSettings.REPORT_UPGRADE_AND_NIGHTMODE) {
			return;
		}

		if (PrefsKeysAnalytics.addEventsReported ("TimeToUpgradeClicked" + displayNumber) == 1) {
			AnalyticsController.SendEventHitToGoogleAnalytics(upgradeTag, "Clicked", displayNumber.ToString(), 1);
			UnityAnalyticsController.Instance.timeToUpgradeClicked(displayNumber);
		}
	}
	
	public static void timeToUpgradeCustomisationOpened(int displayNumber) {
		Log("timeToUpgradeCustomisationOpened: " + displayNumber);


		if (!AnalyticsSettings.REPORT_UPGRADE_AND_NIGHTMODE) {
			return;
		}

		if (PrefsKeysAnalytics.addEventsReported ("TimeToUpgradeCustomisationOpen" + displayNumber) == 1) {
			AnalyticsController.SendEventHitToGoogleAnalytics(upgradeTag, "CustomisationOpen", displayNumber.ToString(), 1);
			UnityAnalyticsController.Instance.timeToUpgradeCustomisationOpened(displayNumber);
		}
	}
	
	public static void timeToUpgradeBoughtCharacter(int displayNumber, string characterName) {
		// This runs before the reporting check, so bought-not-played is recorded for display 1
		// even when reporting is off.
		if (displayNumber == 1) {
			PrefsKeys.setBoughtNotPlayed(true);
		}
		Log("timeToUpgradeBoughtCharacter: " + displayNumber + " Character Name: " + characterName);


		if (!AnalyticsSettings.REPORT_UPGRADE_AND_NIGHTMODE) {
			return;
		}

		if (PrefsKeysAnalytics.addEventsReported ("TimeToUpgradeBoughtCharacter" + displayNumber) == 1) {
			AnalyticsController.SendEventHitToGoogleAnalytics(upgradeTag, "BoughtCharacter", displayNumber.ToString(), 1);
			// The second hit's label joins the display number and the character name with an
			// underscore; display 2 gives "2_" followed by the name.
			AnalyticsController.SendEventHitToGoogleAnalytics(upgradeTag, "BoughtCharacterCharacter", displayNumber.ToString() + "_" + characterName, 1);
			UnityAnalyticsController.Instance.timeToUpgradeBoughtCharacter(displayNumber, characterName);
		}
	}
	
	/// <summary>
	/// A null level sends nothing; otherwise the level's makeString text is passed to the string
	/// overload.
	/// </summary>
	public static void timeToUpgradeLevelOpenedAfter(int displayNumber, string characterName, LevelParams level) {
		Log("timeToUpgradeLevelOpenedAfter: " + displayNumber + " Character Name: "+characterName+" Level: "+(level != null ? level.makeString() : "null"));
		if (level!=null) {
			timeToUpgradeLevelOpenedAfter(displayNumber, characterName, level.makeString());
		}
	}
	
	public static void timeToUpgradeLevelOpenedAfter(int displayNumber, string characterName, string levelName) {
		Log("timeToUpgradeLevelOpenedAfter: " + displayNumber + " Character Name: "+characterName+" Level: "+levelName);
		
		if (!AnalyticsSettings.REPORT_UPGRADE_AND_NIGHTMODE) {
			return;
		}

		if (PrefsKeysAnalytics.addEventsReported ("TimeToUpgradeLevelOpened" + displayNumber) == 1) {
			// Sends two hits under the same action, one labelled with the display number alone and
			// one with the number and the level text joined by an underscore.
			AnalyticsController.SendEventHitToGoogleAnalytics(upgradeTag, "LevelOpened", displayNumber.ToString(), 1);
			AnalyticsController.SendEventHitToGoogleAnalytics(upgradeTag, "LevelOpened", displayNumber.ToString() + "_" + levelName, 1);
			UnityAnalyticsController.Instance.timeToUpgradeLevelOpenedAfter(displayNumber, characterName, levelName);
		}
		
	}
	#endregion

	#region Night mode
	/// <summary>
	/// Night mode events use a fixed "Count" label, so only the per-key count decides whether they
	/// are sent.
	/// </summary>
	public static void nightModeUnlocked() {
		Log("nightModeUnlocked");
		
		if (!AnalyticsSettings.REPORT_UPGRADE_AND_NIGHTMODE) {
			return;
		}

		if (PrefsKeysAnalytics.addEventsReported ("NightModeUnlocked") == 1) {
			AnalyticsController.SendEventHitToGoogleAnalytics(nightModeTag, "Unlocked", "Count", 1);
			UnityAnalyticsController.Instance.nightModeUnlocked();
		}
	}
	
	public static void nightModeUnlockedLevelDisplayed() {	
		Log("nightModeUnlockedLevelDisplayed");
		
		if (!AnalyticsSettings.REPORT_UPGRADE_AND_NIGHTMODE) {
			return;
		}

		if (PrefsKeysAnalytics.addEventsReported ("NightModeDisplayed") == 1) {
			AnalyticsController.SendEventHitToGoogleAnalytics(nightModeTag, "Displayed", "Count", 1);
			UnityAnalyticsController.Instance.nightModeUnlockedLevelDisplayed();
		}
	}
	
	public static void nightModeUnlockedYesClicked() {
		Log("nightModeUnlockedYesClicked");
		
		if (!AnalyticsSettings.REPORT_UPGRADE_AND_NIGHTMODE) {
			return;
		}

		if (PrefsKeysAnalytics.addEventsReported ("NightModeYesClicked") == 1) {
			AnalyticsController.SendEventHitToGoogleAnalytics(nightModeTag, "YesClicked", "Count", 1);
			UnityAnalyticsController.Instance.nightModeUnlockedYesClicked();
		}
	}

	public static void nightModeUnlockedChooseLevelOpen() {	
		Log("nightModeUnlockedChooseLevelOpen");
		
		if (!AnalyticsSettings.REPORT_UPGRADE_AND_NIGHTMODE) {
			return;
		}

		if (PrefsKeysAnalytics.addEventsReported ("NightModeChooseLevelOpen") == 1) {
			AnalyticsController.SendEventHitToGoogleAnalytics(nightModeTag, "ChooseLevelOpen", "Count", 1);
			UnityAnalyticsController.Instance.nightModeUnlockedChooseLevelOpen();
		}
	}
	
	public static void nightModeUnlockedNightButtonClicked() {
		Log("nightModeUnlockedNightButtonClicked");
		
		if (!AnalyticsSettings.REPORT_UPGRADE_AND_NIGHTMODE) {
			return;
		}

		if (PrefsKeysAnalytics.addEventsReported ("NightModeNightButtonClicked") == 1) {
			AnalyticsController.SendEventHitToGoogleAnalytics(nightModeTag, "NightButtonClicked", "Count", 1);
			UnityAnalyticsController.Instance.nightModeUnlockedNightButtonClicked();
		}
	}
	
	/// <summary>
	/// The label is the level's makeString text, built after the reporting check. The key is shared
	/// by all levels, so whether a call sends depends on that one count and not on which level it
	/// carries.
	/// </summary>
	public static void nightModeUnlockedNightLevelOpened(LevelParams level) {
		Log("nightModeUnlockedNightLevelOpened Level: " + level);

		if (!AnalyticsSettings.REPORT_UPGRADE_AND_NIGHTMODE) {
			return;
		}

		if (PrefsKeysAnalytics.addEventsReported ("NightModeNightLevelOpen") == 1) {
			AnalyticsController.SendEventHitToGoogleAnalytics(nightModeTag, "NightLevelOpen", level.makeString(), 1);
			UnityAnalyticsController.Instance.nightModeUnlockedNightLevelOpened(level.makeString());
		}
	}
	#endregion
	
	#region Private methods
	private static void Log(string key) {
	}
	#endregion
	private static string color="red";
}
