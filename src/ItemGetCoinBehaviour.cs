/*
 * Runs one store button for a coin package. Start subscribes to the tap gesture and shows the
 * package icon and price for ID_Item. Pressing shows the down texture and plays a sound, and
 * releasing restores the up texture and requests the purchase. Icon and price are read only in
 * Refresh, so a later change to ID_Item needs Refresh again.
 */
using UnityEngine;
using TouchScript.Gestures;
using TouchScript.Events;

public class ItemGetCoinBehaviour : MonoBehaviour {
	
	public GameObject priceObject;

	public Renderer  iconPakageCoin;
	public Texture	texturePakage1;
	public Texture	texturePakage2;
	public Texture	texturePakage3;
	public Texture	texturePakage4;
	public Texture	texturePakage5;
	public Texture	texturePakage6;
	
	public StoreItens ID_Item;
	
	public Renderer buttonRenderer;
	public Texture   buttonDown;
	public Texture   buttonUp;
	
	public AudioClip soundPress;
	
	// Use this for initialization
	void Start () {
		if(GetComponent<TapGesture>()!=null)
		GetComponent<TapGesture>().StateChanged += OnStateChanged;
		Refresh();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Only Ended buys. Cancelled and Failed just restore the up texture, so an aborted tap never
	/// purchases.
	/// </summary>
	void OnStateChanged(object sender, GestureStateChangeEventArgs e)
   {
        switch (e.State)
        {
            case Gesture.GestureState.Began:
				buttonRenderer.material.mainTexture = buttonDown;
				if(soundPress!=null)
				AudioManager.PlaySFX(soundPress,false);
			break;
            case Gesture.GestureState.Changed:
			break;
            case Gesture.GestureState.Ended:
				buttonRenderer.material.mainTexture = buttonUp;
				BuyItem();
			break;
            case Gesture.GestureState.Cancelled:
				buttonRenderer.material.mainTexture = buttonUp;
			break;
            case Gesture.GestureState.Failed:
				buttonRenderer.material.mainTexture = buttonUp;
			break;
        }
    }
	
	/// <summary>
	/// An ID outside the six coin packages leaves the icon texture unchanged. The price goes into
	/// the first TextMesh found under priceObject.
	/// </summary>
	void Refresh() {
		switch(ID_Item){
			case StoreItens.INAPP_COINPKG1: 
				iconPakageCoin.material.mainTexture = texturePakage1;
			break;
			case StoreItens.INAPP_COINPKG2: 
				iconPakageCoin.material.mainTexture = texturePakage2;
			break;
			case StoreItens.INAPP_COINPKG3: 
				iconPakageCoin.material.mainTexture = texturePakage3;
			break;
			case StoreItens.INAPP_COINPKG4: 
				iconPakageCoin.material.mainTexture = texturePakage4;
			break;
			case StoreItens.INAPP_COINPKG5: 
				iconPakageCoin.material.mainTexture = texturePakage5;
			break;
			case StoreItens.INAPP_COINPKG6: 
				iconPakageCoin.material.mainTexture = texturePakage6;
			break;
		}
		if(priceObject.GetComponentInChildren<TextMesh>()!=null){
			priceObject.GetComponentInChildren<TextMesh>().text = StoreManager.GetValueCashProduct(ID_Item).ToString();
		}
	}
	
	void BuyItem() {
		LogEvents.logRequestCash(StoreManager.GetProductId(ID_Item));
		
		// On this platform target the coins are added straight to the saved totalStars value with
		// no store call. Every other target asks purchaseProduct for one unit of the product id.
		if(PlatformManager.getPlatformTarget() == PlatformTarget.GETJAR_ANDROI_GET_JAR){
			PlayerPrefs.SetInt("totalStars",PlayerPrefs.GetInt("totalStars") + StoreManager.GetValueCashProduct(ID_Item));
		}else{
			StoreKitBindingZalvedor.purchaseProduct(StoreManager.GetProductId(ID_Item),1);
		}
	}
}
