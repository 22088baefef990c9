/*
 * Swaps the logo texture and plays a press sound while the button is held, and on release loads
 * the scene named by loadSceneName once the player has agreed to the privacy policy. Agreement is
 * stored as PlayerPrefs key "Policy" set to 1. Without it, a tap raises a two-button native alert
 * and sets askedPolicy, and OnAlertButtonClicked, which is subscribed only while the component is
 * enabled, acts only when that flag is set.
 */
using UnityEngine;
using TouchScript.Events;
using TouchScript.Gestures;

public class ButtonPlayMainManuBehaviour : MonoBehaviour {

	public GameObject logo;
	public Texture buttonUp, buttonDown;
	public string loadSceneName;
	public AudioClip soundPress;
	public string urlPolicy = "http://studio.example/games/privacy.html";
	/// <summary>
	/// Cleared on the first answer, so a second click on the same alert does nothing.
	/// </summary>
	private bool askedPolicy = false;
	
	// Use this for initialization
	void Start () {
	
		if (GetComponent<TapGesture>()) {
			GetComponent<TapGesture>().StateChanged += OnStateChanged;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnEnable () {
		EtceteraAndroidManager.alertButtonClickedEvent += OnAlertButtonClicked;
	}
	
	void OnDisable () {
		EtceteraAndroidManager.alertButtonClickedEvent -= OnAlertButtonClicked;
	}
	
	// The consent alert's answer, taken only by the button that asked: agreeing stores "Policy" and
	// plays, the other button opens the policy.
	private void OnAlertButtonClicked(string button)
	{
		if (!askedPolicy) {
			return;
		}
		askedPolicy = false;
		if (button == "Li e Concordo") {
			PlayerPrefs.SetInt("Policy", 1);
			LoadScene();
		}
		else if (button == "Ler política") {
			Application.OpenURL(urlPolicy);
		}
	}
	
	private void OnStateChanged(object sender, GestureStateChangeEventArgs e)
	{
		switch(e.State) {
		case Gesture.GestureState.Began:
			if (logo != null) {
				logo.GetComponent<MeshRenderer>().material.mainTexture = buttonDown;
			}
			if (soundPress != null) {
				AudioManager.PlaySFX(soundPress, false);
			}
			break;
		case Gesture.GestureState.Changed:
			break;
		case Gesture.GestureState.Ended:
			if (logo != null) {
				logo.GetComponent<MeshRenderer>().material.mainTexture = buttonUp;
			}
			if (PlayerPrefs.GetInt("Policy") == 1) {
				LoadScene();
			}
			else {
				askedPolicy = true;
				EtceteraBindingZalvedor.showAlertYesOrNow("Política de Privacidade"," Como jogador você tem que concordar com nossa política de privacidade para poder jogar.", "Li e Concordo","Ler política");
			}
			break;
		case Gesture.GestureState.Cancelled:
			if (logo != null) {
				logo.GetComponent<MeshRenderer>().material.mainTexture = buttonUp;
			}
			break;
		case Gesture.GestureState.Failed:
			if (this!=null) {
				if (logo != null) {
					logo.GetComponent<MeshRenderer>().material.mainTexture = buttonUp;
				}
			}
			break;
		}
	}
	
	private void LoadScene()
	{
		// Resets the time scale to 1 before loading, because a slowed or paused time scale from an
		// earlier screen would otherwise carry into the loaded scene.
		Time.timeScale = 1f;
		Application.LoadLevel(loadSceneName);
		
	}
}
