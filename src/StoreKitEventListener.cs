using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Listens to billing while enabled: the products it knows go to StoreManager, and a paid purchase
/// adds its stars to "totalStars".
/// </summary>
public class StoreKitEventListener : MonoBehaviour
{
	private void OnEnable()
	{
		GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
		GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
	}
	
	private void OnDisable()
	{
		GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
		GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent;
	}
	
	private void queryInventorySucceededEvent( List<GooglePurchase> purchases, List<GoogleSkuInfo> skus )
	{
		foreach (GoogleSkuInfo sku in skus)
		{
			StoreManager.addProductOkToBuy(sku.productId, sku);
		}
	}
	
	private void purchaseSucceededEvent( GooglePurchase purchase )
	{
		// The debug shop buys the test product in place of the one the player asked for.
		string productId = purchase.productId;
		if (StoreManager.IsDebugShop())
		{
			productId = StoreManager.productToTryToBuy;
		}
		
		PlayerPrefs.SetInt("totalStars", PlayerPrefs.GetInt("totalStars") + StoreManager.GetValueCashProduct(productId));
		PlayerPrefs.Save();
		LogEvents.logCashOk(productId);
		GoogleIAB.consumeProduct(purchase.productId);
	}
	
	private void purchaseFailedEvent( string error )
	{
		LogEvents.logCashCancel(error);
	}
}
