using UnityEngine;

/// <summary>
/// What the GameScene's PlayMaker graphs do on the device, played by the host: the lane and jump
/// states move the player (a cancelled lane move goes back the other way), a crawl stands up after a
/// while, and a boost ends boostTime after the camera's graph entered its boost state (after a
/// death, once the player is saved), with GameControl.StopBoost. Swipes are the player's touches sent as FSM events.
/// </summary>
public class Graphs : MonoBehaviour
{
	public float laneSpeed = 25f;
	public float jumpSpeed = 12f;
	public float jumpHeight = 3f;
	public float crawlTime = 0.8f;
	public float boostTime = 5f;

	private PlayerBehaviour player;
	private GameControl control;
	private PlayMakerFSM camera;
	private float crawling;
	private float boosting;

	void Awake()
	{
		player = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerBehaviour>();
		control = GameObject.FindGameObjectWithTag("GameControl").GetComponent<GameControl>();
		camera = Camera.main.transform.parent.GetComponent<PlayMakerFSM>();
	}

	/// <summary>swipe_left and swipe_right go to the lane graph, swipe_up and swipe_down to the jump graph.</summary>
	public static void Swipe(string direction)
	{
		PlayerBehaviour p = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerBehaviour>();
		if (direction == "swipe_left" || direction == "swipe_right") p.basicFsm.Fsm.Event(direction);
		else p.jumpFsm.Fsm.Event(direction);
	}

	void Update()
	{
		Transform t = player.transform;
		Vector3 p = t.localPosition;
		string lane = player.basicFsm.ActiveStateName;
		if (lane == "GOING_RIGHT" || lane == "GOING_LM") p.x += laneSpeed * Time.deltaTime;
		if (lane == "GOING_LEFT" || lane == "GOING_RM") p.x -= laneSpeed * Time.deltaTime;

		string jump = player.jumpFsm.ActiveStateName;
		if (jump == "JUMPING")
		{
			p.y += jumpSpeed * Time.deltaTime;
			if (p.y >= jumpHeight) player.jumpFsm.Fsm.Event("fall");
		}
		else if (jump != "FLYING" && !control.onKite && p.y > 0)
		{
			p.y = System.Math.Max(0f, p.y - jumpSpeed * Time.deltaTime);
		}
		crawling = jump == "CRAWLING" ? crawling + Time.deltaTime : 0;
		if (crawling > crawlTime)
		{
			player.jumpFsm.Fsm.Event("stand");
			crawling = 0;
		}
		t.localPosition = p;

		boosting = camera.ActiveStateName == "boost" ? boosting + Time.deltaTime : 0;
		if (boosting > boostTime && !control.gameEnded) control.StopBoost();
	}
}
