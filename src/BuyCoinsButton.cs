/*
 * Opens the coin-getting section of the store on touch-down, then plays soundButton and logs a
 * click event. Update drives the logo texture from whether controller.getCoins is active, rather
 * than from the touch, so the button looks pressed while that section is open. On release, the
 * button checks whether the saved "totalStars" count reaches price.
 */
using UnityEngine;
using TouchScript.Events;
using TouchScript.Gestures;

public class BuyCoinsButton : MonoBehaviour {
	
	public int price;
	public int numberOfStars;
	private Vector3 localPress;
	
	public GameObject logo;
	public Texture buttonUp, buttonDown;
	
	public StoreSectionsController controller;
	
	public AudioClip soundButton;
	
	// Use this for initialization
	void Start () {
		
		localPress = new Vector3();
		if (GetComponent<TapGesture>()) {
			GetComponent<TapGesture>().StateChanged += OnStateChanged;
		}	
	}
	
	// Update is called once per frame
	void Update () {
		
		
		if (controller.getCoins.activeSelf) {
			logo.renderer.material.mainTexture = buttonDown; 
		}
		else {
			logo.renderer.material.mainTexture = buttonUp; 
		}
		
		
		
	}
	
	
	private void OnStateChanged(object sender, GestureStateChangeEventArgs e)
	{
		
		TapGesture tap = sender as TapGesture;
		switch(e.State) {
		case Gesture.GestureState.Began:
			localPress = tap.ScreenPosition;
			
			controller.ShowGetCoins();
			if (soundButton != null) {
				AudioManager.PlaySFX(soundButton, false);
			}
			LogEvents.logClickGetCash();
			
			break;
		case Gesture.GestureState.Changed:
			break;
		case Gesture.GestureState.Ended:
			
			if (CanBuy()) {
				
				Consume();

			}
			break;
		case Gesture.GestureState.Cancelled:
			break;
			
		}
		
	}
	
	public bool CanBuy()
	{
		// Reads the persisted total, so stars from earlier sessions count. With price 0 and no
		// saved key, GetInt falls back to 0 and the check passes.
		if (PlayerPrefs.GetInt("totalStars")>=price) {
			return true;
		} 
		else {
			return false;
		}
		
	}
	
	public void Consume()
	{
		
	}
}
