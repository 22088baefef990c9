using System.Collections.Generic;
using UnityEngine;

#if UNITY_ANDROID
public class SocialNetworkingBindingZalvedor : MonoBehaviour
{
#region Shared
	public static void FacebookInit()
	{
		switch(PlatformManager.getPlatformTarget())
		{
		case PlatformTarget.IOS:
			break;
		case PlatformTarget.ANDROID:
			break;
		case PlatformTarget.EDITOR:
			Debug.Log("Facebook: initializing");
			break;
		}
	}
	
	public static void FacebookLoginWithReadPermissions(string[] permissions)
	{
		switch(PlatformManager.getPlatformTarget())
		{
		case PlatformTarget.IOS:
			break;
		case PlatformTarget.ANDROID:
			break;
		case PlatformTarget.EDITOR:
			Debug.Log("Facebook: loging in");
			break;
		}
	}
			
	public static bool FacebookIsSessionValid()
	{
		bool validtSession = false;
		switch(PlatformManager.getPlatformTarget())
		{
		case PlatformTarget.IOS:
			break;
		case PlatformTarget.ANDROID:
			break;
		case PlatformTarget.EDITOR:
			Debug.Log("Facebook: checking session valid");
			break;
		}
		return validtSession;
	}
	
	public static List<object> FacebookGetSessionPermissions()
	{
		List<object> sessionPermissions = null;
		switch(PlatformManager.getPlatformTarget())
		{
		case PlatformTarget.IOS:
			break;
		case PlatformTarget.ANDROID:
			break;
		case PlatformTarget.EDITOR:
			Debug.Log("Facebook: getting session permissions");
			break;
		}
		return sessionPermissions;
	}
	
	public static void FacebookShowDialog(string dialogType, Dictionary<string, string> options)
	{
		switch(PlatformManager.getPlatformTarget())
		{
		case PlatformTarget.IOS:
			break;
		case PlatformTarget.ANDROID:
			FacebookAndroid.showDialog(dialogType,options);
			break;
		case PlatformTarget.EDITOR:
			Debug.Log("Facebook: showing dialog");
			break;
		}
	}
#endregion
}
#endif
