/*
 * Each frame eases a life bar and an opponent marker toward the player's lost-health fraction, the
 * bar by its Y scale and the marker by its local Y position. Start must run before the first
 * update, since it caches the player that the update reads.
 */
using UnityEngine;

public class HealthHud : MonoBehaviour {
	public GameObject life;
	public GameObject opponent;
	private GameControl gameControl;
	private PlayerBehaviour player;
	private Vector3 lifePos;
	private Vector3 opponentPos;
	// Use this for initialization
	void Start () {
	
		gameControl = GameObject.FindGameObjectWithTag("GameControl").GetComponent<GameControl>();
		player = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerBehaviour>();
		lifePos = new Vector3();
		opponentPos = new Vector3(opponent.transform.localPosition.x,opponent.transform.localPosition.y,opponent.transform.localPosition.z);
	}
	
	// Update is called once per frame
	void Update () {
		UpdateLife();
	}
	
	public void UpdateLife(){
		// The target Y scale is the lost-health fraction, so life 30 of maxLife 100 gives 0.7.
		lifePos.Set(1, 1-player.life/player.maxLife , 1);
		life.transform.localScale =Vector3.Lerp(life.transform.localScale,lifePos,Time.deltaTime*3f);
		
		opponentPos.Set(opponent.transform.localPosition.x,(1-player.life/player.maxLife)*0.71f, opponent.transform.localPosition.z);
		opponent.transform.localPosition = Vector3.Lerp(opponent.transform.localPosition,opponentPos,Time.deltaTime*3f);
	}
}
