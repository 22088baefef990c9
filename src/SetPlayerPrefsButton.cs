/*
 * Toggle button for music, audio or quality. It shows or hides a check mark to match the setting's
 * current value, both at start and after each completed tap. A completed tap flips that value, and
 * other gesture states do nothing.
 */
using UnityEngine;

public class SetPlayerPrefsButton : MonoBehaviour {

	public enum Prefs{music, audio, qualidade};
	public Prefs config;
	public GameObject checkedObj;
	// Use this for initialization
	void Start () 
	{
		UpdateStatus ();
		if(GetComponent<TouchScript.Gestures.TapGesture>() != null)
		{
			GetComponent<TouchScript.Gestures.TapGesture>().StateChanged += OnStateChanged;
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	private void UpdateStatus()
	{
		// Only the block matching config runs. A null check mark skips the display, but the toggle
		// still works.
		if(checkedObj != null && config == Prefs.music)
		{
			if(ApplicationController.instance.GetMusicOn())
			{
				checkedObj.SetActive(true);
			}else
			{
				checkedObj.SetActive(false);
			}
		}

		if(checkedObj != null && config == Prefs.audio)
		{
			if(ApplicationController.instance.GetAudioOn())
			{
				checkedObj.SetActive(true);
			}else
			{
				checkedObj.SetActive(false);
			}
		}

		if(checkedObj != null && config == Prefs.qualidade)
		{
			if(ApplicationController.instance.GetQualityOn())
			{
				checkedObj.SetActive(true);
			}else
			{
				checkedObj.SetActive(false);
			}
		}
	}

	private void OnStateChanged(object sender, TouchScript.Events.GestureStateChangeEventArgs e)
	{
		switch (e.State) {
			case TouchScript.Gestures.Gesture.GestureState.Possible:
				
				break;
			
			case TouchScript.Gestures.Gesture.GestureState.Began:		
				break;
				
			case TouchScript.Gestures.Gesture.GestureState.Changed:
				break;

			case TouchScript.Gestures.Gesture.GestureState.Ended:
				SetPlayerPrefs();
				break;
				
			case TouchScript.Gestures.Gesture.GestureState.Cancelled:
				
				break;
		}
	}

	private void SetPlayerPrefs()
	{
		if(config == Prefs.music)
		{
			ApplicationController.instance.SetMusic(!ApplicationController.instance.GetMusicOn());
		}

		if(config == Prefs.audio)
		{
			ApplicationController.instance.SetAudio(!ApplicationController.instance.GetAudioOn());
		}
		if(config == Prefs.qualidade)
		{
			ApplicationController.instance.SetQuality(!ApplicationController.instance.GetQualityOn());
		}	

		// Re-reads the stored value instead of assuming the flip worked, so the mark matches
		// whatever the controller now reports.
		UpdateStatus ();
	}
}
