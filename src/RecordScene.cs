/*
 * Resets time scale to normal and hides the model that was not selected, so any value other than
 * CaveMan shows the girl. Then writes the stored record to both text meshes.
 */
using UnityEngine;

public class RecordScene : MonoBehaviour {

	public GameObject charMan;
	public GameObject charGirl;

	public TextMesh record;
	public TextMesh recordShadow;

	// Use this for initialization
	void Start () 
	{
		Time.timeScale = 1.0f;

		if(ApplicationController.instance.GetCharacterSelected() == "CaveMan"){
			charGirl.SetActive(false);
		}
		else{
			charMan.SetActive(false);
		}

		record.text = ApplicationController.instance.GetRecord().ToString();
		recordShadow.text = record.text;
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
