using UnityEngine;
using System.Collections;

/// <summary>
/// Runs one play session after the start scene: speed follows a curve over time, points tick up in
/// a coroutine, and each power-up runs on its own named coroutine with a HUD timer.
/// </summary>
public class GameControl : MonoBehaviour {
	
	FacebookController fbController;
	
	//speed multiplier curve
	public AnimationCurve speed_multiplier;
	
	//difficulty ajust curve 
	public AnimationCurve dificulty_curve;
	
	//game start speed
	public float gameStartSpeed;
	
	//game max speed
	public float gameMaxSpeed;
	
	//the game speed
	public float actualSpeed;
	
	//minutes to get max speed
	public float minutesToGetMaxSpeed;
	
	[HideInInspector]
	public float timeGame;
	
	//world curve shader
	public Material[] material_curved_shader;
	
	public Vector4 shader_curve;
	
	public bool use_shader_curve;
	
	public MoveOffset skyPlane;
	
	//moving background
	public GameObject skyBg;
	
	//player points
	public int points;
	
	//seconds needed to add one point
	public float secondsPerPoints;
	
	//seconds needed to can Change Curve the curve
	public float secondsToCanChangeCurve;
	
	//speed of the changing when curving
	public float changeCurveVelocity;
	
	//powerUps
	
	//SECONDS DOUBLECOINS
	private float secondsDoubleCoins;
	
	//SECONDS SPEEDUP
	private float secondsSpeedup;
	
	//speedup value
	public float SpeedupPower;
	
	//SECONDS MAGNET
	private float secondsMagnet;
	
	//kite
	public float kiteHigh;
	
	//Kite points
	public int powerUpPoints;
	
	//SECONDS KITE
	private float secondsKite;
	
	//normal speed storage
	private float tmp_lvlSpeed;
	
	//how long each power duration
	public float[] powerUpTimeSteps;
	
	//time to the next powerup aapear
	public float timeToAppearPowerUp;
	
	[HideInInspector]
	public bool powerUpWaiting;
	
	public float timeToSave;
	
	public int saveMeCount;
	
	//normal speed in sec
	private float normalSpeed;
	
	//kite auxiliar posPlayer for new position
	private Vector3 kitePosPlayer;
	
	//kite auxiliar posCamera for new position
	private Vector3 kitePosCamera;
	
	//kite object
	public GameObject kitePrefab;
	
	//speed power of the boost (not normal speed inclusive)
	public float boostPower;
	
	//boost logo
	public GameObject boostLogo;
	
	[HideInInspector]
	public bool changingCurve;
	
	[HideInInspector]
	public bool canChangeCurve;
	
	[HideInInspector]
	public PlayMakerFSM gameControlFsm;
	
	[HideInInspector]
	public PlayerBehaviour player;
	
	//shader curve gerenciador
	[HideInInspector]
	public Vector4 newCurve;
	
	//gerenciador dos powerups
	[HideInInspector]
	public bool speedingUp;
	
	[HideInInspector]
	public bool onKite;
	
	[HideInInspector]
	public bool fallingKite;
	
	[HideInInspector]
	public bool pause;
	
	[HideInInspector]
	public bool doubleCoins;
	
	//gerenciador dos Hud
	public PowerUpHudControl powerUpHud;
	
	public PowerUpHud magnetHud;
	
	public PowerUpHud kiteHud;
	
	public PowerUpHud speedupHud;
	
	public PowerUpHud doubleCoinsHud;
	
	public TextMesh pointsText;
	
	[HideInInspector]
	public AudioGameManager audioManager;
	
	//end scene
	[HideInInspector]
	public bool gameEnded;
	
	//start scene
	[HideInInspector]
	public bool startScene;
	
	//cut scene
	[HideInInspector]
	public bool cutScene;
	
	public CutSceneController cutSceneController;
	
	[HideInInspector]
	public bool isMagnet;
	
	//invencivel enquanto pousa
	[HideInInspector]
	public bool kiteInvencible;
	
	public GameObject levelStar;
	
