using UnityEngine;

/// <summary>
/// Marks a child as a piece that Block counts and orders along z.
/// </summary>
public class BlockPiece : MonoBehaviour {

	public string theme;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
