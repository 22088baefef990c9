using UnityEngine;
using TouchScript.Events;
using TouchScript.Gestures;

/// <summary>
/// One nest: shows it locked, empty, with the time its egg has left, or ready. A tap on a ready egg
/// opens it in the egg scene.
/// </summary>
public class NestBehaviour : MonoBehaviour {
	
	public int idNest;
	public string loadSceneName = "GiftScene";
	
	public GameObject lockedObj;
	public GameObject emptyObj;
	public GameObject eggObj;
	public GameObject readyObj;
	public TextMesh timeText;
	
	void Start () {
		if (GetComponent<TapGesture>()) {
			GetComponent<TapGesture>().StateChanged += OnStateChanged;
		}
	}
	
	void Update () {
		bool locked = ApplicationController.IsLockedNest(idNest);
		bool empty = !locked && ApplicationController.IsFreeNest(idNest);
		float timeLeft = ApplicationController.GetCurrentTimeEgg(idNest);
		
		lockedObj.SetActive(locked);
		emptyObj.SetActive(empty);
		eggObj.SetActive(!locked && !empty && timeLeft > 0);
		readyObj.SetActive(!locked && !empty && timeLeft <= 0);
		
		if (eggObj.activeSelf) {
			int seconds = Mathf.CeilToInt(timeLeft);
			timeText.text = (seconds / 60).ToString() + ":" + (seconds % 60).ToString("00");
		}
	}
	
	private void OnStateChanged(object sender, GestureStateChangeEventArgs e)
	{
		if (e.State == Gesture.GestureState.Ended && readyObj.activeSelf) {
			ApplicationController.OpenEgg(idNest);
			Application.LoadLevel(loadSceneName);
		}
	}
}
