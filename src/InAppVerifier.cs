/*
 * Confirms Google Play purchases with the brainCloud product service and decides, for each reply,
 * whether the player keeps the purchased resources. TryVerify stores a new purchase through
 * PurchasesToVerify, marks it as the one the player is waiting on and sends it; the retrier sends
 * stored purchases through TryVerifyInBackground. Each send either calls ConfirmGooglePlayPurchase
 * and starts a timeout check, or, without a session, grants resources and keeps the record for a
 * later retry. The success, error and timeout paths all end in a Handle method. These methods set
 * hasReceivedResponse, report to VerifiedPurchaseController and then grant, keep for retry, remove
 * or show a popup, as the VerifiedPurchaseConfigData flags decide.
 */
using UnityEngine;
using System.Collections;

public class InAppVerifier : MonoBehaviour
{
    private static InAppVerifier instance;

    /// <summary>
    /// Finds the component in the scene or creates one on a new GameObject; the object survives
    /// scene loads.
    /// </summary>
    public static InAppVerifier Instance
    {
        get
        {
            if (instance == null)
            {
                instance = GameObject.FindObjectOfType<InAppVerifier>();
                if (instance == null)
                {
                    GameObject container = new GameObject("InAppVerifier");
                    container.AddComponent<InAppVerifier>();
                    instance = container.GetComponent<InAppVerifier>();
                }
                DontDestroyOnLoad(instance.gameObject);
            }

            return instance;
        }
    }

    /// <summary>
    /// Sends without changing currentlyProcessedInFront or adding a record, because the retrier has
    /// already flagged the stored record.
    /// </summary>
    public void TryVerifyInBackground(CloudPurchaseData response)
    {
        sendToVerification(response);
    }

    public void TryVerify(CloudPurchaseData response)
    {
        // Set before sending, so any handler reached from this send treats the purchase as the
        // front one and may show the popup.
        IapVerifyRetrier.Instance.currentlyProcessedInFront = response;
        // Creates or resets the stored record with verifyIteration 1 and marks it in flight;
        // sendToVerification reads the record's verifyIteration right after.
        PurchasesToVerify.addInitialPurchaseToVerify(response.productIdentifier, response.receipt, response.timeStamp, response.token, response.order_id);
        sendToVerification(response);

        if (InfoFeedback.Instance != null)
        {
            InfoFeedback.Instance.showLoadingBar(3f);
        }
    }

    private void sendToVerification(CloudPurchaseData response)
    {
        Debug.Log("SENT TO VERIFICATION : " + response.productIdentifier);
        // Reports the attempt with the stored attempt count before any outcome is known.
        VerifiedPurchaseController.TryVerify(BrainCloudWrapper.GetBC().Authenticated, BrainCloudConnect.Instance.IsEmailAuthenticated(), GetPlayerName(), response.productIdentifier, PurchasesToVerify.getPurchase(response.productIdentifier, response.receipt, response.timeStamp).verifyIteration);
        if (BrainCloudWrapper.GetBC().IsAuthenticated())
        {
            Debug.Log("order id length " + response.order_id.Length + " " + response.order_id);
            Debug.Log("productIdentifier length " + response.productIdentifier.Length + " " + response.productIdentifier);
            Debug.Log("token lenght " + response.token.Length);
            // The purchase is passed as the callback object and comes back as cbObject in both
            // callbacks, which cast it to CloudPurchaseData.
            BrainCloud.BrainCloudClient.Get().GetProductService().
               ConfirmGooglePlayPurchase(
                    response.order_id,
                    response.productIdentifier,
                    response.token,
                    this.OnSuccess_ReceiptValidation,
                    this.OnError_ReceiptValidation,
                    response);
            // Runs alongside the request and acts only if no handler has set hasReceivedResponse
            // on the record by the time the timeout ends.
            StartCoroutine(TimeoutCheck(response.productIdentifier, response.receipt, response.timeStamp));
        }
        else
        {
            // Without a session the purchase is granted at once and kept for retry; authentication
            // is requested so later passes can reach the server.
            BrainCloudConnect.Instance.TryAuthenticate();
            HandleUnverifiedInApp(response.productIdentifier, response.receipt, response.timeStamp);
        }
    }

