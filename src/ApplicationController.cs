/*
 * Keeps the player's saved state in PlayerPrefs behind one object that survives scene loads:
 * settings, records, counters, power-up stock, collected dinos and a set of timed egg nests. Other
 * scripts reach it through the instance property, which finds or creates the object when it is
 * first asked for. Most members read or write one key, where a missing int key reads as 0 and a
 * missing string key as empty. Each nest uses "NestEgg"+index, which holds the time its egg opens
 * and is empty when the nest is free, and "LockedNest"+index, where 1 means unlocked. Gifts link
 * the two: collecting one fills a free unlocked nest, and opening an egg uses one up.
 */
using UnityEngine;
using System;

public class ApplicationController : MonoBehaviour {
	
	private static ApplicationController _instance = null;
	/// <summary>
	/// Returns the cached component, or else the first one found in the scene, or else a new
	/// GameObject carrying a fresh one, so callers get a value even before this object's own Start
	/// has run.
	/// </summary>
	public static ApplicationController instance {
		get {
			if( _instance == null ) {
				_instance = FindObjectOfType( typeof(ApplicationController) ) as ApplicationController;
				if( _instance == null ) {
					var go = new GameObject();
					go.name = "AUTO ApplicationController";
					_instance = go.AddComponent<ApplicationController>();
					if( _instance == null ) {
						Debug.LogWarning("StoreManager Class was NOT instantiate!!");                        
					} else {
						Debug.Log("StoreManager Class was AUTO instantiate!!");
					}
				}
			}    
			return _instance;
		}
	}

	/// <summary>
	/// Static, so every instance shares this flag, and it is not written to PlayerPrefs, so it is
	/// lost when the app closes.
	/// </summary>
	public static bool storeAbCoins;

	void Start(){
		
		// GetInt returns 0 for a missing key, so this wipes every saved pref once, on the first
		// launch only, and turns the three settings on; later starts keep the player's choice.
		if(PlayerPrefs.GetInt("firstTime") == 0){
			PlayerPrefs.DeleteAll();
			PlayerPrefs.SetInt("firstTime",1);
			SetAudio(true);
			SetQuality(true);
			SetMusic(true);
			PlayerPrefs.Save();
			
		}
		
		Time.timeScale = 1;

		// Nest 1 is marked unlocked on every start, because IsLockedNest treats a missing key as
		// locked.
		UnlockNest(1);
		
		DontDestroyOnLoad(gameObject);
	}

	public bool ShowMissions(){
		// Missions show only while the girl is still locked and the toggle is 1. A missing toggle
		// key counts as 0, so the first SwapShowMission turns missions on.
		return !UnlockedGirl() && PlayerPrefs.GetInt("showMissionsMenu") == 1;
	}

	public void SwapShowMission(){
		if(PlayerPrefs.GetInt("showMissionsMenu") == 0){
			PlayerPrefs.SetInt("showMissionsMenu",1);
		}
		else{
			PlayerPrefs.SetInt("showMissionsMenu",0);
		}
	}

	public void UnlockGirl(){
		// The guard makes the analytics event fire once, on the first unlock only.
		if(!UnlockedGirl()){
			PlayerPrefs.SetInt("unlockGirl",1);
			LogEvents.LogUnlockGirl();

		}
	}

	public bool UnlockedGirl(){
		return PlayerPrefs.GetInt("unlockGirl") == 1;
	}

	public bool CompletedMissionCoins(){
		// The test is strictly greater: 300 stars does not complete the mission, 301 does.
		return GetTotalStars() > 300;
	}

	public bool CompletedMissionForm(){
		return SignedForm();
	}

	public bool CompletedMissionFacebook(){
		FacebookController fb = (FacebookController)FindObjectOfType( typeof(FacebookController) );
		return fb.loggedIn;
	}

	public int GetDeathCount(){
		return PlayerPrefs.GetInt("deathCount");
	}

