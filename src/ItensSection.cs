using UnityEngine;

/// <summary>
/// Holds item objects for a section. Nothing in this class reads the array.
/// </summary>
public class ItensSection : MonoBehaviour {
	public GameObject[] itens;//itens desejados de cada secao
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
