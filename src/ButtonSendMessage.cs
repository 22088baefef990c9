/*
 * Shows the down texture on buttonMesh during a tap and, when the tap ends, sends messageToSend as
 * a Unity message by name. isMessageUp chooses SendMessageUpwards, which reaches this object and
 * its parents, or SendMessage, which reaches only this object's components. isRequireReceiver
 * chooses whether a missing handler is reported as an error.
 */
using UnityEngine;
using TouchScript.Events;
using TouchScript.Gestures;

public class ButtonSendMessage : MonoBehaviour {
	
	public Renderer buttonMesh;
	public Texture buttonUp, buttonDown;
	public AudioClip soundButton;
	public string messageToSend;
	public bool isRequireReceiver = false;
	public bool isMessageUp = true;
	
	// Use this for initialization
	void Start ()
	{
		//Get Tab Gesture Component
		if (GetComponent<TapGesture>()) {
			GetComponent<TapGesture>().StateChanged += OnStateChanged;
		}
		
		//Check if button has all components to work
		if (buttonMesh == null || buttonUp==null || buttonDown ==null) {
			Debug.LogError("BUTTON "+gameObject.name+" DONT HAVE SOME COMPONENTS");
		}
		
		//Set Default Button State
		buttonMesh.material.mainTexture = buttonUp;
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	
	
	private void OnStateChanged(object sender, GestureStateChangeEventArgs e)
	{
		switch(e.State) {
		case Gesture.GestureState.Began:
			buttonMesh.material.mainTexture = buttonDown;
			if (soundButton != null) {
				AudioManager.PlaySFX(soundButton, false);
			}
			break;
		case Gesture.GestureState.Changed:
			break;
		case Gesture.GestureState.Ended:
			ButtonAction();
			break;
			
		// Cancelled, Failed and any other state fall here and only restore the up texture, so no
		// message is sent.
		default:
			buttonMesh.material.mainTexture = buttonUp;
			break;
		}
		
	}
	
	
	private void ButtonAction()
	{
		buttonMesh.material.mainTexture = buttonUp;
		// A null or empty message sends nothing and only logs an error.
		if (!string.IsNullOrEmpty(messageToSend)) {
			if (!isMessageUp) {
				if (!isRequireReceiver) {
					SendMessage(messageToSend, SendMessageOptions.DontRequireReceiver);
				} 
				else {
					SendMessage(messageToSend, SendMessageOptions.RequireReceiver);
				}
			} 
			else  {
				if (!isRequireReceiver) {
					SendMessageUpwards(messageToSend, SendMessageOptions.DontRequireReceiver);
				}
				else {
					SendMessageUpwards(messageToSend, SendMessageOptions.RequireReceiver);
				}
			}
		}
		else {
			Debug.LogError("BUTTON "+gameObject.name+" DON'T HAVE A MESSAGE TO SEND. USELESS BUTTON");
		}
		
	}
}
