/*
 * Routes offer-wall and balance calls to AarkiAndroid or to an editor log, depending on the target
 * that PlatformManager reports on each call. The iOS branches do nothing. Every Android call sends
 * the shared AarkiStarter.placementID, so that value has to be set before any method here runs.
 */
using System.Collections.Generic;
using UnityEngine;

public class AarkiBindingZalvedor : MonoBehaviour
{
	public static void showOfferWall()
	{
		PlatformTarget platform = PlatformManager.getPlatformTarget();
		
		switch(platform)
		{
		case PlatformTarget.IOS:
			
			break;
		case PlatformTarget.ANDROID:
			
			AarkiAndroid.showOfferWall(AarkiStarter.placementID);
			
			break;
		case PlatformTarget.EDITOR:
			
			Debug.Log("Aarki: showing offer wall"+AarkiStarter.placementID);
			break;
		}
	}
	
	/// <summary>
	/// Dispatches the same way as the parameterless overload, but passes the option dictionary on
	/// to Android; the editor log omits both the placement ID and the options.
	/// </summary>
	public static void showOfferWall(Dictionary<string,string>  options)
	{
		PlatformTarget platform = PlatformManager.getPlatformTarget();

		switch(platform)
		{
		case PlatformTarget.IOS:
			
			break;
		case PlatformTarget.ANDROID:
			
			AarkiAndroid.showOfferWall(AarkiStarter.placementID,options);
			
			break;
		case PlatformTarget.EDITOR:
			
			Debug.Log("Aarki: showing offer wall with options");
			break;
		}
	}
	
	public static void checkBalance()
	{
		PlatformTarget platform = PlatformManager.getPlatformTarget();
		
		switch(platform)
		{
		case PlatformTarget.IOS:
			
			break;
		case PlatformTarget.ANDROID:
			
			AarkiAndroid.checkBalance(AarkiStarter.placementID);
			
			break;
		case PlatformTarget.EDITOR:
			
			Debug.Log("Aarki: checking balance");
			break;
		}
	}
	
	/// <summary>
	/// The amount goes to the plugin unchanged on Android; in the editor it only appears in the log
	/// text.
	/// </summary>
	public static void addToBalance(int amount)
	{
		PlatformTarget platform = PlatformManager.getPlatformTarget();
		
		switch(platform)
		{
		case PlatformTarget.IOS:
			
			break;
		case PlatformTarget.ANDROID:
			
			AarkiAndroid.addToBalance(AarkiStarter.placementID, amount);
			
			break;
		case PlatformTarget.EDITOR:
			
			Debug.Log("Aarki: adding "+amount+" to balance");
			break;
		}
	}
	

}
