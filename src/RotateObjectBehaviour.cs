using UnityEngine;

/// <summary>
/// Turns the object by speed degrees per second on each axis.
/// </summary>
public class RotateObjectBehaviour : MonoBehaviour {
	
	public Vector3 speed;
	
	void Update () {
		transform.Rotate(speed * Time.deltaTime);
	}
}
