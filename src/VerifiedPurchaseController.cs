/*
 * Provides static hooks for each stage of in-app purchase verification, mostly passing them on to
 * AnalyticsController with the pack's cost rounded to a whole number. A verified purchase also
 * updates purchase counters and totals in PrefsKeysMain and turns ads off. A verified fraud can
 * flag the player through HackerDetector when the config switch is on.
 */
using UnityEngine;

public static class VerifiedPurchaseController 
{

	public static void PurchaseSuccessfull(bool isLoggedInToBrainCloud, bool isEmail, string emailOrID)
	{
		AnalyticsController.reportPurchaseSuccessful(isLoggedInToBrainCloud, isEmail);
	}


	public static void TryVerify(bool isLoggedInToBrainCloud, bool isEmail, string emailOrID, string inappID, int verifyIterationForThisInapp)
	{
		// The cost is rounded with Mathf.RoundToInt, so 4.99 is reported as 5.
		AnalyticsController.reportVerificationAttempt(inappID, verifyIterationForThisInapp, Mathf.RoundToInt(InAppValues.getCost(inappID)), isLoggedInToBrainCloud, isEmail);
	}

	public static void NoResponseTimeout(bool isLoggedInToBrainCloud, bool isEmail, string emailOrID, string inappID, int verifyIterationForThisInapp)
	{
		UnverifiedInapp(isLoggedInToBrainCloud, isEmail, emailOrID, inappID, verifyIterationForThisInapp, true);
		
		AnalyticsController.reportVerificationTimeout(inappID, verifyIterationForThisInapp, Mathf.RoundToInt(InAppValues.getCost(inappID)), isLoggedInToBrainCloud, isEmail);
	}


	public static void VerificationError(bool isLoggedInToBrainCloud, bool isEmail, string emailOrID, string inappID, int verifyIterationForThisInapp, int errorStatus, int reasonCode, bool isKnownError, bool hasGivenResources)
	{

		// Unknown errors are only reported and are not passed on to UnverifiedInapp.
		if(isKnownError)
		{
			UnverifiedInapp(isLoggedInToBrainCloud, isEmail, emailOrID, inappID, verifyIterationForThisInapp, true);
		}
		
		AnalyticsController.reportVerificationError(inappID, errorStatus, reasonCode, verifyIterationForThisInapp, Mathf.RoundToInt(InAppValues.getCost(inappID)), isLoggedInToBrainCloud, isEmail);
	}


	public static void VerifiedInapp(bool isLoggedInToBrainCloud, bool isEmail, string emailOrID, string inappID, string receipt, int verifyIterationForThisInapp, bool hasGivenResources, bool isFromFirstOffer = false, bool isCheaperInapp = true, float timeInSeconds = 0)
	{
		StaticHelpers.Log("REPORT1. VERIFIED INAPP");
		Debug.Log("try report verified in app " + inappID);
		string name = InAppValues.getName(inappID);
		float cost = InAppValues.getCost(inappID);
		int gold = InAppValues.getGold(inappID);
		int gems = InAppValues.getGems(inappID);
		
		//Analytics first inapp verified !
		if(PrefsKeysMain.getinapsVerifiedBought(0) == 0)
		{
			AnalyticsController.reportFirstInapp(name, true);
		}

		PrefsKeysMain.setAdsEnabled(false);
		PrefsKeysMain.addinapsVerifiedBought(1);
		PrefsKeysMain.setLastinappVerifiedValue(cost);
		PrefsKeysMain.addinapsVerifiedValue(cost);
		PrefsKeysMain.setPurchaseMadeSinceLastInappVerified(false);
		PrefsKeysMain.setPurchaseMadeSinceLastInapp(false);
		// Saves the play time at the moment of verification, taken from the same total that
		// HackerDetector reads.
		PrefsKeysMain.setLastinappVerifiedGameplayTime(PrefsKeysMain.getTotalTimePlayed());

		AnalyticsController.reportVerifiedInapp(name, Mathf.RoundToInt(cost), Application.loadedLevelName, cost, verifyIterationForThisInapp, isLoggedInToBrainCloud, isEmail, receipt);

		if(isFromFirstOffer)
		{
			FirstOfferAnalytics.specialOfferVerifiedInapp(isCheaperInapp, timeInSeconds);
		}
	}

	public static void UnverifiedInapp(bool isLoggedInToBrainCloud, bool isEmail, string emailOrID, string inappID, int verifyIterationForThisInapp, bool hasGivenResources)
	{
	}

	public static void VerifiedFraud(bool isLoggedInToBrainCloud, bool isEmail, string emailOrID, string inappID, int verifyIterationForThisInapp, int errorStatus, int reasonCode, bool hasGivenResources)
	{
		AnalyticsController.reportVerifiedFraud(inappID, Mathf.RoundToInt(InAppValues.getCost(inappID)), Application.loadedLevelName, InAppValues.getCost(inappID), errorStatus, reasonCode, verifyIterationForThisInapp, isLoggedInToBrainCloud, isEmail);

		// Passes fromInapp as true, so the hacker report shows the flag came from purchase
		// verification.
		if(VerifiedPurchaseConfigData.FRAUD_MARK_AS_HACKER)
		{
			//Set player as hacker , because he has tried to fraud
			HackerDetector.setPlayerIsHacker(true);
		}
	}



}
