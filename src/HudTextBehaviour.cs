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
		string lifepoints = string.Format("{0}", x);
		// guiText is assigned in Start, so calls made before Start, or with no TextMesh, are
		// ignored.
		if(guiText != null)
		{
			guiText.text = lifepoints;
		}
	}
	
	public void SetText(string s)
	{
		string lifepoints = string.Format("{0}", s);
		if(guiText != null)
		{
			guiText.text = lifepoints;
		}
	}
}
