/*
 * Forwards setup, interstitial and more-apps requests to ChartboostAndroid when PlatformManager
 * reports Android, and logs them in the editor. The iOS branches are empty. init sends the app ID
 * and signature with false as the third argument; the cache and show methods pass a location
 * string, or nothing for more-apps.
 */
using UnityEngine;

public class ChartBoostBindingZalvedor : MonoBehaviour
{
	public static bool isCached = false;
	
	public static void init(string appId, string appSignature)
	{
		PlatformTarget platform = PlatformManager.getPlatformTarget();
		
		switch(platform)
		{
		case PlatformTarget.IOS:
			//init for ios
			break;
		case PlatformTarget.ANDROID:
			ChartboostAndroid.init(appId,appSignature,false);
			break;
		case PlatformTarget.EDITOR:
			Debug.Log ("INIT CHARTBOOST: "+appId+" - "+appSignature);
			break;
		}
	}
	
	/// <summary>
	/// The location string reaches the plugin exactly as given, and the editor log shows it after
	/// the method name.
	/// </summary>
	public static void cacheInterstitial(string location)
	{
		PlatformTarget platform = PlatformManager.getPlatformTarget();
		
		switch(platform)
		{
		case PlatformTarget.IOS:
			break;
		case PlatformTarget.ANDROID:
			 ChartboostAndroid.cacheInterstitial(location);
			break;
		case PlatformTarget.EDITOR:
			Debug.Log ("CHARTBOOST: cacheInterstitial -  "+location);
			break;
		}
	}
	
	public static void showInterstitial(string location)
	{
		PlatformTarget platform = PlatformManager.getPlatformTarget();
		
		switch(platform)
		{
		case PlatformTarget.IOS:
			break;
		case PlatformTarget.ANDROID:
			 ChartboostAndroid.showInterstitial(location);
			break;
		case PlatformTarget.EDITOR:
			Debug.Log ("CHARTBOOST: showInterstitial -  "+location);
			break;
		}
	}
	
	/// <summary>
	/// cacheMoreApps and showMoreApps take no location; they follow the same three-way platform
	/// dispatch as the interstitial pair.
	/// </summary>
	public static void cacheMoreApps()
	{
		PlatformTarget platform = PlatformManager.getPlatformTarget();
		
		switch(platform)
		{
		case PlatformTarget.IOS:
			break;
		case PlatformTarget.ANDROID:
			 ChartboostAndroid.cacheMoreApps();
			break;
		case PlatformTarget.EDITOR:
			Debug.Log ("CHARTBOOST: cacheMoreApps()");
			break;
		}
	}
	
	public static void showMoreApps()
	{
		PlatformTarget platform = PlatformManager.getPlatformTarget();
		
		switch(platform)
		{
		case PlatformTarget.IOS:
			break;
		case PlatformTarget.ANDROID:
			 ChartboostAndroid.showMoreApps();
			break;
		case PlatformTarget.EDITOR:
			Debug.Log ("CHARTBOOST: showMoreApps()");
			break;
		}
	}
}
