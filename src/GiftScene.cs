/*
 * Runs the gift-egg reveal and applies the prize to saved progress through ApplicationController.
 * If the player owns the special dino but has not seen it yet, that dino is shown on a gold egg
 * and marked as seen; otherwise Sortear draws a random prize. Two coroutines then wait timeToWait
 * before showing the prize text, and before hiding the time-scale touch object's parent and
 * showing the touch object. Sortear tries its prizes in a fixed order, each with its own chance,
 * and calls itself again until one is granted.
 */
using UnityEngine;
using System.Collections;

public class GiftScene : MonoBehaviour {
	
	public float idolProb;

	public float bigGoldProb;
	
	public float mediumGoldProb;
	
	public float smallGoldProb;
	
	public float thunderProb;
	
	public float dinoProb;
	
	public Vector2 rangeIdol;
	
	public Vector2 rangeBigGold;
	
	public Vector2 rangeMediumGold;
	
	public Vector2 rangeSmallGold; 
	
	public Vector2 rangeThunder;

	public string goldText;
	
	public string idolText;
	
	public string thunderText;
	
	public string[] dinoText;
	
	public GameObject bigGold;
	
	public GameObject mediumGold;
	
	public GameObject smallGold;
	
	public GameObject idol;
	
	public GameObject thunder;
	
	public GameObject[] dinos;
	
	public TextMesh texto;
	
	bool sorteou;
	
	bool haveDino;
	
	public AudioSource soundFX;
	
	public GameObject touch;
	
	public float timeToWait;

	public TimeScaleTouch touchTimeScale;
	
	public int specialDinoID;
	
	public GameObject eggTop;
	
	public GameObject eggBottom;
	
	public Material eggNormal;
	
	public Material eggGold;
	
	public MoveOffsetSecondTexture goldOffset;

	// Use this for initialization
	void Start () {
		
		texto.GetComponent<MeshRenderer>().enabled = false;
		
		touch.SetActive(false);
		
		sorteou = false;
		
		goldOffset.enabled = false;
		
		Time.timeScale = 1;
			if(ApplicationController.instance.HaveDino(specialDinoID) && !ApplicationController.instance.SawSpecialDino()){
				
				eggTop.renderer.material = eggGold;
				eggBottom.renderer.material = eggGold;
				
				goldOffset.enabled = true;
				
				ApplicationController.instance.ViewSpecialDino();
				
				dinos[specialDinoID].SetActive(true);
				
				texto.text = dinoText[specialDinoID];
				
			} else {
				Sortear();
			}
		
		
		StartCoroutine("touchWait");
		
		StartCoroutine("showText");
		
		if(!ApplicationController.instance.GetAudioOn()){
			soundFX.mute = true;
		} else {
			soundFX.mute = false;
		}
		
		
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	IEnumerator touchWait () {
		// WaitForSeconds follows Time.timeScale, so any change to the scale during the wait
		// shortens or stretches it; the scale is put back to 1 afterwards.
		yield return new WaitForSeconds(timeToWait);
		Time.timeScale = 1;
		touchTimeScale.transform.parent.gameObject.SetActive(false);
		touch.SetActive(true);
	}
	
	IEnumerator showText () {
		yield return new WaitForSeconds(timeToWait);
		Time.timeScale = 1;
		texto.GetComponent<MeshRenderer>().enabled = true;
	}
	
	void Sortear () {
		// Each Sorteado call is a separate roll, so a later prize's real chance is its own
		// probability times the chance that every earlier roll failed. Example: with dinoProb 0.1
		// and thunderProb 0.2, thunder comes out about 0.9 × 0.2 = 0.18 of the time.
		if(Sorteado(dinoProb) && !DinoFull()){
			int r;
			// Redraws until it lands on a dino that is neither owned nor the special one; DinoFull
			// returning false above means at least one such index exists.
			do{
				r = Random.Range(0,dinos.Length);
			} while (ApplicationController.instance.HaveDino(r) || r == specialDinoID);
			ApplicationController.instance.CollectDino(r);
			sorteou = true;
			dinos[r].SetActive(true);
			texto.text = dinoText[r];
		} else if(Sorteado(thunderProb) && ApplicationController.instance.GetRaioPowerUp() < 100){
			thunder.SetActive(true);
			ApplicationController.instance.SetRaioPowerUp(ApplicationController.instance.GetRaioPowerUp() + 1);
			texto.text = "1 " + thunderText;
			sorteou = true;
		} else if(Sorteado(bigGoldProb)){
			bigGold.SetActive(true);
			// The float Range result is cut down by the cast, so a roll of 14.7 gives 14 coins.
			int coinsPlus = (int)Random.Range(rangeBigGold.x,rangeBigGold.y);
			ApplicationController.instance.SetTotalStars(ApplicationController.instance.GetTotalStars() + coinsPlus);
			texto.text = coinsPlus.ToString() + " " + goldText;
			sorteou = true;
		}else if(Sorteado(mediumGoldProb)){
			mediumGold.SetActive(true);
			int coinsPlus = (int)Random.Range(rangeMediumGold.x,rangeMediumGold.y);
			ApplicationController.instance.SetTotalStars(ApplicationController.instance.GetTotalStars() + coinsPlus);
			texto.text = coinsPlus.ToString() + " " + goldText;
			sorteou = true;
		}else if(Sorteado(smallGoldProb)){
			smallGold.SetActive(true);
			int coinsPlus = (int)Random.Range(rangeSmallGold.x,rangeSmallGold.y);
			ApplicationController.instance.SetTotalStars(ApplicationController.instance.GetTotalStars() + coinsPlus);
			texto.text = coinsPlus.ToString() + " " + goldText;
			sorteou = true;
		}else if(Sorteado(idolProb)){
			idol.SetActive(true);
			int coinsPlus = (int)Random.Range(rangeIdol.x,rangeIdol.y);
			ApplicationController.instance.SpecialCoinCountPlus(coinsPlus);
			texto.text = coinsPlus.ToString() + " " + idolText;
			sorteou = true;
		}
		
		// When every roll fails, nothing has been granted yet, so the whole draw is repeated from
		// the dino roll.
		if(!sorteou){
			Sortear ();
		} else {
			LogEvents.LogOpenedEgg();
		}
		
	}
	
	bool DinoFull () {
		for(int i=0;i<dinos.Length;i++){
		if(!ApplicationController.instance.HaveDino(i) && i != specialDinoID){
			return false;
		}
		} 
		return true;
	}
	
	bool Sorteado (float prob) {
		// Because the check uses <=, a probability of 1 always wins, and 0 wins only if
		// Random.value returns exactly 0.
		return Random.value <= prob;
	}
}
