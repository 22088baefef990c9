/*
 * Arrow button for the menu character picker. Touch-down shows the down texture, and a finished
 * tap restores the up texture and calls GoLeft or GoRight on characters, depending on left.
 * Cancelled or Possible also restore the up texture.
 */
using UnityEngine;
using TouchScript.Events;
using TouchScript.Gestures;

public class ChangeCharButtonMenu : MonoBehaviour {
	
	public GameCharactersSelect characters;
	private Vector3 localPress;
	
	public GameObject logo;
	public Texture buttonUp, buttonDown;
	
	public bool left;
	
	// Use this for initialization
	void Start () {
		
		localPress = new Vector3();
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
			logo.GetComponent<MeshRenderer>().material.mainTexture = buttonDown;
			localPress = tap.ScreenPosition;
			break;
		case Gesture.GestureState.Changed:
			break;
		case Gesture.GestureState.Ended:
			logo.GetComponent<MeshRenderer>().material.mainTexture = buttonUp;
			// The direction is fixed per button by the left flag, so each arrow always moves the
			// picker the same way.
			if (left) {
				characters.GoLeft();
			} 
			else {
				characters.GoRight();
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
