/*
 * Grants star rewards, stored under the PlayerPrefs key totalStars, for one-time social actions, a
 * repeatable timed post, an offer wall and the questionnaire. ActiveItem dispatches on the tapped
 * item. Some rewards are paid at once, while like and post set a flag that Update turns into a
 * payment three seconds later, followed by a Refresh of each child ItemFreeCoinBehaviour. The
 * offer wall pays through event handlers added in OnEnable and removed in OnDisable: an alert tap
 * triggers a balance check, and a positive balance is zeroed and converted into stars. The Has
 * methods read the saved flags that gate each reward.
 */
using UnityEngine;

public class FreeCoinsController : MonoBehaviour {
	
	public int valuePostFaceBook;
	public int valueLikeFacebook;
	public int valueFollowTwitter;
	public int valueAddFriend;
	
	public int valueWatchMovie;
	
	public float hoursToReactive;
	
	public string urlToLike;
	public string urlToFollow;
	
	private bool callLikeFacebook = false;
	private bool callPostFacebook = false;
	/// <summary>
	/// Timer shared by the like and post delays; it is reset to 0 whenever either one starts.
	/// </summary>
	private float currentTimeToLike = 0;
	
	private bool callAarki = false;

	void Start () {
		FacebookAndroid.init(true);
	}
	
	void Update () {
		
		if (callLikeFacebook) {
			currentTimeToLike += Time.deltaTime;
			// The reward is paid once about three seconds have passed since the like page opened,
			// with no confirmation from the page; at 60 fps that is roughly 180 frames.
			if (currentTimeToLike > 3) {
				int totalStars = PlayerPrefs.GetInt("totalStars");
				totalStars += valueLikeFacebook;
				PlayerPrefs.SetInt("totalStars",totalStars);
				// Setting LikeFacebook to 1 makes HasLikeInFacebook return true, so the like item
				// will not pay again.
				PlayerPrefs.SetInt("LikeFacebook",1);
				PlayerPrefs.Save();
				callLikeFacebook = false;
				
				LogEvents.logFreeMoneyLike();
				
				ItemFreeCoinBehaviour[] itemsBehaviour = GetComponentsInChildren<ItemFreeCoinBehaviour>();
				foreach (ItemFreeCoinBehaviour behaviour in itemsBehaviour) {
					behaviour.Refresh();
				}
			}
		}
		if (callPostFacebook) {
			currentTimeToLike += Time.deltaTime;
			if (currentTimeToLike > 3) {
				int totalStars = PlayerPrefs.GetInt("totalStars");
				totalStars += valuePostFaceBook;
				PlayerPrefs.SetInt("totalStars",totalStars);
				
				System.DateTime dataAtual = System.DateTime.Now;
				
				// The post time is saved as a local DateTime string, which HasPostInFacebook
				// parses back to time the cooldown.
				PlayerPrefs.SetString("PostFacebook",dataAtual.ToString());
				PlayerPrefs.Save();
				
				callPostFacebook = false;				
				
				LogEvents.logFreeMoneyPost();
				
				ItemFreeCoinBehaviour[] itemsBehaviour = GetComponentsInChildren<ItemFreeCoinBehaviour>();
				foreach (ItemFreeCoinBehaviour behaviour in itemsBehaviour) {
					behaviour.Refresh();
				}
			}
		}
	}
	
	
	void OnEnable() {
		// listen for balance events
		AarkiAndroidManager.userBalanceRetrievedEvent += userBalanceRetrievedEvent;
		AarkiAndroidManager.userBalanceFailedEvent += userBalanceFailedEvent;
		EtceteraAndroidManager.alertButtonClickedEvent += alertButtonClickedEvent;
		
	}
	
	void OnDisable() {
		// remove event handlers
		AarkiAndroidManager.userBalanceRetrievedEvent -= userBalanceRetrievedEvent;
		AarkiAndroidManager.userBalanceFailedEvent -= userBalanceFailedEvent;
		EtceteraAndroidManager.alertButtonClickedEvent -= alertButtonClickedEvent;
	}
	
	
	
	
	
