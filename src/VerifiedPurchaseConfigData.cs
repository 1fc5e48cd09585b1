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
	/// Whether a backend error or timeout gives the bought resources unverified; only the remote
	/// setting turns it on.
	/// </summary>
	public static bool BC_ERROR_ADD_RESOURCES = false;
	public static bool FRAUD_ADD_RESOURCES = false;
	public static bool FRAUD_MARK_AS_HACKER = true;
	/// <summary>
	/// Seconds between attempts to authenticate again before a retried verification.
	/// </summary>
	public static int RETRY_AUTHENTICATE_TIMEOUT = 10;
	public static int MAX_VERIFICATION_RETRY_ATTEMPTS = 3;
}
