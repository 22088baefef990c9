/*
 * Plays the game's music and sound effects through AudioSources assigned in the inspector. In
 * Awake it reads the saved music and sound settings from ApplicationController and mutes the
 * sources before anything plays. Several effects draw a random pitch when they start. The coin
 * sound on this object's own source climbs in pitch with each pickup until ResetPitch is called.
 */
using UnityEngine;

public class AudioGameManager : MonoBehaviour {

	private AudioSource audioS;

	public AudioClip coinCollect;

	public AudioClip yes;
	public AudioClip no;
	
	public AudioSource bgMusic;
	public AudioSource hit;
	public AudioSource dinoRoar;
	public AudioSource dinoSteps;

	public AudioSource specialCoinCollect;
	public AudioSource powerUpCollect;
	public AudioSource magnetCollect;
	public AudioSource pterodactylSoundFX;
	public AudioSource speedSoundFX;

	public AudioSource screamMan;
	public AudioSource screamGirl;
	public AudioSource switchTrack;
	public AudioSource jump;
	public AudioSource crawl;
	public AudioSource jackpotFx;
	public AudioSource jackpotSpinning;

	public AudioSource thunder;


	public float minPitch = 0.8f;
	public float maxPitch = 1.1f;

	private float dinoStepsVolume;

	private bool pitchGoingUp = true;
	private float coinLastPitch = 1f;
	
	void Awake() {
		audioS = GetComponent<AudioSource>();

		pitchGoingUp = true;
		
		if (!ApplicationController.instance.GetMusicOn())
			MuteMusic();

		if (!ApplicationController.instance.GetAudioOn())
			MuteFX();
		
		// Saved so PlayDinoClose can restore the full steps volume after DinoStepsFadeOut has
		// lowered it.
		dinoStepsVolume = dinoSteps.volume;
	}

	// Use this for initialization
	void Start () {
		bgMusic.audio.Play();
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void PlayScream(){
		if(PlayerPrefs.GetString("char") == "CaveMan"){
			screamMan.audio.PlayOneShot(screamMan.audio.clip);
		}
		if(PlayerPrefs.GetString("char") == "CaveGirl"){
			screamGirl.audio.PlayOneShot(screamGirl.audio.clip);
		}
	}
	
	public void PlayJump(){
		// Starts only when the clip is not already playing, so repeated calls do not restart it.
		// The pitch is drawn once per start, between 0.8 and 1.1 by default.
		if(!jump.audio.isPlaying){
			jump.audio.pitch = Random.Range(minPitch,maxPitch);
			jump.audio.Play();
		}
	}

	public void PlayCrawl(){
		if(!crawl.audio.isPlaying)
			crawl.audio.Play();
	}

	public void PlaySwitchTrack(){
		if(!switchTrack.audio.isPlaying){
			switchTrack.audio.pitch = Random.Range(minPitch,maxPitch);
			switchTrack.audio.Play();
		}
	}

	public void PlayDinoClose(){
		dinoSteps.audio.volume= dinoStepsVolume;
		if(!dinoSteps.audio.isPlaying){
			// Steps use the same range shifted down by 0.2, which gives 0.6 to 0.9 by default.
			dinoSteps.audio.pitch = Random.Range(minPitch-0.2f,maxPitch - 0.2f);
			dinoSteps.audio.Play();
		}
	}

	public void DinoStepsFadeOut(){
		// Each call lowers the volume by 0.45 per second of frame time. Called every frame, it
		// takes the volume from 1 to 0 in about 2.2 seconds.
		dinoSteps.audio.volume -= Time.deltaTime * 0.45f;
	}

	public void PlayRoar(){
		dinoRoar.audio.PlayOneShot(dinoRoar.audio.clip);
	}
	public void PlayCoinCollect(){
		audioS.audio.Play();
	}

	public void PlayDoubleCoinCollect()
	{
		if(pitchGoingUp)
		{
			// Multiplies by about the twelfth root of two, one semitone per pickup. Starting from
			// 1, the pitch passes 4 (two octaves up) on about the 25th call. After that it stops
			// rising and holds until ResetPitch.
			coinLastPitch *= Mathf.Pow(1.05946f,1f);
			if(coinLastPitch > 4f)
			{
				pitchGoingUp = false;
			}
			
		}
		
		// The pitch is set on the shared source, so PlayCoinCollect also plays at this pitch.
		audioS.pitch = coinLastPitch;
		audioS.audio.PlayOneShot(coinCollect);
	}

	public void ResetPitch()
	{
		audioS.pitch = 1;
		coinLastPitch = 1;
		pitchGoingUp = true;
	}

	public void PlaySpecialCoinCollect()
	{
		specialCoinCollect.audio.PlayOneShot(specialCoinCollect.audio.clip);
	}

	public void PlayPowerUpCollect()
	{
		powerUpCollect.audio.pitch = Random.Range(minPitch,maxPitch);
		powerUpCollect.audio.PlayOneShot(powerUpCollect.audio.clip);

	}

	public void PlayMagnetCollect()
	{
		PlayPowerUpCollect();
		magnetCollect.audio.Play();
		
	}

	public void PlaySpeedCollect()
	{
		PlayPowerUpCollect();
		speedSoundFX.audio.Play();
		
	}

	public void PlayPterodactyl()
	{
		PlayPowerUpCollect();
		pterodactylSoundFX.audio.PlayOneShot(pterodactylSoundFX.audio.clip);
	}

	public void PlayHit(){
		hit.audio.pitch = Random.Range(minPitch, maxPitch);
		hit.audio.PlayOneShot(hit.audio.clip);
	}

	
	public void MuteMusic(){
		bgMusic.audio.mute = true;
	}
	
	public void UnMuteMusic(){
		bgMusic.audio.mute = false;
	}
	
	
	/// <summary>
	/// Background music is not touched here; MuteMusic handles it.
	/// </summary>
	public void MuteFX(){
        audioS.mute = true;
        hit.mute = true;
		dinoRoar.mute = true;
		dinoSteps.mute = true;
		specialCoinCollect.mute = true;
		powerUpCollect.mute = true;
		screamMan.mute = true;
		screamGirl.mute = true;
		jump.mute = true;
		crawl.mute = true;
		switchTrack.mute = true;
		magnetCollect.mute = true;
		pterodactylSoundFX.mute = true;
		speedSoundFX.mute = true;
		switchTrack.mute = true;
		jackpotFx.mute = true;
		jackpotSpinning.mute = true;
		thunder.mute = true;
    }
	
	public void UnmuteFX(){
		audioS.mute = false;
		hit.mute = false;
		dinoRoar.mute = false;
		dinoSteps.mute = false;
		specialCoinCollect.mute = false;
		powerUpCollect.mute = false;
		screamMan.mute = false;
		screamGirl.mute = false;
		jump.mute = false;
		crawl.mute = false;
		switchTrack.mute = false;
		magnetCollect.mute = false;
		pterodactylSoundFX.mute = false;
		speedSoundFX.mute = false;
		switchTrack.mute = false;
		jackpotFx.mute = false;
		jackpotSpinning.mute = false;
		thunder.mute = false;
		
	}
}
