using UnityEngine;

/// <summary>
/// The end-of-run HUD: the match's points and stars, and a waiting sign until Facebook is done.
/// </summary>
public class DeathHudBehaviour : MonoBehaviour {
	
	public TextMesh pointsText;
	public TextMesh coinsText;
	public GameObject waitingFacebook;
	
	void Start () {
		pointsText.text = ApplicationController.instance.GetMatchPoints().ToString();
		coinsText.text = ApplicationController.instance.GetMatchCoins().ToString();
	}
	
	void MsgFacebookDone () {
		waitingFacebook.SetActive(false);
	}
}
