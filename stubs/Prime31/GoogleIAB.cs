// Stand-in for the Prime31 Google billing plugin for Android. Billing is not rebuilt: answers come
// on a later frame, the products asked are answered as known unless the host makes billing
// unavailable, and a purchase is never paid unless a test's own call pays it.
using System;
using System.Collections.Generic;
using UnityEngine;

public class GoogleSkuInfo
{
	public string productId, title, price;
}

public class GooglePurchase
{
	public string productId;
}

public static class GoogleIABManager
{
	public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
	public static event Action<string> queryInventoryFailedEvent;
	public static event Action<GooglePurchase> purchaseSucceededEvent;
	public static event Action<string> purchaseFailedEvent;

	internal static void Inventory(List<GoogleSkuInfo> skus) { if (queryInventorySucceededEvent != null) queryInventorySucceededEvent(new List<GooglePurchase>(), skus); }
	internal static void InventoryFailed(string error) { if (queryInventoryFailedEvent != null) queryInventoryFailedEvent(error); }
	internal static void Purchased(GooglePurchase purchase) { if (purchaseSucceededEvent != null) purchaseSucceededEvent(purchase); }
	internal static void PurchaseFailed(string error) { if (purchaseFailedEvent != null) purchaseFailedEvent(error); }
}

public static class GoogleIAB
{
	/// <summary>Host setting: billing answers no query.</summary>
	public static bool unavailable;
	/// <summary>Every inventory query and every consumed product, in order.</summary>
	public static readonly List<string> queries = new List<string>();
	public static readonly List<string> consumed = new List<string>();
	private static bool paysNext;

	/// <summary>Host side: a new device, whose billing answers and pays nothing yet.</summary>
	public static void Reset()
	{
		unavailable = false;
		queries.Clear();
		consumed.Clear();
		paysNext = false;
	}

	/// <summary>A test's own call: the next purchase is paid.</summary>
	public static void PayNextPurchase()
	{
		paysNext = true;
	}

	public static void init(string publicKey)
	{
		Debug.Log("[billing] init");
	}

	public static void queryInventory(string[] skus)
	{
		Debug.Log("[billing] query " + string.Join(",", skus));
		queries.Add(string.Join(",", skus));
		EngineHost.Later(delegate
		{
			if (unavailable)
			{
				GoogleIABManager.InventoryFailed("billing unavailable");
				return;
			}
			List<GoogleSkuInfo> known = new List<GoogleSkuInfo>();
			foreach (string sku in skus) known.Add(new GoogleSkuInfo { productId = sku, title = sku });
			GoogleIABManager.Inventory(known);
		});
	}

	public static void purchaseProduct(string sku)
	{
		Debug.Log("[billing] purchase " + sku);
		bool paid = paysNext;
		paysNext = false;
		EngineHost.Later(delegate
		{
			if (paid) GoogleIABManager.Purchased(new GooglePurchase { productId = sku });
			else GoogleIABManager.PurchaseFailed("purchase not paid");
		});
	}

	public static void consumeProduct(string sku)
	{
		consumed.Add(sku);
	}
}