	public void IncDeathCount(){
		PlayerPrefs.SetInt("deathCount",GetDeathCount() + 1);
	}

	public void ResetDeathCount(){
		PlayerPrefs.SetInt("deathCount", 0);
	}

	public bool SignedForm(){
		return PlayerPrefs.GetInt("signedForm") == 1;
	}

	public void SignForm(){
		PlayerPrefs.SetInt("signedForm",1);
	}

	public void SetRequestGetCoins(bool request){
		storeAbCoins = request;
	}

	public string GetCharacterSelected(){
		return PlayerPrefs.GetString("char");
	}

	public bool GetRequestGetCoins(){

		return storeAbCoins;
	}

	/// <summary>
	/// Settings are stored as the strings "true" and "false". The getters compare with "true", so a
	/// missing key reads as off until Start writes the defaults on first launch.
	/// </summary>
	public void SetMusic(bool music){
		string valor;
		if(music)
			valor = "true";
		else
			valor = "false";
		
		PlayerPrefs.SetString("music",valor);
	}
	public void SetQuality(bool quality){
		string valor;
		if(quality)
			valor = "true";
		else 
			valor = "false";
		
		PlayerPrefs.SetString("quality",valor);
	}
	public void SetAudio(bool audio){
		string valor;
		if (audio)
			valor = "true";
		else 
			valor = "false";
		
		PlayerPrefs.SetString("audio",valor);
	}
	public void SetRecord(int record){
		
		PlayerPrefs.SetInt("Record",record);
	}
	public int GetRecord(){
		
		return PlayerPrefs.GetInt("Record");
	}	
    public bool GetAudioOn(){
        return PlayerPrefs.GetString("audio")=="true";
    }
    public bool GetMusicOn(){
        return PlayerPrefs.GetString("music")=="true";
    }
    public bool GetQualityOn(){
        return PlayerPrefs.GetString("quality")=="true";
    }
	

	public int GetPterodatiloPowerUp()
	{
		return PlayerPrefs.GetInt("pterodatilo");
	}

	public int GetRaioPowerUp()
	{
		return PlayerPrefs.GetInt("raio");
	}

	public int GetDoubleCoinsPowerUp()
	{
		return PlayerPrefs.GetInt("doubleCoins");
	}

	public int GetMagnetPowerUp()
	{
		return PlayerPrefs.GetInt("magnet");
	}

	public int GetPimentaPowerUp()
	{
		return PlayerPrefs.GetInt("pimenta");
	}

	public int GetGiftCount()
	{
		return PlayerPrefs.GetInt("gift");
	}

	public int GetSpecialCoinCount()
	{
		return PlayerPrefs.GetInt("specialCoin");
	}

	public int GetTotalStars()
	{
		return PlayerPrefs.GetInt("totalStars");
	}

	public void SetTotalStars(int total){
		PlayerPrefs.SetInt("totalStars", total);
	}

	public void IncGiftCount()
	{
		// A gift counts only when some unlocked nest is empty. Otherwise the pickup is dropped.
		if(CanSetNewEgg()){
			PlayerPrefs.SetInt("gift",GetGiftCount()+1);
			SetNewEgg();
		}
	}

	public void GiftCollect(){
		PlayerPrefs.SetInt("eggCollected",1);
	}
	
	public void GiftNotCollected(){
		PlayerPrefs.SetInt("eggCollected",0);
	}

	public bool CheckGiftCollect(){
		return PlayerPrefs.GetInt("eggCollected")==1;
	}

	public void IncSpecialCoinCount()
	{
		PlayerPrefs.SetInt("specialCoin", GetSpecialCoinCount() + 1);
	}

	public void IncSpecialCoinCount(int amount)
	{
		PlayerPrefs.SetInt("specialCoin", GetSpecialCoinCount() + amount);
	}

	public void DecGiftCount(int count)
	{
		PlayerPrefs.SetInt("gift",GetGiftCount()-count);
	}

