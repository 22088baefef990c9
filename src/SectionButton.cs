/*
 * Forwards a completed press on this object to a PlayMaker state machine as the named event. If
 * the object has no PressGesture, the button never reacts.
 */
using UnityEngine;

public class SectionButton : MonoBehaviour {

	public string eventSection;
	public PlayMakerFSM sectionsFsm;

	// Use this for initialization
	void Start () 
	{
		if(GetComponent<TouchScript.Gestures.PressGesture>() != null)
		{
			TouchScript.Gestures.PressGesture press = GetComponent<TouchScript.Gestures.PressGesture>();
			press.StateChanged += onPress;
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

    void onPress(object sender, TouchScript.Events.GestureStateChangeEventArgs gestureStateChangeEventArgs)
    {
        if (gestureStateChangeEventArgs.State == TouchScript.Gestures.Gesture.GestureState.Ended)
        {
            sectionsFsm.Fsm.Event(eventSection);
        }
    }
}
