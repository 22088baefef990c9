/*
 * Slides the camera sideways to follow the player's lane and eases the field of view toward
 * defaultFov+incFov, but only outside end, start and cut scenes. The lane comes from the player's
 * basicFsm state: GOING_RIGHT targets x 5, GOING_LEFT targets -5, and both middle states target 0.
 * Any other state keeps the last target.
 */
using UnityEngine;

public class CameraMoveBehaviour : MonoBehaviour
{
	
	PlayerBehaviour player;
	
	public Vector3 defaultPos;
	public Vector3 defaultRot;
	public float defaultFov;
	
	public float incFov;
	
	Vector3 tmp;
	
	public GameControl gameControl;
	
	public float cameraSpeed = 5.0f;
	public float posX;
	
	// Use this for initialization
	void Awake ()
	{
		posX = 0;
		player = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerBehaviour>();
		
		Camera.main.fieldOfView = defaultFov;
		tmp = new Vector3();
		
		gameControl = GameObject.FindGameObjectWithTag("GameControl").GetComponent<GameControl>();

	}
	
	
	// Update is called once per frame
	void LateUpdate ()
	{
		if (!gameControl.gameEnded && !gameControl.startScene && !gameControl.cutScene) {
			
		
			if (player.basicFsm.ActiveStateName == "GOING_RIGHT") {
				posX = 5;
			} 
			else if (player.basicFsm.ActiveStateName == "GOING_RM" || player.basicFsm.ActiveStateName == "GOING_LM") {
				posX = 0;
			} 
			else if (player.basicFsm.ActiveStateName == "GOING_LEFT") {
				posX = -5;
			}
			
			tmp.Set(posX, transform.localPosition.y, transform.localPosition.z);
			transform.localPosition = Vector3.Lerp(transform.localPosition, tmp, cameraSpeed * Time.deltaTime);
			
			IncreaseFov();	
		}
	}
	
	
	private void IncreaseFov()
	{
		// Skipped when there is no extra zoom and the field of view already equals the default
		// exactly. The blend runs twice as fast while the player's state machine is active.
		if ((incFov!=0)||(Camera.main.fieldOfView!=defaultFov)) {
			if (player.basicFsm.Active) {
				Camera.main.fieldOfView = Mathf.Lerp(Camera.main.fieldOfView,defaultFov+incFov, Time.deltaTime*2f);
			}
			else {
				Camera.main.fieldOfView = Mathf.Lerp(Camera.main.fieldOfView,defaultFov+incFov, Time.deltaTime*1f);
			}
		}
	}
	
}
