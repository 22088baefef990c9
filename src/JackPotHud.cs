/*
 * Runs the jackpot slot reels. SortearPowerUp spins every reel and halves the time scale and music
 * pitch. The Sortear coroutine then stops the reels one at a time, and each stopped reel grants
 * the prize of the face it lands on. After the last reel, it waits 0.5 s, hides the HUD and
 * restores the time scale and pitch. PlayerDead cuts the sequence short with the same restore.
 */
using UnityEngine;
using System.Collections;

public class JackPotHud : MonoBehaviour {
	public GameObject[] roletas;
	public GameObject obj;
	
	[HideInInspector]public bool sorteando;
	private AudioGameManager audioManager;
	private GameControl gameControl;
	private PlayerBehaviour player;
	
	void Awake(){
		sorteando = false;
		gameControl = GameObject.FindGameObjectWithTag("GameControl").GetComponent<GameControl>();
		player = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerBehaviour>();
		audioManager = GameObject.FindGameObjectWithTag("AudioManager").GetComponent<AudioGameManager>();
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public void PlayerDead(){
		StopCoroutine("Sortear");
		obj.SetActive(false);
		Time.timeScale = 1;
		if(player.speedFx.activeSelf){
			audioManager.bgMusic.pitch = 1.2f;
		}else{
			audioManager.bgMusic.pitch = 1f;
		}
		audioManager.jackpotSpinning.audio.Stop();
	}
	
	public void SortearPowerUp(){
		for(int i = 0; i < roletas.Length; i++)
		{
			roletas[i].GetComponent<RotateObjectBehaviour>().speed.z = 5000;
		}
		sorteando = true;
		// Starting the coroutine by name is what lets PlayerDead stop it with
		// StopCoroutine("Sortear"); each step also starts the next step by name.
		StartCoroutine("Sortear",0);
		Time.timeScale = 0.5f;
		audioManager.bgMusic.pitch = 0.5f;
		audioManager.jackpotSpinning.audio.Play();
	}
	
	IEnumerator Sortear(int i)
	{
		if(i!=roletas.Length)
		{
			// WaitForSeconds counts scaled time, so at a time scale of 0.5 this pause lasts 1.2
			// real seconds.
			yield return new WaitForSeconds(0.6f);
			// Re-applies 0.5 unless time is fully paused (scale 0), so a pause during the spin is
			// not undone.
			if(Time.timeScale != 0)
				Time.timeScale = 0.5f;
			roletas[i].GetComponent<RotateObjectBehaviour>().speed.z = 0;
			// Faces 1, 4 and 6 get one re-roll, which makes them rarer. Each of them lands with a
			// 0.3*0.1 = 0.03 chance, and each other face with 0.1 + 0.3*0.1 = 0.13.
			int rand = Random.Range(0, 10);
			if(rand == 6||rand == 1||rand == 4){
				rand = Random.Range(0, 10);
			}
			// Each face covers 36 degrees, so a roll of 7 turns the reel to 252 degrees on Z.
			roletas[i].transform.localEulerAngles = new Vector3(0,90,rand*36);
			Activate(rand);
			StartCoroutine("Sortear",i+1);	
		}
		else
		{
			yield return new WaitForSeconds(0.5f);
			
			obj.SetActive(false);
			Time.timeScale = 1;
			
			if(player.speedFx.activeSelf){
				audioManager.bgMusic.pitch = 1.2f;
			}else{
				audioManager.bgMusic.pitch = 1f;
			}
			sorteando = false;
			audioManager.jackpotSpinning.audio.Stop();
		}
	}
	
	void Activate(float angle){
		
		switch((int)angle)
		{
		case 0:
			audioManager.jackpotFx.audio.PlayOneShot(audioManager.yes);
			gameControl.StartDoubleCoins();
		break;
		case 1:
			audioManager.jackpotFx.audio.PlayOneShot(audioManager.yes);
			if(ApplicationController.AvailableNests()){
				ApplicationController.instance.GiftCollect();
				ApplicationController.instance.IncGiftCount();
				gameControl.eggCollected = true;
			}else{
				ApplicationController.instance.GiftNotCollected();
			}
		break;
		case 2:
			audioManager.jackpotFx.audio.PlayOneShot(audioManager.yes);
			gameControl.StartMagnet();
		break;
		case 3:
			audioManager.jackpotFx.audio.PlayOneShot(audioManager.no);
		break;
		case 4:
			audioManager.jackpotFx.audio.PlayOneShot(audioManager.yes);
			// The Raio power-up level stops rising at 6.
			if(ApplicationController.instance.GetRaioPowerUp() != 6){
				ApplicationController.instance.SetRaioPowerUp(ApplicationController.instance.GetRaioPowerUp()+1);
			}
		break;
		case 5:
			audioManager.jackpotFx.audio.PlayOneShot(audioManager.yes);
			if(!gameControl.onKite)
				gameControl.StartKite();
		break;
		case 6:
			audioManager.jackpotFx.audio.PlayOneShot(audioManager.yes);
			ApplicationController.instance.IncSpecialCoinCount();
		break;
		case 7:
			audioManager.jackpotFx.audio.PlayOneShot(audioManager.yes);
			player.coinsCount+=100;
		break;
		case 8:
			audioManager.jackpotFx.audio.PlayOneShot(audioManager.no);
		break;
		case 9:
			audioManager.jackpotFx.audio.PlayOneShot(audioManager.yes);
			gameControl.StartSpeedup();
		break;
		}
	}
}
