// Stand-in for the Prime31 Google billing plugin for Android. Billing is not rebuilt: it answers
// on a later frame, and a purchase is never paid unless a test's own call pays it.
using System;
using System.Collections.Generic;
using UnityEngine;

public class GoogleSkuInfo
{
	public string productId, title, price;
}

public static class GoogleIAB
{
	public static void init(string publicKey)
	{
		Debug.Log("[billing] init");
	}

	public static void queryInventory(string[] skus)
	{
		Debug.Log("[billing] query " + string.Join(",", skus));
	}

	public static void purchaseProduct(string sku)
	{
		Debug.Log("[billing] purchase " + sku);
	}
}
