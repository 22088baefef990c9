/*
 * Runs an endless track of pooled child blocks that slide toward z 0. Start places an optional
 * boost block and a random initial block, then sorts the other children into easy and hard pools.
 * Each Update moves the active blocks, retires one that has passed, and appends another at the
 * last block's hook.
 */
using UnityEngine;
using System.Collections;
using System;

public class LevelBlocksNew : MonoBehaviour {

	Block LastTrackBlock;
	public Block[] easyBlocks;
	public Block[] hardBlocks;
	public Block[] initialBlock;
	public Block boostBlock;
	
	public int maxActiveBlocks;
	
	float lvl_speed;
	public float offset_x;
	
	int boost;
	
	public ArrayList activeBlocks;
	Vector3 awayPosition;
	
	Vector3 tmp;
	
	int hardBlocksCount, easyBlocksCount;
	
	public float hardProbability;
	
	GameControl gameControl;
	
	bool boosted = false;
	
	public bool levelStar;
	// Use this for initialization
	void Awake () {
		boosted = false;
		gameControl = GameObject.FindGameObjectWithTag("GameControl").GetComponent<GameControl>();
		boost = ApplicationController.instance.GetRaioPowerUp();	
		
		// Seeds Unity's generator from clock ticks cast to int, so block order differs between
		// runs.
		UnityEngine.Random.seed = (int)System.DateTime.Now.Ticks;
		
		activeBlocks = new ArrayList(maxActiveBlocks);
		lvl_speed = -GameObject.FindGameObjectWithTag("GameControl").GetComponent<GameControl>().gameStartSpeed;
		awayPosition = new Vector3(200,0,0);
		LastTrackBlock = null;
	}
	
	void Start () {
		// The boost block is used only outside star levels when a boost count is held; otherwise
		// it is parked at awayPosition.
		if(!levelStar && boost>0){
			SetBlock (boostBlock);
		}else{
			boostBlock.transform.localPosition=awayPosition;
		}
		CountBlocks();
		
		SetBlock (initialBlock[UnityEngine.Random.Range(0,initialBlock.Length)]);
		SetBlockList();//precisa ser depois de chamar o CountBlocks
	}
	
	// Update is called once per frame
	void Update () {
		if (!gameControl.gameEnded && !gameControl.startScene){
			if(!levelStar && !boosted){
				if(boost>0){
					gameControl.StartBoost();
					boosted = true;
				}
			}
			TranslateBlocks();
			CleanBlocks();
			ChooseBlocks();
			
			lvl_speed = -gameControl.actualSpeed;
		}
	}
	
	void CountBlocks(){
		easyBlocksCount = 0;
		hardBlocksCount = 0;
		
		foreach(Transform child in transform){
			if(child.GetComponent<Block>()!=null){
				if(child.GetComponent<Block>().dificulty == Block.Dificulty.easy)
					easyBlocksCount++;
				else if(child.GetComponent<Block>().dificulty == Block.Dificulty.hard)
					hardBlocksCount++;
			}
		}
	}
	
	void SetBlockList(){
		int hardIndex = 0;
		int easyIndex = 0;
		
		easyBlocks = new Block[easyBlocksCount];
		hardBlocks = new Block[hardBlocksCount];
		
		foreach(Transform child in transform){
			if(child.GetComponent<Block>()!=null){
				// Initial and boost blocks stay out of the pools. Pooled blocks start inactive,
				// and being inactive is what marks a block as free to pick.
				if(child.GetComponent<Block>().dificulty != Block.Dificulty.initial && child.GetComponent<Block>().dificulty != Block.Dificulty.boost){
					if(child.GetComponent<Block>().dificulty == Block.Dificulty.easy){
						easyBlocks[easyIndex] = child.GetComponent<Block>();
						easyBlocks[easyIndex].gameObject.SetActive(false);
						easyBlocks[easyIndex].gameObject.isStatic = true;
						easyIndex++;
					}
					else if(child.GetComponent<Block>().dificulty == Block.Dificulty.hard){
						hardBlocks[hardIndex] = child.GetComponent<Block>();
						hardBlocks[hardIndex].gameObject.SetActive(false);
						hardBlocks[hardIndex].gameObject.isStatic = true;
						hardIndex++;
					}
				}
			}
		}
	}
	
	void TranslateBlocks(){
		foreach(Block block in activeBlocks){
			block.myTransform.Translate(0,0,lvl_speed *Time.deltaTime);
		}
	}
	
	/// <summary>
	/// The first block goes at z 0, and each later block starts at the previous block's hook z,
	/// which keeps the track contiguous.
	/// </summary>
	void SetBlock(Block block){
		 
		activeBlocks.Add(block);
		block.gameObject.SetActive(true);
		block.ActivateCollectables();
		
		if(LastTrackBlock == null){
				
			tmp.Set (offset_x,0,0);
			block.myTransform.localPosition = tmp;
			LastTrackBlock = block;
		}
		else {
			tmp.Set(offset_x,0, LastTrackBlock.GetHookPosition());
			block.myTransform.localPosition = tmp;
			LastTrackBlock = block;
		}
	}
	
	void ChooseBlocks(){
		int i;
		bool choosing = true;
		
		// Adds at most one block per frame, and only while the last hook is below
		// maxActiveBlocks*10. For example, with 5 that threshold is 50.
		if(LastTrackBlock.GetHookPosition() < maxActiveBlocks*10){

			while(choosing){
				
				// Picks easy with probability 1 - hardProbability, or always when there are no
				// hard blocks, and retries until it draws an inactive block.
				if(UnityEngine.Random.value>hardProbability || hardBlocksCount == 0)
				{
						i = UnityEngine.Random.Range(0,easyBlocks.Length);
						if(!checkActiveBlock(easyBlocks[i])){
							choosing = false;
							SetBlock(easyBlocks[i]);
						}
				}
				else
				{
						i = UnityEngine.Random.Range(0,hardBlocks.Length);
						if(!checkActiveBlock(hardBlocks[i])){
							choosing = false;
							SetBlock(hardBlocks[i]);
						}
				}
			}
		}
	}
	
	bool checkActiveBlock(Block block){
		return block.gameObject.activeSelf;
	}
	
	/// <summary>
	/// Retires only the first passed block, then breaks, because removing from an ArrayList during
	/// foreach invalidates the enumerator.
	/// </summary>
	void CleanBlocks(){
		foreach(Block block in activeBlocks){
			if(block.GetHookPosition() <= 0){
				
				activeBlocks.RemoveAt(activeBlocks.IndexOf(block));
				block.gameObject.transform.localPosition = awayPosition;
				block.gameObject.SetActive(false);
				break;
			}
		}
	}
}