	public void ActiveItem(typeFreeCoin typeItem) {
		switch (typeItem) {
		case typeFreeCoin.Like:
			// Each social case needs reachability. Offline, only the alert is shown; online, a
			// reward already earned does nothing.
			if (!this.HasLikeInFacebook() && (Application.internetReachability != NetworkReachability.NotReachable)) {
				OpenURL(urlToLike);
				callLikeFacebook = true;
				currentTimeToLike = 0;
			} else if (Application.internetReachability == NetworkReachability.NotReachable) {
				EtceteraBindingZalvedor.showAlertWithTitleMessageAndButton("Notice", "Can not connect...", "Ok", string.Empty );
			}
			break;
		case typeFreeCoin.Twitter:
			// Follow pays immediately, before the page opens.
			if (!this.HasFollowInTwitter() && (Application.internetReachability != NetworkReachability.NotReachable)) {
				int totalStars = PlayerPrefs.GetInt("totalStars");
				totalStars += valueFollowTwitter;
				PlayerPrefs.SetInt("totalStars",totalStars);
				PlayerPrefs.SetInt("FollowTwitter",1);
				PlayerPrefs.Save();
				LogEvents.logFreeMoneyFollow();
				Application.OpenURL(urlToFollow);
			} else if (Application.internetReachability == NetworkReachability.NotReachable) {
				EtceteraBindingZalvedor.showAlertWithTitleMessageAndButton("Notice", "Can not connect...", "Ok", string.Empty );
			}
			break;
		case typeFreeCoin.Post:
			if (!this.HasPostInFacebook() && (Application.internetReachability != NetworkReachability.NotReachable)) {
				
				
				// Opens the share dialog; Update pays three seconds later, independent of any
				// dialog result.
				SocialNetworkingBindingZalvedor.FacebookShowDialog
				(
					"stream.publish", //action of the dialog
					new System.Collections.Generic.Dictionary<string, string>() { //dictionary object containing the params param
						{"link","https://fanpage.example/pages/dino-game"}, 
						{"name","Dino Rush"}, 
						{"picture","http://studio.example/games/logo.jpg"} 
					}
				);
				
				callPostFacebook = true;
				currentTimeToLike = 0;
			} else if (Application.internetReachability == NetworkReachability.NotReachable) {
				EtceteraBindingZalvedor.showAlertWithTitleMessageAndButton("Notice", "Can not connect...", "Ok", string.Empty );
			}
			break;
		case typeFreeCoin.AddFriend:
			if (!this.HasInviteFriends() && (Application.internetReachability != NetworkReachability.NotReachable)) {
				// No callback confirms an invite, so the reward is given when the dialog opens.
				((FacebookController) FindObjectOfType(typeof(FacebookController))).InvitePlayer();
				int totalStars = PlayerPrefs.GetInt("totalStars");
				totalStars += valueAddFriend;
				PlayerPrefs.SetInt("totalStars",totalStars);
				// Not saved here; the PlayerPrefs.Save after the switch persists it.
				PlayerPrefs.SetInt("InviteFriends",1);
				
				LogEvents.logFreeMoneyInvite();
			} else if (Application.internetReachability == NetworkReachability.NotReachable) {
				EtceteraBindingZalvedor.showAlertWithTitleMessageAndButton("Notice", "Can not connect...", "Ok", string.Empty );
			}
			break;
		case typeFreeCoin.Aarki:
			// The offer wall has no one-time flag and can be opened repeatedly; the Ok tap on the
			// alert drives the balance check.
			if (Application.internetReachability != NetworkReachability.NotReachable) {
				AarkiBindingZalvedor.showOfferWall();
				EtceteraBindingZalvedor.showAlertWithTitleMessageAndButton("Notice", "Toque para continuar", "Ok", string.Empty );
				callAarki = true;
			} else {
				EtceteraBindingZalvedor.showAlertWithTitleMessageAndButton("Notice", "Can not connect...", "Ok", string.Empty );
			}
			
			break;
		case typeFreeCoin.Formulary:
			// The questionnaire scene loads only if ApplicationController reports the form as not
			// yet signed.
			if (!ApplicationController.instance.SignedForm()) {
				Application.LoadLevel("Qestionaire");
			}
			break;
		}
		
		// One save after the switch covers the cases that change prefs without saving, such as
		// AddFriend.
		PlayerPrefs.Save();
	}
	
	
	public bool HasLikeInFacebook() {
		// A missing key reads as 0, so an unset flag counts as not done; the Twitter and invite
		// checks work the same way.
		if (PlayerPrefs.GetInt("LikeFacebook") == 1) {
			return true;
		}
		return false;
	}
	
