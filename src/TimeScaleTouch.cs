using UnityEngine;
using TouchScript.Events;
using TouchScript.Gestures;

/// <summary>
/// A touch while the egg opens speeds the time up; GiftScene sets it back to 1 when it is done.
/// </summary>
public class TimeScaleTouch : MonoBehaviour {
	
	public float touchTimeScale = 3f;
	
	void Start () {
		if (GetComponent<TapGesture>()) {
			GetComponent<TapGesture>().StateChanged += OnStateChanged;
		}
	}
	
	private void OnStateChanged(object sender, GestureStateChangeEventArgs e)
	{
		if (e.State == Gesture.GestureState.Began) {
			Time.timeScale = touchTimeScale;
		}
	}
}
