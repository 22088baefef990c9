/*
 * Sets this object's main texture once, at Start, from the saved "char" name: Julio, Astolfo and
 * Alipio map to charTexure slots 0, 1 and 2. Any other or missing name leaves the material
 * unchanged.
 */
using UnityEngine;

public class CharGuiTexture : MonoBehaviour {
	
	public Texture[] charTexure;
	
	// Use this for initialization
	void Start ()
	{	
		SelectChar();
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	
	void SelectChar()
	{
		if (PlayerPrefs.GetString("char") == "Julio") {
			gameObject.renderer.material.SetTexture("_MainTex", charTexure[0]);
			
		}
		if (PlayerPrefs.GetString("char") == "Astolfo") {
			gameObject.renderer.material.SetTexture("_MainTex", charTexure[1]);
			
		}
		if (PlayerPrefs.GetString("char") == "Alipio") {
			gameObject.renderer.material.SetTexture("_MainTex", charTexure[2]);
			
		}
		
			
	}	
}
