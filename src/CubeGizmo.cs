using UnityEngine;

public class CubeGizmo : MonoBehaviour {

	public Color cor;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Draws in the editor only, sized by world scale, so a parent's scaling affects the box.
	/// </summary>
	void OnDrawGizmos(){
		Gizmos.color = cor;
		Gizmos.DrawCube(transform.position,
		                transform.lossyScale);

	}


}
