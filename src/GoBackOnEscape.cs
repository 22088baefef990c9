using UnityEngine;

public class GoBackOnEscape : MonoBehaviour {
	
	public bool quitApp;
	
	public string levelToLoad = "MainMenu";

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// quitApp chooses between quitting and loading levelToLoad.
		if(Input.GetKeyDown(KeyCode.Escape) && !quitApp){
				// As the scene buttons do, so a sped-up screen does not carry its clock into the next one.
				Time.timeScale = 1f;
				Application.LoadLevel(levelToLoad);
		} else if(Input.GetKeyDown(KeyCode.Escape) && quitApp){
				Application.Quit();
		}
	}
}
