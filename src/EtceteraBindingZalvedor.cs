/*
 * Wraps native alerts, review prompts, a progress dialog, device identifiers, mail and a web view
 * behind the PlatformManager target check. Android calls go to EtceteraAndroid or SystemInfo. The
 * editor only logs, and only in some methods. iOS branches either do nothing or log a warning. Off
 * Android, the methods that return values fall back to fixed results: "NoTarget" for identifiers
 * and false for mail availability.
 */
using UnityEngine;

public class EtceteraBindingZalvedor : MonoBehaviour
{
	/// <summary>
	/// When buttonOptional is empty, which is the default, the three-argument alert is used; any
	/// other value adds a second button. An explicit null is not equal to string.Empty, so it takes
	/// the two-button path.
	/// </summary>
	public static void showAlertWithTitleMessageAndButton(string title, string messsage, string buttonTitle, string buttonOptional = "")
	{
		PlatformTarget platform = PlatformManager.getPlatformTarget();
		
		switch(platform)
		{
		case PlatformTarget.IOS:
			break;
		case PlatformTarget.ANDROID:
			
			if(buttonOptional == string.Empty)
			{
				EtceteraAndroid.showAlert(title,messsage,buttonTitle);
				
			} else
			{
				EtceteraAndroid.showAlert(title,messsage,buttonTitle,buttonOptional);
			
			}
			break;
		case PlatformTarget.EDITOR:

			Debug.Log(title+": "+ messsage);
			break;
		}
	}	

	public static void askForReview(int launchCount, int hoursBetweenPrompts, string title, string message, string storeURI)
	{
		PlatformTarget platform = PlatformManager.getPlatformTarget();
		
		switch(platform)
		{
		case PlatformTarget.IOS:
			break;
		case PlatformTarget.ANDROID:
			Debug.Log(">>> askForReview("+launchCount+","+hoursBetweenPrompts+","+hoursBetweenPrompts+","+title+","+message+","+storeURI+")");
			EtceteraAndroid.askForReview(launchCount, hoursBetweenPrompts, hoursBetweenPrompts, title, message, false);
			break;
		case PlatformTarget.EDITOR:
			Debug.Log ("CALL ASK FOR REVIEW");
			break;
		}		
	}
	
	public static void askForReview(string title, string message, string storeURI)
	{
		PlatformTarget platform = PlatformManager.getPlatformTarget();
		
		switch(platform)
		{
		case PlatformTarget.IOS:
			break;
		case PlatformTarget.ANDROID:
			
			break;
		case PlatformTarget.EDITOR:
			Debug.Log ("CALL ASK FOR REVIEW");
			break;
		}		
	}
	
	
	/// <summary>
	/// Shows a progress dialog with fixed text on Android. hideActivityView closes it but has no
	/// editor branch, so in the editor only the show call logs anything.
	/// </summary>
	public static void showActivityView()
	{
		PlatformTarget platform = PlatformManager.getPlatformTarget();
		
		switch(platform)
		{
		case PlatformTarget.IOS:
			break;
		case PlatformTarget.ANDROID:
		
			EtceteraAndroid.showProgressDialog("Loading","Wait a moment");
			break;
		case PlatformTarget.EDITOR:

			Debug.Log("The loading progress is not visible in editor");
			break;
		}	
	}
	
	public static void hideActivityView()
	{
		PlatformTarget platform = PlatformManager.getPlatformTarget();
		
		switch(platform)
		{
		case PlatformTarget.IOS:
			break;
		case PlatformTarget.ANDROID:
			
			EtceteraAndroid.hideProgressDialog();
			break;
		}	
	}
	
	/// <summary>
	/// On Android this is a two-button alert using the confirm and cancel titles. On iOS it only
	/// logs a warning, and other targets fall through without doing anything.
	/// </summary>
	public static void showAlertYesOrNow(string title, string message, string titleComfirm, string titleCancel)
	{
		PlatformTarget platform = PlatformManager.getPlatformTarget();
		
		switch(platform)
		{
		case PlatformTarget.IOS:
			Debug.LogWarning("Warning [EtceteraBindingZalvedor]: compiling and target platforms are different!");
			break;
		case PlatformTarget.ANDROID:

			EtceteraAndroid.showAlert(title,message,titleComfirm,titleCancel);
			
			break;
		}
	}
	
	/// <summary>
	/// On Android the result joins the device's unique identifier and its name with no separator;
	/// for example "abc" and "Phone" give "abcPhone". Every other target reaches the final return.
	/// </summary>
	public static string uniqueDeviceAndApplicationIdentifier()
	{
		PlatformTarget platform = PlatformManager.getPlatformTarget();
		
		switch(platform)
		{
		case PlatformTarget.IOS:
			Debug.LogWarning("Warning [EtceteraBindingZalvedor]: compiling and target platforms are different!");
			break;
		case PlatformTarget.ANDROID:
			
			return SystemInfo.deviceUniqueIdentifier+SystemInfo.deviceName;
		}
		
		return "NoTarget";
	}
	
	/// <summary>
	/// Same fallback as above, but the Android result is the unique identifier alone, without the
	/// device name.
	/// </summary>
	public static string uniqueGlobalDeviceIdentifier()
	{
		PlatformTarget platform = PlatformManager.getPlatformTarget();
		
		switch(platform)
		{
		case PlatformTarget.IOS:
			Debug.LogWarning("Warning [EtceteraBindingZalvedor]: compiling and target platforms are different!");
			break;
		case PlatformTarget.ANDROID:
			
			return SystemInfo.deviceUniqueIdentifier;
		}
		
		return "NoTarget";
	}
	
	public static void showMailComposer(string toAddress, string subject, string body, bool isHTML)
	{
		
		PlatformTarget platform = PlatformManager.getPlatformTarget();
		
		switch(platform)
		{
		case PlatformTarget.IOS:
			break;
		case PlatformTarget.ANDROID:
			
			EtceteraAndroid.showEmailComposer(toAddress,subject,body,isHTML);
			break;
		}
		
	}
	
	/// <summary>
	/// Returns true on Android without querying the device, and false on every other target.
	/// </summary>
	public static bool isEmailAvailable()
	{
		
		PlatformTarget platform = PlatformManager.getPlatformTarget();
		
		switch(platform)
		{
		case PlatformTarget.IOS:
			break;
		case PlatformTarget.ANDROID:
			
			return true;
		}
		
		return false;
		
	}
	
	public static void showWebView(string url)
	{
		
		PlatformTarget platform = PlatformManager.getPlatformTarget();
		
		
		switch(platform)
		{
		case PlatformTarget.IOS:
			break;
		case PlatformTarget.ANDROID:
			
			EtceteraAndroid.showWebView(url);
			
			break;
		}
		
	}

}
