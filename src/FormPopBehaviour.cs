/*
 * Popup message handlers: hide the window or load the questionnaire scene.
 */
using UnityEngine;

public class FormPopBehaviour : MonoBehaviour {
	
	public GameObject popUp;
	
	void MSGCloseWindow() {
		popUp.SetActive(false);
	}
	
	void MSGGotoFormScene() {
		
		Application.LoadLevel("Qestionaire");
	}
}