	public void SpecialCoinCountPlus(int count)
	{
		PlayerPrefs.SetInt("specialCoin",GetSpecialCoinCount()+count);
	}

	public void DecSpecialCoinCount(int count)
	{
		PlayerPrefs.SetInt("specialCoin",GetSpecialCoinCount()-count);
	}

	public void SetPterodatiloPowerUp(int valor)
	{
		PlayerPrefs.SetInt("pterodatilo",valor);
	}

	public void SetRaioPowerUp(int valor)
	{
		PlayerPrefs.SetInt("raio",valor);
	}

	public void SetDoubleCoinsPowerUp(int valor)
	{
		PlayerPrefs.SetInt("doubleCoins",valor);
	}

	public void SetMagnetPowerUp(int valor)
	{
		PlayerPrefs.SetInt("magnet",valor);
	}

	public void SetPimentaPowerUp(int valor)
	{
		PlayerPrefs.SetInt("pimenta",valor);
	}

	public void SetMatchCoins(int coins){
		PlayerPrefs.SetInt("matchCoins", coins);
	}

	public int GetMatchCoins(){
		return PlayerPrefs.GetInt("matchCoins");
	}

	public void SetMatchPoints(int points){
		PlayerPrefs.SetInt("matchPoints", points);
	}

	public int GetMatchPoints(){
		return PlayerPrefs.GetInt("matchPoints");
	}

	public void SetGotRecord(string valor)
	{
		PlayerPrefs.SetString("gotRecord",valor);
	}
	
	public bool GotRecord()
	{
		return PlayerPrefs.GetString("gotRecord") == "true";
	}


	public static bool HaveNoAds()
	{
		if(PlayerPrefs.GetInt("NoAds") == 1)
			return true;
		else
			return false;
	}

	public void CollectDino(int id)
	{
		PlayerPrefs.SetInt("dino"+id,1);
		
		int aux = 0;
		// After marking this dino, counts the owned dinos with ids 0 to 16 and logs that total.
		for(int i = 0; i<17; i++)
		{
			if(HaveDino(i)){
				aux++;
			}	
		}
		
		LogEvents.LogCollectedDino(aux);
			
	}

	public void ViewSpecialDino()
	{
		PlayerPrefs.SetInt("specialDino",1);
	}

	public bool SawSpecialDino()
	{
		return PlayerPrefs.GetInt("specialDino") == 1;
	}

	public bool HaveDino(int id)
	{
		return PlayerPrefs.GetInt("dino"+id) == 1;
	}

	/// <summary>
	/// Every nest loop scans ids 0 to totalNests - 1.
	/// </summary>
	public int totalNests = 4;

	/*********************
	 * 
	 * NEST FUNCTIONS
	 * 
	 * ******************/

	public int minTimeToOpenEgg;
	/// <summary>
	/// These are the bounds of the random egg delay, in minutes. The int overload of Random.Range
	/// excludes the maximum, so bounds of 30 and 60 give 30 to 59 minutes.
	/// </summary>
	public int maxTimeToOpenEgg;
	private bool requestOpenByFarm;

	public static bool CanOpenEgg()
	{
		for(int i = 0; i<instance.totalNests; i++){
		float t = GetCurrentTimeEgg(i);
		// An empty slot gives a large negative value from GetCurrentTimeEgg, so this emptiness
		// check is what stops free nests from counting as ready to open.
		if(t <= 0 && PlayerPrefs.GetString("NestEgg"+i) != string.Empty)
			return true;
		}
		
		return false;
	}

