/*
 * Throttles a store-review prompt with two PlayerPrefs keys: an unlock flag, and the earliest
 * local time, stored as a DateTime string, when the next prompt may appear. Start reads the
 * platform and category from PlatformManager to pick the prompt text, store id and review URL. It
 * then unlocks at once unless startLocked is set, and seeds the first timestamp
 * minutesBeforePrompt ahead if none is saved. ShowPrompt shows the dialog only when unlocked and
 * that time has passed, then moves the timestamp minutesBetweenPrompt ahead. Unlock sets the flag
 * and can force an immediate prompt by resetting the timestamp to now.
 */
using UnityEngine;
using System;

public class AskForReview : MonoBehaviour {

	#region Setup
	private static AskForReview _instance = null;
	/// <summary>
	/// Finds a scene instance on first use and caches it. It never creates one, so it can return
	/// null, and ShowPrompt then returns false.
	/// </summary>
	private static AskForReview instance
	{
		get{
			if(_instance == null)
			{
				_instance = GameObject.FindObjectOfType(typeof(AskForReview)) as AskForReview;

				if(_instance == null)
				{
					Debug.LogWarning("AskForReview Class was not instantiate!!");
				}
			}
			return _instance;
		}
	}
	
	#endregion
	
	private const string ppUnlock = "AskForReview_UnLock";
	private const string ppNextTimestamp = "AskForReview_Timestamp";
	
	public int minutesBeforePrompt;
	public int minutesBetweenPrompt;
	public bool startLocked;
	private string promptTitle;
	private string promptMessage;
	public string promptTitleAndroid = "Please Rate ;)";
	public string promptMessageAndroid = "Give us a review on the Play Store.";
	public string promptTitleIOS = "Please Rate ;)";
	public string promptMessageIOS = "Give us a review on the App Store.";

	public string storeID_IOS;
	public string storeID_Android; // package name not full url
	private PlatformTarget plataformToUseForBuild;
	private Category categoryToUseForBuild;
	private string url = string.Empty;
    
	void Start () {
		DontDestroyOnLoad(this.gameObject);
		plataformToUseForBuild = PlatformManager.getPlatformTarget();
		categoryToUseForBuild = PlatformManager.getCategory();

		string id = string.Empty;
		switch (categoryToUseForBuild) 
		{
			case Category.GameIOS:
				id = storeID_IOS.Trim();
				promptTitle = promptTitleIOS;
				promptMessage = promptMessageIOS;
			break;
			case Category.GamesAndroid:
				id = storeID_IOS.Trim();
				promptTitle = promptTitleAndroid;
				promptMessage = promptMessageAndroid;
			break;
			case Category.Debug:
				id = storeID_IOS.Trim();
			break;
		}
			    
		// This check runs after the category switch, so on Android the store id becomes
		// storeID_Android whatever the category.
		if(plataformToUseForBuild == PlatformTarget.ANDROID)
		{
			id = storeID_Android.Trim();
		}
		
		switch (plataformToUseForBuild) 
		{
			case PlatformTarget.IOS:
				url = "itms-apps://ax.itunes.apple.com/WebObjects/MZStore.woa/wa/viewContentsUserReviews?type=Purple+Software&id=" + id;
			break;
			case PlatformTarget.ANDROID:
				url = id;
			break;
		}
		
		if (!startLocked) {
			PlayerPrefs.SetInt(ppUnlock, 1);
		}
		
		if (!PlayerPrefs.HasKey(ppNextTimestamp)) {
			DateTime date = DateTime.Now.AddMinutes(minutesBeforePrompt);
			PlayerPrefs.SetString(ppNextTimestamp, date.ToString());
		}		
    }
	
	public static bool ShowPrompt() {
		if (instance != null)
		{
			DateTime nextDate = DateTime.Now;
			// If parsing fails, TryParse leaves nextDate at DateTime.MinValue, so an unlocked
			// prompt shows at once.
			if(!DateTime.TryParse(PlayerPrefs.GetString(ppNextTimestamp, string.Empty), out nextDate)) 
			{
				Debug.LogWarning("Timestamp on AskForReview saved is not good to parse");
			}

			Debug.Log("ShowPropt AskForReview");
			if (PlayerPrefs.GetInt (ppUnlock, 0) == 1) {
				
				if(DateTime.Now.CompareTo(nextDate) >= 0)
				{
					EtceteraBindingZalvedor.askForReview (0, 0, instance.promptTitle, instance.promptMessage, instance.url);
					nextDate = DateTime.Now.AddMinutes(instance.minutesBetweenPrompt);
					PlayerPrefs.SetString (ppNextTimestamp, nextDate.ToString ());
					return true;
				}
			}
		}
		
		return false;
	}

	public static bool Unlock(bool showPromptNow = true) {
		//Check if it's already unlocked
		if (PlayerPrefs.GetInt(ppUnlock, 0) == 1) {
			// Returns false when already unlocked, so the forced prompt below runs only on the
			// first unlock.
			return false;
		}
		
		Debug.Log("UNlock AskForReview");
		PlayerPrefs.SetInt(ppUnlock, 1);
		if (showPromptNow) 
		{
			PlayerPrefs.SetString(ppNextTimestamp,DateTime.Now.ToString());
			ShowPrompt();
		}
		
		//Now Unlocked
		return true;
	}
}
