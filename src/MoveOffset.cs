using UnityEngine;

/// <summary>
/// Scrolls the material's texture by offsetSpeedX per second.
/// </summary>
public class MoveOffset : MonoBehaviour {
	
	public float offsetSpeedX;
	
	void Update () {
		Vector2 offset = renderer.material.mainTextureOffset;
		offset.x += offsetSpeedX * Time.deltaTime;
		renderer.material.mainTextureOffset = offset;
	}
}
