/*
 * One of a pair of arrows that scroll a row of characters. When a tap ends, atChar moves up if dir
 * is true or down otherwise, staying within 0..numberOfChars-1, and the same change is applied to
 * the partner in bot. Setting moved makes Update ease players toward x = atChar * -50 until it is
 * within 0.001, after which moved is cleared.
 */
using UnityEngine;
using TouchScript.Events;
using TouchScript.Gestures;

public class ChangeCharButton : MonoBehaviour {
	
	public GameObject players;
	private Vector3 localPress;
	
	public GameObject logo;
	public Texture buttonUp, buttonDown;
	

	public bool dir, moved;
	
	Vector3 tmp;
	
	/// <summary>
	/// Partner arrow. Its atChar is stepped together with this one using this button's bounds
	/// check, so the two indices match only if they start equal.
	/// </summary>
	public ChangeCharButton bot;
	
	public int numberOfChars;
	public int atChar;
	float pos;
	
	
	void Awake(){
		pos = 0f;
		atChar = 0;
	}
	
	// Use this for initialization
	void Start () {
		tmp = new Vector3();
		moved = false;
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
		
		if (moved) ChangeChar();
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
			
			if (dir) {
				if (atChar < numberOfChars-1) {
					atChar++;
					bot.atChar++;
					moved=true;
				}
			}
			else {
				if (atChar > 0) {
					atChar--;
					bot.atChar--;
					moved=true;
				}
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
	
	public void ChangeChar ()
	{
		// For example, atChar 2 gives a target x of -100, and each frame covers 5*deltaTime of the
		// remaining gap.
		pos = atChar * -50;
		tmp.Set(pos, 0f, 0f);		
		players.transform.localPosition = Vector3.Lerp(players.transform.localPosition, tmp, Time.deltaTime * 5f);
		
		if (Vector3.Distance(players.transform.localPosition, tmp) < 0.001f) {
			moved = false;
		}
	}
}
