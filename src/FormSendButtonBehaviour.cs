using UnityEngine;

public class FormSendButtonBehaviour : MonoBehaviour {
	
	public Renderer buttonMesh;
	public Texture buttonUp;
	public Texture buttonDown;
	public Texture buttonDisabled;
	
	public AudioClip soundButton;
	
	public string messageToSend;
	public bool isRequireReceiver = false;
	
	// Enabled from the start, as its up texture shows; MSGDisableButton turns it off.
	private bool isEnabled = true;
	
	public bool isMessageUp = true;
	
	// Use this for initialization
	void Start () {
		
		if (GetComponent<TouchScript.Gestures.TapGesture>() != null) { 
			GetComponent<TouchScript.Gestures.TapGesture>().StateChanged += OnStateChanged;	
		}
		
		// Logs only; the next line still throws if buttonMesh is missing.
		if (buttonMesh == null || buttonUp == null || buttonDown == null) {
			Debug.LogError("BUTTON " + this.gameObject.name + " DONT HAVE SOME COMPONENTS");
		}
		
		buttonMesh.material.mainTexture = buttonUp;
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnStateChanged(object sender, TouchScript.Events.GestureStateChangeEventArgs e) {
		switch (e.State)
        {
			case TouchScript.Gestures.Gesture.GestureState.Began:
				buttonMesh.material.mainTexture = buttonDown;
				
				if (soundButton != null) {
					AudioManager.PlaySFX(soundButton, false);
				}
			
				break;
			case TouchScript.Gestures.Gesture.GestureState.Changed:
				break;
			// The action fires on release, after the pressed texture and the sound on touch-down.
			case TouchScript.Gestures.Gesture.GestureState.Ended:
				ButtonAction();
				break;
		}	
	}
	
	void ButtonAction() {
		
		// The released button shows its up or disabled texture again; a disabled one sends nothing.
		buttonMesh.material.mainTexture = isEnabled ? buttonUp : buttonDisabled;
		if (!isEnabled) return;
		
		// Goes up the hierarchy without requiring a receiver, so a missing form handler is
		// ignored.
		SendMessageUpwards("MSGSendForm", SendMessageOptions.DontRequireReceiver);
		 
	}
	
	void MSGDisableButton () {
		buttonMesh.material.mainTexture = buttonDisabled;
		isEnabled = false;
		
	}
	
	void MSGEnableButton () {
		buttonMesh.material.mainTexture = buttonUp;
		isEnabled = true;
	}
	
	void OnPopClickOk (string btn) {
	}
}
