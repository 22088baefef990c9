/*
 * Drives one free-coin offer button. Start picks the icon by typeItem, hooks up the tap gesture
 * and draws the button's state. A finished tap asks the FreeCoinsController to carry out the
 * offer, then Refresh redraws. Refresh shows either the price with a live button or a check mark
 * with the button hidden, depending on whether the controller reports the offer as done; for the
 * form offer, ApplicationController answers instead.
 */
using UnityEngine;
using TouchScript.Gestures;
using TouchScript.Events;

public class ItemFreeCoinBehaviour : MonoBehaviour {
	public GameObject priceObject;
	public GameObject checkObject;
	
	public typeFreeCoin typeItem;
	FreeCoinsController controller;
	
	public Renderer iconFreeCoin;
	public Texture   textureIconPost;
	public Texture   textureIconLike;
	public Texture   textureIconTwitter;
	public Texture   textureIconAarki;
	public Texture   textureIconInviteFriends;
	public Texture   textureIconFormulary;
	
	public Renderer  buttonRenderer;
	public Texture   buttonDown;
	public Texture   buttonUp;
	
	public AudioClip soundPress;
	
	// Use this for initialization
	void Start () {
		// Found once by type; Refresh and the tap handler both use it, so it must be in place
		// before Refresh is called at the end of Start.
		controller = FindObjectOfType(typeof(FreeCoinsController)) as FreeCoinsController;
		
		switch(typeItem){
			case typeFreeCoin.Like: 	iconFreeCoin.material.mainTexture = textureIconLike; break;
			case typeFreeCoin.Post: 	iconFreeCoin.material.mainTexture = textureIconPost; break;
			case typeFreeCoin.Twitter: 	iconFreeCoin.material.mainTexture = textureIconTwitter; break;
			case typeFreeCoin.Aarki: 	iconFreeCoin.material.mainTexture = textureIconAarki; break;
			case typeFreeCoin.AddFriend: 	iconFreeCoin.material.mainTexture = textureIconInviteFriends; break;
			case typeFreeCoin.Formulary: 	iconFreeCoin.material.mainTexture = textureIconFormulary; break;
		}
		
		// The handler is attached only when a TapGesture is on this object; without one, the
		// button never reacts to taps.
		if(GetComponent<TapGesture>()!=null)
			GetComponent<TapGesture>().StateChanged += OnStateChanged;
		
		Refresh();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
		
	void OnStateChanged(object sender, GestureStateChangeEventArgs e)
    {
		switch (e.State)
        {
        // A press shows the down texture and plays the press sound if one is set. The offer runs
        // only on Ended, so a cancelled or failed touch just restores the up texture.
        case Gesture.GestureState.Began:
				buttonRenderer.material.mainTexture = buttonDown;
				if(soundPress!=null)
				AudioManager.PlaySFX(soundPress,false);
          break;
			
        case Gesture.GestureState.Changed:
          break;
			
        case Gesture.GestureState.Ended:
				buttonRenderer.material.mainTexture = buttonUp;
				// After the controller handles the offer, Refresh reads the completion state
				// again, so a finished offer switches to the check mark.
				controller.ActiveItem(typeItem);
				Refresh();
          break;
			
        case Gesture.GestureState.Cancelled:
				buttonRenderer.material.mainTexture = buttonUp;
          break;
			
        case Gesture.GestureState.Failed:
				buttonRenderer.material.mainTexture = buttonUp;
          break;
			}
    }
	
	public void Refresh() {
		switch(typeItem){
			case typeFreeCoin.Like: 	
				if(controller.HasLikeInFacebook()){
					priceObject.SetActive(false);
					buttonRenderer.enabled = false;
					checkObject.SetActive(true);
				}else{
					priceObject.SetActive(true);
					checkObject.SetActive(false);
					buttonRenderer.enabled = true;
				}
				
				// The price text is written only if a TextMesh is found under priceObject.
				if(priceObject.GetComponentInChildren<TextMesh>()!=null)
				priceObject.GetComponentInChildren<TextMesh>().text = controller.valueLikeFacebook.ToString();
			break;
			
			case typeFreeCoin.AddFriend:	
				if(controller.HasInviteFriends()){
					priceObject.SetActive(false);
					buttonRenderer.enabled = false;
					checkObject.SetActive(true);
				}else{
					priceObject.SetActive(true);
					checkObject.SetActive(false);
					buttonRenderer.enabled = true;
				}
				
				if(priceObject.GetComponentInChildren<TextMesh>()!=null)
					priceObject.GetComponentInChildren<TextMesh>().text = controller.valueAddFriend.ToString();
			break;
			
			case typeFreeCoin.Post: 	
				if(controller.HasPostInFacebook()){
					priceObject.SetActive(false);
					buttonRenderer.enabled = false;
					checkObject.SetActive(true);
				}else{
					priceObject.SetActive(true);
					checkObject.SetActive(false);
					buttonRenderer.enabled = true;
				}
				
				if(priceObject.GetComponentInChildren<TextMesh>()!=null)
				priceObject.GetComponentInChildren<TextMesh>().text = controller.valuePostFaceBook.ToString();
			break;
				
			// The movie offer never shows a check mark and leaves the price and button as they
			// are, so it never switches to the completed look.
			case typeFreeCoin.Aarki: 
				checkObject.SetActive(false);
				
				if(priceObject.GetComponentInChildren<TextMesh>()!=null)
				priceObject.GetComponentInChildren<TextMesh>().text = controller.valueWatchMovie.ToString();
			break;
			
			case typeFreeCoin.Twitter: 	
				if(controller.HasFollowInTwitter()){
					priceObject.SetActive(false);
					buttonRenderer.enabled = false;
					checkObject.SetActive(true);
				}else{
					priceObject.SetActive(true);
					checkObject.SetActive(false);
					buttonRenderer.enabled = true;
				}
				
				if(priceObject.GetComponentInChildren<TextMesh>()!=null)
				priceObject.GetComponentInChildren<TextMesh>().text = controller.valueFollowTwitter.ToString();
			break;
			
			// The form case asks ApplicationController instead of the free-coin controller and
			// sets no price text; priceObject keeps whatever state it already had.
			case typeFreeCoin.Formulary:
				if(ApplicationController.instance.SignedForm()){
					buttonRenderer.enabled = false;
					checkObject.SetActive(true);
				}else{
					checkObject.SetActive(false);
					buttonRenderer.enabled = true;
				}
				
			break;
		}
	}
}
