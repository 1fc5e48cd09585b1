using UnityEngine;

/// <summary>
/// How in-app purchases are verified with the backend and what happens on timeouts, errors and
/// fraud. Remote config overwrites these ("INAPPVERIVICATION_*" keys).
/// </summary>
public static class VerifiedPurchaseConfigData
{
	public static bool IAP_VERIFICATION_ENABLED = true;
	/// <summary>
	/// Seconds to wait for the verification answer.
	/// </summary>
	public static int NO_RESPONSE_TIMEOUT = 30;
	public static bool TREAT_TIMEOUT_AS_FRAUD = false;
	public static bool TREAT_ALL_UNKNOWN_ERRORS_AS_FRAUD = false;
	/// <summary>
	/// A backend error is not the player's fault, so the bought resources are given.
	/// </summary>
	public static bool BC_ERROR_ADD_RESOURCES = true;
	public static bool FRAUD_ADD_RESOURCES = false;
	public static bool FRAUD_MARK_AS_HACKER = true;
	/// <summary>
	/// Seconds between attempts to authenticate again before a retried verification.
	/// </summary>
	public static int RETRY_AUTHENTICATE_TIMEOUT = 10;
	public static int MAX_VERIFICATION_RETRY_ATTEMPTS = 3;
}
