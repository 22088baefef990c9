/*
 * Closes a pop-up at touch-down instead of on release. Began plays the optional sound and
 * deactivates the parent object of popUp, which hides that parent and everything under it; later
 * states do nothing.
 */
using UnityEngine;
using TouchScript.Events;
using TouchScript.Gestures;

public class ClosePopUpButton : MonoBehaviour {
	
	public AudioClip soundButton;
	
	public GameObject popUp;
	
	// Use this for initialization
	void Start () {
		if (GetComponent<TapGesture>()) {
			GetComponent<TapGesture>().StateChanged += OnStateChanged;
		}	
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	private void OnStateChanged(object sender, GestureStateChangeEventArgs e)
	{
		
		TapGesture tap = sender as TapGesture;
		switch(e.State) {
		case Gesture.GestureState.Began:
			if (soundButton != null) {
				AudioManager.PlaySFX(soundButton, false);
			}
			
			popUp.transform.parent.gameObject.SetActive(false);
			break;
		case Gesture.GestureState.Changed:
			break;
		case Gesture.GestureState.Ended:
			break;
		case Gesture.GestureState.Cancelled:
			break;
		}
	}
}
