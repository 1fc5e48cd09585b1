// Stand-in for UnionAssets Android Native billing: the store connects; every purchase comes back unpaid unless a test sets TestPurchasesPay.
using System.Collections.Generic;
using UnityEngine;

public class GooglePurchaseTemplate
{
	public string SKU;
	public string orderId;
	public string token;
}

public class AndroidInventory
{
	public readonly List<GooglePurchaseTemplate> purchases = new List<GooglePurchaseTemplate>();
}

public class BillingResult
{
	public readonly int response;
	public readonly string message;
	public readonly GooglePurchaseTemplate purchase;

	public BillingResult(int response, string message, GooglePurchaseTemplate purchase = null)
	{
		this.response = response;
		this.message = message;
		this.purchase = purchase;
	}

	public bool isSuccess
	{
		get { return response == 0; }
	}
}

public class AndroidInAppPurchaseManager : SA_Singleton<AndroidInAppPurchaseManager>
{
	// Only a test's own call sets this; otherwise no purchase is ever paid.
	public static bool TestPurchasesPay = false;

	public readonly AndroidInventory inventory = new AndroidInventory();
	readonly List<string> products = new List<string>();
	bool connected;
	int orders;

	public void addProduct(string SKU)
	{
		products.Add(SKU);
	}

	/// <summary>
	/// The key is ignored and setup reports success at once. The plugin instead sets up Google Play
	/// billing on the device, and that setup can fail.
	/// </summary>
	public void loadStore(string base64EncodedPublicKey)
	{
		connected = true;
		Debug.Log("AndroidInAppPurchaseManager: store connected, " + products.Count + " products");
		dispatch("on_billing_setup_finished", new BillingResult(0, "The store is connected."));
	}

	public void retrieveProducDetails()
	{
		Later(() => dispatch("on_retrieve_produc_finished", connected ? new BillingResult(0, "The products are loaded.") : NotConnected()));
	}

	public void purchase(string SKU)
	{
		BillingResult result;
		if (!connected)
		{
			result = NotConnected();
		}
		else if (!TestPurchasesPay)
		{
			result = new BillingResult(1, "Purchase of " + SKU + " was not paid.");
		}
		else
		{
			orders++;
			GooglePurchaseTemplate bought = new GooglePurchaseTemplate();
			bought.SKU = SKU;
			bought.orderId = "order." + orders;
			bought.token = "token." + orders;
			inventory.purchases.Add(bought);
			result = new BillingResult(0, "Purchase of " + SKU + " paid.", bought);
		}
		Debug.Log("AndroidInAppPurchaseManager.purchase " + SKU + ": " + result.message);
		dispatch("on_product_purchased", result);
	}

	public void consume(string SKU)
	{
		GooglePurchaseTemplate owned = inventory.purchases.Find(p => p.SKU == SKU);
		BillingResult result;
		if (owned == null)
		{
			result = new BillingResult(8, "Item " + SKU + " is not owned.");
		}
		else
		{
			inventory.purchases.Remove(owned);
			result = new BillingResult(0, "Consumed " + SKU + ".", owned);
		}
		dispatch("on_product_consumed", result);
	}

	static BillingResult NotConnected()
	{
		return new BillingResult(3, "Billing is not connected.");
	}
}

public class AndroidMessage
{
	public static AndroidMessage Create(string title, string message)
	{
		Debug.Log("AndroidMessage: " + title + " " + message);
		return new AndroidMessage();
	}
}