	public bool eggCollected;
	
	float worstAspect;
	
	float aspect;
	
	public GameObject leftHud;
	
	public GameObject rightHud;
	
	public int boostMultiplier;
	
	public float tmpOffset;
	
	void Awake () {
		
		eggCollected = false;
		
		ApplicationController.instance.GiftNotCollected();
		
		levelStar.SetActive(false);
		
		kiteInvencible = false;
		
		saveMeCount = 0;
		
		isMagnet = false;
		
		cutScene = true;
		
		gameEnded = false;
		
		startScene = true;
		
		pause = false;
		
		// Screen.dpi is 0 when the device can't report it, so TouchScript gets 150 instead of 0.
		if(Screen.dpi != 0){
			GetComponent<TouchScript.TouchManager>().LiveDPI = Screen.dpi;
		} else {
			GetComponent<TouchScript.TouchManager>().LiveDPI = 150;
		}
		
		GetComponent<TouchScript.TouchManager>().EditorDPI = 300;
		
		gameControlFsm = GetComponent<PlayMakerFSM>();
		
		//get player
		player = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerBehaviour>();
		
		//get fsm
		gameControlFsm = GetComponent<PlayMakerFSM>();
		
		//ATUALIZA A POSIÇÃO DA CAMERA NO KITE
		kitePosCamera = new Vector3();
		
		//ATUALIZA A POSIÇÃO DO PLAYER NO KITE
		kitePosPlayer = new Vector3();

		//SET SHADER CURVE
		SetShaderCurve(shader_curve);
		
		//SET SHADER NEW CURVE
		newCurve = new Vector4();
		
		//START GAME CURVE
		canChangeCurve = true;
		
		//INIT CHANGING CURVE
		changingCurve = false;
		
		//INIT SPEEDINGUP
		speedingUp = false;
		
		//INIT KITE
		onKite = false;
		
		//INIT KITE FALL
		fallingKite = false;
		
		//MATAR KITE SE EXISTIR
		kitePrefab.SetActive(false);
		
		doubleCoins = false;
		
		//GET THE AUDIO MANAGER
		audioManager = GameObject.FindGameObjectWithTag("AudioManager").GetComponent<AudioGameManager>();
		
		//INIT ACTUAL SPEED PARAMETERS
		actualSpeed = gameStartSpeed;
		
		//INIT GAME TIME
		timeGame = 0;
		
		//SET TIME SCALE
		Time.timeScale = 1;
		
		UpdateGameParameters();
		
		ApplicationController.instance.SetGotRecord("false");
		
		fbController = UnityEngine.Object.FindObjectOfType(typeof(FacebookController)) as FacebookController;
		
		ApplicationController.instance.GiftNotCollected();
		
	}
	
	void Start(){
		
		worstAspect = 9f / 16f;
	
		aspect = (float) Screen.width / (float) Screen.height;
		
		// HUDs are pushed outward by how much wider the screen is than 9:16. Example: a 3:4
		// portrait screen gives (0.75 - 0.5625) * 8 * 74 / 20 ≈ 5.55 units, and exactly 9:16 gives
		// 0.
		leftHud.transform.localPosition = new Vector3(-(aspect - worstAspect) * 8f * 74 / 20f, 0f, 0f);
		
		rightHud.transform.localPosition = new Vector3((aspect - worstAspect) * 8f * 74 / 20f, 0f, 0f);
	}
	
	void Update () {
	
		// Curve blending and kite flight are frozen during the intro and after the run ends.
		if (!gameEnded && !startScene) {
			
			//CHANGE CURVE CONTROLLER ___________________________________
			if (changingCurve) {
				ChangeCurve();
			}
			
			if(onKite){
				MoveOnKite();
			}
		}
	}
	
