/*
 * Drives a tappable Facebook button whose label and pressed/released texture follow the
 * FacebookController found in the scene. Start registers the button with the controller and sets
 * the first label from the scene name, login state, session validity and internet status. A
 * completed tap runs ConnectFacebook, which picks a controller task by scene and starts a
 * two-second feedback window. Update then restores the released texture and shows nextMessage,
 * which the MSG methods can replace meanwhile. The loading flag blocks taps while it is true.
 */
using UnityEngine;
using System;
using TouchScript.Events;
using TouchScript.Gestures;

public class ConnectFacebookBehaviour : MonoBehaviour {

	public TextMesh message;
	public GameObject buttonBg;
	public Texture2D buttonUp;
	public Texture2D buttonDown;
	public GameObject fbIcon;

	public GameObject messageObject;
	public GameObject loadingIcon;
	
	private FacebookController fbController;

	private bool loading = false;
	private bool loaded = false;
	private float ttlCounter = 0F;
	/// <summary>
	/// Length in seconds of the feedback window that Update counts ttlCounter up to.
	/// </summary>
	private float ttlFeedback = 2F;
	private bool btnActive = false;
	private string nextMessage = string.Empty;

	// Use this for initialization
	void Start () {
		if(GetComponent<TapGesture>()!=null){
			GetComponent<TapGesture>().StateChanged += new EventHandler<GestureStateChangeEventArgs>(OnStateChanged);
		}

		fbController =  FindObjectOfType(typeof(FacebookController)) as FacebookController;
		if(fbController!=null){
			fbController.connectButton = gameObject;			
			// Outside the settings scene a logged-in player sees the loading label and a locked
			// button. In the settings scene the label depends only on whether the session is
			// valid.
			if(!Application.loadedLevelName.Equals("Settings_Uga")){
				if(fbController.loggedIn){
					loading = true;
					if(loadingIcon!=null){
						loadingIcon.renderer.enabled = true;
					}
					if(message!=null){
						message.text = "Carregando...";
					}
				}
			}else{
				loading = false;
				ttlCounter = 0;
				if(FacebookBindingZalvedor.isSessionValid()){
					if(message!=null){
						message.text = "Sair do Facebook";
					}
				}else{
					if(message!=null){
						message.text = "Conectar no Facebook";
					}
				}	
			}
			// No internet overrides any label set above and locks the button, since loading is not
			// cleared here.
			if (!fbController.weHaveInternet){
				if(message!=null){
					message.text = "Internet não disponível";
				}
				loading = true;
			}
		}

	}

	void OnStateChanged(object sender, GestureStateChangeEventArgs e)
	{
		switch (e.State) {
		case Gesture.GestureState.Began:
			break;
		case Gesture.GestureState.Changed:
			break;
		case Gesture.GestureState.Ended:
			ConnectFacebook();
			break;
		case Gesture.GestureState.Cancelled:
			break;
		case Gesture.GestureState.Failed:
			break;
		}
	}

	/// <summary>
	/// Besides the settings branch of Start, this is the one place that clears a lock set in Start,
	/// because Update only unlocks after a tap.
	/// </summary>
	void MSGChangeToInviteFriends(){
		loaded = true;
		loading = false;
		if(loadingIcon!=null){
			loadingIcon.renderer.enabled = false;
		}
		buttonBg.renderer.material.mainTexture = buttonUp;
		nextMessage = "Convide seus amigos";
		message.text = nextMessage;
	}
	
	/// <summary>
	/// Only queues the label; Update shows it when the current feedback window ends.
	/// </summary>
	void MSGFaceOut(){
		nextMessage = "Conectar no Facebook";
	}
	void MSGFaceIn(){
		nextMessage = "Sair do Facebook";
	}

	// Update is called once per frame
	void Update () {
		if (btnActive){
			// Keeps taps locked each frame until the window runs out; at 60 frames per second that
			// is about 120 frames.
			if(ttlCounter<ttlFeedback){
				loading = true;
				ttlCounter+=Time.deltaTime;
			}else{
				buttonBg.renderer.material.mainTexture = buttonUp;
				message.text = nextMessage;
				btnActive = false;
				ttlCounter = 0;
				loading = false;
			}
		}
	}

	void ConnectFacebook()
	{
		// Drops taps during a feedback window or any lock set in Start.
		if (loading) return;
		btnActive = true;
		// The label comes back as it is when no message answers within the feedback window.
		nextMessage = message.text;
		buttonBg.renderer.material.mainTexture = buttonDown;

			if (Application.loadedLevelName.Equals("leaderboard"))
			{
				if (!fbController.loggedIn)
					fbController.DoTaskLeaderBoardScene();
				else
				{
					// Shows the released texture at once here; Update still sets it again when the
					// window ends.
					buttonBg.renderer.material.mainTexture = buttonUp;
					fbController.DoTaskInviteMoreFriends();
				}
					
			}
			if (Application.loadedLevelName.Equals("End_Game_Uga"))
			{
				if (!fbController.loggedIn)
					fbController.DoTaskPostScore();
				else
					fbController.DoTaskInviteMoreFriends();
			}
			if (Application.loadedLevelName.Equals("Settings_Uga"))
			{
				if (fbController.loggedIn)
					fbController.DoTaskGetOutMyFace();
				else
				{
					buttonBg.renderer.material.mainTexture = buttonUp;
					fbController.DoTaskLogIn();
				}
			}

			if (Application.loadedLevelName.Equals("MainMenu"))
			{
				fbController = FindObjectOfType(typeof(FacebookController)) as FacebookController;
				if(fbController!=null){
					fbController.DoTaskLogIn();
				}
			}

	}

}