	public bool HasFollowInTwitter() {
		if (PlayerPrefs.GetInt("FollowTwitter") == 1) {
			return true;
		}
		return false;
	}
	
	public bool HasPostInFacebook() {
		// With no saved post both dates equal now, giving 0 hours, and the HasKey check then makes
		// the result false.
		System.DateTime dataAtual = System.DateTime.Now;
		System.DateTime dataSalva = System.DateTime.Now;
		if (PlayerPrefs.GetString("PostFacebook") != string.Empty) {
			dataSalva = System.DateTime.Parse(PlayerPrefs.GetString("PostFacebook"));		
		}
		
		// E.g. with hoursToReactive 24 and a post 10 hours ago, 10 < 24 returns true, blocking the
		// post item until 24 hours have passed.
		if ((dataAtual - dataSalva).TotalHours < hoursToReactive && PlayerPrefs.HasKey("PostFacebook")) {
			return true;
		} 
		return false;
	}
	
	public bool HasInviteFriends() {
		if (PlayerPrefs.GetInt("InviteFriends") == 1) {
			return true;
		}		
		return false;
	}
	
	private void userBalanceRetrievedEvent( string placementId, int balance )
	{
		Debug.Log("userBalanceRetrievedEvent. placementId: " + placementId + ", balance: " + balance);
		// The balance returns to zero by adding its negative, e.g. 3 adds -3; the payout is the
		// fixed valueWatchMovie whatever the amount.
		if (balance > 0) {
			// remove the currency
			AarkiBindingZalvedor.addToBalance(-1 * balance);
			
			int totalStars = PlayerPrefs.GetInt("totalStars");
			totalStars += valueWatchMovie;
			PlayerPrefs.SetInt("totalStars",totalStars);
			
			
			EtceteraBindingZalvedor.showAlertWithTitleMessageAndButton("Info!", "voce conseguiu " + valueWatchMovie + " golds.", "OK", string.Empty );
		}
		
	}
	
	
	/// <summary>
	/// Failures are only logged; callAarki is already cleared, so a new check needs the wall opened
	/// again.
	/// </summary>
	private void userBalanceFailedEvent( string placementId, string error )
	{
		Debug.Log("userBalanceFailedEvent. placementId: " + placementId + ", error: " + error);
	}
	
	private void alertButtonClickedEvent( string positiveButton) {
		
		Debug.Log("alertButtonClickedEvent: " + positiveButton);
		
		// Matches the "Ok" label given when the offer wall was opened, and callAarki limits it to
		// one check per opening.
		if (positiveButton == "Ok" && callAarki) {
			
			AarkiBindingZalvedor.checkBalance();
			
			callAarki = false;
		}
		
	}
	
	
	/// <summary>
	/// The like page opens in an in-app web view, while Follow uses Application.OpenURL.
	/// </summary>
	private void OpenURL(string url) {
		EtceteraBindingZalvedor.showWebView(url);
	}
	
}
