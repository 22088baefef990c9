/*
 * One character card in the selection carousel. It shows a locked view with its price, an unlocked
 * view, or a defocused view. Each frame it eases its local position and scale toward the pos and
 * size targets that GameCharactersSelect sets.
 */
using UnityEngine;

public class GameCharAtMenu : MonoBehaviour {

	public string name;
	public bool locked;
	public int price;
	public TextMesh priceMesh;
	public GameObject lockedObj;
	public GameObject unlockedObj;
	public GameObject defocus;
	
	public int posAtList;
	
	public Vector3 pos;
	public Vector3 size;
	
	void Awake () {
		// Status runs in Awake on the Inspector value of locked, before Start reads the saved
		// unlock; the view changes only when Focus calls Status again.
		Status ();
		
		pos = new Vector3(0f,0f,0f);
		size = new Vector3(0f,0f,0f);
	}
	
	void Start () {
		// Any nonzero value saved under the card's name unlocks it; a missing key reads as 0 and
		// keeps it locked.
		if (PlayerPrefs.GetInt(name) != 0) {
			locked = false;
		} else {
			locked = true;
		}
	}
	
	void Status () {
		if (locked) {
			priceMesh.text = price.ToString ();
			lockedObj.SetActive(true);
			unlockedObj.SetActive(false);
		} else {
			lockedObj.SetActive(false);
			unlockedObj.SetActive(true);
		}
	}
	
	public void Defocus () {
		defocus.SetActive(true);
		lockedObj.SetActive(false);
		unlockedObj.SetActive(false);
	}
	
	public void Focus () {
		defocus.SetActive(false);
		Status ();
	}
	
	void Update () {
		if(Vector3.Distance(gameObject.transform.localPosition, pos) > 0.01f) {
			// Lerp by 0.4 closes 40% of the remaining gap each frame, e.g. a gap of 1 becomes 0.6,
			// then 0.36; it stops once within 0.01.
			gameObject.transform.localPosition = Vector3.Lerp(gameObject.transform.localPosition, pos, 0.4f);
		}
		if(Vector3.Distance(gameObject.transform.localScale, size) > 0.01f) {
			gameObject.transform.localScale = Vector3.Lerp(gameObject.transform.localScale, size, 0.4f);
		}
	}
}
