using UnityEngine;

public class CollectableBehaviour : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Subclasses override this to decide whether they show up when their segment is activated; the
	/// base version does nothing.
	/// </summary>
	public virtual void ActivateCollectable()
	{
		
	}
}
