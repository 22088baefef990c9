/*
 * Drives the runner's character. It picks the playable character and the chasing enemy, snaps lane
 * changes at the track limits, and copies the PlayMaker lane and jump states into Animator flags
 * and sounds. It also moves the enemy closer or farther depending on recent damage. Collisions
 * decide landing, damage and death: damage starts timed coroutines for blinking invincibility and
 * life recovery, and death ends the game through GameControl until Save restarts it. Coroutines
 * are started and stopped by name so other methods can cancel them.
 */
using UnityEngine;
using System.Collections;

using System.Collections.Generic;

public class PlayerBehaviour : MonoBehaviour 
{
	public JackPotHud jackPot;
	private GameControl gameControl;
	public PlayMakerFSM basicFsm;
	public PlayMakerFSM jumpFsm;
	
	public float leftLimit;
	public float rightLimit;

	[HideInInspector]
	public Animator playerAnimator;
	[HideInInspector]
	public Animator enemyAnimator;

	public float middleTrackPos;
	public float offsetTrack;
	
	//life values
	public int maxLife;
	[HideInInspector]
	public float life;
	//coins count
	[HideInInspector]
	public int coinsCount;
	//special coins count
	[HideInInspector]
	public int specialCoins;

	[HideInInspector]
	public int giftCount;

	public float blinkingTime;
	public float recoverTime;
	public GameObject coinsHud;
	public GameObject pointsHud;
	public GameObject healthHud;
	public GameObject selectedCharacter;
	public GameObject selectedEnemy;
	public GameObject[] chars; // Store all the playable characters in a array
	// -- PONTUACAO
	public int playerPointsMultiplier;

	public Animation starFx;
	public Animation fx;
	public Animation damageFx;
	public Animation powerUpFx;
	public GameObject smokeFx;
	public GameObject magnetFx;
	public GameObject speedFx;
	[HideInInspector]
	public bool magnet;

	private bool starsInRow;
	private int starsCountinRow;
	public int starsNumberCombo;
	public float starsComboTime;

	private Vector3 tmpVector;
	public bool invencible;

	private Vector3 enemyPos;


	private AudioGameManager audioManager;
	public float enemyDistanceClose;
	public float enemyDistanceFar;
	public float enemyDistanceDeath;

	public bool enemyClose;
	public GameObject efeitoGaita;

	private Vector3 posVect;

	/// <summary>
	/// SelectChar must run before playerAnimator is read, because the Animator is taken from
	/// whichever character SelectChar chose. The move FSM's vector is seeded with the current
	/// position.
	/// </summary>
	void Awake()
	{
		posVect = Vector3.zero;
		// Efeito da gaita sempre comeca falso
		efeitoGaita.SetActive (false);
		
		enemyClose = false;
		gameControl = GameObject.FindGameObjectWithTag("GameControl").GetComponent<GameControl>();
		tmpVector = Vector3.zero;
		life = maxLife;
		starsCountinRow = 0;
		starsInRow = false;
		SelectChar();
		selectedCharacter.SetActive(true);
		playerAnimator = selectedCharacter.GetComponent<Animator>();
		fx = playerAnimator.GetComponent<Animation>();
		playerAnimator.SetLayerWeight(1,0);
		
		invencible = false;
		magnet = false;
		coinsCount = 0;
		giftCount = 0;
		specialCoins = 0;
		
		Time.timeScale = 1f;
		
		basicFsm.Fsm.GetFsmVector3("moveVect").Value = transform.position;
		audioManager = GameObject.FindGameObjectWithTag("AudioManager").GetComponent<AudioGameManager>();
		
		// GetInt returns 0 for a missing key, so a first run stores a multiplier of 1 before
		// reading it.
		if(PlayerPrefs.GetInt("Multiplicador") == 0)
		{
			PlayerPrefs.SetInt("Multiplicador", 1);
		}
		playerPointsMultiplier = PlayerPrefs.GetInt("Multiplicador");
		
		playerAnimator.SetBool ("down", false);
	}
	