    private IEnumerator TimeoutCheck(string productIdentifier, string receipt, string timestamp)
    {
        yield return new WaitForSeconds(VerifiedPurchaseConfigData.NO_RESPONSE_TIMEOUT);

        // A missing record means it was already removed, for example after a success, so nothing
        // happens.
        if (PurchasesToVerify.getPurchase(productIdentifier, receipt, timestamp) != null && !PurchasesToVerify.getPurchase(productIdentifier, receipt, timestamp).hasReceivedResponse)
        {
            Debug.Log("Verification timeout has passed for product: " + productIdentifier);
            VerifiedPurchaseController.NoResponseTimeout(BrainCloudWrapper.GetBC().Authenticated, BrainCloudConnect.Instance.IsEmailAuthenticated(), GetPlayerName(), productIdentifier, PurchasesToVerify.getPurchase(productIdentifier, receipt, timestamp).verifyIteration);

            if (VerifiedPurchaseConfigData.TREAT_TIMEOUT_AS_FRAUD)
            {
                // Status and reason -1 tell the reports that this outcome came from the timeout
                // rather than from the server.
                HandleFraud(productIdentifier, receipt, -1, -1, timestamp);
            }
            else
            {
                HandleConnectionError(productIdentifier, receipt, -1, -1, timestamp);
            }
        }
    }

    /// <summary>
    /// The reply is expected to hold data.result; only the value "OK" counts as verified.
    /// </summary>
    public void OnSuccess_ReceiptValidation(string responseData, object cbObject)
    {
        Debug.Log("Receipt successfully validated : RESPONSE DATA : " + responseData);

        LitJson.JsonData jsonData = LitJson.JsonMapper.ToObject(responseData);

        if (BrainCloudJsonHelper.JsonDataContainsKey(jsonData, "data"))
        {
            LitJson.JsonData dataJsonData = jsonData["data"];

            if (BrainCloudJsonHelper.JsonDataContainsKey(dataJsonData, "result"))
            {
                string result = jsonData["data"]["result"].ToString();
                Debug.Log("google play result " + result);
                if (!result.Equals("OK"))
                {
                    // Any other result counts as fraud, reported with status 0 and reason -1.
                    HandleFraud(((CloudPurchaseData)cbObject).productIdentifier, ((CloudPurchaseData)cbObject).receipt, 0, -1, ((CloudPurchaseData)cbObject).timeStamp);
                }
                else
                {
                    HandleSuccess(((CloudPurchaseData)cbObject).productIdentifier, ((CloudPurchaseData)cbObject).receipt, ((CloudPurchaseData)cbObject).timeStamp);
                }
            }
            else
            {
                // A missing key is only logged. No handler sets hasReceivedResponse here, so the
                // pending TimeoutCheck still acts if the flag was false.
                Debug.Log("NO RESULT KEY IN JSON RESPONSE " + dataJsonData.ToJson());
            }
        }
        else
        {
            Debug.Log("NO DATA KEY IN JSON RESPONSE " + responseData);
        }
    }

