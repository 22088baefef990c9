using UnityEngine;

/// <summary>
/// The in-run HUD of the friend to beat: their score and picture.
/// </summary>
public class FacebookGameplayBehavior : MonoBehaviour {
	
	public GameObject hud;
	public TextMesh pointsText;
	public Renderer face;
	public Texture2D defaultFace;
	
	void Awake () {
		// FacebookController finds no HUD by itself, so the HUD hands itself in.
		FacebookController fbController = FindObjectOfType(typeof(FacebookController)) as FacebookController;
		if(fbController != null){
			fbController.SetGameplayBehaviour(this);
		}
	}
	
	public void SetVisible(bool visible){
		hud.SetActive(visible);
	}
	
	public void SetPoints(int points){
		pointsText.text = points.ToString();
	}
	
	public void SetFace(Texture2D photo){
		face.material.mainTexture = photo;
	}
	
	public void SetDefaultFace(){
		SetFace(defaultFace);
	}
}
