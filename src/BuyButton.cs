/*
 * Buy button for a store entry. Start reads the StoreItem from the parent object, and a completed
 * tap consumes that item only when its CanBuy check passes. While pressed, the logo shows the down
 * texture and soundPress plays. Each frame the collider becomes a trigger whenever the logo is not
 * being rendered by any camera.
 */
using UnityEngine;
using TouchScript.Events;
using TouchScript.Gestures;

public class BuyButton : MonoBehaviour {

	
	private StoreItem item;
	
	private Vector3 localPress;
	
	public GameObject logo;
	public Texture buttonUp, buttonDown;
	
	public AudioClip soundPress;
	
	// Use this for initialization
	void Start () {
		// Requires a StoreItem on the direct parent; Start runs once, so the item stays fixed
		// afterwards.
		item = transform.parent.GetComponent<StoreItem>();
		
		localPress = new Vector3();
		if (GetComponent<TapGesture>()) {
			GetComponent<TapGesture>().StateChanged += OnStateChanged;
		}	
	}
	
	// Update is called once per frame
	void Update () {
		if (!logo.renderer.isVisible) {
			gameObject.collider.isTrigger = true;
		}
		else {
			gameObject.collider.isTrigger = false;
		}
	}
	
	
	private void OnStateChanged(object sender, GestureStateChangeEventArgs e)
	{
		
		TapGesture tap = sender as TapGesture;
		switch(e.State) {
		case Gesture.GestureState.Began:
			logo.GetComponent<MeshRenderer>().material.mainTexture = buttonDown;
			AudioManager.PlaySFX(soundPress, false);
			localPress = tap.ScreenPosition;
			break;
		case Gesture.GestureState.Changed:
			break;
		case Gesture.GestureState.Ended:
			logo.GetComponent<MeshRenderer>().material.mainTexture = buttonUp;

			// A failed check does nothing beyond restoring the up texture.
			if (item.CanBuy()) {
				item.ConsumeItem();
				
			}
			
			
			break;
		case Gesture.GestureState.Cancelled:
			logo.GetComponent<MeshRenderer>().material.mainTexture = buttonUp;
			break;
		case Gesture.GestureState.Possible:
			logo.GetComponent<MeshRenderer>().material.mainTexture = buttonUp;
			break;
		}
	}
}
