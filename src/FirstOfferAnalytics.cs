/*
 * Sends Google Analytics hits for a special offer at four points: when it is displayed, when its
 * button is clicked, when buy is clicked and when an in-app purchase is verified. Each hit is
 * labelled "FirstPurchase" or "RepeatPurchase" and is sent twice: once as a count and once with
 * "_Time" carrying the rounded seconds since start. A stored counter per action adds "_First" and
 * "_FirstTime" hits the first time that action is reported. Three of the methods return early when
 * REPORT_FIRST_OFFER is off, but specialOfferVerifiedInapp has no such check.
 */
using UnityEngine;
using System.Security.Cryptography;
using System.Xml.Serialization;

public class FirstOfferAnalytics : MonoBehaviour
{
    /// <summary>
    /// firstOffer is the category of every hit. The other four constants are the actions and also
    /// suffixes of the counter keys.
    /// </summary>
    private const string firstOffer = "FirstOffer";
	private const string displayed = "displayed";
	private const string buttonClicked = "buttonClicked";
	private const string buyClicked = "buyClicked";
	private const string verifiedInapp = "verifiedInapp";

	public static void specialOfferVerifiedInapp(bool isFirstInapp, float timeFromStartInSeconds)
	{
		string label = (isFirstInapp) ? "FirstPurchase" : "RepeatPurchase";
		AnalyticsController.SendEventHitToGoogleAnalytics(firstOffer,verifiedInapp, label, 1);
		AnalyticsController.SendEventHitToGoogleAnalytics(firstOffer,verifiedInapp, label+"_Time", Mathf.RoundToInt(timeFromStartInSeconds));

		// The key holds only the action, not the label, so the "_First" hits fire once per action,
		// whichever purchase label is current at that moment.
		if(PrefsKeysAnalytics.addEventsReported("FirstOffer"+verifiedInapp) == 1)
		{
			AnalyticsController.SendEventHitToGoogleAnalytics(firstOffer, verifiedInapp, label+"_First", 1);
			// With timeFromStartInSeconds 95.4 and isFirstInapp true, this sends label
			// "FirstPurchase_FirstTime" with value 95.
			AnalyticsController.SendEventHitToGoogleAnalytics(firstOffer, verifiedInapp, label+"_FirstTime", Mathf.RoundToInt(timeFromStartInSeconds));
		}
	}

	public static void specialOfferButtonClicked(bool isFirstInapp, float timeFromStartInSeconds)
	{
		if(!AnalyticsSettings.REPORT_FIRST_OFFER)
			return;
		
		string label = (isFirstInapp) ? "FirstPurchase" : "RepeatPurchase";
		AnalyticsController.SendEventHitToGoogleAnalytics(firstOffer,buttonClicked, label, 1);
		AnalyticsController.SendEventHitToGoogleAnalytics(firstOffer,buttonClicked, label+"_Time", Mathf.RoundToInt(timeFromStartInSeconds));

		// The counter key "FirstOfferbuttonClicked" is kept apart from the other actions, so each
		// action has its own first-time hits.
		if(PrefsKeysAnalytics.addEventsReported("FirstOffer"+buttonClicked) == 1)
		{
			AnalyticsController.SendEventHitToGoogleAnalytics(firstOffer, buttonClicked, label+"_First", 1);
			AnalyticsController.SendEventHitToGoogleAnalytics(firstOffer, buttonClicked, label+"_FirstTime", Mathf.RoundToInt(timeFromStartInSeconds));
		}
	}

	public static void SpecialOfferDisplayed(bool isFirstInapp, float timeFromStartInSeconds)
	{
		if(!AnalyticsSettings.REPORT_FIRST_OFFER)
			return;
		
		string label = (isFirstInapp) ? "FirstPurchase" : "RepeatPurchase";
		AnalyticsController.SendEventHitToGoogleAnalytics(firstOffer,displayed, label, 1);
		AnalyticsController.SendEventHitToGoogleAnalytics(firstOffer,displayed, label+"_Time", Mathf.RoundToInt(timeFromStartInSeconds));

		// The first display is reported once in total, not once per purchase label.
		if(PrefsKeysAnalytics.addEventsReported("FirstOffer"+displayed) == 1)
		{
			AnalyticsController.SendEventHitToGoogleAnalytics(firstOffer,displayed, label+"_First", 1);
			AnalyticsController.SendEventHitToGoogleAnalytics(firstOffer,displayed, label+"_FirstTime", Mathf.RoundToInt(timeFromStartInSeconds));
		}
	}

	public static void SpecialOfferBuyClicked(bool isFirstInapp, float timeFromStartInSeconds)
	{
		if(!AnalyticsSettings.REPORT_FIRST_OFFER)
			return;
		
		string label = (isFirstInapp) ? "FirstPurchase" : "RepeatPurchase";
		AnalyticsController.SendEventHitToGoogleAnalytics(firstOffer,buyClicked, label, 1);
		AnalyticsController.SendEventHitToGoogleAnalytics(firstOffer,buyClicked, label+"_Time", Mathf.RoundToInt(timeFromStartInSeconds));

		// This matches the other actions: the first hits are sent only when the counter call
		// returns 1.
		if(PrefsKeysAnalytics.addEventsReported("FirstOffer"+buyClicked) == 1)
		{
			AnalyticsController.SendEventHitToGoogleAnalytics(firstOffer, buyClicked, label+"_First", 1);
			AnalyticsController.SendEventHitToGoogleAnalytics(firstOffer, buyClicked, label+"_FirstTime", Mathf.RoundToInt(timeFromStartInSeconds));
		}
	}
}
