/*
 * Keeps one option of radioObjects highlighted. On the first Update it selects element 0 with
 * colorChoosed. After that, each MSGRadioSelected message repaints every option, using
 * colorChoosed for the option whose fieldName matches and colorDisabled for the rest. The match is
 * remembered for GetSelectedName.
 */
using UnityEngine;

public class FormRadioController : MonoBehaviour {
	
	public GameObject[] radioObjects;
	
	public Color colorChoosed;
	public Color colorDisabled;
	
	
	
	private GameObject selectedRadioObject;
	
	
	private bool init = false;
	
	
	// Use this for initialization
	void Start () {
		
		init = false;
	}
	
	// Update is called once per frame
	void Update () {
	
		// Selection waits for the first Update, after the Start methods have run, because an
		// option fetches its TextMesh in Start and MSGSelectMe paints it.
		if (!init) {
		
			init = true;
			// Only the first option is painted here; the others keep their authored colour until a
			// tap.
			if (radioObjects.Length >= 1) {
				
				radioObjects[0].SendMessage("MSGSelectMe", colorChoosed, SendMessageOptions.RequireReceiver);
				selectedRadioObject = radioObjects[0];
			}
		}
	
	}
	
	void MSGRadioSelected(object fieldName)	{
		
		string radioValue = string.Empty;
		try {
			radioValue = (string) fieldName;
		} catch (System.InvalidCastException e) {
			Debug.LogError("MSGRadioSelected require param <string> " + e.Message);
			radioValue = string.Empty;
			return;
		}
		
		Debug.Log ("radio selected " + radioValue);
		
		
		foreach (GameObject radioObj in radioObjects) {
			if (radioObj.GetComponent<FormRadioBehaviour>().fieldName.Equals(radioValue)) {
				radioObj.SendMessage("MSGSelectMe", colorChoosed, SendMessageOptions.RequireReceiver);
				selectedRadioObject = radioObj;
			} else {
				radioObj.SendMessage("MSGUnselectMe", colorDisabled, SendMessageOptions.RequireReceiver);
			}
		}
		
	}
	
	public string GetSelectedName() {
		
		// Empty before the first Update, or when radioObjects is empty.
		if (selectedRadioObject == null) {
			Debug.LogError("NULL Radio Component. None Selected.");
			return string.Empty;
		}
			
		return selectedRadioObject.GetComponent<FormRadioBehaviour>().fieldName;
	}
	
}
