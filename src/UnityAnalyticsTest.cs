using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Cloud.Analytics;

/// <summary>
/// Sample setup that sends fixed demo values on every Start; a real project ID must replace the
/// placeholder.
/// </summary>
public class UnityAnalyticsTest : MonoBehaviour {

	// Use this for initialization
	void Start () {
        UnityEngine.Cloud.Analytics.UnityAnalytics.StartSDK("YOUR_UNITY_ANALYTICS_PROJECT_ID");

        // custom event
        Dictionary<string, object> parameters_dic = new Dictionary<string, object> { { "potions", (int)5 }, { "coins", (int)100 }, { "activeWeapon", "Weapon_102" } };
        UnityEngine.Cloud.Analytics.UnityAnalytics.CustomEvent("gameOver", parameters_dic);

        // transaction

        // the receipt of the transaction
        var receipt = "12345abcde";

        // the price in local currency
        var localPrice = 0.99m;

        // the ISO-4217 currency name
        var currency = "USD";

        // an optional description of the purchased product
        string productId = null;

        // an optional game-specific description of the transaction type
        string transactionType = null;

        // Price is a decimal in local currency; product ID and transaction type may be null.
        UnityEngine.Cloud.Analytics.UnityAnalytics.Transaction (receipt, localPrice, currency, productId, transactionType);

        Gender gender = Gender.Female;
        UnityAnalytics.SetUserGender(gender);

        int birthYear = 2014;
        UnityAnalytics.SetUserBirthYear(birthYear);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
