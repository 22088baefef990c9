/*
 * Collects a track block's child pieces, ordered by depth, and its coin children. The block can
 * then re-enable its coins and collectables and report where the next block should attach.
 */
using UnityEngine;

public class Block : MonoBehaviour {

	public enum Dificulty{
		easy,
		hard,
		boost,
		initial
	}

	public Dificulty dificulty;
	[HideInInspector]
	public Transform myTransform;
	public float pieceSize = 10;

	private int numberOfPieces;

	private int numberOfCoins;
	private Transform[] pieces;
	private int activeIndex = 0;

	public Transform[] coins;

	private GameControl gameControl;


	void Awake(){
		myTransform = transform;
		
		// Needs an object tagged GameControl to be in the scene when the block wakes.
		gameControl = GameObject.FindGameObjectWithTag("GameControl").GetComponent<GameControl>();
		
		numberOfPieces = CountPieces();
		
		numberOfCoins = CountCoins();
		
		pieces = new Transform[numberOfPieces];
		
		coins = new Transform[numberOfCoins];
		
		int auxPosition;
		
		foreach(Transform piece in transform){
			if(piece.GetComponent<BlockPiece>() != null)
			{
				Vector3 position = piece.transform.localPosition;
				// A piece's slot is its z divided by pieceSize, so with size 10 the pieces must
				// sit at z 0, 10, 20 and so on. A piece at z 20 goes into slot 2.
				auxPosition = (int) (position.z/pieceSize);
				pieces[auxPosition] = piece;
			}
		}

		auxPosition = 0;
		
		// Coins are kept in child order, unlike pieces.
		foreach(Transform coin in transform){
			if(coin.GetComponent<CollectableCoinBehaviour>() != null)
			{
				coins[auxPosition] = coin;
				auxPosition++;
			}
		}
		
		numberOfPieces = pieces.Length;
	}
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
			
	}

	int CountCoins(){
		
		int aux = 0;
		
		foreach(Transform child in transform){
			if(child.GetComponent<CollectableCoinBehaviour>() != null)
			{
				aux++;
			}
		}
		
		return aux;
	}

	int CountPieces(){
		
		int aux = 0;
		
		foreach(Transform child in transform){
			if(child.GetComponent<BlockPiece>() != null)
			{
				aux++;
			}
		}
		
		return aux;
	}

	public void ActivateCoins(){
		foreach(Transform c in coins){
			c.gameObject.SetActive(true);
			
		}
	}

	public void ActivateCollectables(){
		
		foreach(Transform child in transform){
			if(child.GetComponent<CollectableBehaviour>() != null)
			{
				child.gameObject.GetComponent<CollectableBehaviour>().ActivateCollectable();
			}
		}
	}
	
	public float GetHookPosition(){
		// Returns the end of the block along z. A block at z 100 with 3 pieces of size 10 hooks at
		// 130.
		return transform.localPosition.z + (pieceSize * numberOfPieces);
	}
}
