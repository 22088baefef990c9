/*
 * Sends analytics session start and event logging to FlurryAndroid on Android, prints them in the
 * editor, and does nothing on iOS. startSession passes the API key with three false flags. A timed
 * event begun with isTimed true is closed by endTimedEvent with the same name; endTimedEvent has
 * no editor log.
 */
using UnityEngine;
using System.Collections.Generic;

public class FlurryBindingZalvedor : MonoBehaviour 
{
	public static void startSession(string apiKey)
	{
		PlatformTarget platform = PlatformManager.getPlatformTarget();
		
		switch(platform)
		{
		case PlatformTarget.IOS:
			//init for ios
			break;
		case PlatformTarget.ANDROID:
			FlurryAndroid.onStartSession(apiKey,false, false, false);
			break;
		case PlatformTarget.EDITOR:
			Debug.Log("START FLURRY SESSION");
			break;
		}
	}
	
	public static void endTimedEvent(string eventName)
	{
		PlatformTarget platform = PlatformManager.getPlatformTarget();
		
		switch(platform)
		{
		case PlatformTarget.IOS:
			break;
		case PlatformTarget.ANDROID:
			
			FlurryAndroid.endTimedEvent(eventName);
			break;
		}
	}
	
	public static void logEvent(string eventName, bool isTimed)
	{
		PlatformTarget platform = PlatformManager.getPlatformTarget();
		
		switch(platform)
		{
		case PlatformTarget.IOS:
			break;
		case PlatformTarget.ANDROID:
			FlurryAndroid.logEvent(eventName,isTimed);
			break;
		case PlatformTarget.EDITOR:
			Debug.Log("CALL LOG_EVENT - "+eventName+" "+isTimed);
			break;
		}
	}
	
	/// <summary>
	/// The editor log shows the event name and the timed flag, but not the parameter values.
	/// </summary>
	public static void logEventWithParameters(string eventName, Dictionary<string,string> parameters, bool isTimed)
	{
		PlatformTarget platform = PlatformManager.getPlatformTarget();
		
		switch(platform)
		{
		case PlatformTarget.IOS:
			break;
		case PlatformTarget.ANDROID:
			
			FlurryAndroid.logEvent(eventName,parameters,isTimed);
			break;
		case PlatformTarget.EDITOR:
			
			Debug.Log("CALL LOG_EVENT_WITH_PARAMETERS - "+eventName+" "+isTimed);
			break;
		}
	}
}