	public static void SetNewEgg()
	{
		if(CanSetNewEgg()){
			
			DateTime newEggTime = System.DateTime.Now;
			
			// CanSetNewEgg and GetFreeNestId use the same empty-and-unlocked test, so once the
			// guard passes this id is never -1.
			int idNest = GetFreeNestId();
			
			int timeToOpen = UnityEngine.Random.Range(instance.minTimeToOpenEgg,instance.maxTimeToOpenEgg) ;
			
			
			newEggTime = newEggTime.AddMinutes(timeToOpen);
			
			Debug.Log(timeToOpen);
			
			// Stores the opening moment as local time text, which GetCurrentTimeEgg reads back
			// with DateTime.Parse.
			PlayerPrefs.SetString("NestEgg"+idNest,newEggTime.ToString());
			PlayerPrefs.Save();
			
			LogEvents.LogCollectedEgg();
		}
	}

	public static void SetNewEgg(int idNest)
	{
		// The guard asks whether any unlocked nest is empty, then writes to idNest as given.
		// Unlike the overload without an argument, this one logs no egg event.
		if(CanSetNewEgg()){
			
			DateTime newEggTime = System.DateTime.Now;
			
			
			int timeToOpen = UnityEngine.Random.Range(instance.minTimeToOpenEgg,instance.maxTimeToOpenEgg) ;
			
			
			newEggTime = newEggTime.AddMinutes(timeToOpen);
			
			Debug.Log(timeToOpen);
			
			PlayerPrefs.SetString("NestEgg"+idNest,newEggTime.ToString());
			PlayerPrefs.Save();
		}
	}
	
	public static int GetFreeNestId()
	{
		for(int i = 0; i<instance.totalNests; i++)
		{
			if(PlayerPrefs.GetString("NestEgg"+i) == string.Empty && !IsLockedNest(i))
			{
				return i;
			}
		}
		
		return -1;
	}

	public static bool IsFreeNest(int idNest)
	{
		if(PlayerPrefs.GetString("NestEgg"+idNest) == string.Empty)
			return true;
		
		return false;
	}

	public static void OpenEgg(int idNest)
	{
		// Frees the slot and takes one off the gift count that IncGiftCount added when the egg was
		// placed. Save then writes both changes together.
		PlayerPrefs.SetString("NestEgg"+idNest,string.Empty);
		instance.DecGiftCount(1);
		PlayerPrefs.Save();
	}

	public static bool IsLockedNest(int idNest)
	{
		// A missing key reads as 0, so each nest stays locked until UnlockNest writes 1 for it.
		if(PlayerPrefs.GetInt("LockedNest"+idNest) == 0)
			return true;
		
		return false;
	}

	public static void UnlockNest(int idNest)
	{
		PlayerPrefs.SetInt("LockedNest"+idNest,1);
	}

	public static float GetCurrentTimeEgg(int idNest)
	{
		DateTime getEggTime = new DateTime();
		string aux = PlayerPrefs.GetString("NestEgg"+idNest);
		
		if(aux != string.Empty)
			getEggTime = System.DateTime.Parse(PlayerPrefs.GetString("NestEgg"+idNest));
		
		
		// Returns the seconds until the egg opens, which turn negative once it is due. An egg
		// stored 90 seconds ahead gives about 90. For an empty slot, the default DateTime makes
		// the result a large negative number.
		return (float)(getEggTime-DateTime.Now).TotalSeconds;
	}
	
	public static bool CanSetNewEgg()
	{
		int aux = 0;
		
		// Only a nest that is empty and unlocked can take the egg, as in GetFreeNestId.
		for(int i =0; i < instance.totalNests; i++)
		{
			if(PlayerPrefs.GetString("NestEgg"+i) == string.Empty && !IsLockedNest(i))
			{
				Debug.Log(PlayerPrefs.GetString("NestEgg"+i));
				aux++;
			}
		}
		
		if(aux > 0)
			return true;
		
		return false;
	}

	public static bool AvailableNests()
	{
		int aux = 0;
		
		for(int i =0; i < instance.totalNests; i++)
		{
			// Same result as CanSetNewEgg, since IsFreeNest is the same empty-string test.
			if(IsFreeNest(i) && !IsLockedNest(i))
			{
				aux++;
			}
		}
		
		if(aux > 0)
			return true;
		
		return false;
	}
}
