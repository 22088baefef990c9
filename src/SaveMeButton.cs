/*
 * Runs the save-me prompt. On enable, if the player can afford a save, it shows the coin count and
 * price and starts a countdown. A completed press in that window spends the coins, revives the
 * player and hides the HUD. When the countdown ends, or when the player cannot afford a save, the
 * run's results are stored and a high-score or end scene loads.
 */
using UnityEngine;
using System.Collections;
using TouchScript.Events;
using TouchScript.Gestures;

public class SaveMeButton : MonoBehaviour 
{ 

	public TextMesh totemCount;
	public TextMesh totemPrice;
	public TextMesh timer;
	public GameObject saveMeHud;
	public float speed;


	private PlayerBehaviour player;
	private GameControl gameControl;
	public GameObject screen;

	public int timeCount;
	private int timing;

	/// <summary>
	/// References are looked up in Awake because OnEnable runs before Start and already needs
	/// gameControl.
	/// </summary>
	void Awake(){
		gameControl = GameObject.FindGameObjectWithTag("GameControl").GetComponent<GameControl>();
		player = GameObject.FindGameObjectWithTag ("Player").GetComponent<PlayerBehaviour> ();
	}
	
	// Use this for initialization
	void Start () 
	{
		if(GetComponent<PressGesture>() != null)
		{
			GetComponent<PressGesture>().StateChanged += onPress;
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}

	void onPress(object sender, GestureStateChangeEventArgs gestureStateChangeEventArgs){
		if(gestureStateChangeEventArgs.State == Gesture.GestureState.Ended)
		{
			SaveMe();
		}
	}

	void SaveMe(){
		// The price is 1 for the first save and saveMeCount * 2 after that (2, 4, 6...). The >= 1
		// check keeps the first save from being free.
		if(ApplicationController.instance.GetSpecialCoinCount() >= gameControl.saveMeCount * 2 && ApplicationController.instance.GetSpecialCoinCount() >= 1){
			player.Save ();

			if(gameControl.saveMeCount == 0)
			   ApplicationController.instance.DecSpecialCoinCount (1);
			else
				ApplicationController.instance.DecSpecialCoinCount (gameControl.saveMeCount * 2);

			gameControl.saveMeCount ++;
			// Stops the countdown so it cannot end the run after the revive.
			StopCoroutine("Timer");
			saveMeHud.SetActive(false);
		}
	}

	void OnEnable()
	{
		if(ApplicationController.instance.GetSpecialCoinCount() >= gameControl.saveMeCount * 2 && ApplicationController.instance.GetSpecialCoinCount() >= 1){
			timing = timeCount;
			totemCount.text = ApplicationController.instance.GetSpecialCoinCount().ToString() + "x";
			timer.text = timeCount.ToString();
			if(gameControl.saveMeCount == 0)
				totemPrice.text = "x1";
			else
				totemPrice.text = "x" + (gameControl.saveMeCount * 2).ToString();
			StartCoroutine("Timer");
		
		}else{
			screen.SetActive(false);
			StartCoroutine("TimerWithoutSaveMe");
		}
	}

	IEnumerator TimerWithoutSaveMe()
	{
		yield return new WaitForSeconds(3f);
		screen.SetActive(false);
		NextLevel ();
	}

	IEnumerator Timer()
	{
		// Each tick lasts 1/speed seconds, so speed 2 with timeCount 5 ends after 2.5 seconds. The
		// coroutine restarts itself by name so that StopCoroutine("Timer") can halt the chain.
		yield return new WaitForSeconds(1f / speed);
		timing --;
		timer.text = timing.ToString();
		if(timing == 0){
			screen.SetActive(false);
			NextLevel ();
		}else{
			StartCoroutine ("Timer");
		}
	}

	public void NextLevel()
	{
		ApplicationController.instance.SetMatchPoints (gameControl.points); 
		ApplicationController.instance.SetMatchCoins (player.coinsCount);
		ApplicationController.instance.SetTotalStars (player.coinsCount + ApplicationController.instance.GetTotalStars ());
		ApplicationController.instance.IncDeathCount ();

		// The record is set before GotRecord is checked, and that check picks the NewHighscore
		// scene.
		if (gameControl.points > ApplicationController.instance.GetRecord ()) {
			player.setRecord();
		}

		if (ApplicationController.instance.GotRecord ()) {
			Application.LoadLevel ("NewHighscore");
		} else {
			Application.LoadLevel ("End_Game_Uga");
		}


		
	}

}
