/*
 * Works as a tap button that opens the store: the logo shows the pressed texture while touched and
 * the normal one when the touch ends or is cancelled. Only a finished tap saves charName under
 * "charStore" and loads the Store scene.
 */
using UnityEngine;
using TouchScript.Gestures;
using TouchScript.Events;

public class GoToStoreButton : MonoBehaviour {
	
	public GameObject logo;
	
	public Texture buttonUp;
	
	public Texture buttonDown;
	
	public string charName;

	// Use this for initialization
	void Start () {
	
	if(this.GetComponent<TapGesture>() != null){
			
			this.GetComponent<TapGesture>().StateChanged += OnStateChanged;
		
		}
	
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void OnStateChanged (object sender, GestureStateChangeEventArgs e) {
		
		switch (e.State){
			//TOQUE COMEÇOU
		case Gesture.GestureState.Began:
			
			if(logo != null){
				logo.GetComponent<MeshRenderer>().material.mainTexture = buttonDown;
			}
			break;
			
			//TOQUE ENQUANTO SEGURAMOS
		case Gesture.GestureState.Changed:
			break;
			
			//TOQUE TERMINADO
		case Gesture.GestureState.Ended:
			
			if(logo != null){
				logo.GetComponent<MeshRenderer>().material.mainTexture = buttonUp;
			}
			
			LoadScene();
			
			break;
			
		case Gesture.GestureState.Cancelled:
			if(logo != null){
				logo.GetComponent<MeshRenderer>().material.mainTexture = buttonUp;
			}
			break;
			
		}
	}
	
	void LoadScene () {
		// The key is written before the load, so it is already in PlayerPrefs when the Store scene
		// starts.
		PlayerPrefs.SetString("charStore",charName);
		Application.LoadLevel("Store");
		
	}
}
