using UnityEngine;

#if UNITY_ANDROID
public class StoreKitBindingZalvedor : MonoBehaviour
{
#region Shared
	public static bool canMakePayments()
	{
		bool canMakePayments = false;
		switch( PlatformManager.getPlatformTarget())
		{
		case PlatformTarget.IOS:
			break;
		case PlatformTarget.ANDROID:
			
			return true;
		case PlatformTarget.EDITOR:
			canMakePayments = true;
			break;
		}
		
		return canMakePayments;
	}
	
	public static void requestProductData( string[] productIdentifier )
	{
		switch( PlatformManager.getPlatformTarget())
		{
		case PlatformTarget.IOS:
			break;
		case PlatformTarget.ANDROID:
			
			GoogleIAB.queryInventory(productIdentifier);
			
			Debug.Log("REQUEST THE STORE PRODUCTS");
			
					
			break;		
		case PlatformTarget.EDITOR:
			
			Debug.Log("REQUEST THE STORE PRODUCTS");

			break;
		}
	}

	public static void purchaseProduct(string productIdentifier, int quantity)
	{
		switch( PlatformManager.getPlatformTarget())
		{
		case PlatformTarget.IOS:
			
			break;
		case PlatformTarget.ANDROID:
			
			if(StoreManager.IsDebugShop())
			{
				StoreManager.productToTryToBuy = productIdentifier;
				PlayerPrefs.SetString("productToTryToBuy",productIdentifier);
				productIdentifier = "android.test.purchased";
			}
		
			GoogleIAB.purchaseProduct(productIdentifier);
			
			break;		
		case PlatformTarget.EDITOR:
			
			Debug.Log("CALL purchaseProduct()");
			
			break;
		}
	}
	
	public static void restoreProducts()
	{
		switch( PlatformManager.getPlatformTarget())
		{
		case PlatformTarget.IOS:
			
			break;
		case PlatformTarget.ANDROID:
			break;		
		case PlatformTarget.EDITOR:
			
			Debug.Log("CALL restoreProducts()");
			
			break;
		}
	}
	
	public static void Init( string key )
	{
		switch( PlatformManager.getPlatformTarget())
		{
		case PlatformTarget.IOS:
			break;
		case PlatformTarget.ANDROID:
			
			
			GoogleIAB.init(key); 
			
			break;		
		case PlatformTarget.EDITOR:
			
			Debug.Log("CALL Init GoogleIAB = "+key);
			
			break;
		}
	}
#endregion
}
#endif