	//SHADER CURVE update
	void UpdateGameParameters () {
		// Power-up level n (1-based) uses powerUpTimeSteps[n-1]; level 0 uses the first step, like
		// level 1. The array must hold as many entries as the highest level.
		RenderSettings.fog = false;
			if(!ApplicationController.instance.GetQualityOn()){
				skyBg.SetActive(false);
			} else {
				skyBg.SetActive(true);
			}
		
		//SET DOUBLE COINS TIME
		if(ApplicationController.instance.GetDoubleCoinsPowerUp() > 0)
		secondsDoubleCoins = powerUpTimeSteps[ApplicationController.instance.GetDoubleCoinsPowerUp() - 1];
		else 
		secondsDoubleCoins = powerUpTimeSteps[0];
		
		//SET PIMENTA TIME
		if(ApplicationController.instance.GetPimentaPowerUp() > 0)
		secondsSpeedup = powerUpTimeSteps[ApplicationController.instance.GetPimentaPowerUp() - 1];
		else 
		secondsSpeedup = powerUpTimeSteps[0];
		
		//SET MAGNET TIME
		if(ApplicationController.instance.GetMagnetPowerUp() > 0)
		secondsMagnet = powerUpTimeSteps[ApplicationController.instance.GetMagnetPowerUp() - 1];
		else 
		secondsMagnet = powerUpTimeSteps[0];
		
		//SET KITE TIME
		if(ApplicationController.instance.GetPterodatiloPowerUp() > 0)
		secondsKite = powerUpTimeSteps[ApplicationController.instance.GetPterodatiloPowerUp() - 1];
		else
		secondsKite = powerUpTimeSteps[0];
	}
	
	
	
	//Start the counters when the game starts
	public void StartGame () {
		
		// These are started by name so that StopCoroutine("LevelTime") elsewhere can halt them.
		StartCoroutine ("LevelTime");
		StartCoroutine ("PointsCounter");
	}
	
	//end the game and save
	public void EndGame () {
		
		// StopKite inside StopPowerUp starts KiteInvencible, which StopAllCoroutines below then
		// cancels.
		StopPowerUp();
			
		audioManager.crawl.audio.Stop();
		
		StopAllCoroutines();
		
		//end the game Logic
		gameEnded = true;
		
		// The invincibility and curve flags are cleared by hand because their coroutines were just
		// cancelled.
		kiteInvencible = false;
		canChangeCurve = true;
		
		// Keeps the sky scroll speed from before it is zeroed.
		tmpOffset = skyPlane.offsetSpeedX;
		
		skyPlane.offsetSpeedX = 0;
		
		cutSceneController.cameraCutScene.GetComponent<Animation>().Stop();
		
		cutSceneController.cameraCutScene.GetComponent<Animation>().Play("cameraCutSceneEnd");
		
	}
	
	//curve control functions
	//THIS FUNCTION IS THE SETTER/UPDATE THAT WILL DRAW THE CURVE AND TELL MATERIALS, MENUS AND SO ON
	void SetShaderCurve (Vector4 v){
		// shader_curve is stored even when use_shader_curve is off, so a later lerp still starts
		// from it.
		foreach(Material m in material_curved_shader){
			if(use_shader_curve){
				m.SetVector ("_QOffset", v);
				player.damageFx.renderer.material.SetVector("_QOffset", v);
				player.starFx.renderer.material.SetVector("_QOffset", v);
			} else {
				m.SetVector ("_QOffset", new Vector4(0,0,0,0));
			}
		}
		shader_curve = v;	
	}
	
	public void DisableShaderCurve () {
		foreach(Material m in material_curved_shader){
			m.SetVector ("_QOffset", new Vector4(0,0,0,0));
		}
	}
	
	
	//THIS FUNCTION WILL MAKE THE CURVE FILTER GO TO THE SELECTED CURVE
	void ChangeCurve () {
		// Each frame closes a fraction changeCurveVelocity * deltaTime of the gap. Example:
		// velocity 2 at 60 fps closes about 3.3% per frame.
		SetShaderCurve(Vector4.Lerp(shader_curve,newCurve,changeCurveVelocity*Time.deltaTime));
		
		// Equals compares exactly, so changingCurve clears only when the lerp lands on newCurve.
		if (shader_curve.Equals(newCurve)) {
			changingCurve = false;
		}
	}
	
