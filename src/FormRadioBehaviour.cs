/*
 * One option of a radio group, drawn as a TextMesh. When a tap begins, the option sends its
 * fieldName upward by message and requires a receiver. The group answers with MSGSelectMe or
 * MSGUnselectMe. Each of these carries the Color used to paint the text and sets the selected
 * flag.
 */
using UnityEngine;

[RequireComponent(typeof(TextMesh))]

public class FormRadioBehaviour : MonoBehaviour {
	
	public string fieldName;
	private Color myCurrentColor;
	private TextMesh myTextMesh;
	
	private bool imSelected = false;
	
	public bool selected {
		get {
			return this.imSelected;
		}
	}
	
	// Use this for initialization
	void Start () {
		// The TapGesture is optional; without it the option never reports taps.
		if (GetComponent<TouchScript.Gestures.TapGesture>() != null) { 
			GetComponent<TouchScript.Gestures.TapGesture>().StateChanged += OnStateChanged;	
		}
		
		myTextMesh = GetComponent<TextMesh>();
		
		imSelected = false;
		
		// The group matches options by string equality on fieldName, so options sharing a name
		// would be selected together.
		if (string.IsNullOrEmpty(fieldName)) {
			Debug.LogError("PLEASE PROVIDE A UNIQUE NAME 4 EACH FIELD.");
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnStateChanged(object sender, TouchScript.Events.GestureStateChangeEventArgs e) {
		switch (e.State)
        {
			case TouchScript.Gestures.Gesture.GestureState.Began:
				// Selection fires on Began, at touch down, not on release.
				RadioSelected();
				break;
			case TouchScript.Gestures.Gesture.GestureState.Changed:
				break;
			case TouchScript.Gestures.Gesture.GestureState.Ended:
				break;
			default:
				break;
		}
		
	}
	
	void RadioSelected() {
		
		SendMessageUpwards("MSGRadioSelected", fieldName, SendMessageOptions.RequireReceiver);
		
	}
	
	void MSGSelectMe(object colorChoosed) {
		
		// The flag is set before the cast, so a non-Color argument still marks the option selected
		// but leaves the text colour unchanged.
		imSelected = true;
		
		try {
			myCurrentColor = (Color) colorChoosed;
		} catch (System.Exception e) {
			Debug.LogError("MSGSelectMe require param <Color> " + e.Message);
			return;
		}
		myTextMesh.color = myCurrentColor;
	
	}
	
	void MSGUnselectMe(object colorChoosed) {
		
		imSelected = false;
		try {
			myCurrentColor = (Color) colorChoosed;
		} catch (System.InvalidCastException e) {
			Debug.LogError("MSGUnselectMe require param <Color> " + e.Message);
			return;
		}
		
		myTextMesh.color = myCurrentColor;
		
	}

}
