/*
 * Reports brainCloud operations to analytics, namely authenticate, email authenticate, read
 * properties, read files, upgrade account, merge account and logout. Each operation has three
 * phases: a try, a success and an error. Every public method first asks isFirstEvent whether its
 * event-and-phase counter is still zero. It always forwards the event to UnityAnalyticsController.
 * Only when REPORTING_ENABLED and REPORT_BRAINCLOUD are both on does it call reportBrainCloud,
 * which advances the counter and sends the Google Analytics hits. Because the counter only moves
 * inside reportBrainCloud, isFirst stays true on every call while either flag is off.
 */
using UnityEngine;
using System.Security.Cryptography;
using System.Xml.Serialization;

public class BrainCloudAnalytics
{
	/// <summary>
	/// Suffix added to the event name to form the action of the once-only hit, for example
	/// "AuthenticateFirst".
	/// </summary>
	private const string first = "First";
	private const string total = "Total";
	/// <summary>
	/// Used both as the Google Analytics category and as the prefix of every stored counter key.
	/// </summary>
	private const string brainCloudTag = "BrainCloud";
	private const string brainCloud_try_authenticate = "BCTryAuthenticate";
	private const string brainCloud_success_authenticate = "BCSuccessAuthenticate";
	private const string brainCloud_error_authenticate = "BCErrorAuthenticate";
	private const string brainCloud_try_ReadProperties = "BCTryReadProperties";
	private const string brainCloud_success_ReadProperties = "BCSuccessReadProperties";
	private const string brainCloud_error_ReadProperties = "BCErrorReadProperties";
	
	/// <summary>
	/// These event names are part of the counter keys and of the hit actions, so renaming one
	/// restarts its first-time tracking.
	/// </summary>
	private const string authenticate = "Authenticate";
	private const string authenticateEmail = "AuthenticateEmail";
	private const string readProperties = "ReadProperties";
	private const string readFiles = "ReadFiles";
	private const string logout = "Logout";
	private const string upgrade = "UpgradeAccount";
	private const string merge = "MergeAccount";

	/// <summary>
	/// The try phase passes isResult false, which selects the "Try" counter key. isFirst must be
	/// read before reportBrainCloud increments that counter, or it would never be true.
	/// </summary>
	public static void reportAuthenticateTry()
    {
		bool isFirst = isFirstEvent(authenticate, false);

		UnityAnalyticsController.Instance.reportAuthenticate(false, isFirst);

		if (!AnalyticsSettings.REPORTING_ENABLED || !AnalyticsSettings.REPORT_BRAINCLOUD)
			return;
		
		reportBrainCloud(authenticate, isFirst, false);
    }

	/// <summary>
	/// The success phase reads and advances the "__Success" counter, which is separate from the try
	/// counter, so the first success gets its own First hit.
	/// </summary>
	public static void reportAuthenticateSuccess()
    {
		bool isFirst = isFirstEvent(authenticate, true, true);

		UnityAnalyticsController.Instance.reportAuthenticate(true, isFirst, true);

		if (!AnalyticsSettings.REPORTING_ENABLED || !AnalyticsSettings.REPORT_BRAINCLOUD)
			return;
		
		reportBrainCloud(authenticate, isFirst, true, true);
	}

	/// <summary>
	/// The error phase uses the "__Fail" key. reasonCode goes to both back ends, but status is not
	/// passed on.
	/// </summary>
	public static void reportAuthenticateError(int status, int reasonCode)
    {
		bool isFirst = isFirstEvent(authenticate, true);
		UnityAnalyticsController.Instance.reportAuthenticate(true, isFirst, false, reasonCode);

		if (!AnalyticsSettings.REPORTING_ENABLED || !AnalyticsSettings.REPORT_BRAINCLOUD)
			return;
		
		reportBrainCloud(authenticate, isFirst, true, false, reasonCode);
	}

	/// <summary>
	/// Follows the same try, success and error pattern as authentication, keyed on
	/// "ReadProperties".
	/// </summary>
	public static void reportReadPropertiesTry()
	{
		bool isFirst = isFirstEvent(readProperties, false);
		UnityAnalyticsController.Instance.reportReadProperties(false, isFirst);

		if (!AnalyticsSettings.REPORTING_ENABLED || !AnalyticsSettings.REPORT_BRAINCLOUD)
			return;
		
		reportBrainCloud(readProperties, isFirst, false);
    }
	
	public static void reportReadPropertiesSuccess()
	{
		bool isFirst = isFirstEvent(readProperties, true, true);
		UnityAnalyticsController.Instance.reportReadProperties(true, isFirst, true);

		if (!AnalyticsSettings.REPORTING_ENABLED || !AnalyticsSettings.REPORT_BRAINCLOUD)
			return;

		reportBrainCloud(readProperties, isFirst, true, true);
	}
	
