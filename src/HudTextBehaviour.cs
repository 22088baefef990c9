/*
 * Caches the object's TextMesh in Start; SetText writes an int or string into it and does nothing
 * without one.
 */
using UnityEngine;

public class HudTextBehaviour : MonoBehaviour {
		private TextMesh guiText;
	void Start () {
		guiText = gameObject.GetComponent<TextMesh>();		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void SetText(int x)
	{
		if(guiText != null)
		{
			guiText.text = string.Format("{0}", x);
		}
	}
	
	public void SetText(string s)
	{
		if(guiText != null)
		{
			guiText.text = string.Format("{0}", s);
		}
	}
}