    public void OnError_ReceiptValidation(int status, int reasonCode, string responseData, object cbObject)
    {
        Debug.Log("<color='red'>Error validating receipt : " + status + " (reason code : " + reasonCode + ")</color>");

        // Routes by reason code. The first two codes request authentication again and count as
        // connection errors. 90001 is a connection error, 40317 drops the record without granting
        // anything, 0 is fraud, and every other code goes to HandleUnknownError.
        if (reasonCode == 40303 || reasonCode == 40304)
        {
            BrainCloudConnect.Instance.TryAuthenticate();
            HandleConnectionError(((CloudPurchaseData)cbObject).productIdentifier, ((CloudPurchaseData)cbObject).receipt, status, reasonCode, ((CloudPurchaseData)cbObject).timeStamp);
        }
        else if (reasonCode == 90001)
        {
            HandleConnectionError(((CloudPurchaseData)cbObject).productIdentifier, ((CloudPurchaseData)cbObject).receipt, status, reasonCode, ((CloudPurchaseData)cbObject).timeStamp);
        }
        else if (reasonCode == 40317)
        {
            DiscardPurchaseAttempt(((CloudPurchaseData)cbObject).productIdentifier, ((CloudPurchaseData)cbObject).receipt, ((CloudPurchaseData)cbObject).timeStamp);
        }
        else if (reasonCode == 0) //FRAUD
        {
            HandleFraud(((CloudPurchaseData)cbObject).productIdentifier, ((CloudPurchaseData)cbObject).receipt, status, reasonCode, ((CloudPurchaseData)cbObject).timeStamp);
        }
        else
        {
            HandleUnknownError(((CloudPurchaseData)cbObject).productIdentifier, ((CloudPurchaseData)cbObject).receipt, status, reasonCode, ((CloudPurchaseData)cbObject).timeStamp);
        }
    }

    /// <summary>
    /// Grants resources once, reports the verified purchase with special-offer details, then
    /// deletes the record so the retrier stops sending it.
    /// </summary>
    private void HandleSuccess(string productIdentifier, string receipt, string timestamp)
    {
        PurchasesToVerify.setHasReceivedResponse(productIdentifier, receipt, true, timestamp);

        bool inappSpecialOffer = PrefsKeysMain.getInappSpecialOffer(false);
        bool inappSpecialOfferIsCheaper = PrefsKeysMain.getInappSpecialOfferIsCheaper(true);
        float spentTimeOnFirstSpecialOffer = 0;
        // Seconds since the stored first special-offer time: the tick difference is
        // integer-divided by TicksPerSecond, then parsed into a float through its string form. A
        // stored time 90.5 s ago gives 905,000,000 / 10,000,000 = 90, so 90f. The current tick
        // count is passed as the fallback argument.
        float.TryParse(((System.DateTime.Now.Ticks - PrefsKeysMain.getFirstSpecialOfferTime(System.DateTime.Now.Ticks)) / System.TimeSpan.TicksPerSecond).ToString(), out spentTimeOnFirstSpecialOffer);

        // Resources must be granted before RemoveFromRetry deletes the record, because
        // AddResources needs the record to check and set hasGivenResources.
        AddResources(productIdentifier, receipt, timestamp);
        VerifiedPurchaseController.VerifiedInapp(BrainCloudWrapper.GetBC().Authenticated, BrainCloudConnect.Instance.IsEmailAuthenticated(), GetPlayerName(), productIdentifier, receipt, 0, true, inappSpecialOffer, inappSpecialOfferIsCheaper, spentTimeOnFirstSpecialOffer);
        RemoveFromRetry(productIdentifier, receipt, timestamp);
    }

    /// <summary>
    /// Marks the reply as received and reports the error. It then either grants and keeps the
    /// record for retry, or, when granting on error is off, shows the popup or discards.
    /// </summary>
    private void HandleConnectionError(string productIdentifier, string receipt, int errorStatus, int reasonCode, string timestamp)
    {
        PurchasesToVerify.setHasReceivedResponse(productIdentifier, receipt, true, timestamp);
        VerifiedPurchaseController.VerificationError(BrainCloudWrapper.GetBC().Authenticated, BrainCloudConnect.Instance.IsEmailAuthenticated(), GetPlayerName(), productIdentifier, PurchasesToVerify.getPurchase(productIdentifier, receipt, timestamp).verifyIteration, errorStatus, reasonCode, true, VerifiedPurchaseConfigData.BC_ERROR_ADD_RESOURCES);

        if (VerifiedPurchaseConfigData.BC_ERROR_ADD_RESOURCES)
        {
            HandleUnverifiedInApp(productIdentifier, receipt, timestamp);
        }
        else
        {
            TryShowReverificationPopup(productIdentifier, receipt, timestamp);
        }
    }