	public static void reportReadPropertiesError(int status, int reasonCode)
	{
		bool isFirst = isFirstEvent(readProperties, true);
		UnityAnalyticsController.Instance.reportReadProperties(true, isFirst, false, reasonCode);

		if (!AnalyticsSettings.REPORTING_ENABLED || !AnalyticsSettings.REPORT_BRAINCLOUD)
			return;
		
		reportBrainCloud(readProperties, isFirst, true, false, reasonCode);
	}

	/// <summary>
	/// Follows the same pattern keyed on "ReadFiles"; for example, the try counter key is
	/// "BrainCloudReadFiles__Try".
	/// </summary>
	public static void reportReadFilesTry()
    {
		bool isFirst = isFirstEvent(readFiles, false);
		UnityAnalyticsController.Instance.reportReadFiles(false, isFirst);

		if (!AnalyticsSettings.REPORTING_ENABLED || !AnalyticsSettings.REPORT_BRAINCLOUD)
			return;

		reportBrainCloud(readFiles, isFirst, false);
	}
	
	public static void reportReadFilesSuccess()
	{
		bool isFirst = isFirstEvent(readFiles, true, true);
		UnityAnalyticsController.Instance.reportReadFiles(true, isFirst, true);

		if (!AnalyticsSettings.REPORTING_ENABLED || !AnalyticsSettings.REPORT_BRAINCLOUD)
			return;

		reportBrainCloud(readFiles, isFirst, true, true);
	}
	
	public static void reportReadFilesError(int status, int reasonCode)
	{
		bool isFirst = isFirstEvent(readFiles, true);
		UnityAnalyticsController.Instance.reportReadFiles(true, isFirst, false, reasonCode);

		if (!AnalyticsSettings.REPORTING_ENABLED || !AnalyticsSettings.REPORT_BRAINCLOUD)
			return;
		
		reportBrainCloud(readFiles, isFirst, true, false, reasonCode);
	}

	/// <summary>
	/// Email authentication keeps its own counters, apart from plain authentication, because its
	/// event name differs.
	/// </summary>
	public static void reportAuthenticateEmailTry()
	{
		bool isFirst = isFirstEvent(authenticateEmail, false);
		UnityAnalyticsController.Instance.reportAuthenticateEmail(false, isFirst);

		if (!AnalyticsSettings.REPORTING_ENABLED || !AnalyticsSettings.REPORT_BRAINCLOUD)
			return;
		
		reportBrainCloud(authenticateEmail, isFirst, false);
    }
	
	public static void reportAuthenticateEmailSuccess()
	{
		bool isFirst = isFirstEvent(authenticateEmail, true, true);
		UnityAnalyticsController.Instance.reportAuthenticateEmail(true, isFirst, true);

		if (!AnalyticsSettings.REPORTING_ENABLED || !AnalyticsSettings.REPORT_BRAINCLOUD)
			return;
		
		reportBrainCloud(authenticateEmail, isFirst, true, true);
	}
	
	public static void reportAuthenticateEmailError(int status, int reasonCode)
	{
		bool isFirst = isFirstEvent(authenticateEmail, true);
		UnityAnalyticsController.Instance.reportAuthenticateEmail(true, isFirst, false, reasonCode);

		if (!AnalyticsSettings.REPORTING_ENABLED || !AnalyticsSettings.REPORT_BRAINCLOUD)
			return;
		
		reportBrainCloud(authenticateEmail, isFirst, true, false, reasonCode);
	}

	/// <summary>
	/// Account upgrade events are keyed on "UpgradeAccount".
	/// </summary>
	public static void reportUpgradeAccountTry()
    {
		bool isFirst = isFirstEvent(upgrade, false);
		UnityAnalyticsController.Instance.reportUpgradeAccount(false, isFirst);

		if (!AnalyticsSettings.REPORTING_ENABLED || !AnalyticsSettings.REPORT_BRAINCLOUD)
			return;

		reportBrainCloud(upgrade, isFirst, false);
	}
	
	public static void reportUpgradeAccountSuccess()
	{
		bool isFirst = isFirstEvent(upgrade, true, true);
		UnityAnalyticsController.Instance.reportUpgradeAccount(true, isFirst, true);

		if (!AnalyticsSettings.REPORTING_ENABLED || !AnalyticsSettings.REPORT_BRAINCLOUD)
			return;
		
		reportBrainCloud(upgrade, isFirst, true, true);
	}
	
	public static void reportUpgradeAccountError(int status, int reasonCode)
	{
		bool isFirst = isFirstEvent(upgrade, true);
		UnityAnalyticsController.Instance.reportUpgradeAccount(true, isFirst, false, reasonCode);

		if (!AnalyticsSettings.REPORTING_ENABLED || !AnalyticsSettings.REPORT_BRAINCLOUD)
			return;
		
		reportBrainCloud(upgrade, isFirst, true, false, reasonCode);
	}

	/// <summary>
	/// Account merge events are keyed on "MergeAccount".
	/// </summary>
	public static void reportMergeAccountTry()
	{
		bool isFirst = isFirstEvent(merge, false);
		UnityAnalyticsController.Instance.reportMergeAccount(false, isFirst);

		if (!AnalyticsSettings.REPORTING_ENABLED || !AnalyticsSettings.REPORT_BRAINCLOUD)
			return;
		
		reportBrainCloud(merge, isFirst, false);
    }
	
