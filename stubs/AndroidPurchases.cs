// Stand-in for the in-app billing plug-in. No store is here, so it answers unpaid: HasPurchased
// is false unless a test's own call has marked a product bought, and PurchaseItem buys nothing.
using System.Collections.Generic;
using UnityEngine;

public static class AndroidPurchases
{
	static readonly HashSet<string> bought = new HashSet<string>();

	public static bool HasPurchased(string productId) { return bought.Contains(productId); }

	public static void PurchaseItem(string productId)
	{
		Debug.Log("No store is here: " + productId + " was not bought.");
	}

	/// <summary>For tests only: marks a product bought.</summary>
	public static void MarkPurchasedForTest(string productId) { bought.Add(productId); }
}