	void Start()
	{
	}
	
	
	void Update()
	{
		// && binds tighter than ||, so this runs when the game is neither ended nor in the start
		// scene, or whenever a cut scene is on; for example, gameEnded true with cutScene true
		// still runs.
		if(!gameControl.gameEnded && !gameControl.startScene || gameControl.cutScene)
		{
			SetAnimation();
			TrackEvents();
			UpdateEnemyPos();
		}
	}
	
	
	/// <summary>
	/// Every entry in chars whose tag equals the saved "char" string is shown and becomes
	/// selectedCharacter; all others are hidden. If none match, selectedCharacter keeps its
	/// Inspector value.
	/// </summary>
	void SelectChar() 
	{  
		foreach (var go in chars)      
		{  
			if (go.CompareTag(PlayerPrefs.GetString("char")))         
			{  
				go.SetActive(true);           
				fx = go.GetComponent<Animation>();           
				selectedCharacter = go;     
			}  
			else          
			{  
				go.SetActive(false);   
			}  
		}
		
		
		// Dinossauro eh setado
		selectedEnemy.SetActive(true);
		// Dinossauro nao pode ser filho o player
		selectedEnemy.transform.parent = null;
		
		// Distancia da camera (ETAPA 1)
		enemyPos.Set (0, 0, transform.localPosition.z + enemyDistanceFar);
		
		// Atribuindo posicao do dinossauro.
		selectedEnemy.transform.localPosition = enemyPos;
		
		// Referencia para o animator do dinossauro
		enemyAnimator = selectedEnemy.GetComponent<Animator> ();
	}
	
	// Update dinossauro.
	void UpdateEnemyPos () 
	{
		// Se esta na fase do fim (da tela)
		// Dinossauro vai pra camera
		if(gameControl.onKite)
		{
			// While onKite holds, the enemy is reset each frame to x 0, y 0 at the far z offset,
			// before the chase logic below runs.
			enemyPos.Set(0,0,transform.localPosition.z+enemyDistanceFar);
			selectedEnemy.transform.localPosition = enemyPos;
		}

		// Close moves use a Lerp factor of deltaTime times 4, far moves use deltaTime alone. At 60
		// frames per second that closes about 6.7% versus 1.7% of the remaining gap each frame.
		if(selectedEnemy.activeSelf)
		{	
			// ENEMAY ESTA PERTO
			if(enemyClose)
			{	
				audioManager.PlayDinoClose();
				// Mudanca de posicoes dependendo de estar pulando ou não.
				if(!isJumping())
				{
					enemyPos.Set(transform.localPosition.x, transform.localPosition.y, transform.localPosition.z + enemyDistanceClose);
				}
				else
				{
					enemyPos.Set(transform.localPosition.x, transform.localPosition.y /5, transform.localPosition.z + enemyDistanceClose);
				}
				// posicao do inimigo é update mediante a posicao relativa do player (no caso como se estivesse seguindo)
				selectedEnemy.transform.localPosition = Vector3.Lerp(selectedEnemy.transform.localPosition, enemyPos, Time.deltaTime * 4f);
			}
			// ENEMY FICA LONGE
			else
			{
				audioManager.DinoStepsFadeOut();
				enemyPos.Set(transform.localPosition.x, transform.localPosition.y,  transform.localPosition.z + enemyDistanceFar);
				
				selectedEnemy.transform.localPosition = Vector3.Lerp(selectedEnemy.transform.localPosition, enemyPos, Time.deltaTime);
			}
		}
	}

	bool isChangingTrack ()
	{
		return basicFsm.ActiveStateName == "GOING_RIGHT" || basicFsm.ActiveStateName == "GOING_LEFT" || basicFsm.ActiveStateName == "GOING_LM" || basicFsm.ActiveStateName == "GOING_RM";
	}
	
	public bool isJumping ()
	{
		return jumpFsm.ActiveStateName == "JUMPING" ||  jumpFsm.ActiveStateName == "FALLING" || jumpFsm.ActiveStateName == "FORCE_DOWN";
	}
	
	void TrackEvents()
	{
		//on a track Event, stop movement in FSM and put back positions
		if(basicFsm.ActiveStateName == "GOING_RIGHT")
		{
			// Within 0.5 of the limit, the move counts as finished: x snaps to the limit and
			// "check" is sent. With rightLimit 2, any x from 1.5 upward snaps to 2.
			if(transform.localPosition.x >= rightLimit - 0.5f)
			{
				posVect.Set(rightLimit, transform.localPosition.y,transform.localPosition.z);
				transform.localPosition = posVect;
				basicFsm.Fsm.Event("check");
				
			}
		}
		
		if(basicFsm.ActiveStateName == "GOING_LEFT")
		{
			if(transform.localPosition.x <= leftLimit + 0.5f)
			{
				posVect.Set(leftLimit, transform.localPosition.y,transform.localPosition.z);
				transform.localPosition = posVect;
				basicFsm.Fsm.Event("check");
			}
		}
		
		if(basicFsm.ActiveStateName == "GOING_LM")
		{
			// GOING_LM and GOING_RM return to the middle lane at x 0, snapping once x is within
			// 0.5 of it from either side.
			if(transform.localPosition.x >= -0.5f)
			{
				tmpVector.Set(0,transform.localPosition.y,transform.localPosition.z);
				transform.localPosition = tmpVector;
				basicFsm.Fsm.Event("check");
			}
		}
		
		if(basicFsm.ActiveStateName == "GOING_RM")
		{
			if(transform.localPosition.x <= 0.5f)
			{
				tmpVector.Set(0,transform.localPosition.y,transform.localPosition.z);
				transform.localPosition = tmpVector;
				basicFsm.Fsm.Event("check");
			}
		}
	}
	
	
	//check if one object is above another
	bool isAbove(GameObject obj)
	{
		// The player counts as standing on the object when the bottom of its collider is at or
		// above the top of the object's collider.
		return (gameObject.collider.bounds.min.y >= obj.collider.bounds.max.y);
	}
	
