/*
 * Animates a power-up timer bar by shrinking its x scale from 1 to 0 over duration seconds, then
 * deactivates its own GameObject.
 */
using UnityEngine;

public class PowerUpHud : MonoBehaviour {

	public GameObject planeMeshBar;
	public float duration;

	private Vector3 tmp;
	private Vector3 startPos;
	private Vector3 finalPos;

	private float t;

	public bool start;


	// Use this for initialization
	void Start () 
	{
		start = false;
		tmp = new Vector3();

		startPos = new Vector3 (1f, 1f, 1f);
		finalPos = new Vector3 (0, 1f, 1f);
		t = 0;
	}
	
	// Update is called once per frame
	void Update ()
	{
		DrawBar();
	}

	public void DrawBar()
	{
		planeMeshBar.transform.localScale = Vector3.Lerp(startPos, finalPos, t);
		
		if(t < 1f)
		{
			// With duration 5 at 60 fps this adds about 0.0033 per frame and reaches 1 after
			// roughly 5 seconds. Lerp clamps t, so overshooting past 1 is harmless.
			t += Time.deltaTime/duration;
		}else
		{
			start = false;
			this.gameObject.SetActive(false);
		}
	}

	public void StartPower(float time)
	{
		duration = time;
		t = 0;
		start = true;
	}
	public void EndPower()
	{
		start = false;
	}
}
