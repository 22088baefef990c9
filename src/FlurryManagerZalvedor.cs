using UnityEngine;

/// <summary>
/// Starts the analytics session with the key for the detected platform.
/// </summary>
public class FlurryManagerZalvedor : MonoBehaviour
{	
	public string apiKeyIphone;
	public string apiKeyAndroid;
	private string apiKey;
	// Start is called just before any of the Update methods is called the first time.
    void Start () 
	{
		switch(PlatformManager.getPlatformTarget())
		{
		case PlatformTarget.IOS:
			apiKey = apiKeyIphone;
			break;
		case PlatformTarget.ANDROID:
			apiKey = apiKeyAndroid;
			break;
		case PlatformTarget.EDITOR:
			apiKey = string.Empty;
			break;
		}
		
		// Debug category builds never start a session, so events are not sent from them.
		if(PlatformManager.getCategory() != Category.Debug)
		{
			FlurryBindingZalvedor.startSession(apiKey);
		}
    }
    
    // Update is called once per frame
    void Update () {
    
	}
}
