using UnityEngine;

/// <summary>
/// The main menu's missions pop-up: shown while ApplicationController.ShowMissions(), with a check
/// for each mission done.
/// </summary>
public class MenuMissionPopUp : MonoBehaviour {
	
	public GameObject window;
	public GameObject checkFacebook;
	public GameObject checkForm;
	public GameObject checkCoins;
	
	void Update () {
		window.SetActive(ApplicationController.instance.ShowMissions());
		checkFacebook.SetActive(ApplicationController.instance.CompletedMissionFacebook());
		checkForm.SetActive(ApplicationController.instance.CompletedMissionForm());
		checkCoins.SetActive(ApplicationController.instance.CompletedMissionCoins());
	}
	
	// Sent by a ButtonSendMessage.
	void MSGSwapShowMission () {
		ApplicationController.instance.SwapShowMission();
	}
}