	//THIS FUNCTIONS WON'T LET A CHANGE CURVE BE CALLED INSIDE THE SAME RAYCURVE
	public void StartChangeCurve () {
		changingCurve = true;
		// No new curve change is accepted until CurveTime waits secondsToCanChangeCurve.
		canChangeCurve = false;
		
		StartCoroutine("CurveTime");
	}
	
	//power ups control functions
	public void TakeOneSpeedControl () {
		// Speed is forced to 10 for 0.7 s. TakeOneTime then rewinds the clock 5 s and recomputes
		// speed from the curve.
		tmp_lvlSpeed = actualSpeed;
		actualSpeed = 10f;
		StartCoroutine("TakeOneTime");
	}
	
	public void PowerUpCollected(){
		powerUpWaiting = true;
		StartCoroutine("PowerUpWaiting");
	}
	
	IEnumerator PowerUpWaiting () {
		yield return new WaitForSeconds(timeToAppearPowerUp);
		powerUpWaiting = false;
	}
	
	IEnumerator PointsCounter () {
		// Interval shrinks as speed grows. Example: secondsPerPoints 0.5, start speed 10, actual
		// 20 gives 0.25 s, and during speedup 0.125 s.
		if(!speedingUp)
		yield return new WaitForSeconds (secondsPerPoints * (gameStartSpeed/actualSpeed));
		else
		yield return new WaitForSeconds (secondsPerPoints * (gameStartSpeed/actualSpeed)*0.5f);
		points += 1*player.playerPointsMultiplier;
		if(fbController != null)
		fbController.tempPoints = points;
		pointsText.text = points.ToString();
		// Restarts itself by name, so it runs until StopAllCoroutines in EndGame.
		StartCoroutine("PointsCounter");
	}
	
	//IEnnumerator to update the level values
	IEnumerator LevelTime () {
		
		// One tick per second. Rescheduling stops once actualSpeed reaches gameMaxSpeed. After
		// minutesToGetMaxSpeed * 60 s the speed is no longer recomputed, but the clock keeps
		// ticking.
		yield return new WaitForSeconds (1);
		timeGame ++;
		if(actualSpeed < gameMaxSpeed){
			if(timeGame < minutesToGetMaxSpeed * 60){
				actualSpeed = gameStartSpeed + (gameMaxSpeed - gameStartSpeed) * speed_multiplier.Evaluate (timeGame/(minutesToGetMaxSpeed * 60));
			}
			StartCoroutine ("LevelTime");
		}
	}
	
	IEnumerator TakeOneTime () {
		
		// Stopped so a tick can't overwrite the forced speed during the 0.7 s wait.
		StopCoroutine("LevelTime");
		
		yield return new WaitForSeconds(0.7f);
		
		actualSpeed = tmp_lvlSpeed;
		
		// Within the first 5 s of a run this makes timeGame negative.
		timeGame = timeGame - 5;
		
		//GET LEVEL SPEED AFTER COIN COLLECTION(TEORICA)
		actualSpeed = gameStartSpeed + (gameMaxSpeed - gameStartSpeed) * speed_multiplier.Evaluate (timeGame/(minutesToGetMaxSpeed * 60));
		
		//START CORRUTINE
		StartCoroutine ("LevelTime");
		
	}
	
	IEnumerator CurveTime () {
		yield return new WaitForSeconds(secondsToCanChangeCurve);
		canChangeCurve = true;
	}
	
	//THIS IS THE NORMAL SPEED SET THAT CAN BE EXTERNALLY CALLED
	public void SetNormalLevelSpeed () {
		// Same formula LevelTime uses, so speed matches the current timeGame.
		actualSpeed = gameStartSpeed + (gameMaxSpeed - gameStartSpeed) * speed_multiplier.Evaluate (timeGame/(minutesToGetMaxSpeed * 60));
	}
	
	
	//POWERUPS FUNCTIONS ________________________________________________________________
	
