/*
 * Drives the character carousel. Each card's posAtList is its slot: slot 0 is focused at the
 * centre, slot 1 sits to the right, the last slot sits to the left, and the rest shrink behind.
 * GoLeft and GoRight shift every slot by one with wrap-around. Update reapplies the layout each
 * frame while the cards ease toward it. Awake also fills the record, star and special-coin labels
 * from PlayerPrefs.
 */
using UnityEngine;

public class GameCharactersSelect : MonoBehaviour {

	public GameCharAtMenu[] chars;
	public GameCharAtMenu charFocused;
	
	public int pos;
	public TextMesh starsCount;
	public TextMesh specialCount;
	public TextMesh record;
	
	public GameObject plants;
	
	void Awake () {
		plants.renderer.material.SetVector("_QOffset", new Vector4(0, 0, 0, 0));
		
		record.text = PlayerPrefs.GetInt("Record").ToString();
		starsCount.text = PlayerPrefs.GetInt("totalStars").ToString();
		specialCount.text = PlayerPrefs.GetInt("specialCoin").ToString();
		
		pos = 0;
		
		StartList ();
		UpdatePositions ();
	}
	
	void Start () {
		record.text = PlayerPrefs.GetInt("Record").ToString();
		starsCount.text = PlayerPrefs.GetInt("totalStars").ToString();
	}
	
	void StartList () {
		for (int i=0; i<chars.Length; i++) {
			chars[i].posAtList = i;
			
			chars[i].Defocus ();
			if (i == pos) {
				chars[i].Focus ();	
			}
		}
		UpdatePositions();
	}
	
	public void GoLeft () {
		foreach (GameCharAtMenu c in chars) {
			// E.g. with 4 cards, slot 0 becomes -1 and wraps to 3, the left slot.
			c.posAtList--;
			if (c.posAtList < 0) {
				c.posAtList = chars.Length-1;
			}
		}
		UpdatePositions();
	}
	
	public void GoRight () {
		foreach (GameCharAtMenu c in chars) {
			c.posAtList++;
			if (c.posAtList >= chars.Length) {
				c.posAtList = 0;
			}
		}
		UpdatePositions();
	}
	
	void UpdatePositions () {
		foreach (GameCharAtMenu c in chars) {
			// First Position
			if (c.posAtList == 0) {
				c.Focus();
				c.pos.Set(0, 0, 0);
				c.size.Set(1, 1, 1);
				// The card in slot 0 becomes charFocused, so it changes after every GoLeft or
				// GoRight.
				charFocused = c;
			} else if(c.posAtList == 1) {
				c.Defocus();
				c.pos.Set(1.2f, 0, 2);
				c.size.Set(0.8f, 0.8f, 1);
			} else if(c.posAtList == chars.Length-1) {
				c.Defocus ();
				c.pos.Set(-1.2f, 0, 2);
				c.size.Set(0.8f, 0.8f, 1);
			} else {
				c.Defocus();
				c.pos.Set(0f, 0, 4);
				c.size.Set(0.4f, 0.4f, 0.4f);
			}
		}
	}
	
	void Update () {
		UpdatePositions ();
	}
}
