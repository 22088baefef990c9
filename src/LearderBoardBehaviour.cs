/*
 * Builds a vertical list of friend score rows under this object. Each new row is placed one
 * itemSize below the previous one, and swipeItens is told the row count and how far it may scroll.
 */
using UnityEngine;

public class LearderBoardBehaviour : MonoBehaviour {
	
	public SwipeScriptItens swipeItens;
	
	public GameObject friendPrefab;
	
	private int numberOfFriends = 0;
	
	public float firstInterval = 6f;
	public float patternInterval = 8f;
	public float itemSize = 8f;
	public int offsetFriends = 3;
		
	private bool sessionValid = false;
	
	// Use this for initialization
	void Awake () {
		numberOfFriends = 0;
	}
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public void PutFriend(string nome, Texture photo, int record, bool itsMe)
	{
		GameObject friend = Instantiate(friendPrefab) as GameObject;
		
		friend.transform.parent = gameObject.transform;
		friend.GetComponent<UserRecordFrame>().SetName(nome);
		friend.GetComponent<UserRecordFrame>().SetPhoto(photo);
		friend.GetComponent<UserRecordFrame>().SetRecord(record);
		
		if(itsMe)
		{
			friend.GetComponent<UserRecordFrame>().SetMe();
		}
		
		friend.transform.localPosition = new Vector3(0,numberOfFriends*-itemSize,0);
		
		numberOfFriends++;
		
		swipeItens.qtdeItens = numberOfFriends;
		
		// Scrolling starts only after offsetFriends rows. With the defaults 6, 8 and 3, the fifth
		// row gives -(6 + 8*(5-3-1)) = -14.
		if(numberOfFriends > offsetFriends){
			swipeItens.SetOffset(-(firstInterval + patternInterval*(numberOfFriends -offsetFriends-1)),false);
		}else{
			swipeItens.offsetItens = 0;
		}
	}	
}
