/*
 * Forwards session setup and login calls to FacebookAndroid only when PlatformManager reports
 * Android; iOS and other targets do nothing. isSessionValid asks the plugin only on Android and
 * returns false everywhere else, so code running off-device always sees no session.
 */
using UnityEngine;


public class FacebookBindingZalvedor : MonoBehaviour 
{
	public static void init(bool printAndroid = false)
	{
		PlatformTarget platform = PlatformManager.getPlatformTarget();
		
		switch(platform)
		{
		case PlatformTarget.IOS:
			//init for ios
			break;
		case PlatformTarget.ANDROID:
			FacebookAndroid.init(false);
			break;
		}
	}
	
	
	public static bool isSessionValid()
	{
		PlatformTarget platform = PlatformManager.getPlatformTarget();
		
		switch(platform)
		{
		case PlatformTarget.IOS:
			break;
		case PlatformTarget.ANDROID:
			return FacebookAndroid.isSessionValid();
		}
		
		return false;
	}
	
	
	public static void setSessionLoginBehavior()
	{
		PlatformTarget platform = PlatformManager.getPlatformTarget();
		switch(platform)
		{
		case PlatformTarget.IOS:
			break;
		case PlatformTarget.ANDROID:
			// The login behavior is fixed to single sign-on with fallback; no argument can change
			// it.
			FacebookAndroid.setSessionLoginBehavior(FacebookSessionLoginBehavior.SSO_WITH_FALLBACK);
			break;
		}
		
	}
	
	public static void loginWithReadPermissions(string[] permissions)
	{
		
		PlatformTarget platform = PlatformManager.getPlatformTarget();
		switch(platform)
		{
		case PlatformTarget.IOS:
			break;
		case PlatformTarget.ANDROID:

			FacebookAndroid.loginWithReadPermissions(permissions);
			break;
		}
	}	
	
	public static void loginWithPublishPermissions(string[] permissions)
	{
		PlatformTarget platform = PlatformManager.getPlatformTarget();
		// This log line runs on every target, before the platform switch.
		Debug.Log("LOGIN_PLUGIN");
		switch(platform)
		{
		case PlatformTarget.IOS:
			break;
		case PlatformTarget.ANDROID:
			FacebookAndroid.loginWithPublishPermissions(permissions);
			break;
		}
	}	
}
