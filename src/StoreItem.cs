/*
 * Sells one item for stars. GetLevel reads the item's current level or count by type, from
 * ApplicationController or, for the multiplier, from PlayerPrefs. CanBuy compares that level with
 * maxLevel and the price with the star balance. ConsumeItem takes the price and raises the level,
 * but checks neither stars nor cap, so callers check CanBuy first.
 */
using UnityEngine;

/// <summary>
/// One thing sold for stars: a power-up level, thunder charges, totems or the points multiplier,
/// each up to its cap.
/// </summary>
public class StoreItem : MonoBehaviour {
	
	public enum ItemType{
		pterodatilo,
		doubleCoins,
		magnet,
		pimenta,
		raio,
		specialCoin,
		multiplicador
	}
	
	public ItemType type;
	public string nameItem;
	public int price;
	public int maxLevel;
	public int amount = 1;
	
	public int GetLevel(){
		switch(type){
		case ItemType.pterodatilo: return ApplicationController.instance.GetPterodatiloPowerUp();
		case ItemType.doubleCoins: return ApplicationController.instance.GetDoubleCoinsPowerUp();
		case ItemType.magnet: return ApplicationController.instance.GetMagnetPowerUp();
		case ItemType.pimenta: return ApplicationController.instance.GetPimentaPowerUp();
		case ItemType.raio: return ApplicationController.instance.GetRaioPowerUp();
		// The special coin count is compared with maxLevel in CanBuy, just like a level.
		case ItemType.specialCoin: return ApplicationController.instance.GetSpecialCoinCount();
		}
		// The multiplier is 1 before the first run stores it.
		return Mathf.Max(1, PlayerPrefs.GetInt("Multiplicador"));
	}
	
	public bool CanBuy(){
		return ApplicationController.instance.GetTotalStars() >= price && GetLevel() < maxLevel;
	}
	
	public void ConsumeItem(){
		ApplicationController.instance.SetTotalStars(ApplicationController.instance.GetTotalStars() - price);
		
		switch(type){
		case ItemType.pterodatilo: ApplicationController.instance.SetPterodatiloPowerUp(GetLevel() + 1); break;
		case ItemType.doubleCoins: ApplicationController.instance.SetDoubleCoinsPowerUp(GetLevel() + 1); break;
		case ItemType.magnet: ApplicationController.instance.SetMagnetPowerUp(GetLevel() + 1); break;
		case ItemType.pimenta: ApplicationController.instance.SetPimentaPowerUp(GetLevel() + 1); break;
		// Thunder and special coins grow by amount and the others by 1. With maxLevel 4, level 2
		// and amount 3, thunder goes to 5.
		case ItemType.raio: ApplicationController.instance.SetRaioPowerUp(GetLevel() + amount); break;
		case ItemType.specialCoin: ApplicationController.instance.IncSpecialCoinCount(amount); break;
		// GetLevel returns at least 1, so the first purchase stores 2.
		case ItemType.multiplicador: PlayerPrefs.SetInt("Multiplicador", GetLevel() + 1); break;
		}
		
		LogEvents.logBuyInShop(nameItem, price.ToString());
		// Writes the PlayerPrefs changes to disk now instead of at quit.
		PlayerPrefs.Save();
	}
}
