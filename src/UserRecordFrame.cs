using UnityEngine;

/// <summary>
/// One row of the leaderboard: name, picture and record, marked when it is the player's own.
/// </summary>
public class UserRecordFrame : MonoBehaviour {
	
	public TextMesh nameText;
	public TextMesh recordText;
	public Renderer photo;
	public GameObject meMark;
	
	public void SetName(string nome){
		nameText.text = nome;
	}
	
	public void SetPhoto(Texture texture){
		// Fake rows come without a picture and keep the frame's own.
		if(texture != null){
			photo.material.mainTexture = texture;
		}
	}
	
	public void SetRecord(int record){
		recordText.text = record.ToString();
	}
	
	public void SetMe(){
		meMark.SetActive(true);
	}
}
