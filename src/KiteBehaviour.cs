/*
 * A kite pickup that shows itself when activated unless a power-up is already pending, which
 * forceOn overrides. On player contact, it awards power-up points, hides its model and starts kite
 * mode.
 */
using UnityEngine;

public class KiteBehaviour : CollectableBehaviour {

	public GameObject model;
	
	private bool onKite;
	private GameControl gameControl;
	public bool forceOn;
	
	private float tmp;
	
	private int i;
	// Use this for initialization
	void Awake () {
		i = 0;
		gameControl = GameObject.FindGameObjectWithTag("GameControl").GetComponent<GameControl>();
	}
	
	void Start(){
		
	}
	
	// Update is called once per frame
	void Update () {

	}
	
	void OnTriggerEnter(Collider other){
		if(other.gameObject.CompareTag("Player")){
			gameControl.points+=gameControl.powerUpPoints;
			// Only the model hides, so the trigger object stays active.
			model.SetActive(false);
			gameControl.StartKite();
		}
	}
	
	public override void ActivateCollectable(){
		if (forceOn || !gameControl.powerUpWaiting){
			gameControl.PowerUpCollected();
			gameObject.SetActive(true);
			model.SetActive(true);
		}
		else {
			gameObject.SetActive(false);
		}
	}
}
