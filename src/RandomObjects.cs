using UnityEngine;

public class RandomObjects : MonoBehaviour {

	public GameObject[] objects;

	// Use this for initialization
	void Start () 
	{
		// Seeds Unity's random generator from the clock; the cast keeps only the low 32 bits of
		// the tick count.
		Random.seed = (int)System.DateTime.Now.Ticks;
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	void  OnEnable ()
	{
		int countIn, rand = 0;
		// Range with int bounds excludes the upper bound, so exactly one object is enabled each
		// time.
		rand = Random.Range (0, objects.Length);

		countIn = 0;
		foreach(GameObject o in objects)
		{
			if(countIn == rand)
			{
				o.SetActive(true);
			}else
			{
				o.SetActive(false);
			}
			countIn++;
		}
	}
}
