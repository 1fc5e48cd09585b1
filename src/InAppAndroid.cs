/*
 * Wraps the Android in-app purchase manager singleton in static calls. init registers the product
 * IDs and event listeners once, then loads the store on every call until product retrieval has
 * succeeded. A successful purchase event leads to a consume request, and the consumed event grants
 * the item, either through verification or directly through InAppController. consumeInventory runs
 * at init, before each purchase and in each processing step.
 */
using UnionAssets.FLE;
using UnityEngine;

public class InAppAndroid : MonoBehaviour
{
	public const string ANDROID_TEST_PURCHASED = "android.test.purchased";
	public const string ANDROID_TEST_CANCELED = "android.test.canceled";
	public const string ANDROID_TEST_REFUNDED = "android.test.refunded";
	public const string ANDROID_TEST_ITEM_UNAVALIABLE = "android.test.item_unavailable";
	public const string base64EncodedPublicKey = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";
	/// <summary>
	/// Set on the first init so later init calls do not register the products and listeners a
	/// second time.
	/// </summary>
	private static bool productsAdded;
	private static bool billingConnected;
	/// <summary>
	/// True only after both billing setup and product retrieval succeeded; exposed through
	/// isInited.
	/// </summary>
	private static bool _isInited;

	public static void init()
	{
        if (!productsAdded)
        {
            productsAdded = true;
            SA_Singleton<AndroidInAppPurchaseManager>.instance.addProduct("mixed_pack_2_dog");
            SA_Singleton<AndroidInAppPurchaseManager>.instance.addProduct("gem_pack_5_dog");
            SA_Singleton<AndroidInAppPurchaseManager>.instance.addProduct("gold_pack_10_dog");
            SA_Singleton<AndroidInAppPurchaseManager>.instance.addProduct("gem_pack_10_dog");
            SA_Singleton<AndroidInAppPurchaseManager>.instance.addProduct("gem_pack_20_dog");
            SA_Singleton<AndroidInAppPurchaseManager>.instance.addProduct("mixed_pack_50_dog");
            SA_Singleton<AndroidInAppPurchaseManager>.instance.addProduct("mixed_pack_100_dog");
            SA_Singleton<AndroidInAppPurchaseManager>.instance.addEventListener("on_product_purchased", OnProductPurchased);
            SA_Singleton<AndroidInAppPurchaseManager>.instance.addEventListener("on_product_consumed", OnProductConsumed);
            SA_Singleton<AndroidInAppPurchaseManager>.instance.addEventListener("on_billing_setup_finished", OnBillingConnected);
            SA_Singleton<AndroidInAppPurchaseManager>.instance.addEventListener("on_retrieve_produc_finished", OnRetriveProductsFinised);
        }
		// loadStore repeats on each init until retrieval succeeds, so a failed connection is tried
		// again on the next init.
		if (!InAppAndroid._isInited)
		{
			SA_Singleton<AndroidInAppPurchaseManager>.instance.loadStore(base64EncodedPublicKey);
		}
		InAppAndroid.consumeInventory();
	}

	/// <summary>
	/// The result arrives later through OnProductPurchased, not from this call.
	/// </summary>
	public static void purchase(string SKU)
	{
		InAppAndroid.consumeInventory();
		UnityEngine.Debug.Log("try to purchase product " + SKU);
		SA_Singleton<AndroidInAppPurchaseManager>.instance.purchase(SKU);
	}

	public static void consume(string SKU)
	{
		UnityEngine.Debug.Log("try to consume product " + SKU);
		SA_Singleton<AndroidInAppPurchaseManager>.instance.consume(SKU);
	}

	public static bool isInited
	{
		get
		{
			return InAppAndroid._isInited;
		}
	}

	/// <summary>
	/// A successful purchase is not granted here; it is consumed, and the grant happens when
	/// OnProductConsumed reports success.
	/// </summary>
	private static void OnProcessingPurchasedProduct(GooglePurchaseTemplate purchase)
	{
		UnityEngine.Debug.Log("processing purchased product " + purchase.SKU);
		InAppAndroid.consumeInventory();
		InAppAndroid.consume(purchase.SKU);
	}

    /// <summary>
    /// With verification enabled, the SKU, token and order ID go to InAppVerifier.TryVerify instead
    /// of a direct grant; otherwise InAppController credits the resources. Either way the success
    /// report is then sent with the current authentication state and the stored user email.
    /// </summary>
    private static void OnProcessingConsumeProduct(GooglePurchaseTemplate purchase)
    {
        InAppAndroid.consumeInventory();
        UnityEngine.Debug.Log("processing consume product " + purchase.SKU);
        if (VerifiedPurchaseConfigData.IAP_VERIFICATION_ENABLED)
        {
            CloudPurchaseData purchaseData = new CloudPurchaseData(purchase.SKU, string.Empty, Time.realtimeSinceStartup.ToString(), purchase.token, purchase.orderId);
            InAppVerifier.Instance.TryVerify(purchaseData);
        }
        else
        {
            InAppController.InApp_Bought(purchase.SKU);
        }
        VerifiedPurchaseController.PurchaseSuccessfull(BrainCloudWrapper.GetBC().Authenticated, BrainCloudConnect.Instance.IsEmailAuthenticated(), PlayerPrefs.GetString("user_email"));
    }

	/// <summary>
	/// On failure the player is told through InAppController that nothing was charged; on success
	/// the purchase moves on to consumption.
	/// </summary>
	private static void OnProductPurchased(CEvent e)
	{
		BillingResult billingResult = e.data as BillingResult;

        if (billingResult.isSuccess)
        {
            InAppAndroid.OnProcessingPurchasedProduct(billingResult.purchase);
        }
        else
        {
            InAppController.InAppAndroid_Failed();
        }
	}

	/// <summary>
	/// A failed consume grants nothing.
	/// </summary>
	private static void OnProductConsumed(CEvent e)
	{
		BillingResult billingResult = e.data as BillingResult;
		if (billingResult.isSuccess)
		{
			InAppAndroid.OnProcessingConsumeProduct(billingResult.purchase);
		}
	}

	/// <summary>
	/// Product details are requested only after a successful connection; their result reaches
	/// OnRetriveProductsFinised.
	/// </summary>
	private static void OnBillingConnected(CEvent e)
	{
		BillingResult billingResult = e.data as BillingResult;
        if (billingResult.isSuccess)
        {
            SA_Singleton<AndroidInAppPurchaseManager>.instance.retrieveProducDetails();
            InAppAndroid.billingConnected = true;
        }
        else
            InAppAndroid.billingConnected = false;
		UnityEngine.Debug.Log("Connection Responce: " + billingResult.response + " " + billingResult.message);
	}

	/// <summary>
	/// Both retrieval and the earlier connection must have succeeded; any failure resets the flag,
	/// so the next init loads the store again.
	/// </summary>
	private static void OnRetriveProductsFinised(CEvent e)
	{
		BillingResult billingResult = e.data as BillingResult;
		if (billingResult.isSuccess && InAppAndroid.billingConnected)
		{
			InAppAndroid._isInited = true;

        }
        else
            InAppAndroid._isInited = false;
	}

	/// <summary>
	/// Requests consumption of only the first purchase in the manager's inventory; with three
	/// leftover purchases, three calls are needed.
	/// </summary>
	public static void consumeInventory()
	{
		UnityEngine.Debug.Log("consumeInventory AndroidInventory contains : " + SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.purchases.Count + "products");
		if (SA_Singleton<AndroidInAppPurchaseManager>.instance != null && SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.purchases.Count > 0)
		{
			InAppAndroid.consume(SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.purchases[0].SKU);
		}
	}
}
