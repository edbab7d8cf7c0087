// Stand-in for the in-app billing plug-in: billing is not rebuilt, every purchase answers unpaid.
// Only a test's own code (through the internal answerPaid) can make it answer paid.
using System;
using UnityEngine;

public static class IAP {
	// Set only by tests (InternalsVisibleTo "Tests"); no setting or public member reaches it.
	internal static bool answerPaid;

	// Host side: the product asked for last.
	public static string lastProductId { get; private set; }

	public static void purchaseConsumableProduct(string productId, Action<bool, string> completion) {
		purchase("consumable", productId, completion);
	}

	public static void purchaseNonconsumableProduct(string productId, Action<bool, string> completion) {
		purchase("non-consumable", productId, completion);
	}

	static void purchase(string kind, string productId, Action<bool, string> completion) {
		lastProductId = productId;
		if(answerPaid) {
			Debug.Log("[IAP] " + kind + " purchase " + productId + ": paid (test)");
			if(completion != null) {
				completion(true, "receipt-" + productId);
			}
			return;
		}
		Debug.Log("[IAP] " + kind + " purchase " + productId + ": not paid (billing is not available)");
		if(completion != null) {
			completion(false, null);
		}
	}
}
