/*
 * A star pickup. Plain stars, which are neither gift nor special, show yellow, or red while
 * doubleCoins is on. They are collected on touching the Player, or pulled toward the player after
 * touching PlayerCoins. Gift and special pickups count on contact with Player and just deactivate.
 * ActivateCollectable shows the pickup with chance probability, and a gift stays hidden once the
 * egg is collected.
 */
using UnityEngine;

public class CollectableCoinBehaviour : CollectableBehaviour {

//	INIT VALUES
	PlayerBehaviour player;
	GameControl gameControl;

//	ATRIBUTES
	public int coinValue;
	public bool special;
	public bool gift;

//	EFFECT
	
	bool collect;
	Vector3 defaultLocalPos;
	Vector3 defaultPos;
	Vector3 tmp;
	
	public float probability;
	
	public GameObject yellowStar;
	public GameObject redStar;
	
	Transform playerTransf;
	
	void Awake(){
		
		gameControl = GameObject.FindGameObjectWithTag("GameControl").GetComponent<GameControl>();
		player = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerBehaviour>();
		playerTransf = player.transform;
	}
	
	// Use this for initialization
	void Start () 
	{
		
		//COLOR OF STAR
		if (!gift && !special) {
			redStar.SetActive(false);
			yellowStar.SetActive(true);
		}
		// Both world and local start positions are saved so that CollectCoin can put a pulled star
		// back at its spawn spot before it is reused.
		defaultPos = new Vector3(transform.position.x, transform.position.y, transform.position.z);
		defaultLocalPos = new Vector3(transform.localPosition.x, transform.localPosition.y, transform.localPosition.z);
		
		collect = false;
	}
	
	// Update is called once per frame
	void Update () {
		
		
		if (gift) {
			if (gameControl.eggCollected)	gameObject.SetActive(false);
		}
			
		if (collect) GoToPlayer();
		if (!gift && !special &&gameControl.doubleCoins) {
			redStar.SetActive(true);
			yellowStar.SetActive(false);
		}
		else if (!gift && !special ) {
			redStar.SetActive(false);
			yellowStar.SetActive(true);
		}
		
		
	}
	
	private void GoToPlayer()
	{
		
		tmp.Set(playerTransf.position.x, playerTransf.position.y + 2f, playerTransf.position.z);
		
		transform.position = Vector3.Lerp(transform.position, tmp, 14f * Time.deltaTime);
		
		// With magnet mode off, the star is counted on the first frame of the pull. With it on,
		// the star keeps flying until the Player trigger collects it.
		if (!gameControl.isMagnet) CollectCoin();
		
		
	}
	
	private void CollectCoin()
	{
		
		player.CountCoin(coinValue, special, gift);
		player.starFx.Stop();
		player.starFx.Play();
		player.coinsHud.GetComponent<HudTextBehaviour>().SetText(player.coinsCount);
		collect = false;
		
		// The star is deactivated before its position is reset, so it is hidden and already back
		// in place for the next ActivateCollectable.
		gameObject.SetActive(false);
		transform.position = defaultPos;
		transform.localPosition = defaultLocalPos;
	}
	
	
	public override void ActivateCollectable()
	{
		// Random.value lies in 0..1 inclusive, so probability 1 always shows the pickup and 0.25
		// shows it about one time in four.
		if (Random.value <= probability) {
			if (gift) {
				if (gameControl.eggCollected)	{
					gameObject.SetActive(false);
				}
				else {
					gameObject.SetActive(true);
				}
			}
			else {
				gameObject.SetActive(true);
			}
		}
		else {
			gameObject.SetActive(false);
		}
	}
	
	
	void OnTriggerEnter(Collider other) {
       
       // Only an active plain star starts the pull, and the collect flag keeps it flying on later
       // frames.
       if (other.gameObject.CompareTag("PlayerCoins") && ( (!gift) && (!special) ) ) {
       		if (gameObject.activeSelf == true) {
       			collect = true;
       		}
       }
       
       if (other.gameObject.CompareTag("Player")) {
       		if ( (!gift) && (!special) ) {
       			CollectCoin();
       		}
       		else {
       			// Gift and special pickups skip the pull and the position reset: they are counted
       			// and deactivated where they stand.
       			player.CountCoin(coinValue, special, gift);
       			gameObject.SetActive(false);
       		}
       }
     }
     
     void OnTriggerStay(Collider other) {
       
       if (other.gameObject.CompareTag("PlayerCoins") && !collect && (!gift) && (!special) ) {
       		if (gameObject.activeSelf == true) {
       			collect = true;
       		}
       }
       
       if (other.gameObject.CompareTag("Player")) {
       		if ( (!gift) && (!special) ) {
       			CollectCoin();
       		}
       		else {
       			player.CountCoin(coinValue, special, gift);
       			gameObject.SetActive(false);
       		}
       }
     }
}