	//POWERUPS: KITE -------------------------
	public void StartKite () {
		
		player.powerUpFx.Stop();
		player.powerUpFx.Play();
		
		// The kite also restores full life.
		if(player.life != player.maxLife){
			player.life = player.maxLife;
		}
		
		// The StopKite call below clears any running kite and deactivates kiteHud. The HUD is
		// activated after it, so the new timer is not hidden.
		audioManager.PlayPterodactyl();
			
		//KILL KITE IF ALREADY EXIST
		StopKite();
		
		//ACTIVE HUD POWER
		powerUpHud.AtivatePower(kiteHud,secondsKite);
		
		player.jumpFsm.Fsm.Event ("fly");
		player.playerAnimator.SetBool ("fly",true);
		player.playerAnimator.SetLayerWeight(1,1);
		// Kinematic so MoveOnKite can set the height directly without gravity.
		player.GetComponent<Rigidbody>().isKinematic = true;
		kitePrefab.SetActive(true);
		
		//GET KITE ON THE AIR
		player.playerAnimator.SetBool("fly",true);
		kitePrefab.GetComponentInChildren<Animator>().SetBool("fly",true);
		
		// Restarting the coroutine resets the flight duration on a repeat pickup.
		StopCoroutine("Kite");
		
		//START CORRUTINE
		StartCoroutine ("Kite");
		
		//START STAR EFFECT
		levelStar.SetActive(true);
	}
	
	//POWERUPS: DOUBLECOINS ------
	public void StartDoubleCoins () {
		
		player.powerUpFx.Stop();
		player.powerUpFx.Play();
		
		audioManager.PlayPowerUpCollect();
		
		//ACTIVATE HUD POWER
		powerUpHud.AtivatePower(doubleCoinsHud,secondsDoubleCoins);
		
		//Stop doubleCoins
		StopCoroutine("DoubleCoins");
		
		//START double coins time
		StartCoroutine("DoubleCoins");
		
	}
	
	IEnumerator DoubleCoins () {
		
		doubleCoins = true;
		
		yield return new WaitForSeconds(secondsDoubleCoins);
		
		StopDoubleCoins();
	}
	
	private void StopDoubleCoins () {
		
		powerUpHud.DeactivatePower(doubleCoinsHud);
		
		doubleCoins = false;
		
		audioManager.ResetPitch();
	}
	
	//POWERUPS: MAGNET -----
	public void StartMagnet () {
		
		isMagnet = true;
		player.powerUpFx.Stop();
		player.powerUpFx.Play();
		
		
		player.magnetFx.SetActive(true);
		
		audioManager.PlayMagnetCollect();
		
		//ACTIVATE HUD POWER
		powerUpHud.AtivatePower(magnetHud,secondsMagnet);
		
		//MAGNET MORE RADIOS
		player.GetComponentInChildren<SphereCollider>().radius = 25f;
		
		
		StopCoroutine("Magnet");
		
		//START CORRUTINE
		StartCoroutine("Magnet");
		
	}
	
	
	//METHODS FOR KITE
	public void StopKite () {
		
		// GetComponentInChildren skips inactive children by default, so the kite animator is only
		// touched while the kite is active.
		if(kitePrefab.activeSelf){
			kitePrefab.GetComponentInChildren<Animator>().SetBool("fly",false);
		}
		
		//FALLING KITE
		StartCoroutine("KiteInvencible");
		
		// Every stop, including the one at game end, starts one second of KiteInvencible.
		player.playerAnimator.SetBool("fly",false);
		player.playerAnimator.SetLayerWeight(1,0);
		player.jumpFsm.Fsm.Event("land");
		StopCoroutine("Kite");
		fallingKite = false;
		onKite = false;
		player.playerAnimator.SetBool("fly",false);
		player.playerAnimator.SetLayerWeight(1,0);
		kitePrefab.SetActive(false);
		player.GetComponent<Rigidbody>().isKinematic = false;
		
		powerUpHud.DeactivatePower(kiteHud);
		
	}
	
