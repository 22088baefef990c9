/*
 * Plays the opening cutscene: the player's state machines and touch input are stopped, then a
 * timed coroutine plays roar and scream, starts the run animation and slides the player forward.
 * Update moves the player until local z reaches 8 and then hands control back. ActivateGame undoes
 * what DeactivateGame set up and starts the game.
 */
using UnityEngine;
using System.Collections;

public class CutSceneController : MonoBehaviour {

	public GameObject touch;
	public GameObject cameraCutScene;
	public PlayerBehaviour player;
	public GameControl gameControl;
	public HudCameraController hud;
	public AudioGameManager audio;
	public Vector3 posCamera;
	public Vector3 rotCamera;
	bool moving;
	public float speed;

	void Awake(){
		moving = false;
		gameControl = GameObject.FindGameObjectWithTag("GameControl").GetComponent<GameControl>();
		player = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerBehaviour>();
	}
	// Use this for initialization
	void Start () {
		DeactivateGame();
	
	}
	
	// Update is called once per frame
	void Update () {
		if (moving) {
			player.transform.Translate(0, 0, speed * Time.deltaTime);
			// Clamps any overshoot, so z = 7.9 plus a 0.3 step ends at exactly 8 rather than 8.2.
			if(player.transform.localPosition.z >= 8){
				moving = false;
				player.transform.localPosition = new Vector3(player.transform.localPosition.x,player.transform.localPosition.y,8);
				touch.SetActive(true);
				gameControl.cutScene = false;
				player.enemyClose = false;
			}
		}

	}
	
	public void DeactivateGame(){

		// Weight 1 on animator layer 2 for the cutscene; ActivateGame resets it to 0.
		player.playerAnimator.SetLayerWeight(2,1);
		player.basicFsm.Fsm.Stop();
		player.jumpFsm.Fsm.Stop();
		touch.SetActive(false);
		StartCoroutine("StartRun");
	}
	
	/// <summary>
	/// Timeline: roar at 0.5 s, scream and run at 1.0 s, forward movement at 2.2 s, game activation
	/// and camera animation at 3.2 s.
	/// </summary>
	IEnumerator StartRun(){
		yield return new WaitForSeconds(0.5f);
		audio.PlayRoar();
		yield return new WaitForSeconds(0.5f);
		audio.PlayScream();
		player.playerAnimator.SetBool("startRun",true);
		yield return new WaitForSeconds(1.2f);
		moving = true;
		player.enemyClose = true;
		yield return new WaitForSeconds(1f);
		ActivateGame();
		cameraCutScene.GetComponent<Animation>().Play("cameraCutScene");
		
		
	}
	
	public void ActivateGame(){
		hud.ActivateHud();
		player.playerAnimator.SetBool("startRun",false);
		gameControl.startScene = false;
		player.basicFsm.Fsm.Start();
		player.jumpFsm.Fsm.Start();
		player.playerAnimator.SetBool("down",false);
		player.playerAnimator.SetBool("firstAnim",false);
		player.playerAnimator.SetLayerWeight(2,0);
		gameControl.StartGame();
	}
}
