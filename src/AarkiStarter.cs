/*
 * At scene start, copies the Aarki settings whose category matches the current build into static
 * read-only properties. On Android it then registers with the client key and the application
 * bundle, and sets the device's unique identifier as the user ID. On other platforms nothing is
 * registered.
 */
using UnityEngine;

public class AarkiStarter : MonoBehaviour 	
{

	public static string appID{get;private set;}
	public static string placementName{get;private set;}
	public static string placementID{get;private set;}
	public static string clientSecurityKey{get;private set;}


	private string userID;

	[System.Serializable]
	public class ConfigAarki
	{
		public Category categoryToUseForBuild;
		public string appID = "YOUR_AARKI_APP_ID";
		public string placementName = "placement 1";
		public string placementID = "YOUR_AARKI_PLACEMENT_ID";
		public string clientSecurityKey = "YOUR_AARKI_CLIENT_SECURITY_KEY";
	}
	public ConfigAarki[] configs;

	// Use this for initialization
	void Start () 
	{

		Debug.Log ("Initializing Aarki");

		//set Variables
		foreach(ConfigAarki configAarki in configs)
		{
			// There is no break, so if several entries share the category the last one wins. If
			// none match, the static properties keep their earlier values, which are null on the
			// first run.
			if(configAarki.categoryToUseForBuild == PlatformManager.getCategory())
			{
				appID = configAarki.appID;
				placementName = configAarki.placementName;
				placementID = configAarki.placementID;
				clientSecurityKey = configAarki.clientSecurityKey;
			}
		}




		switch(PlatformManager.getPlatformTarget())
		{
		case PlatformTarget.ANDROID:
			AarkiAndroid.registerApp(clientSecurityKey, PlatformManager.instance.bundleApplication);
			userID = SystemInfo.deviceUniqueIdentifier;
			Debug.Log("Aarki user ID = "+userID);
			AarkiAndroid.setUserId(userID);
			break;
			
		case PlatformTarget.IOS:
			break;
			
		default:
			break;
		}


	}
}