	public void MoveOnKite () {
		
		// Crawling or dropping ends the flight early and pushes the player down with an impulse.
		if(player.jumpFsm.Fsm.ActiveStateName == "CRAWLING" || player.jumpFsm.Fsm.ActiveStateName == "drop"){
			
			StopKite();
			player.GetComponent<Rigidbody>().AddForce(0,-350,0,ForceMode.Impulse);
			player.GetComponent<Rigidbody>().isKinematic = false;
			levelStar.SetActive(false);
		}

		// fallingKite is set when the Kite coroutine runs out. The player eases toward y 0 and
		// lands once y reaches 1 or below.
		if(fallingKite){
			
			levelStar.SetActive(false);
			
			kitePosPlayer.Set(player.transform.localPosition.x,0,player.transform.localPosition.z);
			player.transform.localPosition = Vector3.Lerp(player.transform.localPosition,kitePosPlayer,Time.deltaTime*4);
			
			if(player.transform.localPosition.y <= 1f){
				StopKite();
			}
		} else {
			
			kitePosPlayer.Set(player.transform.localPosition.x,kiteHigh,player.transform.localPosition.z);
			// Frame-rate dependent easing. At 60 fps about 8% of the remaining height is closed
			// per frame.
			player.transform.localPosition = Vector3.Lerp(player.transform.localPosition,kitePosPlayer,Time.deltaTime*5);
		}
	}
	
	IEnumerator KiteInvencible () {
		kiteInvencible = true;
		player.invencible = true;
		yield return new WaitForSeconds(1);
		kiteInvencible = false;
		player.invencible = false;
	}
	
	IEnumerator Kite () {
		// Setting onKite here is what makes Update call MoveOnKite.
		onKite = true;
		yield return new WaitForSeconds(secondsKite);
		fallingKite = true;
	}
	
	
	//METHOD FOR MAGNET
	IEnumerator Magnet () {
		yield return new WaitForSeconds(secondsMagnet);
		//DESABILITA SETO INTEIRO
		StopMagnet();
	}
	
	void StopMagnet () {
		
		isMagnet = false;
		
		//RETORNA AO RADIOS PADRÃO (NORMAL)
		player.GetComponentInChildren<SphereCollider>().radius = 2f;
		
		//DESABILITA HUD DO MAGNET
		powerUpHud.DeactivatePower(magnetHud);
		
		//desabilita efeito visual do magnet
		player.magnetFx.SetActive(false);
		
		//TERMINA SOM DO MAGNET
		audioManager.magnetCollect.Stop();
	}
	
	//Methods for pimenta
	public void StartSpeedup () {
		
		//CAMERA FOV
		Camera.main.transform.parent.GetComponent<CameraMoveBehaviour>().incFov = 30;
		
		//REMOVE INIMIGOS PERTOS ATÉ TERMINAR PODER
		player.enemyClose = false;
		
		player.powerUpFx.Stop();
		player.powerUpFx.Play();
		
		// The pitch is raised only when the effect isn't already on, so repeat pickups don't
		// compound it.
		if(!player.speedFx.activeSelf)
		audioManager.bgMusic.pitch *= 1.2f;
		
		player.speedFx.SetActive(true);
		
		audioManager.PlaySpeedCollect();
		
		//ACTIVATE HUD POWER
		powerUpHud.AtivatePower(speedupHud,secondsSpeedup);
		
		//GET NORMAL SPEED
		if(!speedingUp){
			// Normal speed is captured only on the first pickup, so stacked pickups don't bake
			// SpeedupPower into it. LevelTime is stopped so the ramp can't overwrite it;
			// StopSpeedUp restarts it.
			normalSpeed = actualSpeed;
			actualSpeed += SpeedupPower;
			StopCoroutine("LevelTime");
		}
		
		//KILL CORRUTINE
		StopCoroutine("Speedup");
		
		//START SPEEDUP
		StartCoroutine("Speedup");
		
	}
	
	IEnumerator Speedup () {
		
		speedingUp = true;
		
		yield return new WaitForSeconds(secondsSpeedup);
		
		StopSpeedUp();
		
	}
	
