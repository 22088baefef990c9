using UnityEngine;

/// <summary>
/// Scrolls the material's second texture by offsetSpeedX per second while enabled.
/// </summary>
public class MoveOffsetSecondTexture : MonoBehaviour {
	
	public float offsetSpeedX;
	public string textureName = "_SecondTex";
	
	void Update () {
		Vector2 offset = renderer.material.GetTextureOffset(textureName);
		offset.x += offsetSpeedX * Time.deltaTime;
		renderer.material.SetTextureOffset(textureName, offset);
	}
}