	bool isBehind(GameObject obj)
	{
		// True when the player's collider front in z reaches the object's back. A hit that passes
		// this test cancels the lane and jump moves.
		return gameObject.collider.bounds.max.z >= obj.collider.bounds.min.z;
	}
	
	/// <summary>
	/// Sets player and enemy Animator bools from the FSM states every frame. Sounds repeat on each
	/// frame a state holds; the else branches clear the flags, stop the crawl audio and hide the
	/// smoke.
	/// </summary>
	void SetAnimation()
	{
		//set Track bool animation
		if(basicFsm.ActiveStateName == "GOING_RIGHT" || basicFsm.ActiveStateName == "GOING_LM")
		{
			playerAnimator.SetBool("swipe_right", true);
			audioManager.PlaySwitchTrack();
			if(enemyAnimator != null)
			enemyAnimator.SetBool("swipe_right", true);
		}
		else
		{
			playerAnimator.SetBool("swipe_right", false);
			if(enemyAnimator != null)
			enemyAnimator.SetBool("swipe_right", false);
		}
		
		if(basicFsm.ActiveStateName == "GOING_LEFT" || basicFsm.ActiveStateName == "GOING_RM")
		{
			playerAnimator.SetBool("swipe_left", true);
			audioManager.PlaySwitchTrack();
			if(enemyAnimator != null)
			enemyAnimator.SetBool("swipe_left", true);
		}
		else
		{
			playerAnimator.SetBool("swipe_left", false);
			if(enemyAnimator != null)
			enemyAnimator.SetBool("swipe_left", false);
		}
		
		////set jump animator bool
		if(jumpFsm.ActiveStateName == "JUMPING" || jumpFsm.ActiveStateName == "JUMPING2" || jumpFsm.ActiveStateName == "FORCE_UP")
		{
			playerAnimator.SetBool("jump", true);
			audioManager.PlayJump();
			if(enemyAnimator != null)
			enemyAnimator.SetBool("jump", true);
		}
		else
		{
			playerAnimator.SetBool("jump",false);
			if(enemyAnimator != null)
			enemyAnimator.SetBool("jump",false);
		}
		
		if(jumpFsm.ActiveStateName == "FORCE_DOWN" || jumpFsm.ActiveStateName == "CRAWLING")
		{
			playerAnimator.SetBool("down", true);
			audioManager.PlayCrawl();
			smokeFx.SetActive(true);
			if(enemyAnimator != null)
			enemyAnimator.SetBool("down", true);
		}
		else 
		{
			playerAnimator.SetBool("down", false);
			audioManager.crawl.audio.Stop();
			smokeFx.SetActive(false);
			if(enemyAnimator != null)
			enemyAnimator.SetBool("down", false);
		}
	}
	
	void OnCollisionEnter(Collision collision) 
	{
		CollisionTreatment(collision);
	}
	
	/// <summary>
	/// Stay also runs the handler, so contact is rechecked every physics step; the invencible flag
	/// set by onTakeOne keeps a lingering contact from hitting again.
	/// </summary>
	void OnCollisionStay(Collision collision)
	{
		CollisionTreatment(collision);
	}
	
	void CollisionTreatment(Collision collision)
	{
		//if not dead
		if(!gameControl.gameEnded)
		{
			//if colidiu com o chao
			if(collision.gameObject.CompareTag("Floor") || isAbove(collision.gameObject) || collision.gameObject.CompareTag("Ramp"))
			{
				// Touching Floor or Ramp, or standing on top of any collider, counts as landing.
				jumpFsm.Fsm.Event("landed");
				playerAnimator.SetBool("down",true);
				playerAnimator.SetBool("jump",false);
			}
			if(DamageCollision(collision))
			{
				//do colision treatment
				if(!invencible)
				{
					// Hitting a BlockDie head-on while not switching lanes kills at once. Any
					// other damaging hit costs one life, or kills if life is 1 or lower. With life
					// 2, a Creep hit calls onTakeOne and leaves 1.
					if(isChangingTrack() || !collision.gameObject.CompareTag("BlockDie"))
					{
						if(life > 1)
						{
							if(isBehind(collision.gameObject))
							{	
								basicFsm.Fsm.Event("cancel");
								jumpFsm.Fsm.Event("cancel");
							}
						
							onTakeOne();
						}
						else
						{
							onDie();
						}
					}
					else
					{
						onDie();
					}

				}
			}
		}
	}
	
