/*
 * Button that, on a completed tap, sets the coin-request flag on the application controller and
 * loads the configured scene. All other gesture states are ignored.
 */
using TouchScript.Events;
using UnityEngine;
using TouchScript.Gestures;

public class RequestStoreAb : MonoBehaviour {

	// Use this for initialization
	public string loadScene;
	void Start () 
	{
		// Without a TapGesture on this object the button never reacts.
		if(GetComponent<TapGesture>() != null)
		{
			GetComponent<TapGesture>().StateChanged += OnStateChanged;
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	private void OnStateChanged(object sender, GestureStateChangeEventArgs e)
	{
		TapGesture tap = sender as TapGesture;
		switch (e.State) {
		case Gesture.GestureState.Possible:
			
			break;
			
		case Gesture.GestureState.Began:		
			
			break;
			
		case Gesture.GestureState.Ended:
			ApplicationController.instance.SetRequestGetCoins(true);
			Application.LoadLevel(loadScene);
			break;
			
		case Gesture.GestureState.Cancelled:
			
			break;
		}
	}
}
