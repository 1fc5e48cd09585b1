/*
 * Persists the purchases that await verification as one JSON array string in PlayerPrefs. Every
 * read parses the whole string into SinglePurchaseToVerify objects. Every change reads the list,
 * replaces or removes one entry and writes the whole list back, so no state stays in memory
 * between calls. Lookups identify a record by timestamp and product id, while adding a purchase
 * matches by timestamp alone. The setters do nothing when no record matches.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using LitJson;

public class PurchasesToVerify
{
    /// <summary>
    /// The PlayerPrefs key that holds the whole list; data saved under a different key is never
    /// read.
    /// </summary>
    public static string purchasesToVerifyKey = "doObczajenia";
    /// <summary>
    /// JSON key names for each record's fields; reading needs all nine to be present.
    /// </summary>
    public static string productIdJsonKey = "productId";
    public static string receiptJsonKey = "receipt";
    public static string verifyIterationJsonKey = "verifyIteration";
    public static string hasGivenResourcesJsonKey = "hasGivenResources";
    public static string hasReceivedResponseJsonKey = "hasReceivedResponse";
    public static string duringVerificationJsonKey = "duringVerification";
    public static string timestampJsonKey = "timestamp";
    public static string tokenJsonKey = "token";
    public static string order_idJsonKey = "order_id";

    /// <summary>
    /// Creates or updates the record for a new purchase with verifyIteration 1, no resources given,
    /// no reply received, and marked in flight.
    /// </summary>
    public static void addInitialPurchaseToVerify(string productId, string receipt, string timestamp, string token, string order_id)
    {
        string savedPurchasesString = string.Empty;
        JsonData jsonData = new JsonData();
        JsonData exampleJsonData = new JsonData("{\"dummy\":10}");
        jsonData.Add(exampleJsonData);
        jsonData.Add(exampleJsonData);
        // A non-empty saved list replaces the starting JsonData, so the new record joins the
        // existing ones.
        savedPurchasesString = PlayerPrefs.GetString(PurchasesToVerify.purchasesToVerifyKey, string.Empty);
        if (!savedPurchasesString.Equals(string.Empty))
        {
            jsonData = JsonMapper.ToObject(savedPurchasesString);
        }

        Debug.Log("add purchase to verify");
        // Matching by timestamp here means a repeated call for the same purchase resets its fields
        // instead of adding a duplicate.
        jsonData = addOrUpdatePurchaseToJsonList(productId, receipt, 1, false, false, true, jsonData, timestamp, token, order_id);
        PlayerPrefs.SetString(PurchasesToVerify.purchasesToVerifyKey, jsonData.ToJson());

        Debug.Log("Added initial purchase to verify (product id : " + productId + ")");
        Debug.Log("Added initial purchase to verify (token length : " + (token == null ? 0 : token.Length) + ")");
        Debug.Log("Added initial purchase to verify (order id : " + order_id + ")");
    }

    /// <summary>
    /// getPurchasesToVerify reads an empty string back as an empty list.
    /// </summary>
    public static void clearAllPurchasesToVerify()
    {
        PlayerPrefs.SetString(PurchasesToVerify.purchasesToVerifyKey, string.Empty);
    }

    /// <summary>
    /// Each setter follows the same steps: find, change, overwrite; none of them acts when
    /// getPurchase finds no record.
    /// </summary>
    public static void incrementVerifyIteriation(string productId, string receipt, string timestamp)
    {
        SinglePurchaseToVerify singlePurchase = getPurchase(productId, receipt, timestamp);

        if (singlePurchase != null)
        {
            singlePurchase.verifyIteration++;
            overwritePurchase(singlePurchase);
        }
    }

    public static void setDuringVerification(string productId, string receipt, bool _duringVerification, string timestamp)
    {
        SinglePurchaseToVerify singlePurchase = getPurchase(productId, receipt, timestamp);

        if (singlePurchase != null)
        {
            singlePurchase.duringVerification = _duringVerification;
            overwritePurchase(singlePurchase);
        }
    }

    public static void setHasReceivedResponse(string productId, string receipt, bool _hasReceivedResponse, string timestamp)
    {
        SinglePurchaseToVerify singlePurchase = getPurchase(productId, receipt, timestamp);

        if (singlePurchase != null)
        {
            singlePurchase.hasReceivedResponse = _hasReceivedResponse;
            overwritePurchase(singlePurchase);
        }
    }

    public static void setHasGivenResources(string productId, string receipt, bool _hasGivenResources, string timestamp)
    {
        SinglePurchaseToVerify singlePurchase = getPurchase(productId, receipt, timestamp);

        if (singlePurchase != null)
        {
            singlePurchase.hasGivenResources = _hasGivenResources;
            overwritePurchase(singlePurchase);
        }
    }

    public static SinglePurchaseToVerify getPurchase(string productId, string receipt, string timestamp)
    {
        List<SinglePurchaseToVerify> purchasesToVerify = getPurchasesToVerify();

        for (int i = 0; i < purchasesToVerify.Count; i++)
        {
            // The first record with an equal timestamp and product id wins, and the receipt is
            // ignored. The result is a new object parsed from storage, so changes to it take
            // effect only when overwritePurchase saves them.
            if (purchasesToVerify[i].timestamp.Equals(timestamp) && purchasesToVerify[i].productId.Equals(productId))
            {
                return purchasesToVerify[i];
            }
        }

        Debug.Log("GET PURCHASE RETURNED NULL");
        return null;
    }

    /// <summary>
    /// Parses the list again, replaces the entry at the matching index and writes every entry back;
    /// does nothing if the record is gone.
    /// </summary>
    private static void overwritePurchase(SinglePurchaseToVerify singlePurchase)
    {
        List<SinglePurchaseToVerify> purchasesToVerify = getPurchasesToVerify();
        int purchaseIndex = getPurchaseIndex(singlePurchase.productId, singlePurchase.receipt, singlePurchase.timestamp);
        if (purchaseIndex >= 0)
        {
            purchasesToVerify[purchaseIndex] = singlePurchase;
            overwritePurchasesToVerify(purchasesToVerify);
        }
    }

    /// <summary>
    /// Uses the same match rule as getPurchase; returns -1 when nothing matches.
    /// </summary>
    private static int getPurchaseIndex(string productId, string receipt, string timestamp)
    {
        List<SinglePurchaseToVerify> purchasesToVerify = getPurchasesToVerify();

        for (int i = 0; i < purchasesToVerify.Count; i++)
        {
            if (purchasesToVerify[i].timestamp.Equals(timestamp) && purchasesToVerify[i].productId.Equals(productId))
            {
                return i;
            }
        }

        return -1;
    }

    /// <summary>
    /// Removes matching records and then rewrites the list even when nothing matched.
    /// </summary>
    public static void removePurchaseFromVerification(string productId, string receipt, string timestamp)
    {
        string savedPurchasesString = string.Empty;
        JsonData jsonData = new JsonData();
        savedPurchasesString = PlayerPrefs.GetString(PurchasesToVerify.purchasesToVerifyKey, string.Empty);

        List<SinglePurchaseToVerify> purchasesToVerify = getPurchasesToVerify();

        for (int i = 0; i < purchasesToVerify.Count; i++)
        {
            if (purchasesToVerify[i].timestamp.Equals(timestamp) && purchasesToVerify[i].productId.Equals(productId))
            {
                Debug.Log("Removing from retry purchase " + purchasesToVerify[i].productId + ", timestamp : " + purchasesToVerify[i].timestamp);
                purchasesToVerify.RemoveAt(i);
            }
        }

        overwritePurchasesToVerify(purchasesToVerify);
    }

    /// <summary>
    /// Writes each non-null entry as an object with the nine keys and replaces the stored string;
    /// null entries are dropped.
    /// </summary>
    private static void overwritePurchasesToVerify(List<SinglePurchaseToVerify> purchasesToVerify)
    {
        JsonData doObczajeniaList = new JsonData();

        for (int i = 0; i < purchasesToVerify.Count; i++)
        {
            if (purchasesToVerify[i] != null)
            {
                JsonData singlePurchase = new JsonData();
                singlePurchase[receiptJsonKey] = purchasesToVerify[i].receipt;
                singlePurchase[productIdJsonKey] = purchasesToVerify[i].productId;
                singlePurchase[verifyIterationJsonKey] = purchasesToVerify[i].verifyIteration;
                singlePurchase[duringVerificationJsonKey] = purchasesToVerify[i].duringVerification;
                singlePurchase[hasGivenResourcesJsonKey] = purchasesToVerify[i].hasGivenResources;
                singlePurchase[hasReceivedResponseJsonKey] = purchasesToVerify[i].hasReceivedResponse;
                singlePurchase[timestampJsonKey] = purchasesToVerify[i].timestamp;
                singlePurchase[tokenJsonKey] = purchasesToVerify[i].token;
                singlePurchase[order_idJsonKey] = purchasesToVerify[i].order_id;
                doObczajeniaList.Add(singlePurchase);
            }
        }

        PlayerPrefs.SetString(PurchasesToVerify.purchasesToVerifyKey, doObczajeniaList.ToJson());
    }

    /// <summary>
    /// Returns an empty list when the stored string is empty or missing, and when the stored JSON
    /// is neither an object nor an array.
    /// </summary>
    public static List<SinglePurchaseToVerify> getPurchasesToVerify()
    {
        List<SinglePurchaseToVerify> purchasesToVerify = new List<SinglePurchaseToVerify>();
        string savedPurchasesString = PlayerPrefs.GetString(PurchasesToVerify.purchasesToVerifyKey, string.Empty);

        if (savedPurchasesString.Equals(string.Empty))
        {
            return purchasesToVerify;
        }

        JsonData savedPurchasesJsonData = JsonMapper.ToObject(savedPurchasesString);

        if (!savedPurchasesJsonData.IsObject)
        {
            if (!savedPurchasesJsonData.IsArray)
            {
                return purchasesToVerify;
            }
        }

        // Entries missing any of the nine keys are skipped instead of failing the whole list.
        for (int i = 0; i < savedPurchasesJsonData.Count; i++)
        {
            if (BrainCloudJsonHelper.JsonDataContainsKey(savedPurchasesJsonData[i], productIdJsonKey)
                && BrainCloudJsonHelper.JsonDataContainsKey(savedPurchasesJsonData[i], receiptJsonKey)
                && BrainCloudJsonHelper.JsonDataContainsKey(savedPurchasesJsonData[i], verifyIterationJsonKey)
                && BrainCloudJsonHelper.JsonDataContainsKey(savedPurchasesJsonData[i], hasGivenResourcesJsonKey)
                && BrainCloudJsonHelper.JsonDataContainsKey(savedPurchasesJsonData[i], hasReceivedResponseJsonKey)
                && BrainCloudJsonHelper.JsonDataContainsKey(savedPurchasesJsonData[i], duringVerificationJsonKey)
                && BrainCloudJsonHelper.JsonDataContainsKey(savedPurchasesJsonData[i], timestampJsonKey)
                && BrainCloudJsonHelper.JsonDataContainsKey(savedPurchasesJsonData[i], tokenJsonKey)
                && BrainCloudJsonHelper.JsonDataContainsKey(savedPurchasesJsonData[i], order_idJsonKey))
            {
                int int_verifyIteration = -1;
                bool bool_hasGivenResources = false;
                bool bool_hasReceivedResponse = false;
                bool bool_duringVerification = true;

                // Values are read through ToJson, so a stored 2 gives "2" and true gives "true".
                // When parsing fails, TryParse sets its out value to 0 or false, so the starting
                // values -1 and true never survive.
                int.TryParse(savedPurchasesJsonData[i][verifyIterationJsonKey].ToJson(), out int_verifyIteration);
                bool.TryParse(savedPurchasesJsonData[i][hasGivenResourcesJsonKey].ToJson(), out bool_hasGivenResources);
                bool.TryParse(savedPurchasesJsonData[i][hasReceivedResponseJsonKey].ToJson(), out bool_hasReceivedResponse);
                bool.TryParse(savedPurchasesJsonData[i][duringVerificationJsonKey].ToJson(), out bool_duringVerification);

                // ToJson returns string fields with quotes, and deserializeReceipt removes them.
                SinglePurchaseToVerify singlePurchase = new SinglePurchaseToVerify(deserializeReceipt(savedPurchasesJsonData[i][productIdJsonKey].ToJson()), deserializeReceipt(savedPurchasesJsonData[i][receiptJsonKey].ToJson()), int_verifyIteration, bool_hasGivenResources, bool_hasReceivedResponse, bool_duringVerification, deserializeReceipt(savedPurchasesJsonData[i][timestampJsonKey].ToJson()), deserializeReceipt(savedPurchasesJsonData[i][tokenJsonKey].ToJson()), deserializeReceipt(savedPurchasesJsonData[i][order_idJsonKey].ToJson()));
                purchasesToVerify.Add(singlePurchase);
            }
        }

        return purchasesToVerify;
    }

    /// <summary>
    /// Works on the raw JsonData list. The last entry whose timestamp matches is updated in place;
    /// otherwise a new entry is appended. Every field is overwritten with the given values.
    /// </summary>
    private static JsonData addOrUpdatePurchaseToJsonList(string productId, string receipt, int verifyIteration, bool hasGivenResources, bool hasReceivedResponse, bool duringVerification, JsonData purchaseList, string timestamp, string token, string order_id)
    {
        int existingPurchaseIndex = -1;
        JsonData singlePurchase = null;

        if (purchaseList.Count > 0)
        {
            for (int i = 0; i < purchaseList.Count; i++)
            {
                if (BrainCloudJsonHelper.JsonDataContainsKey(purchaseList[i], timestampJsonKey)
                    && (deserializeReceipt(purchaseList[i][timestampJsonKey].ToJson()).Equals(timestamp)))
                {
                    Debug.Log("Existing purchase update : " + receipt + "/n receipt length : " + receipt.Length + "/n timestamp : " + timestamp);
                    singlePurchase = purchaseList[i];
                    existingPurchaseIndex = i;
                }
            }
        }

        if (singlePurchase == null)
        {
            singlePurchase = new JsonData();
            Debug.Log("Adding new purchase to verify (receipt : " + receipt + ")");
        }

        singlePurchase[productIdJsonKey] = productId;
        singlePurchase[receiptJsonKey] = receipt;
        singlePurchase[verifyIterationJsonKey] = verifyIteration;
        singlePurchase[hasGivenResourcesJsonKey] = hasGivenResources;
        singlePurchase[hasReceivedResponseJsonKey] = hasReceivedResponse;
        singlePurchase[duringVerificationJsonKey] = duringVerification;
        singlePurchase[timestampJsonKey] = timestamp;
        singlePurchase[tokenJsonKey] = token;
        singlePurchase[order_idJsonKey] = order_id;

        // Writing back at the same index keeps the entry's position in the list.
        if (existingPurchaseIndex >= 0)
        {
            purchaseList[existingPurchaseIndex] = singlePurchase;
        }
        else
        {
            purchaseList.Add(singlePurchase);
        }

        return purchaseList;
    }

    /// <summary>
    /// Turns a ToJson string value back into plain text: escaped \n and \r become real line breaks
    /// and every double quote is dropped, so "abc" with its quotes becomes abc.
    /// </summary>
    private static string deserializeReceipt(string input)
    {
        input = input.Replace("\\n", "\n");
        input = input.Replace("\\r", "\r");
        input = input.Replace("\"", string.Empty);
        return input;
    }
}
