/*
 * Loads the in-app product settings for the current platform and requests product data from the
 * store plugin. While online, it retries on a timer until the product dictionary is non-empty.
 * Products are added through addProductOkToBuy. Static helpers map between item enum values,
 * product IDs, values and indexes using the per-platform ItemShop entries, and reach the component
 * through the lazy instance accessor.
 */
using UnityEngine;
using System.Collections.Generic;

public class StoreManager : MonoBehaviour 
{
	private static StoreManager _instance;

	
	[System.Serializable]
	public class ItemShop
	{
		public PlatformTarget platformToUse;
		public string keyToInit;
		/// <summary>
		/// The three arrays are parallel: slot i pairs an item enum value with its product ID and
		/// value, and each array is sized to StoreItens.END.
		/// </summary>
		public StoreItens[] ID_ITEM = new StoreItens[(int)StoreItens.END];
		public string[] id_pakage = new string[(int)StoreItens.END];
		public int[] valueItem = new int[(int)StoreItens.END];

	}
	public ItemShop[] itemShopConfig;

	public float timeToTryGetProducts;
	private float currentTimeToTryGetProducts;
	private string publicKey;
	


	public string[] id_pakage { get; private set; }
	public int[] valueItem { get; private set; }

	public bool debugShop;
	public static string debugRequestItemAndroid = null;

	public static string productToTryToBuy;
	private Dictionary<string,GoogleSkuInfo> productsOkToBuy;

	/// <summary>
	/// Finds a scene instance first and only creates an empty object as a last resort. Both get
	/// productsOkToBuy created; only an instance found in the scene survives scene loads.
	/// </summary>
	public static StoreManager instance
	{
		get
		{
			if (_instance == null) 
			{
				_instance = FindObjectOfType(typeof(StoreManager)) as StoreManager;
				
				if (_instance == null) 
				{
					GameObject singletonPersistentClass = new GameObject();
					singletonPersistentClass.name = "AUTO StoreManager";
					_instance = singletonPersistentClass.AddComponent<StoreManager>();
					_instance.productsOkToBuy = new Dictionary<string, GoogleSkuInfo>();

					if(_instance == null)
					{
						Debug.LogWarning("StoreManager Class was NOT instantiate!!");
					}else
					{
						Debug.Log("StoreManager Class was AUTO instantiate!!");
					}
				}
				else 
				{
					_instance.productsOkToBuy = new Dictionary<string, GoogleSkuInfo>();
					DontDestroyOnLoad (_instance.gameObject);
				}
			}
			
			return _instance;
		}
	}

	// Use this for initialization
	void Start () 
	{
		// PlayerPrefs returns an empty string when the key was never saved.
		productToTryToBuy = PlayerPrefs.GetString ("productToTryToBuy");

		foreach (ItemShop itemShopConfig in itemShopConfig)
		{
			// The first entry for the current platform wins. If no entry matches, id_pakage,
			// valueItem and publicKey stay null.
			if(PlatformManager.getPlatformTarget() == itemShopConfig.platformToUse)
			{
				id_pakage = itemShopConfig.id_pakage;
				valueItem = itemShopConfig.valueItem;
				publicKey = itemShopConfig.keyToInit;
				break;
			}
		}
		
		StoreKitBindingZalvedor.Init (publicKey);
		if(!isProductOkLoaded())
		{
			GetProductsInfo ();
		}
	}

	void  Update()
	{
		if(Application.internetReachability != NetworkReachability.NotReachable)
		{
			if(!isProductOkLoaded())
			{
				// Time accumulates only while online and while no products are loaded. For
				// example, with timeToTryGetProducts at 5, a new request goes out about every 5
				// seconds of connected time.
				currentTimeToTryGetProducts += Time.deltaTime;
				
				if(currentTimeToTryGetProducts > timeToTryGetProducts)
				{
					if(!isProductOkLoaded())
					{
						GetProductsInfo();
					}
					
					currentTimeToTryGetProducts = 0;
				}
			}
		}
	}