	void OnCollisionExit(Collision collision) 
	{
		playerAnimator.SetBool("stumble", false);
	}
	
	bool DamageCollision(Collision collision)
	{
		// && binds tighter than ||: Creep and Box hurt unless the player is crawling, while Block
		// and BlockDie hurt unless the player is on top of them.
		return collision.gameObject.CompareTag("Creep") && jumpFsm.ActiveStateName != "CRAWLING" ||
			   collision.gameObject.CompareTag("Box")   && jumpFsm.ActiveStateName != "CRAWLING" ||
			   collision.gameObject.CompareTag("Block") && !isAbove(collision.gameObject) ||
			   collision.gameObject.CompareTag("BlockDie") && !isAbove(collision.gameObject);
	}
	
	
	IEnumerator ActivateCollideObject(GameObject g)
	{
		g.SetActive(false);
		yield return new WaitForSeconds(1f);
		g.SetActive(true);
	}
	
	/// <summary>
	/// After blinkingTime, invincibility ends and RecoverLife starts. The renderer is re-enabled so
	/// the character is visible wherever the blink animation stopped.
	/// </summary>
	IEnumerator WarningLifeTime()
	{
		yield return new WaitForSeconds(blinkingTime);
		invencible = false;
		StartCoroutine("RecoverLife");
		
		fx.Rewind("Blinking");
		fx.Stop("Blinking");
		fx.gameObject.GetComponentInChildren<SkinnedMeshRenderer>().enabled = true;
		
		damageFx.Rewind();
		damageFx.Stop();
		
		selectedCharacter.SetActive(true);
	}
	
	/// <summary>
	/// Adds one life every recoverTime seconds by restarting itself until life reaches maxLife.
	/// With maxLife 3 and life 1: life is 2 after one wait and 3 after two, and the third wait ends
	/// the chain.
	/// </summary>
	IEnumerator RecoverLife()
	{
		yield return new WaitForSeconds(recoverTime);
		if(life < maxLife)
		{
			life++;
			enemyClose = false;
			StartCoroutine("RecoverLife");
		}
		enemyClose = false;
	}
	
	IEnumerator StumbleAnim()
	{
		playerAnimator.SetBool("stumble", true);
		yield return new WaitForSeconds(0.1f);
		playerAnimator.SetBool("stumble", false);
	}
	
	IEnumerator SaveHud()
	{
		// The save-me HUD appears only if Save has not stopped this coroutine within timeToSave
		// seconds.
		yield return new WaitForSeconds(gameControl.timeToSave);
		GameObject.FindGameObjectWithTag("HudCamera").GetComponent<HudCameraController>().ActivateSaveMeHud();
	}

	/// <summary>
	/// Stops both FSMs, drops the player to y 0 over half a second, and places the enemy at
	/// enemyDistanceDeath. Save reverses these steps.
	/// </summary>
	public void onDie()
	{
		jackPot.PlayerDead();
		audioManager.PlayHit();
		audioManager.PlayRoar();
		
		damageFx.Play();
		StartCoroutine("SaveHud");
		audioManager.dinoSteps.audio.Stop();
		
		gameControl.EndGame();
		gameControl.StopPowerUp();
		
		playerAnimator.SetLayerWeight(3, 1f);
		playerAnimator.SetBool ("die", true);
		fx.Play("fall");
		enemyAnimator.SetBool("death", true);
		enemyAnimator.SetLayerWeight(2,1);
		
		
		basicFsm.Fsm.Stop();
		jumpFsm.Fsm.Stop();
		smokeFx.gameObject.SetActive(false);
		
		iTween.MoveTo(gameObject, iTween.Hash("x", transform.localPosition.x, "y", 0, "z", transform.localPosition.z, "islocal", true, "time", 0.5f, "easetype", "easeOutQuad"));
		
		//enemyPos Intention
		enemyPos.Set (transform.localPosition.x, 0, transform.localPosition.z + enemyDistanceDeath);
		selectedEnemy.transform.localPosition = enemyPos;
		
	}
	
