using UnityEngine;

/// <summary>
/// The questionnaire: on MSGSendForm it keeps the answer of each question for FacebookController
/// to post from the main menu, signs the form and goes back to the main menu.
/// </summary>
public class FormController : MonoBehaviour {
	
	public FormRadioController[] questions;
	
	void MSGSendForm () {
		// Each answer is form-encoded as question=answer; nothing is put into SQL here.
		string answers = string.Empty;
		foreach (FormRadioController question in questions) {
			if (answers != string.Empty) {
				answers += "&";
			}
			answers += System.Uri.EscapeDataString(question.name) + "=" + System.Uri.EscapeDataString(question.GetSelectedName());
		}
		
		PlayerPrefs.SetString("form_enc_sql_to_send", answers);
		PlayerPrefs.SetInt("form_begin_assync_send", 1);
		ApplicationController.instance.SignForm();
		PlayerPrefs.Save();
		
		FacebookController fbController = FindObjectOfType(typeof(FacebookController)) as FacebookController;
		LogEvents.LogForm(fbController != null && fbController.loggedIn);
		if (fbController != null) {
			fbController.EnableAssyncSendForm();
		}
		
		Application.LoadLevel("MainMenu");
	}
}
