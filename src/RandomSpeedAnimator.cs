using UnityEngine;

public class RandomSpeedAnimator : MonoBehaviour {

	public string varName;
	public int randomRange;



	// Use this for initialization
	void Start () 
	{
		// The animator integer gets a value from 0 to randomRange - 1 on start and on each
		// re-enable.
		if(GetComponent<Animator>() != null)
		{
			GetComponent<Animator>().SetInteger(varName, Random.Range(0, randomRange));
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	void OnEnable()
	{
		if(GetComponent<Animator>() != null)
		{
			GetComponent<Animator>().SetInteger(varName, Random.Range(0, randomRange));
		}
	}
}
