/*
 * Shifts this object left by xOffset for each character of the reference text after the first. It
 * does this once in Start, and again every frame when realtime is set.
 */
using UnityEngine;

public class BgBoxOffsetterBehaviour : MonoBehaviour {

	public bool realtime;
	public float xOffset = 2f;
	public TextMesh referenceText;
	private Vector3 tempPosition;
	private Vector3 originalPosition;

	// Use this for initialization
	void Start () {
		tempPosition = this.gameObject.transform.localPosition;
		originalPosition = this.gameObject.transform.localPosition;
		tempPosition.x -= ((referenceText.text.Length - 1)*xOffset);
		this.gameObject.transform.localPosition = tempPosition;
	} 
	
	// Update is called once per frame
	void Update () {
		if(realtime){
			// Recomputed from the original position each time, so the shifts do not add up. Text
			// "123" with xOffset 2 puts the object 4 units left of its start.
			tempPosition.x = originalPosition.x  -((referenceText.text.Length - 1)*xOffset);
			this.gameObject.transform.localPosition = tempPosition;
		}
	}
}
