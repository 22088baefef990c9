/*
 * Starts a login through the scene's FacebookController when its tap gesture ends. Start
 * subscribes to the TapGesture's state changes and caches the controller, and ConnectFacebook
 * looks the controller up again at tap time, so a controller created after Start is still found.
 */
using UnityEngine;
using TouchScript.Events;
using TouchScript.Gestures;

public class ButtonConnectFacebookMainMenuBehaviour : MonoBehaviour
{

	private FacebookController fbController = null;
	
	
	// Use this for initialization
	void Start ()
	{
		
		if (GetComponent<TapGesture>())
		{
			GetComponent<TapGesture>().StateChanged += OnStateChanged;
		}
		
		fbController = FindObjectOfType(typeof(FacebookController)) as FacebookController;
		
	}
	
	private void OnStateChanged(object sender, GestureStateChangeEventArgs e)
	{
		switch(e.State) 
		{
		case Gesture.GestureState.Began:
			break;
		case Gesture.GestureState.Changed:
			break;
		case Gesture.GestureState.Ended:
			ConnectFacebook();
			break;
		case Gesture.GestureState.Cancelled:
			break;
		case Gesture.GestureState.Failed:
			break;
		}
	}
	
	private void ConnectFacebook()
	{
		
		// The lookup is repeated here instead of relying on the value from Start; if no controller
		// exists, the tap does nothing.
		fbController = FindObjectOfType(typeof(FacebookController)) as FacebookController;

		if (fbController != null)
		{
			fbController.DoTaskLogIn();
		}
	}
	
}
