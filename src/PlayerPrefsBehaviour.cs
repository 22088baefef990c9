using UnityEngine;

public class PlayerPrefsBehaviour : MonoBehaviour 
{
	float record;
	
	void Start () 
	{	
		// Setting caveman for the first play.
		if(string.IsNullOrEmpty(PlayerPrefs.GetString("char")))
		{
			PlayerPrefs.SetString("char", "CaveMan");
		}
	}
	
	void Update () 
	{
	}
	
	
	
}