	public static void reportMergeAccountSuccess()
	{
		bool isFirst = isFirstEvent(merge, true, true);
		UnityAnalyticsController.Instance.reportMergeAccount(true, isFirst, true);

		if (!AnalyticsSettings.REPORTING_ENABLED || !AnalyticsSettings.REPORT_BRAINCLOUD)
			return;
		
		reportBrainCloud(merge, isFirst, true, true);
	}
	
	public static void reportMergeAccountError(int status, int reasonCode)
	{
		bool isFirst = isFirstEvent(merge, true);
		UnityAnalyticsController.Instance.reportMergeAccount(true, isFirst, false, reasonCode);

		if (!AnalyticsSettings.REPORTING_ENABLED || !AnalyticsSettings.REPORT_BRAINCLOUD)
			return;
		
		reportBrainCloud(merge, isFirst, true, false, reasonCode);
	}

	/// <summary>
	/// Logout events are keyed on "Logout"; the error variant is reportLogutError below.
	/// </summary>
	public static void reportLogoutTry()
    {
		bool isFirst = isFirstEvent(logout, false);
		UnityAnalyticsController.Instance.reportLogout(false, isFirst);

		if (!AnalyticsSettings.REPORTING_ENABLED || !AnalyticsSettings.REPORT_BRAINCLOUD)
			return;
		
		reportBrainCloud(logout, isFirst, false);
    }
	
	public static void reportLogoutSuccess()
	{
		bool isFirst = isFirstEvent(logout, true, true);
		UnityAnalyticsController.Instance.reportLogout(true, isFirst, true);

		if (!AnalyticsSettings.REPORTING_ENABLED || !AnalyticsSettings.REPORT_BRAINCLOUD)
			return;
		
		reportBrainCloud(logout, isFirst, true, true);
	}
	
	public static void reportLogutError(int status, int reasonCode)
	{
		bool isFirst = isFirstEvent(logout, true);
		UnityAnalyticsController.Instance.reportLogout(true, isFirst, false, reasonCode);

		if (!AnalyticsSettings.REPORTING_ENABLED || !AnalyticsSettings.REPORT_BRAINCLOUD)
			return;
		
		reportBrainCloud(logout, isFirst, true, false, reasonCode);
	}

	/// <summary>
	/// Builds the same key that reportBrainCloud builds and only reads it. It returns true when the
	/// stored count is 0. For example, ("Authenticate", true, false) reads
	/// "BrainCloudAuthenticate__Fail".
	/// </summary>
	private static bool isFirstEvent(string eventName, bool isResult, bool isSuccess = false)
	{
		string resultString = "Try";
		
		if(isResult)
		{
			// isSuccess is only looked at when isResult is true, so a try always maps to "Try".
			resultString = (isSuccess) ? "Success" : "Fail";
		}
		
		string actionCode = brainCloudTag + eventName + "__" + resultString;
		return PrefsKeysAnalytics.getEventsReported(actionCode) == 0;
	}

	/// <summary>
	/// Sends the hits for one event phase and advances its counter. The key must match isFirstEvent
	/// exactly, or first-time detection would never turn false.
	/// </summary>
	private static void reportBrainCloud(string eventName, bool isFirst, bool isResult, bool isSuccess = false, int reasonCode = 0)
	{
		string resultString = "Try";

		if(isResult)
		{
			resultString = (isSuccess) ? "Success" : "Fail";
		}

		string actionCode = brainCloudTag+eventName+"__"+resultString;
		// Adds 1 to the counter whether or not any hit below is sent, so the next isFirstEvent
		// call for this key returns false.
		PrefsKeysAnalytics.addEventsReported(actionCode, 1);

		if(isFirst)
		{
			// The once-only hit has the action eventName+"First" and the phase as its label, for
			// example action "ReadFilesFirst" with label "Success".
			AnalyticsController.SendEventHitToGoogleAnalytics(brainCloudTag,eventName+first,resultString, 1);
		}

		// When REPORT_BRAINCLOUD_NEXT_ATTEMPTS is on, this per-phase hit goes out on every call,
		// including the first one.
		if(AnalyticsSettings.REPORT_BRAINCLOUD_NEXT_ATTEMPTS)
		{
			AnalyticsController.SendEventHitToGoogleAnalytics(brainCloudTag,eventName+resultString,resultString, 1);

			// Only failed results send the reason hit, and only when REPORT_BRAINCLOUD_ERRORS is
			// also on. reasonCode 40 gives the label "reason 40", and a try or success never sends
			// it.
			if(isResult && !isSuccess && AnalyticsSettings.REPORT_BRAINCLOUD_ERRORS)
			{
				AnalyticsController.SendEventHitToGoogleAnalytics(brainCloudTag,eventName+resultString+"Errors","reason "+reasonCode, 1);
			}
		}
	}
}