    /// <summary>
    /// Grants resources without confirmation and keeps the record stored with its in-flight flag
    /// cleared, so the retrier sends it again.
    /// </summary>
    private void HandleUnverifiedInApp(string productIdentifier, string receipt, string timestamp)
    {
        Debug.Log("HANDLE UNVERIFIED INAPP : " + productIdentifier);
        PurchasesToVerify.setHasReceivedResponse(productIdentifier, receipt, true, timestamp);
        AddResources(productIdentifier, receipt, timestamp);
        VerifiedPurchaseController.UnverifiedInapp(BrainCloudWrapper.GetBC().Authenticated, BrainCloudConnect.Instance.IsEmailAuthenticated(), GetPlayerName(), productIdentifier, PurchasesToVerify.getPurchase(productIdentifier, receipt, timestamp).verifyIteration, true);
        SaveToRetry(productIdentifier, receipt, timestamp);
    }

    /// <summary>
    /// A config flag decides whether codes that OnError_ReceiptValidation does not handle count as
    /// fraud or as connection errors.
    /// </summary>
    private void HandleUnknownError(string productIdentifier, string receipt, int errorStatus, int reasonCode, string timestamp)
    {
        if (VerifiedPurchaseConfigData.TREAT_ALL_UNKNOWN_ERRORS_AS_FRAUD)
        {
            HandleFraud(productIdentifier, receipt, errorStatus, reasonCode, timestamp);
        }
        else
        {
            HandleConnectionError(productIdentifier, receipt, errorStatus, reasonCode, timestamp);
        }
    }

    /// <summary>
    /// With FRAUD_ADD_RESOURCES set the player keeps the purchase and the record is dropped;
    /// otherwise the front purchase gets the popup and a background one is discarded.
    /// </summary>
    private void HandleFraud(string productIdentifier, string receipt, int errorStatus, int reasonCode, string timestamp)
    {
        Debug.Log("HANDLE FRAUD : " + productIdentifier);
        PurchasesToVerify.setHasReceivedResponse(productIdentifier, receipt, true, timestamp);
        VerifiedPurchaseController.VerifiedFraud(BrainCloudWrapper.GetBC().Authenticated, BrainCloudConnect.Instance.IsEmailAuthenticated(), GetPlayerName(), productIdentifier, PurchasesToVerify.getPurchase(productIdentifier, receipt, timestamp).verifyIteration, errorStatus, reasonCode, VerifiedPurchaseConfigData.FRAUD_ADD_RESOURCES);

        if (VerifiedPurchaseConfigData.FRAUD_ADD_RESOURCES)
        {
            AddResources(productIdentifier, receipt, timestamp);
            RemoveFromRetry(productIdentifier, receipt, timestamp);
        }
        else
        {
            TryShowReverificationPopup(productIdentifier, receipt, timestamp);
        }
    }

    /// <summary>
    /// Called without arguments from the popup's No button, in which case it uses the front
    /// purchase. Removes the record without granting anything.
    /// </summary>
    public void DiscardPurchaseAttempt(string productIdentifier = null, string receipt = null, string timestamp = null)
    {
        if (productIdentifier == null)
        {
            productIdentifier = IapVerifyRetrier.Instance.currentlyProcessedInFront.productIdentifier;
            receipt = IapVerifyRetrier.Instance.currentlyProcessedInFront.receipt;
            timestamp = IapVerifyRetrier.Instance.currentlyProcessedInFront.timeStamp;
        }
       
        RemoveFromRetry(productIdentifier, receipt, timestamp);
    }

    public void SaveToRetry(string productIdentifier, string receipt, string timestamp)
    {
        // Counts the attempt and clears the in-flight flag, so the next retrier pass sends the
        // record.
        PurchasesToVerify.incrementVerifyIteriation(productIdentifier, receipt, timestamp);
        PurchasesToVerify.setDuringVerification(productIdentifier, receipt, false, timestamp);
    }

