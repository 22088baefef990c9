/*
 * One character slot on the selection screen. Every frame it scales the chosen slot's model toward
 * 1.4 and eases the others back to 1. It also unlocks the girl once all three missions are
 * complete. A completed tap picks the character if it is slot 0 or already unlocked: it stores the
 * choice in PlayerPrefs, logs it and loads the scene. Otherwise the tap opens the lock pop-up.
 */
using UnityEngine;

public class SelectCharButton : MonoBehaviour {

	public string player;
	public string loadSceneName;
	public CharSelectFrame charSelect;
	public int charNumber;
	public float speed;

	public GameObject charGameObject;
	public GameObject popUpChar;

	public GameObject lockChar;

	// Use this for initialization
	void Start () 
	{

		if (ApplicationController.instance.UnlockedGirl ()) {
			lockChar.SetActive(false);
		}

		charGameObject.GetComponentInChildren<SkinnedMeshRenderer>().material.SetVector("_QOffset",new Vector4(0f,0f,0f,0f));
		charGameObject.GetComponentInChildren<Animator>().SetLayerWeight(2, 1f);
		if(GetComponent<TouchScript.Gestures.TapGesture>() != null)
		{
			GetComponent<TouchScript.Gestures.TapGesture>().StateChanged += onPress;
		}
	}
	
	// Update is called once per frame
	void Update () 
	{

		if (ApplicationController.instance.UnlockedGirl ()) {
			lockChar.SetActive(false);
		}
		
		
		
		if (ApplicationController.instance.CompletedMissionFacebook () && ApplicationController.instance.CompletedMissionForm () && ApplicationController.instance.CompletedMissionCoins ()) {
			ApplicationController.instance.UnlockGirl (); 
		}


		if (charSelect.character == this.charNumber) {
			// Lerping by speed * deltaTime eases exponentially. With speed 5 at 60 fps, each frame
			// closes about 8% of the remaining gap.
			charGameObject.transform.localScale = Vector3.Lerp (charGameObject.transform.localScale, new Vector3 (1.4f, 1.4f, 1.4f), this.speed * Time.deltaTime);
		} else {
			charGameObject.transform.localScale = Vector3.Lerp (charGameObject.transform.localScale, new Vector3 (1f, 1f, 1f), this.speed * Time.deltaTime);
		}
	}

	void onPress(object sender, TouchScript.Events.GestureStateChangeEventArgs gestureStateChangeEventArgs){
		if(gestureStateChangeEventArgs.State == TouchScript.Gestures.Gesture.GestureState.Ended)
		{
			if(EnableChar() || ApplicationController.instance.UnlockedGirl())
			{
				PlayerPrefs.SetString("char", player);
				charSelect.character = this.charNumber;

				// An empty scene name only records the selection, with no logging and no scene
				// change.
				if(loadSceneName != string.Empty)
				{

					if(this.charNumber == 0)
						LogEvents.LogPlayWitBoy();
					else
						LogEvents.LogPlayWitGirl();

					Application.LoadLevel(loadSceneName);
				}
			}
			else
			{
				popUpChar.SetActive(true);
			}
		}
	}

	public bool EnableChar()
	{
		if(this.charNumber == 0)
		{
			return true;
		}else if(ApplicationController.instance.CompletedMissionFacebook() && ApplicationController.instance.CompletedMissionForm() && ApplicationController.instance.CompletedMissionCoins())
		{
				ApplicationController.instance.UnlockGirl();
				this.lockChar.SetActive(false);
				return true;
		}else
		{
			// A refused pick also resets the shared selection to slot 0, so the highlight moves
			// back to the first character.
			charSelect.character = 0;
			return false;
		}
	}
}
