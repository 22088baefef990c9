/*
 * On Awake, instantiates formPopControllerPrefab, named FormPopUpController, only when
 * FindObjectOfType finds no active FormPopController.
 */
using UnityEngine;

public class FormPopCheck : MonoBehaviour {
	
	public GameObject formPopControllerPrefab;
	
	void Awake () {
		
		FormPopController formController = (FormPopController) FindObjectOfType(typeof(FormPopController));
		if (formController == null) {
			GameObject newController = Instantiate(formPopControllerPrefab) as GameObject;
			newController.name = "FormPopUpController";
		}
		
	}
	
}
