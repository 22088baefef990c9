/*
 * Decides whether to show the questionnaire popup window, and shows it at most once from Update.
 * Awake keeps the object across scene loads. Start seeds two PlayerPrefs flags and starts a
 * coroutine that pings a server. The first Update reads the star total once. A later Update
 * instantiates the window once the star threshold holds and the ping has succeeded, whichever of
 * the two happens last.
 */
using UnityEngine;
using System.Collections;

public class FormPopController : MonoBehaviour {
	
	
	public GameObject windowFormPopUpPrefab;
	
	
	private float timeIgnored = 0f;
	private bool conditionChecked = false;
	private bool haveConditionToPop = false;
	private bool hasPopped = false;
	
	
	private FacebookController fbController;
	private bool hasInternetConnection = false;
	private bool isCheckingInternet = false;
	
	
	private float timeToPop = 5;
	private float timeToCheck = 4;
	/// <summary>
	/// Star total at or above which the popup qualifies; e.g. 300 stars qualifies, 299 does not.
	/// </summary>
	private int starsToPop = 300;
	
	
	
	void Awake () {
		// Lets the flags, including hasPopped, carry over when a new scene loads instead of
		// starting fresh.
		DontDestroyOnLoad(this.gameObject);
	}
	
	
	void Start () {
		
		fbController = (FacebookController) FindObjectOfType(typeof(FacebookController));
		if (fbController == null) {
			Debug.LogError("FacebookController not found");
		}
		
		
		// Seeds both flags to 0 on first run without overwriting values already saved.
		if (!PlayerPrefs.HasKey("FORM_has_popped")) {
			PlayerPrefs.SetInt("FORM_has_popped", 0);
		}
		if (!PlayerPrefs.HasKey("FORM_has_answered")) {
			PlayerPrefs.SetInt("FORM_has_answered", 0);
		}
		
		
		Debug.Log("Begin pop form");
		
		//check internet first
		CheckInternetForm();
	}
	
	
	void Update () {
		
		// Stars are read only on the first frame, so stars earned later in the session do not
		// enable the popup for this instance.
		if (!conditionChecked) {
			CheckConditions();
			conditionChecked = true;
		}
		
		// Pops the questionnaire once, when the stars are enough and the server answered.
		if (haveConditionToPop
			&& !hasPopped
			&& conditionChecked
			&& hasInternetConnection) {
			
			hasPopped = true;
			// hasPopped is set before the call, so a window skipped by PopWindow's guard is not
			// retried.
			PopWindow();
		}
		
	}
	
	
	private void CheckConditions() {
		
		Debug.Log("CheckConditions pop form");
		
		int starsTotal = ApplicationController.instance.GetTotalStars();
		
		if (starsTotal >= starsToPop) {
			haveConditionToPop = true;
		}
	}
	
	
	public void PopWindow() {
		
		Debug.Log("PopWindow pop form");
		
		// Prevents a second window when one already exists, e.g. from a direct call to this public
		// method.
		FormPopBehaviour popBehaviour = (FormPopBehaviour) FindObjectOfType(typeof(FormPopBehaviour));
		if (popBehaviour != null) {
			Debug.LogWarning("Window Already instantiated!!!");
			return;
		}
		
		GameObject newWindow = Instantiate(windowFormPopUpPrefab) as GameObject;
		
		
		newWindow.name = "WindowFormPopUp";
	}
	
	
	
	
	private void CheckInternetForm() {
		StartCoroutine("CoroutineCheckConnection");
	}
	
	
	IEnumerator CoroutineCheckConnection() {
		isCheckingInternet = true;
		
		string urlPing = "http://studio.example/games/ping.php";
		WWW www = new WWW(urlPing);
		yield return www;
		
		// Success needs both no error and a body containing PONG; an error clears the flag, while
		// a reply without PONG leaves it unchanged.
		if (string.IsNullOrEmpty(www.error)) {
			if (www.text.Contains("PONG")) {
				Debug.Log("We have form connection");
				hasInternetConnection = true;
			}
		} else {
			hasInternetConnection = false;
		}
		
		isCheckingInternet = false;
		
		www.Dispose ();
		www = null;
	}
	
	
	
	
	
	private void OnGUI() {
		
	}
	
}
