/*
 * A jackpot pickup. When activated, it shows itself only if no power-up is pending (or forceOn is
 * set) and the jackpot HUD is idle. When the player touches it, it awards power-up points and
 * starts the HUD's spin.
 */
using UnityEngine;

public class JackPotBehaviour : CollectableBehaviour {

	public GameObject[] roletas;
	private GameControl gameControl;
	private PlayerBehaviour player;
	public GameObject jackPot;
	public GameObject model;
	public bool forceOn;
	
	private JackPotHud jackPotHud;
	
	void Awake(){
		jackPotHud = FindObjectOfType(typeof(JackPotHud)) as JackPotHud;
		gameControl = GameObject.FindGameObjectWithTag("GameControl").GetComponent<GameControl>();
		player = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerBehaviour>();
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(other.CompareTag("Player"))
		{
			gameControl.points+=gameControl.powerUpPoints;
			jackPotHud.obj.SetActive(true);
			jackPotHud.SortearPowerUp();
			// Only the model hides; the pickup object itself stays active.
			model.SetActive(false);
		}
	}
	
	public override void ActivateCollectable(){
		if (forceOn || !gameControl.powerUpWaiting){
			// An open jackpot HUD hides this pickup, so this path never starts a second spin while
			// one is showing.
			if(jackPotHud.obj.activeSelf==false){
				gameObject.SetActive(true);
				gameControl.PowerUpCollected();
				model.SetActive(true);
			}else{
				gameObject.SetActive(false);
			}
		}
		else {
			gameObject.SetActive(false);
		}
	}
}
