/*
 * Declares a purchase-success event that carries the login state, an email flag and an email or
 * ID, plus static registration flags and the current product identifier.
 */
using UnityEngine;

public class InAppIOS {
	public delegate void PurchaseSuccessfulDelegate(bool isLoggedInToBrainCloud, bool isEmail, string emailOrID);
	public static event PurchaseSuccessfulDelegate OnPurchaseSuccessful;

	private static bool productsRegistered = false;
	private static bool eventsRegistered;
	private static string productIdentifier = default(string);
}
