using UnityEngine;

/// <summary>
/// The bounds a list scrolls in: how many rows it holds and how far it may go (offsetItens).
/// </summary>
public class SwipeScriptItens : MonoBehaviour {
	
	public int qtdeItens;
	public float offsetItens;
	
	public void SetOffset(float offset, bool move){
		offsetItens = offset;
		if(move){
			transform.localPosition = new Vector3(transform.localPosition.x, offset, transform.localPosition.z);
		}
	}
}
