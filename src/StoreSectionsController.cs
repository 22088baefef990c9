using UnityEngine;

/// <summary>
/// The store's two sections, one shown at a time. A request from RequestStoreAb opens get-coins.
/// </summary>
public class StoreSectionsController : MonoBehaviour {
	
	public GameObject getCoins;
	public GameObject freeCoins;
	
	void Start () {
		if(ApplicationController.instance.GetRequestGetCoins()){
			ShowGetCoins();
			ApplicationController.instance.SetRequestGetCoins(false);
		}
	}
	
	public void ShowGetCoins(){
		getCoins.SetActive(true);
		freeCoins.SetActive(false);
	}
	
	public void ShowFreeCoins(){
		freeCoins.SetActive(true);
		getCoins.SetActive(false);
	}
}