	public static void addProductOkToBuy(string idProduct, GoogleSkuInfo product)
	{
		if(!instance.productsOkToBuy.ContainsKey(idProduct))
		{
			instance.productsOkToBuy.Add(idProduct, product);
		}
	}

	public static GoogleSkuInfo getProductOk(string idProduct)
	{
		GoogleSkuInfo product;
		// An unknown ID leaves product at its type's default value.
		instance.productsOkToBuy.TryGetValue (idProduct, out product);
		
		 return product;
	}

	public static bool isProductOk(string idProduct)
	{
		return instance.productsOkToBuy.ContainsKey (idProduct);
	}
	
	public static bool isProductOkLoaded()
	{
		if(instance.productsOkToBuy != null)
		{
			// Loaded means at least one product was added, so an empty response keeps the retries
			// going.
			return instance.productsOkToBuy.Count > 0;
		}

		return false;
	} 

	public void GetProductsInfo()
	{
		// When payments are not allowed nothing is requested, and Update keeps retrying.
		if (StoreKitBindingZalvedor.canMakePayments ()) {

			string[] products = GetAllProducts();
			Debug.Log ("# produtos: " + products.Length);

			StoreKitBindingZalvedor.requestProductData (products);

		}
	}


	public static string GetProductId(StoreItens item)
	{
		string id = "NO ID YET";
		foreach (ItemShop itemShopConfig in instance.itemShopConfig)
		{
			if(PlatformManager.getPlatformTarget() == itemShopConfig.platformToUse)
			{
				// The loop has no break, so if an item appears twice the last slot's ID is
				// returned. An absent item returns "NO ID YET".
				for(int i = 0; i < itemShopConfig.ID_ITEM.Length; i++)
				{
					if(itemShopConfig.ID_ITEM[i] == item)
					{
						id = itemShopConfig.id_pakage[i];
					}
				}
				break;
			}
		}

		return id;
	}

	public static string[] GetAllProducts()
	{
		return instance.id_pakage;
	}

	public static int GetValueCashProduct(StoreItens item)
	{
		
		int value = 0;

		// Checks the backing field, so with no instance yet it returns 0 instead of creating one,
		// unlike GetProductId.
		if(_instance != null)
		{
			foreach (ItemShop itemShopConfig in instance.itemShopConfig)
			{
				if(PlatformManager.getPlatformTarget() == itemShopConfig.platformToUse)
				{
					for(int i = 0; i < itemShopConfig.ID_ITEM.Length; i++)
					{
						if(itemShopConfig.ID_ITEM[i] == item)
						{
							value = itemShopConfig.valueItem[i];
						}
					}
					break;
				}
			}
		}

		return value;
	}



	public static int GetValueCashProduct(string idItem)
	{
		
		int value = 0;
		if(_instance != null)
		{
			foreach (ItemShop itemShopConfig in instance.itemShopConfig)
			{
				if(PlatformManager.getPlatformTarget() == itemShopConfig.platformToUse)
				{
					// Loops over ID_ITEM's length but reads id_pakage by the same index, which
					// relies on the parallel arrays being the same size.
					for(int i = 0; i < itemShopConfig.ID_ITEM.Length; i++)
					{
						if(itemShopConfig.id_pakage[i] == idItem)
						{
							value = itemShopConfig.valueItem[i];
						}
					}
					break;
				}
			}
		
		}

		return value;
	}

	public static int GetProductIndex(string productId)
	{

		// Returns -1 for an unknown ID; if an ID appears more than once, the last index wins.
		int index = -1;
		for(int i = 0; i < instance.id_pakage.Length; i++)
		{
			if(productId == instance.id_pakage[i])
			{
				index = i;
			}
		}
		
		return index;
	}

	public static bool IsDebugShop()
	{
		return instance.debugShop;
	}
}