    public void AddResources(string productIdentifier, string receipt, string timestamp)
    {
        // Without a stored record no grant can be tracked, so nothing is given.
        SinglePurchaseToVerify singlePurchase = PurchasesToVerify.getPurchase(productIdentifier, receipt, timestamp);
       
        if (singlePurchase == null)
        {
            Debug.Log("single purchase null");
            return;
        }
        
        // hasGivenResources makes repeat calls for one record grant only once; the flag is saved
        // after the grant.
        if (!PurchasesToVerify.getPurchase(productIdentifier, receipt, timestamp).hasGivenResources)        
        {
            InAppController.saveUnverifiedInApp(productIdentifier);
            InAppController.addResources(productIdentifier);
            PurchasesToVerify.setHasGivenResources(productIdentifier, receipt, true, timestamp);
        }
    }

    private void TryShowReverificationPopup(string productIdentifier, string receipt, string timestamp)
    {
        // Only the purchase the player is waiting on gets a popup; background retries are dropped
        // instead.
        if (IsCurrentlyProcessedInFront(productIdentifier, timestamp))
        {
            ShowReVerificationPopUp();
        }
        else
        {
            DiscardPurchaseAttempt(productIdentifier, receipt, timestamp);
        }
    }

    public void ShowReVerificationPopUp()
    {
        InfoFeedback.Instance.showFradulentPopup();
    }

    /// <summary>
    /// Sends the front purchase again after the player agrees in the popup, counting an extra
    /// attempt first; returns quietly when there is no front purchase.
    /// </summary>
    public void retryVerificationInFront()
    {
        CloudPurchaseData cloudPurchase = IapVerifyRetrier.Instance.currentlyProcessedInFront;

        if (cloudPurchase == null)
        {
            return;
        }

        Debug.Log("RETRYING IN FRONT : " + cloudPurchase.productIdentifier);
        PurchasesToVerify.incrementVerifyIteriation(cloudPurchase.productIdentifier, cloudPurchase.receipt, cloudPurchase.timeStamp);
        sendToVerification(cloudPurchase);
    }

    public void handleYesFraudPopup()
    {
        Debug.Log("FraudPopup : YES button");
        retryVerificationInFront();
    }

    public void handleNoFraudPopup()
    {
        Debug.Log("FraudPopup : NO button");
        DiscardPurchaseAttempt();
    }

    /// <summary>
    /// Deletes the stored record and, if it was the front purchase, clears
    /// currentlyProcessedInFront so later popups and discards no longer point to it.
    /// </summary>
    public void RemoveFromRetry(string productIdentifier, string receipt, string timestamp)
    {
        PurchasesToVerify.removePurchaseFromVerification(productIdentifier, receipt, timestamp);

        if (IsCurrentlyProcessedInFront(productIdentifier, timestamp))
        {
            IapVerifyRetrier.Instance.currentlyProcessedInFront = null;
        }
    }

    /// <summary>
    /// The name sent with reports is the saved user_email, or an empty string when none is saved.
    /// </summary>
    private string GetPlayerName()
    {
        string playerName = string.Empty;

        if (PlayerPrefs.HasKey("user_email"))
        {
            playerName = PlayerPrefs.GetString("user_email");
        }
        return playerName;
    }

    /// <summary>
    /// Matches on product id and timestamp only; the receipt is not compared.
    /// </summary>
    private bool IsCurrentlyProcessedInFront(string productIdentifier, string timestamp)
    {
        if (IapVerifyRetrier.Instance.currentlyProcessedInFront == null)
        {
            return false;
        }

        if (IapVerifyRetrier.Instance.currentlyProcessedInFront.productIdentifier == productIdentifier
            && IapVerifyRetrier.Instance.currentlyProcessedInFront.timeStamp == timestamp)
        {
            return true;
        }
        return false;
    }
}
