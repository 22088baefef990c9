/*
 * Moves this camera rig vertically toward the player and switches a PlayMaker state machine
 * between up and down on objects tagged cameraCollider. LateUpdate does nothing while the game has
 * ended or a start or cut scene is running. Otherwise it eases toward the player's local height,
 * but holds the current height while the player jumps, unless the player is on a kite or has kite
 * invincibility. Entering such a trigger sends go_down and may flip the world curve, and leaving
 * it sends go_up.
 */
using UnityEngine;

public class CameraColliderBehaviour : MonoBehaviour {
	
	public PlayMakerFSM cameraPfsm;
	public GameControl gameController;
	public PlayerBehaviour player;
	
	public Transform myTransf;
	
	Vector3 tmp;
	
	public float speed;
	
	
	// Use this for initialization
	void Awake () {
		
		myTransf = transform;
		player = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerBehaviour>();
		gameController = GameObject.FindGameObjectWithTag("GameControl").GetComponent<GameControl>();
		
	}
	
	// Use this for initialization
	void Start () 
	{
		tmp = new Vector3();
	}
	
	// Update is called once per frame
	void LateUpdate ()
	{
		if (!gameController.gameEnded && !gameController.startScene && !gameController.cutScene) {

			if (!player.isJumping() || gameController.onKite || gameController.kiteInvencible) {
				tmp.Set(myTransf.localPosition.x, player.transform.localPosition.y, myTransf.localPosition.z);
			}
			else {
				tmp.Set(myTransf.localPosition.x, myTransf.localPosition.y, myTransf.localPosition.z);
			}
			// Covers speed*deltaTime of the remaining gap each frame; for example, speed 5 at 60
			// fps closes about 8% per frame.
			myTransf.localPosition = Vector3.Lerp(myTransf.localPosition, tmp, speed * Time.deltaTime);
			
		}
	}
	
	private void GoDown() 
	{
		cameraPfsm.Fsm.Event("go_down");
		if (gameController.canChangeCurve) {
			// Random.Range(0,2) on ints returns 0 or 1, so each branch runs about half the time.
			// The first mirrors the curve's x and reverses the sky scroll; the second mirrors only
			// y.
			if (Random.Range(0,2)==0) {
				gameController.newCurve.Set(-1f*gameController.shader_curve.x, gameController.shader_curve.y, gameController.shader_curve.z, gameController.shader_curve.w);
				gameController.skyPlane.offsetSpeedX *= -1f;
			}
			else {
				gameController.newCurve.Set(gameController.shader_curve.x, -1f*gameController.shader_curve.y, gameController.shader_curve.z, gameController.shader_curve.w);
			}
			
			gameController.StartChangeCurve();
		}
		
	}
	
	void OnTriggerEnter(Collider other)
    {
       
       	if (other.gameObject.CompareTag("cameraCollider")) {
       	
       		GoDown();
       	}
    }

	void OnTriggerStay(Collider other)
    {
       	if (other.gameObject.CompareTag("cameraCollider")) {
       		// While the object stays inside, the descent fires again only if the machine has
       		// returned to "up".
       		if (cameraPfsm.Fsm.ActiveStateName == "up") {
       			GoDown();
       		}
       	}
    } 
    
    void OnTriggerExit(Collider other)
    {
      
       	if (other.gameObject.CompareTag("cameraCollider")) {
       		cameraPfsm.Fsm.Event("go_up");
       	}
    } 	
}