	public void StopSpeedUp () {
		
		// Only a running pepper gives the ramp back, so StopPowerUp can't start a second one;
		// a hit's TakeOneTime may have restarted it meanwhile, so it is stopped first.
		if(speedingUp){
			StopCoroutine("LevelTime");
			StartCoroutine("LevelTime");
		}
		
		speedingUp = false;
		
		audioManager.bgMusic.pitch = 1;
		
		audioManager.speedSoundFX.Stop();
		
		Camera.main.transform.parent.GetComponent<CameraMoveBehaviour>().incFov = 0;
		
		//RECOVER NORMAL SPEED
		actualSpeed = normalSpeed;
		
		powerUpHud.DeactivatePower(speedupHud);
		
		player.speedFx.SetActive(false);
		
	}
	
	public void StartBoost () {
		
		player.powerUpFx.Stop();
		player.powerUpFx.Play();
		
		player.playerPointsMultiplier = boostMultiplier;
		
		player.selectedEnemy.SetActive(false);
		
		// LevelTime is stopped so the ramp can't overwrite the boosted speed. StopBoost restarts
		// it.
		StopCoroutine("LevelTime");
		StartCoroutine("Boost");
	}
	
	IEnumerator Boost () {
		
		boostLogo.SetActive(true);
		
		audioManager.thunder.PlayOneShot(audioManager.thunder.audio.clip);
		
		// A 1.5 s intro with the logo plays before the speed is applied.
		yield return new WaitForSeconds(1.5f);
		
		// Doubles the animator speed. StopBoost halves it, so each start must be paired with one
		// stop.
		player.selectedCharacter.GetComponent<Animator>().speed = player.selectedCharacter.GetComponent<Animator>().speed * 2;
		
		boostLogo.SetActive(false);
		
		// A pepper still running ends here, so its end can't take the boost back and the speed
		// kept below is the one from before it. Its end restarts the ramp, which stays stopped.
		if(speedingUp){
			StopCoroutine("Speedup");
			StopSpeedUp();
			StopCoroutine("LevelTime");
		}
		
		normalSpeed = actualSpeed;
					
		actualSpeed += boostPower;
		
		// Player FSMs stay stopped for the whole boost and are restarted in StopBoost.
		player.basicFsm.Fsm.Stop();
		
		player.jumpFsm.Fsm.Stop();
		
		Camera.main.transform.parent.GetComponent<PlayMakerFSM>().Fsm.Event("boost");
		
		Camera.main.transform.parent.GetComponent<CameraMoveBehaviour>().incFov = 30;
	}
	
	public void StopBoost () {
		
		player.playerPointsMultiplier = PlayerPrefs.GetInt("Multiplicador");
		
		player.selectedEnemy.SetActive(true);
		
		//RECOVER AUDIO PITCH
		audioManager.bgMusic.audio.pitch = 1;
		
		player.basicFsm.Fsm.Start();
		
		player.jumpFsm.Fsm.Start();
		
		player.selectedCharacter.GetComponent<Animator>().speed = player.selectedCharacter.GetComponent<Animator>().speed / 2;
		
		Camera.main.transform.parent.GetComponent<PlayMakerFSM>().Fsm.Event("go_up");
		
		Camera.main.transform.parent.GetComponent<CameraMoveBehaviour>().incFov = 0;
		
		actualSpeed = normalSpeed;
		
		// One Raio charge is spent when the boost ends, not when it starts.
		ApplicationController.instance.SetRaioPowerUp(ApplicationController.instance.GetRaioPowerUp() - 1);
		
		// A save during the boost has already restarted the ramp, so it is stopped before it starts.
		StopCoroutine("LevelTime");
		StartCoroutine("LevelTime");
	}
	
	public void StopPowerUp () {
		
		// Every stop runs even if its power-up was never started.
		StopSpeedUp();
		StopKite();
		StopDoubleCoins();
		StopMagnet();
		//Stop PowerUp Waiting
		powerUpWaiting = false;
	}
} // end
