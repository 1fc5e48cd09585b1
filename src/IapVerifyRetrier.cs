/*
 * Keeps stored purchases that are not yet confirmed moving through verification in the background.
 * One instance lives across scene loads. When it wakes, it clears every record's in-flight flag.
 * Once started while the cloud session is authenticated, it runs a loop that sends each record not
 * in flight to InAppVerifier.TryVerifyInBackground, then waits 30 real-time seconds before the
 * next pass. It also holds currentlyProcessedInFront, the purchase the player is waiting on, which
 * InAppVerifier sets, compares and clears. SinglePurchaseToVerify is the in-memory form of one
 * record that PurchasesToVerify reads and writes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;

public class IapVerifyRetrier : MonoBehaviour
{
    private static IapVerifyRetrier instance;
    /// <summary>
    /// Seconds of real time between retry passes.
    /// </summary>
    private static float retryVerificationInterval = 30;
    /// <summary>
    /// Stops a second retry loop from starting; stopRetryCoroutine and Awake reset it.
    /// </summary>
    private bool hasRetryCoroutineStarted = false;

    /// <summary>
    /// The purchase the player started in this session, which may get a popup; null when there is
    /// none. InAppVerifier matches against it by product id and timestamp.
    /// </summary>
    public CloudPurchaseData currentlyProcessedInFront;

    /// <summary>
    /// Returns the component already in the scene if there is one, otherwise creates a GameObject
    /// that carries it; either way the object survives scene loads.
    /// </summary>
    public static IapVerifyRetrier Instance
    {
        get
        {
            if (instance == null)
            {
                instance = GameObject.FindObjectOfType<IapVerifyRetrier>();
                if (instance == null)
                {
                    GameObject container = new GameObject("IapVerifyRetrier");
                    container.AddComponent<IapVerifyRetrier>();
                    instance = container.GetComponent<IapVerifyRetrier>();
                }
                DontDestroyOnLoad(instance.gameObject);
            }

            return instance;
        }
    }

    private void Awake()
    {
        DontDestroyOnLoad(this);
        hasRetryCoroutineStarted = false;
        Debug.Log("RETRIER AWAKE scene : " + Application.loadedLevelName);
        // Records still flagged in flight from an earlier run get no reply now, so every flag is
        // cleared and the retry loop picks them up again.
        setPurchasesNotDuringVerification();
    }

    public void startRetryCoroutine()
    {
        // Does nothing while unauthenticated, so retries begin only once this is called again
        // after logging in.
        if (!hasRetryCoroutineStarted && BrainCloudWrapper.GetBC().IsAuthenticated())
        {
            // Started by name so that StopCoroutine with the same name in stopRetryCoroutine can
            // end it.
            StartCoroutine("retryVerification");
            hasRetryCoroutineStarted = true;
        }
    }

    public void stopRetryCoroutine()
    {
        StopCoroutine("retryVerification");
        hasRetryCoroutineStarted = false;
    }

    private static void setPurchasesNotDuringVerification()
    {
        List<SinglePurchaseToVerify> purchasesList = PurchasesToVerify.getPurchasesToVerify();

        for (int i = 0; i < purchasesList.Count; i++)
        {
            PurchasesToVerify.setDuringVerification(purchasesList[i].productId, purchasesList[i].receipt, false, purchasesList[i].timestamp);
        }
    }

    private IEnumerator retryVerification()
    {
        // Reads the list once; the setter calls below rewrite storage but leave this list
        // unchanged.
        List<SinglePurchaseToVerify> purchasesList = PurchasesToVerify.getPurchasesToVerify();

        for (int i = 0; i < purchasesList.Count; i++)
        {
            // Skips records already waiting for a reply, so one purchase is not sent twice in
            // parallel.
            if (!purchasesList[i].duringVerification)
            {
                // Counts this attempt and marks the record in flight before sending; SaveToRetry
                // clears the flag again on the unverified path.
                PurchasesToVerify.incrementVerifyIteriation(purchasesList[i].productId, purchasesList[i].receipt, purchasesList[i].timestamp);
                PurchasesToVerify.setDuringVerification(purchasesList[i].productId, purchasesList[i].receipt, true, purchasesList[i].timestamp);
                CloudPurchaseData cloudPurchase = new CloudPurchaseData(purchasesList[i].productId, purchasesList[i].receipt, purchasesList[i].timestamp, purchasesList[i].token, purchasesList[i].order_id);
                Debug.Log("send to background verification " + purchasesList[i].productId);
                InAppVerifier.Instance.TryVerifyInBackground(cloudPurchase);
            }
        }

        // realtimeSinceStartup keeps the wait independent of Time.timeScale.
        float startTime = Time.realtimeSinceStartup;
        while (Time.realtimeSinceStartup < startTime + retryVerificationInterval)
        {
            yield return null;
        }

        // Each pass ends by starting a new coroutine by name, which keeps the loop stoppable
        // through stopRetryCoroutine.
        StartCoroutine("retryVerification");
    }
}

/// <summary>
/// Each field mirrors one stored JSON key. verifyIteration counts attempts, hasGivenResources
/// blocks a second grant, hasReceivedResponse is read by the timeout check, and duringVerification
/// marks a record waiting for a reply.
/// </summary>
public class SinglePurchaseToVerify
{
    public string productId;
    public string receipt;
    public int verifyIteration;
    public bool hasGivenResources;
    public bool hasReceivedResponse;
    public bool duringVerification;
    public string timestamp;
    public string token;
    public string order_id;

    public SinglePurchaseToVerify(string _productId, string _receipt, int _verifyIteration, bool _hasGivenResources, bool _hasReceivedResponse, bool _duringVerification, string _timestamp, string _token, string _order_id)
    {
        productId = _productId;
        receipt = _receipt;
        verifyIteration = _verifyIteration;
        hasGivenResources = _hasGivenResources;
        hasReceivedResponse = _hasReceivedResponse;
        duringVerification = _duringVerification;
        timestamp = _timestamp;
        token = _token;
        order_id = _order_id;
    }
}
