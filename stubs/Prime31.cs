// Stand-in for the Prime31 Google Play billing plugin: there is no store, and it answers unpaid.
// Billing is supported, the inventory holds no purchase, a purchase fails and a consume fails,
// nothing being owned. Only a test may set paid, and then a purchase goes through.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class GooglePurchase
{
	public string productId;
	public override string ToString () { return "GooglePurchase " + productId; }
}

public class GoogleSkuInfo
{
	public string productId;
	public override string ToString () { return "GoogleSkuInfo " + productId; }
}

public static class GoogleIABManager
{
	public static Action billingSupportedEvent;
	public static Action<string> billingNotSupportedEvent;
	public static Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
	public static Action<string> queryInventoryFailedEvent;
	public static Action<string, string> purchaseCompleteAwaitingVerificationEvent;
	public static Action<GooglePurchase> purchaseSucceededEvent;
	public static Action<string> purchaseFailedEvent;
	public static Action<GooglePurchase> consumePurchaseSucceededEvent;
	public static Action<string> consumePurchaseFailedEvent;
}

public static class GoogleIAB
{
	internal static bool paid;
	static List<string> owned = new List<string> ();

	/// <summary>
	/// This only prints, so no signature is ever checked, where the plugin's setting turns checking
	/// on or off.
	/// </summary>
	public static void setAutoVerifySignatures (bool verify) { Console.WriteLine ("billing: verify signatures " + verify); }

	public static void init (string publicKey)
	{
		Console.WriteLine ("billing: init " + publicKey);
		GoogleIABManager.billingSupportedEvent?.Invoke ();
	}

	public static void queryInventory (string[] skus)
	{
		Console.WriteLine ("billing: query inventory " + string.Join (",", skus));
		// Each requested sku comes back as a GoogleSkuInfo holding only its id, as if the store
		// knew every sku.
		GoogleIABManager.queryInventorySucceededEvent?.Invoke (owned.Select (p => new GooglePurchase { productId = p }).ToList (), skus.Select (s => new GoogleSkuInfo { productId = s }).ToList ());
	}

	public static void purchaseProduct (string sku)
	{
		Console.WriteLine ("billing: purchase " + sku);
		if (!paid) {
			GoogleIABManager.purchaseFailedEvent?.Invoke ("The purchase of " + sku + " was not paid");
			return;
		}
		owned.Add (sku);
		GoogleIABManager.purchaseSucceededEvent?.Invoke (new GooglePurchase { productId = sku });
	}

	public static void consumeProduct (string sku)
	{
		Console.WriteLine ("billing: consume " + sku);
		if (owned.Remove (sku))
			GoogleIABManager.consumePurchaseSucceededEvent?.Invoke (new GooglePurchase { productId = sku });
		else
			GoogleIABManager.consumePurchaseFailedEvent?.Invoke (sku + " is not owned");
	}
}

namespace Prime31
{
	public static class Utils
	{
		public static void logObject (object obj) { Console.WriteLine ("[" + string.Join (", ", ((IEnumerable)obj).Cast<object> ()) + "]"); }
	}
}