	/// <summary>
	/// Undoes onDie: restarts the FSMs, clears the death flags and layer weights, and puts the
	/// enemy back at the far offset and the player at a fixed position. gameEnded is cleared before
	/// StartGame. Saving then gives two seconds of blinking invincibility and refills life.
	/// </summary>
	public void Save()
	{
		gameControl.skyPlane.offsetSpeedX = gameControl.tmpOffset;
		StopCoroutine("SaveHud");
		basicFsm.Fsm.Start();
		jumpFsm.Fsm.Start();
		fx.Stop();
		playerAnimator.SetBool("die", false);
		playerAnimator.SetLayerWeight(3, 0f);
		enemyAnimator.SetBool("death", false);
		enemyAnimator.SetLayerWeight(2,0);
		
		enemyPos.Set (0, 0, transform.localPosition.z + enemyDistanceFar);
		selectedEnemy.transform.localPosition = enemyPos;
		
		transform.localPosition = new Vector3(0 ,1 ,8);
		gameControl.cutSceneController.cameraCutScene.GetComponent<Animation>().Stop();
		gameControl.cutSceneController.cameraCutScene.GetComponent<Animation>().Play("cameraSaveMe");
		selectedCharacter.transform.localPosition = new Vector3(0,0,0);
		
		enemyClose = false;
		gameControl.gameEnded = false;
		gameControl.SetNormalLevelSpeed();
		
		StartCoroutine("Saving");
		gameControl.StartGame();
	}
	
	
	IEnumerator Saving()
	{
		invencible = true;
		fx.Stop("Blinking");
		fx.Rewind("Blinking");
		fx.Play("Blinking");
		
		yield return new WaitForSeconds(2f);
		fx.Stop("Blinking");
		fx.gameObject.GetComponentInChildren<SkinnedMeshRenderer>().enabled = true;
		
		invencible = false;
		
		life = maxLife;
	}
	
	/// <summary>
	/// Stopping WarningLifeTime and RecoverLife first restarts the invincibility window and halts
	/// recovery on every hit. If a speed-up is active, it is ended instead, so life and enemyClose
	/// stay unchanged.
	/// </summary>
	void onTakeOne()
	{
		audioManager.bgMusic.audio.pitch = 1f;
		audioManager.PlayRoar();
		// Ativando dinossauro no caso entra na tela, visivel.
		selectedEnemy.SetActive(true);
		
		audioManager.PlayHit();
		StartCoroutine("StumbleAnim");
		StopCoroutine("WarningLifeTime");
		StopCoroutine("RecoverLife");
		invencible = true;
		
		if(gameControl.speedingUp)
		{
			gameControl.StopSpeedUp();	
		}
		else
		{
			enemyClose = true;
			life--;
		}
		
		if(life < 1)
		{
			onDie();
		}
		
		fx.Stop("Blinking");
		fx.Rewind("Blinking");
		fx.Play("Blinking");
		
		damageFx.Play();
		StartCoroutine("WarningLifeTime");
		
		gameControl.TakeOneSpeedControl();
	}
	
	/// <summary>
	/// Special and gift pickups are counted by ApplicationController rather than in coinsCount, and
	/// a gift counts only when AvailableNests returns true. Regular coins double under doubleCoins,
	/// so a value of 5 adds 10.
	/// </summary>
	public void CountCoin(int coinValue, bool special, bool gift)
	{
		if(special || gift)
		{
			powerUpFx.Stop();
			audioManager.PlaySpecialCoinCollect();
			powerUpFx.Play();
			if(special)
				ApplicationController.instance.IncSpecialCoinCount();
			else
			{
				if(ApplicationController.AvailableNests())
				{
					ApplicationController.instance.GiftCollect();
					ApplicationController.instance.IncGiftCount();
					gameControl.eggCollected = true;
				}
				else { ApplicationController.instance.GiftNotCollected(); }
			}
			
		}
		else 
			if(gameControl.doubleCoins)
		{
			coinsCount += coinValue*2;
			audioManager.PlayDoubleCoinCollect();
		}
		else
		{
			coinsCount += coinValue;
			audioManager.PlayCoinCollect();
		}
	}
	
	IEnumerator StarsInRow()
	{
		starsInRow = true;
		yield return new WaitForSeconds(starsComboTime);
		starsInRow = false;
	}
	
	public void setRecord ()
	{
		// GetInt returns 0 for a missing record, so the first positive score is stored as the
		// record.
		if(PlayerPrefs.GetInt("Record") < gameControl.points)
		{
			ApplicationController.instance.SetGotRecord("true");
			PlayerPrefs.SetInt("Record", gameControl.points);
		}
	}
}
