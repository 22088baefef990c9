/*
 * Turns on the in-run HUD pieces and labels the multiplier text from the saved "Multiplicador"
 * value; the save-me panel is shown by a separate call.
 */
using UnityEngine;

public class HudCameraController : MonoBehaviour {
	
	public GameObject powerHud;
	public GameObject coinsHud;
	public GameObject pointsHud;
	public GameObject pauseHud;
	public GameObject saveMeHud;
	public GameObject multiplierText;
	public GameObject multiplierTextShadow;
	
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void ActivateHud(){
		pauseHud.SetActive(true);
		coinsHud.SetActive(true);
		pointsHud.SetActive(true);
		powerHud.SetActive(true);
		multiplierText.SetActive(true);

		// A missing or zero saved multiplier is stored as 1 first, so the label reads "x1" rather
		// than "x0".
		if(PlayerPrefs.GetInt("Multiplicador") == 0){
			PlayerPrefs.SetInt("Multiplicador",1);
		}	
		
		multiplierText.GetComponent<TextMesh>().text = "x"+PlayerPrefs.GetInt("Multiplicador").ToString();
		multiplierTextShadow.GetComponent<TextMesh>().text = multiplierText.GetComponent<TextMesh>().text;
	}
	
	public void ActivateSaveMeHud(){
		saveMeHud.SetActive(true);
	}
}
