using UnityEngine;

public class Kite : MonoBehaviour {

	public GameObject player;
	public GameControl gameControl;
	// Use this for initialization
	void Start () {
		// These lookups overwrite any Inspector values for both public fields.
		player = GameObject.FindGameObjectWithTag("Player");
		gameControl = GameObject.FindGameObjectWithTag("GameControl").GetComponent<GameControl>();
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void OnTriggerEnter(Collider c){
		if(c.CompareTag("BlockKite")){
		}
	}
}
