/*
 * Slides the selection frame to the saved character. Start resets the plants material's _QOffset
 * to zero and maps "char" CaveMan to 0 and CaveGirl to 1, saving CaveMan when neither is stored.
 * Update then eases toward x = character * -2.8, which is -2.8 for CaveGirl.
 */
using UnityEngine;

public class CharSelectFrame : MonoBehaviour {
	
	
	public int character;
	public float speed;
	public Material plants;
	
	// Use this for initialization
	void Start () {
		plants.SetVector("_QOffset",new Vector4 (0, 0, 0, 0));
		if (PlayerPrefs.GetString("char") == "CaveMan") {
			character = 0;
		}
		else if (PlayerPrefs.GetString("char") == "CaveGirl") {
			character = 1;
		}
		else {
			PlayerPrefs.SetString("char", "CaveMan");
			character = 0;
		}
	}
	
	// Update is called once per frame
	void Update () {
		transform.localPosition = Vector3.Lerp(transform.localPosition, new Vector3(character*-2.8f, 0, 0), speed*Time.deltaTime);
	}
}
