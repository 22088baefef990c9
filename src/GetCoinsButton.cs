/*
 * Works as a tap button for the store's free-coins panel: when a touch begins it asks the store
 * controller to show the panel, plays the click sound if one is set and logs the click. Every
 * frame it shows the pressed texture for as long as that panel is active.
 */
using UnityEngine;
using TouchScript.Events;
using TouchScript.Gestures;

public class GetCoinsButton : MonoBehaviour {
	
	public int numberOfStars; 
	
	bool getTheCoins;
	
	Vector3 localPress;
	
	public GameObject logo;
	
	public Texture buttonUp;
	
	public Texture buttonDown;
	
	public StoreSectionsController controller;
	
	public AudioClip soundButton;

	// Use this for initialization
	void Start () {
		
		getTheCoins = false;
		
		localPress = new Vector3();
		
		// Without a TapGesture on the same object no handler is attached, and the button never
		// reacts to touches.
		if(this.GetComponent<TapGesture>() != null){
			
			this.GetComponent<TapGesture>().StateChanged += OnStateChanged;
			
		}
	
	}
	
	// Update is called once per frame
	void Update () {
		// The face follows the panel's state, not the touch, so it stays pressed until something
		// else hides the panel.
		if(controller.freeCoins.activeSelf){
			logo.renderer.material.mainTexture = buttonDown;
			
		} else {
			logo.renderer.material.mainTexture = buttonUp;
			
		}
	
	}
	
	void OnStateChanged (object sender, GestureStateChangeEventArgs e) {
		
		TapGesture t = sender as TapGesture;
		
		switch (e.State){
			//TOQUE COMEÇOU
		case Gesture.GestureState.Began:
			
			localPress = t.ScreenPosition;

			controller.ShowFreeCoins();
			
			
			if(soundButton != null){
				AudioManager.PlaySFX(soundButton,false);
			}
			
			LogEvents.logClickFreeGold();
			
			break;
			
			//TOQUE ENQUANTO SEGURAMOS
		case Gesture.GestureState.Changed:
			break;
			
			//TOQUE TERMINADO
		case Gesture.GestureState.Ended:
			break;
			
		case Gesture.GestureState.Cancelled:
			break;
			
		}
		
	}
	
	public bool GetTheCoins () {
		getTheCoins = true;
		return getTheCoins;
	}
	
	public void Consume () {
		getTheCoins = false;
	}
	
}
