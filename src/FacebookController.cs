/*
 * Runs the game's Facebook features as a state machine that survives scene loads and advances once
 * per frame. Update calls SwitchState, which runs the entry action of a state once when newState
 * differs from currState, and then RunState, which polls flags filled by asynchronous SDK
 * callbacks (meOK, numberFriends against friendImages.Count, scoreReturned) to pick the next
 * state. Callbacks and the public DoTask methods only write newState or flags, so their effect
 * starts on the next frame. Each scene load resets the machine to ST_00_LEVEL_LOADED, and the
 * loaded scene name plus an internet probe choose the setup path. A score saved while logged out
 * is kept in tempScore/nextAction and replayed after login or reauthorization, and a stored form
 * is posted to a server from MainMenu.
 */
using UnityEngine;
using Prime31;
using System.Collections;
using System.Collections.Generic;

public class FacebookController : MonoBehaviour 
{
	//HUD CONNECT
	private GameObject _connectButton;
	public Texture2D faceNotFound;
	
	/// <summary>
	/// CoroutinePostForm posts here, adding a random query value so each request URL differs.
	/// </summary>
	private string fullURL = "https://scores.example/post/index.php";
	
	/// <summary>
	/// Passed to getScores in GetScores.
	/// </summary>
	private static string APP_ID = "YOUR_FACEBOOK_APP_ID";
	/// <summary>
	/// Used only by the connectivity probe in CoroutineCheckConnection.
	/// </summary>
	private static string PAGE_ID = "YOUR_FACEBOOK_PAGE_ID";
	
	//FRIENDS
	private int me_lastFBscore = 0;
	
	private string me_id = string.Empty;
	private string me_name = string.Empty;
	private string me_firstName = string.Empty;
	private string me_lastName = string.Empty;
	private List<object> friends = null;
	private Dictionary<string, string> profile = null;
	/// <summary>
	/// Keyed by user id. GetFriendTexture writes an entry on success and on failure, so the count
	/// can catch up with numberFriends. The dictionary is kept across scenes, so later score
	/// fetches download only new ids.
	/// </summary>
	Dictionary<string,UnityEngine.Texture> friendImages = new Dictionary<string, UnityEngine.Texture>();
	/// <summary>
	/// Rebuilt by ShowScores from the users that have an image, then handed to FacebookRanking.
	/// </summary>
	Dictionary<string,FacebookPlayer> tempRanking = new Dictionary<string, FacebookPlayer>();
	/// <summary>
	/// Score entries from the last ScoresCallback, keyed by user id; each value still holds the raw
	/// "user" and "score" fields.
	/// </summary>
	private Dictionary<string, object> scores = null;
	
	private bool loginOK= false;
	private bool meOK = false;
	
	/// <summary>
	/// -1 means scores have not arrived. Because no dictionary count is ever -1,
	/// ST_10_1_GETTING_SCORES keeps waiting until ScoresCallback sets the real count.
	/// OnLevelWasLoaded sets it back to -1.
	/// </summary>
	private int numberFriends= -1;
	private bool initCalled = false;
	private LearderBoardBehaviour leaderBoard = null;
	private FacebookGameplayBehavior fbGameplayBehaviour = null;
	
	private FacebookRanking fbRanking = null;
	
	private string res = string.Empty;
	private string msg = string.Empty;
	private int matchpoints = 0;

	/// <summary>
	/// ST_04_DO_TASK_POST_SCORE clears both flags and PostScoreResponse sets them.
	/// ST_10_1_POSTING_SCORE waits on scoreReturned only, whatever the post result was.
	/// </summary>
	private bool scorePosted  = false;
	private bool scoreReturned  = false;

	private int tempScore  = 0;
	private int leaderboardTotal = 0;
	private int leaderboardCount = 0;
	
	/// <summary>
	/// Set by DoTaskPostScore and used once in ST_07_CONNECTED to send the first connection into
	/// the end-game record check.
	/// </summary>
	bool firstTimeLogin = false;
	/// <summary>
	/// Only the very first ST_00_LEVEL_LOADED initializes the binding and stops in idle; every
	/// later scene load goes on to ST_02_INIT_FALSE.
	/// </summary>
	private bool firstStart = true;
	private bool internetConnection = true;
	/// <summary>
	/// While true, SwitchState does nothing, so the scene setup path is not chosen from a
	/// connection flag that is out of date.
	/// </summary>
	private bool isCheckingInternet = false;
	public int tempPoints=0;
	private FacebookMeResult facebookMeResult = null;

	private DeathHudBehaviour deathHudBehaviour = null;
	/// <summary>
	/// Armed by the PlayerPrefs marker at Start or by EnableAssyncSendForm. It is cleared only by a
	/// successful form post.
	/// </summary>
	private bool trySendFormWhenPossible = false;
	private bool postOk = false;


	//FB NEXT ACTION
	
	const string NEXT_ACTION_NONE = "NextActionNone";
	const string NEXT_ACTION_POST_SCORE = "NextActionPostScore";
	const string NEXT_ACTION_POST_TO_WALL = "NextActionPostToWall";
	const string NEXT_ACTION_POST_REQUEST_PERMISSION = "NextActionRequestPermission";
	/// <summary>
	/// Action to replay through OnNextAction once a session or the publish permission is available.
	/// </summary>
	string nextAction = NEXT_ACTION_NONE;

	public GameObject connectButton
	{
		set {_connectButton = value;}
	}
	
	public bool weHaveInternet
	{
		get {return internetConnection;}
	} 
	
	public FacebookMeResult fbMeResult
	{
		get {return facebookMeResult;}
	} 
	
	void Awake()
	{
		// Keeps one instance, with its cached images, profile flag and best score, alive across
		// scene loads.
		DontDestroyOnLoad(gameObject);
		// First estimate only; CoroutineCheckConnection overwrites it in most scenes.
		internetConnection = Application.internetReachability != NetworkReachability.NotReachable;
	}


	void Start()
	{
		currState = FaceBookStates.ST_00_IDDLE;
		newState = FaceBookStates.ST_00_LEVEL_LOADED;
		leaderBoard =  FindObjectOfType(typeof(LearderBoardBehaviour)) as LearderBoardBehaviour;
		// A marker left by an earlier run means a form post is still pending.
		if(PlayerPrefs.HasKey("form_begin_assync_send"))
		{
			trySendFormWhenPossible = true;
		}
	}
	

	//FB STATES---------------------------
	private FaceBookStates newState = FaceBookStates.ST_00_IDDLE;
	/// <summary>
	/// Only SwitchState copies newState into currState. Everything else writes newState.
	/// </summary>
	private FaceBookStates currState = FaceBookStates.ST_00_IDDLE;
	/// <summary>
	/// property for the state machine
	/// </summary>
	public FaceBookStates state {get{return currState;}
	}
	//------------------------------------

	#region Lifecycle
	
	void Update()
	{
		// Switching first lets a state's entry action run before RunState polls it in the same
		// frame.
		SwitchState();
		RunState();
	}
	
	#endregion

	/// <summary>
	/// Also called by hand from OnLevelWasLoaded just before OnEnable, so each handler stays
	/// subscribed exactly once.
	/// </summary>
	void OnDisable()
	{
		res+="OnDisable\n";
		// Unsubscribe from all events when this script is destroyed
		FacebookManager.sessionOpenedEvent -= EventLoginOk;
		FacebookManager.loginFailedEvent -= EventLoginFail;
		FacebookManager.reauthorizationSucceededEvent -= ReauthSuccess;
	}

	void OnEnable()
	{
		res+="OnEnable\n";
		FacebookManager.sessionOpenedEvent += EventLoginOk;
		FacebookManager.loginFailedEvent += EventLoginFail;
		FacebookManager.reauthorizationSucceededEvent += ReauthSuccess;
	}




	/// <summary>
	/// Both post actions replay through SaveScore with the stored tempScore. The permission action
	/// does nothing. nextAction is always reset, so each queued action runs at most once.
	/// </summary>
	void OnNextAction(){

		if (nextAction == NEXT_ACTION_POST_SCORE) {
			SaveScore (tempScore);
		} else if (nextAction == NEXT_ACTION_POST_TO_WALL) {
			SaveScore (tempScore);
		} else if (nextAction == NEXT_ACTION_POST_REQUEST_PERMISSION) {
			
		}
		
		nextAction = NEXT_ACTION_NONE;
	}

#region login

	public bool loggedIn
	{
		get
		{
			return FacebookBindingZalvedor.isSessionValid();
		}
	}

	/// <summary>
	/// Leaves the wall action queued instead of replaying it. GetMyScore runs only when publish
	/// permission is already granted.
	/// </summary>
	void LoginSuccess()
	{
		res+="LoginSuccess\n";
		bool permOk = CheckPermissions();
		if(permOk){
			GetMyScore();
			if (nextAction != NEXT_ACTION_NONE && nextAction != NEXT_ACTION_POST_TO_WALL) {
				OnNextAction ();
			}
		}
	}

	/// <summary>
	/// Reached through reauthorizationSucceededEvent. Unlike LoginSuccess, it replays any queued
	/// action.
	/// </summary>
	void ReauthSuccess()
	{
		res+="ReauthSuccess\n";
		permissionIsValid = CheckPermissions();
		if(permissionIsValid)
		{
			GetMyScore();
			OnNextAction();
		}
	}
	
	bool permissionIsValid = false;
	List<object> currentPermissions = null;
	/// <summary>
	/// Returns false with no session. Otherwise it caches a copy of the session permissions and
	/// returns true if "publish_actions" appears at least once.
	/// </summary>
	public bool CheckPermissions()
	{
		if(!loggedIn){
			return false;
		}
		int countOk = 0;
		List<object> permissions =  FacebookAndroid.getSessionPermissions ();
		if(permissions!=null && permissions.Count >0){
			currentPermissions = new List<object>(permissions);
			foreach(string permission in permissions){

					if(permission=="publish_actions"){
						res+=permission+"\n";
						countOk++;
					}
			}
		}
		return (countOk >=1);
	}
	/// <summary>
	/// Clears the cached list first. The grant comes back through reauthorizationSucceededEvent to
	/// ReauthSuccess.
	/// </summary>
	public void RequestPermissions()
	{
		currentPermissions = null;
		string[] permissions = { "publish_actions" };
		FacebookAndroid.reauthorizeWithPublishPermissions (permissions,FacebookSessionDefaultAudience.Everyone);
	}


#endregion login


#region insert_pub

	/// <summary>
	/// Passes three gates in order. With no session it stores the score and logs in, so the score
	/// is replayed after login. Without publish permission it stores the score and waits, without
	/// asking for the permission. It posts only a score above bestScore: with bestScore -1 a score
	/// of 0 is posted, and with bestScore 500 a score of 500 returns at once. _bestScore is raised
	/// before the request completes, and OnPostGraphComplete sets it back to -1 on error.
	/// </summary>
	public void SaveScore(int score)
	{
		bool loggedIn = FacebookBindingZalvedor.isSessionValid();
		if(!loggedIn)
		{
			tempScore = score;
			nextAction = NEXT_ACTION_POST_SCORE;
			Login ();
			return;
		}
		
		bool permOk = CheckPermissions ();
		if(!permOk){
			tempScore = score;
			nextAction = NEXT_ACTION_POST_SCORE;
			return;
		}

		if(score > bestScore){
			_bestScore = score;
		}else{
			return;
		}

		const string path = "me/scores"; //POST
		var parameters = new Dictionary<string,object> ();		
		parameters.Add ("score",score.ToString());

		Facebook.instance.graphRequest( path, HTTPVerb.POST, parameters, OnPostGraphComplete );	
	}


	void OnPostGraphComplete( string error, object result )
	{
		res+="OnPostGraphComplete\n";
		// A post that failed leaves the best score unknown, so the same score can be saved again.
		if(error != null){
			_bestScore = -1;
		}
	}



	/// <summary>
	/// The reply is handled by OnGetScoreComplete, which can only raise bestScore.
	/// </summary>
	public void GetMyScore()
	{
		const string path = "me/scores";
		Facebook.instance.graphRequest( path, HTTPVerb.GET, OnGetScoreComplete );
	}
	private string _currentId;

	
	void OnGetScoreComplete( string error, object result )
	{
		// An error or no score yet leaves the best score as it is; either shape of result is read.
		IDictionary graphResult = result as IDictionary;
		IList data = graphResult != null ? graphResult["data"] as IList : null;
		if(error != null || data == null || data.Count == 0){
			return;
		}
		// Only the first entry of the returned data list is read.
		IDictionary firstScore = data[0] as IDictionary;
		IDictionary user = firstScore["user"] as IDictionary;
		double score = System.Convert.ToDouble(firstScore["score"]);
		
		string scoreUserId = user["id"] as string;
		string scoreName = user["name"] as string;
		
		scoreName = scoreName.Split(' ')[0];
		// Never lowers the local value. With 300 known locally and 250 on the server, bestScore
		// stays 300.
		if (score > bestScore){
			_bestScore = (int)score;
		}
		_currentId = scoreUserId;		
		res+="OnGetScoreComplete\n";
	
	}


#endregion insert_pub

	public int bestScore
	{
		get { return _bestScore; }
	}
	public string currentId
	{
		get { return _currentId; }
	}

	System.Diagnostics.Stopwatch watch = null;
	void OnMeCompleteForce(string str, object obj)
	{
	}


	/// <summary>
	/// -1 means unknown. Login resets it, so the next SaveScore posts any score of 0 or more.
	/// </summary>
	private int _bestScore = -1;






	/// <summary>
	/// Each entry action runs once per transition. Many states only set newState, so a chain moves
	/// one step per frame, for example ST_00_LEVEL_LOADED, then ST_02_INIT_FALSE, then
	/// ST_03_READ_FOR_TASK in MainMenu with a connection.
	/// </summary>
	void SwitchState()
	{
		if(isCheckingInternet){
			return;
		}

		if (newState == currState) {
			return;
		}
	
		currState = newState;
		msg += currState.ToString()+"\n";

		switch (currState) {
		case FaceBookStates.ST_01_NOT_MOBILE:
			// Off mobile, leaderboard scenes get placeholder entries and the death HUD is told
			// Facebook is done, so it does not wait.
			if(Application.loadedLevelName.Equals("leaderboard") || Application.loadedLevelName.Equals("End_Game_Uga")){
				leaderBoard =  FindObjectOfType(typeof(LearderBoardBehaviour)) as LearderBoardBehaviour;
				PutFakeScores();
			}
			
			deathHudBehaviour =  FindObjectOfType(typeof(DeathHudBehaviour)) as DeathHudBehaviour;
			if(deathHudBehaviour!=null)
			{
				Debug.Log("FB READY");
				deathHudBehaviour.SendMessage("MsgFacebookDone");
			}
			newState = FaceBookStates.ST_99_TASK_DONE;
			break;
		case FaceBookStates.ST_00_LEVEL_LOADED:
			if(firstStart){
				firstStart = false;
				newState = FaceBookStates.ST_00_IDDLE;
				FacebookBindingZalvedor.init (false);
			}else{
				newState = FaceBookStates.ST_02_INIT_FALSE;	
			}

			break;
		case FaceBookStates.ST_02_INIT_FALSE:
			// The platform test comes before any scene test, so desktop players never reach the
			// SDK login or score states from here.
			if(Application.platform!= RuntimePlatform.Android && Application.platform!=RuntimePlatform.IPhonePlayer){
				newState = FaceBookStates.ST_01_NOT_MOBILE;
			}else if(Application.loadedLevelName.Equals("Loader")){
				newState = FaceBookStates.ST_02_INIT_LOADER;
			}else if(Application.loadedLevelName.Equals("MainMenu")){				
				if(internetConnection){
					newState = FaceBookStates.ST_03_READ_FOR_TASK;
				}else{
					newState = FaceBookStates.ERR_01_NO_INTERNET_CONNECTION;
				}
			}else{
				if(Application.loadedLevelName.Equals("Store")){
					newState = FaceBookStates.ST_02_INIT_STORE;
				}
				// The end-game path needs both the death HUD and the leaderboard in the scene.
				// Without a connection the HUD is released at once.
				if(Application.loadedLevelName.Equals("End_Game_Uga")){
					leaderBoard =  FindObjectOfType(typeof(LearderBoardBehaviour)) as LearderBoardBehaviour;
					deathHudBehaviour =  FindObjectOfType(typeof(DeathHudBehaviour)) as DeathHudBehaviour;
					if(deathHudBehaviour==null){
						newState = FaceBookStates.ERR_03_GENERAL_ERROR;
					}else if(leaderBoard==null){
						newState = FaceBookStates.ERR_03_GENERAL_ERROR;
					}else if(internetConnection){
						newState = FaceBookStates.ST_02_INIT_ENDGAME;
					}else{
						newState = FaceBookStates.ERR_01_NO_INTERNET_CONNECTION;
						deathHudBehaviour.SendMessage("MsgFacebookDone");
					}
				}else if(Application.loadedLevelName.Equals("GameScene")){
					if(internetConnection){
						newState = FaceBookStates.ST_02_INIT_GAMEPLAY;
					}else{
						newState = FaceBookStates.ERR_01_NO_INTERNET_CONNECTION;
					}
				}else if(Application.loadedLevelName.Equals("leaderboard")){
					leaderBoard =  FindObjectOfType(typeof(LearderBoardBehaviour)) as LearderBoardBehaviour;
					if(internetConnection){
						newState = FaceBookStates.ST_02_INIT_LEADERBOARD;
					}else{
						newState = FaceBookStates.ERR_01_NO_INTERNET_CONNECTION;
					}
				}else if(Application.loadedLevelName.Equals("Settings_Uga")){
					if(internetConnection){
						newState = FaceBookStates.ST_02_INIT_SETTINGS;
					}else{
						newState = FaceBookStates.ERR_01_NO_INTERNET_CONNECTION;
					}
				}else{
					newState = FaceBookStates.ST_03_READ_FOR_TASK;
				}
			}
			break;
		case FaceBookStates.ST_02_INIT_LOADER:
			break;
		// Stays in this state until SetGameplayBehaviour has supplied a behaviour and a session is
		// valid; without a session the in-game widget is hidden.
		case FaceBookStates.ST_02_INIT_GAMEPLAY:
			tempPoints = 0;
			if(fbGameplayBehaviour == null){
				res += "Behaviour not found \n";
			}else if(!FacebookBindingZalvedor.isSessionValid()){
				res += "Session not valid \n";
				fbGameplayBehaviour.SetVisible(false);
			}else{
				newState = FaceBookStates.ST_07_CONNECTED;
			}
			break;
		case FaceBookStates.ST_02_INIT_ENDGAME:
			// PlayerPrefs.GetInt returns 0 when the key is missing. With matchpoints 1200 and
			// me_lastFBscore 1500 no post is made; with 1800 the post path starts.
			matchpoints =  PlayerPrefs.GetInt("matchPoints");
			if(FacebookBindingZalvedor.isSessionValid()){
				if(matchpoints <= me_lastFBscore){
					newState = FaceBookStates.ST_07_CONNECTED;
					res += "NOT RECORD dont save\n";
				}else{
					newState = FaceBookStates.ST_04_DO_TASK_POST_SCORE;
					res += "NEW RECORD lets save\n";
				}
				res += "read match="+matchpoints+ 
					" me_fb="+me_lastFBscore+"\n";
			}else{
				if(deathHudBehaviour!=null){
					deathHudBehaviour.SendMessage("MsgFacebookDone");
				}
				newState = FaceBookStates.ST_03_READ_FOR_TASK;
			}
			break;

		// Without a session it shows the connect button and stays ready for a task.
		case FaceBookStates.ST_02_INIT_LEADERBOARD:
			if(!FacebookBindingZalvedor.isSessionValid()){
				_connectButton.SetActive(true);
				res += "Session NOT valid\n";
				newState = FaceBookStates.ST_03_READ_FOR_TASK;
			}else{
				
				res += "Session Valid\n";
				newState = FaceBookStates.ST_07_CONNECTED;
			}
			

			break;
		case FaceBookStates.ST_02_INIT_STORE:
			break;
		case FaceBookStates.ST_02_INIT_SETTINGS:
			if(FacebookBindingZalvedor.isSessionValid()){
				res += "Session valid\n";
			}
			
			newState = FaceBookStates.ST_03_READ_FOR_TASK;
			break;
		case FaceBookStates.ST_02_INITIALIZED:
			
			break;
		// Login behaviour is set before the read-permission login. Success arrives as
		// sessionOpenedEvent, and EventLoginOk moves to ST_07_CONNECTED.
		case FaceBookStates.ST_04_DO_TASK_GET_SCORES:
			FacebookBindingZalvedor.setSessionLoginBehavior ();
			newState = FaceBookStates.ST_05_SETTING_BEHAVIOR_READ;
			break;
		// Clears the flags before posting so RunState cannot act on the reply from an earlier
		// post.
		case FaceBookStates.ST_04_DO_TASK_POST_SCORE:
			scorePosted = false;
			scoreReturned = false;
			newState = FaceBookStates.ST_05_SETTING_BEHAVIOR_POST;
			break;
		case FaceBookStates.ST_04_DO_TASK_POST_WALL:
			
			break;
		case FaceBookStates.ST_04_DO_TASK_CHECK_LIKE:
			
			break;
		case FaceBookStates.ST_04_DO_TASK_INVITE_FRIENDS:
			InvitePlayer();
			newState = FaceBookStates.ST_03_READ_FOR_TASK;
			break;
		// The result comes back through EventLoginOk or EventLoginFail; until then the machine
		// waits in ST_07_WAIT_CONNECT.
		case FaceBookStates.ST_04_DO_TASK_LOGIN:
		    FacebookBindingZalvedor.setSessionLoginBehavior ();
			res+="SSO_ONLY\n";
			FacebookAndroid.loginWithReadPermissions(new string[] { "email", "user_birthday","user_hometown","user_likes","user_games_activity","friends_games_activity" });						

		    newState = FaceBookStates.ST_07_WAIT_CONNECT;
			break;
		case FaceBookStates.ST_05_SETTING_BEHAVIOR_POST:
			// Without publish permission it requests the permission and returns to
			// ST_02_INIT_ENDGAME, which reads matchPoints again and repeats the record check.
			bool permOk = CheckPermissions ();
			if(!permOk){
				FacebookBindingZalvedor.setSessionLoginBehavior ();
				string[] permissions = { "publish_actions" };
				FacebookAndroid.reauthorizeWithPublishPermissions(permissions,FacebookSessionDefaultAudience.Everyone);

				newState = FaceBookStates.ST_02_INIT_ENDGAME;
			}else{
				// PostScoreResponse receives the result and ST_10_1_POSTING_SCORE waits for it.
				Facebook.instance.postScore(matchpoints,PostScoreResponse);
				newState = FaceBookStates.ST_10_1_POSTING_SCORE;
			}
			break;
		case FaceBookStates.ST_05_SETTING_BEHAVIOR_READ:
			FacebookAndroid.loginWithReadPermissions(new string[] { "email", "user_birthday","user_hometown","user_likes","user_games_activity","friends_games_activity" });						
		        newState = FaceBookStates.ST_07_WAIT_CONNECT;
			break;
		case FaceBookStates.ST_06_BEHAVIOR_OK:
			break;
		case FaceBookStates.ST_07_NOT_CONNECTED:
			break;
		case FaceBookStates.ST_07_WAIT_CONNECT:
			break;
		case FaceBookStates.ST_07_CONNECTED:

			// A login started by DoTaskPostScore goes once through the end-game record check
			// before the normal connected handling.
			if(firstTimeLogin){
				res += "firsttimelogin\n";
				firstTimeLogin = false;
				newState = FaceBookStates.ST_02_INIT_ENDGAME;
				break;
			}
			
			
			
			if(Application.loadedLevelName.Equals("Settings_Uga")){
				res += "Connected on settings\n";
				_connectButton.SendMessage("MSGFaceIn");
				newState = FaceBookStates.ST_03_READ_FOR_TASK;
			}else if(Application.loadedLevelName.Equals("MainMenu")){
				newState = FaceBookStates.ST_03_READ_FOR_TASK;
			}else {
				// Scenes other than Settings and MainMenu load the profile and then the scores.
				GetMe();
				newState = FaceBookStates.ST_09_GETTING_ME;
			}
			
			
			break;
		case FaceBookStates.ST_08_INGAME_CHECK_BEAT_PLAYER:
			
			break;
		case FaceBookStates.ST_09_GETTING_ME:
			
			break;
		// Profile ready: start the score fetch.
		case FaceBookStates.ST_09_GET_ME_OK:
			GetScores();
			newState = FaceBookStates.ST_10_1_GETTING_SCORES;
			break;
		case FaceBookStates.ST_10_1_GETTING_SCORES:
			break;
		// ShowScores has filled the leaderboard and widget. GameScene then checks for beaten
		// players every frame, and other scenes turn the connect button into an invite button.
		case FaceBookStates.ST_10_2_GET_SCORES_OK:
			ShowScores();
			if(Application.loadedLevelName.Equals("GameScene")){
				res += "Level GameScene\n";
				newState = FaceBookStates.ST_08_INGAME_CHECK_BEAT_PLAYER;
			}else if(Application.loadedLevelName.Equals("Settings_Uga") || Application.loadedLevelName.Equals("GameScene")){
				res += "Not changing to invite\n";
				newState = FaceBookStates.ST_03_READ_FOR_TASK;
			}else{
				if(_connectButton!=null){
					_connectButton.SendMessage("MSGChangeToInviteFriends");
				}
				newState = FaceBookStates.ST_03_READ_FOR_TASK;
			}
			break;
		case FaceBookStates.ST_10_1_POSTING_SCORE:
			break;
		case FaceBookStates.ST_10_2_POST_SCORE_OK:
			// Going back to ST_07_CONNECTED fetches profile and scores again, so the posted score
			// appears. GetMe returns at once because meOK is still true.
			newState = FaceBookStates.ST_07_CONNECTED;
			break;
		case FaceBookStates.ST_10_1_CHECKING_LIKE:
			break;
		case FaceBookStates.ST_10_2_CHECK_LIKE_OK:
			break;
		case FaceBookStates.ST_10_1_POSTING_WALL:
			break;
		case FaceBookStates.ST_10_2_POST_WALL_OK:
			break;
		case FaceBookStates.ST_11_DISCONNECT_FB:
			// The connect button is switched back to its logged-out look after logout.
			DisconnectFB();
			if(_connectButton!=null){
				_connectButton.SendMessage("MSGFaceOut");
			}
			newState = FaceBookStates.ST_99_TASK_DONE;
			break;
		case FaceBookStates.ST_99_TASK_DONE:
			break;
		case FaceBookStates.ERR_01_NO_INTERNET_CONNECTION:
			break;
		case FaceBookStates.ERR_02_ERROR_LOGIN:
			break;
		case FaceBookStates.ERR_03_GENERAL_ERROR:
			break;
		}
	}
	
	/// <summary>
	/// Only states that wait for asynchronous work do anything here; every other state waits for
	/// the next newState.
	/// </summary>
	void RunState()
	{
		switch (currState) {
		case FaceBookStates.ST_02_INIT_FALSE:
			break;
		case FaceBookStates.ST_02_INITIALIZED:
			break;
		case FaceBookStates.ST_05_SETTING_BEHAVIOR_POST:
			break;
		case FaceBookStates.ST_05_SETTING_BEHAVIOR_READ:
			break;
		case FaceBookStates.ST_06_BEHAVIOR_OK:
			break;
		case FaceBookStates.ST_07_NOT_CONNECTED:
			break;
		case FaceBookStates.ST_07_WAIT_CONNECT:
			break;
		case FaceBookStates.ST_07_CONNECTED:
			break;
		case FaceBookStates.ST_08_INGAME_CHECK_BEAT_PLAYER:
			// UpdateMyScore is fed the running tempPoints every frame. When it returns true, the
			// widget shows the new score and face to beat.
			if(fbRanking!=null && fbGameplayBehaviour!=null){
				if(fbRanking.UpdateMyScore(tempPoints)){
					fbGameplayBehaviour.SetPoints(fbRanking.scoreToBeat);
					fbGameplayBehaviour.SetFace(fbRanking.faceToBeat);
					Debug.Log("WE BEAT A NOOB FRIEND...");
					res += "WE BEAT A NOOB FRIEND...\n";
				}
				
			}
			
			break;
		case FaceBookStates.ST_09_GETTING_ME:
			// meOK is never cleared in this class, so after the first profile load this state
			// moves on in one frame.
			if(meOK){
				newState = FaceBookStates.ST_09_GET_ME_OK;
			}
			break;
		case FaceBookStates.ST_09_GET_ME_OK:
			break;
		case FaceBookStates.ST_10_1_GETTING_SCORES:
			// Waits until every user in the scores has an image entry, whether a download
			// succeeded or fell back to faceNotFound.
			if(numberFriends == friendImages.Count)
			{
				newState = FaceBookStates.ST_10_2_GET_SCORES_OK;
			}
			break;
		case FaceBookStates.ST_10_1_POSTING_SCORE:
			
			
			if(scoreReturned){
				res += "score post="+scorePosted+"\n";
				newState = FaceBookStates.ST_10_2_POST_SCORE_OK;
			};
			
			break;
		case FaceBookStates.ST_10_2_POST_SCORE_OK:
			break;
		case FaceBookStates.ST_10_1_CHECKING_LIKE:
			break;
		case FaceBookStates.ST_10_2_CHECK_LIKE_OK:
			break;
		case FaceBookStates.ST_10_1_POSTING_WALL:
			break;
		case FaceBookStates.ST_10_2_POST_WALL_OK:
			break;
		case FaceBookStates.ST_11_DISCONNECT_FB:
			
			break;
		case FaceBookStates.ST_99_TASK_DONE:
			break;
		case FaceBookStates.ERR_01_NO_INTERNET_CONNECTION:
			break;
		case FaceBookStates.ERR_02_ERROR_LOGIN:
			break;
		case FaceBookStates.ERR_03_GENERAL_ERROR:
			break;
		}
	}
	

	
	void GetMe()
	{
		// Skips the request when the profile is already loaded; RunState then sees meOK and moves
		// on.
		if(meOK) {
			return;
		}

		Facebook.instance.getMe(MeCallback);
	}
	
	void MeCallback(string error, FacebookMeResult response)
	{
		// An error, or a response that throws while its fields are read (for example a null
		// response), ends in ERR_03_GENERAL_ERROR and leaves meOK false.
		if(!string.IsNullOrEmpty(error))
		{
			Debug.LogError("Error ME: " + error);
			newState = FaceBookStates.ERR_03_GENERAL_ERROR;
			return;
		}
		facebookMeResult = response;
		try{
			me_id = response.id;
			me_firstName = response.first_name;
			me_lastName = response.last_name;
			me_name = response.name;
		}catch(System.Exception e)
		{
			Debug.LogError(e.Message);
			newState = FaceBookStates.ERR_03_GENERAL_ERROR;
			return;
		}
		meOK = true;
		res += " me= "+me_id+"\n";
	}
	
	void DisconnectFB()
	{
		FacebookAndroid.logout();
	}

	public void GetScores()
	{
		Debug.Log("GetScores");	
		Facebook.instance.getScores(APP_ID, ScoresCallback);
	}

	/// <summary>
	/// Rebuilds scores from the "data" list, keyed by user id. Dictionary.Add throws if an id
	/// appears twice. A download starts only for ids with no cached image. numberFriends is set
	/// after the loop, and the downloads yield on their requests first, so RunState sees the final
	/// count before the images can catch up.
	/// </summary>
	void ScoresCallback(string error, object response)
	{
		Debug.Log("ScoresCallback");	
		if(!string.IsNullOrEmpty(error))
		{
			newState = FaceBookStates.ERR_03_GENERAL_ERROR;
			return;
		}
		scores = new Dictionary<string, object>();
		var dict = (Dictionary<string, object>)response;
		Debug.Log("Response " + dict["data"].ToString());
		var data = (List<object>)dict["data"];
		foreach(var obj in data)
		{
			var score = (Dictionary<string, object>)obj;
			var usr  = (Dictionary<string, object>)score["user"];
			var id = (string)usr["id"];			
			scores.Add(id, score);
			
			if(!friendImages.ContainsKey(id)){
				res += "getimage "+id + "\n";
				StartCoroutine( GetFriendTexture(id) );
			}
		}
		res += "scores size = "+scores.Count+"\n";
		numberFriends = scores.Count;
	}
	
	
	/// <summary>
	/// Requests a 64 by 64 picture. A failed request or a texture whose height is 8 is stored as
	/// faceNotFound, so every id gets an entry.
	/// </summary>
	IEnumerator GetFriendTexture(string uid)
	{
		
		var url = FBUtil.GetPictureURL( uid,64,64,null,true);
		var www = new WWW( url );
		yield return www;
		if(string.IsNullOrEmpty(www.error))
		{
			if(www.texture.height !=8){
				friendImages[uid] = www.texture;
			}else{
				friendImages[uid] = faceNotFound;
			}
			
		}else{
			friendImages[uid] = faceNotFound;
		}
		
		www.Dispose();
		www = null;
	}
	
	/// <summary>
	/// rank counts every entry in scores.Values order, including entries skipped for a missing
	/// image. Only the first word of each name is shown.
	/// </summary>
	void ShowScores()
	{
		res+="Show Scores\n";
		if(scores!=null)
		{
			tempRanking = new Dictionary<string, FacebookPlayer>();
			int rank = 0;
			foreach(var obj in scores.Values)
			{
				var score = (Dictionary<string, object>)obj;
				var usr  = (Dictionary<string, object>)score["user"];
				var nick = ((string)usr["name"]).Split(' ')[0];
				var valor = score["score"].ToString();
				var vint = int.Parse(valor);
				var id = (string)usr["id"];
				
				Texture texture = null;
				if(friendImages.TryGetValue(id,out texture))
				{
					// The player's own entry refreshes me_lastFBscore, which the next end-game
					// record check uses.
					bool isMe = id.Equals(me_id);
					if(isMe)
					{
						me_lastFBscore = vint;
					}
					if(leaderBoard!=null){
						leaderBoard.PutFriend(""+(rank+1)+" - "+nick,texture,vint,isMe);
					}
					
					FacebookPlayer friend =  new FacebookPlayer(id,nick,vint,(Texture2D) texture);
					tempRanking.Add(friend.id,friend);
				}else{
					res +="error getvalue \n";
				}
				rank++;
			}
			
			// The in-game widget shows the next player from FacebookRanking. If there is none, it
			// shows the player's own score with their picture, or the default face.
			if(fbGameplayBehaviour!=null)
			{
				fbGameplayBehaviour.SetVisible(true);
				fbRanking = new FacebookRanking(me_id, tempRanking);
				FacebookPlayer beat = fbRanking.GetNextPlayerByScore();
				if(beat!=null)
				{
					res+="beat: "+beat.name+" "+beat.score+"\n";
					fbGameplayBehaviour.SetPoints(beat.score);
					fbGameplayBehaviour.SetFace(beat.photo);
				}else{
					res += "NULL BEAT PLAYER\n";
					fbGameplayBehaviour.SetPoints(me_lastFBscore);
					Texture texture = null;
					if(friendImages.TryGetValue(me_id,out texture))
					{
						fbGameplayBehaviour.SetFace((Texture2D)texture);
					}else{
						fbGameplayBehaviour.SetDefaultFace();
					}	
				}
			}else{
				res += "NULL GameplayBehaviour\n";
			}
		}else{
			res += "NULL SCORES \n";
		}
		
		
		if(fbRanking!=null){
			msg+="rank total: "+fbRanking.ranking.Count+" elements\n";
		}
		
		// The death HUD is released even when no scores were loaded.
		if(deathHudBehaviour!=null){
			deathHudBehaviour.SendMessage("MsgFacebookDone");
		}
	}
	
	/// <summary>
	/// Adds nine entries with scores from 10000 down by 33 each, so i=8 gets 9736; only the first
	/// is flagged as the player.
	/// </summary>
	void PutFakeScores()
	{
		for(int i=0;i<9;i++)
		{
			if(leaderBoard!=null){
				leaderBoard.PutFriend(""+(i+1)+" - Jogador Fake "+i,null,10000- (i*33),(i==0));
			}
		}
	}
	
	
	/// <summary>
	/// Any reply, success or not, ends the wait in ST_10_1_POSTING_SCORE.
	/// </summary>
	void PostScoreResponse(bool response)
	{
		res += "Post.ResponseEvt="+response+"\n";
		scoreReturned = true;
		scorePosted = response;
	}
	
	/// <summary>
	/// Runs for any opened session, whatever the current state, and forces ST_07_CONNECTED.
	/// </summary>
	private void EventLoginOk()
	{
		res+="EventLoginOk\n";
		if(Application.loadedLevelName.Equals("Settings_Uga")){
			_connectButton.SendMessage("MSGFaceIn");
		}
		newState = FaceBookStates.ST_07_CONNECTED;
	}
	
	/// <summary>
	/// Reacts only in End_Game_Uga. Other scenes stay in their current state, such as
	/// ST_07_WAIT_CONNECT.
	/// </summary>
	private void EventLoginFail(Prime31.P31Error err)
	{
		res+="EventLoginFAIL\n";
		if(Application.loadedLevelName.Equals("End_Game_Uga"))
		{
			if(_connectButton!=null){
				_connectButton.SendMessage("MSGFaceOut");
			}
			newState = FaceBookStates.ST_03_READ_FOR_TASK;
		}
		
	}
	
	private void EventMeOk(string str,object obj)
	{		
		res+="EventMeOk\n";
		// Forces the connected path the same way EventLoginOk does.
		newState = FaceBookStates.ST_07_CONNECTED;
	}
	
	private void MSGfacebokDialogCompleted()
	{
		res+="MSGfacebokDialogCompleted\n";
		// Restarts the leaderboard session check.
		newState = FaceBookStates.ST_02_INIT_LEADERBOARD;
	}
	
	
	private void MSGfacebokLoginError()
	{
		Debug.Log("Received MSGfacebokLoginError");
		res+="MSGfacebokLoginError\n";
		// Parks the machine in a state that does nothing until another newState arrives.
		newState = FaceBookStates.ST_07_NOT_CONNECTED;
	}
	
	// ---------------------------------------------
	// POST SCORE & INVITE FRIENDS BLOCK
	// ---------------------------------------------

	public void PostScoreToWall (int score) {

		// check if logged in 
		if (!loggedIn) {
			// After login, OnNextAction replays this action through SaveScore, not through the
			// wall dialog.
			tempScore = score;
			nextAction = NEXT_ACTION_POST_TO_WALL;
			Login ();
			return;
		}
		
		string urlLink = "http://www.gamesite.com";
		// "n0" adds group separators and no decimals, so 12345 becomes "12,345" in an English
		// culture.
		string title = "Beat my score of " + string.Format ("{0:n0}", score) + " pts in My Mobile Game!";
		string picture = string.Empty;
		string desc = "A caption for my game.";

		var parameters = new Dictionary<string, string> () {
			{"link", urlLink}, {"name", title}, {"picture", "www.void.com"}, {"caption", desc}
		};
		
		// The Facebook feed dialog gets the parameter set built above.
		FacebookAndroid.showDialog ("stream.publish", parameters);
	}
	public void Login () {

		// Resetting the best score lets the first SaveScore after login post any score of 0 or
		// more.
		_bestScore = -1;
		string[] permissions = { "publish_actions" };
		// Success arrives as sessionOpenedEvent, which EventLoginOk handles.
		FacebookAndroid.loginWithReadPermissions(permissions);

	}
	public void InvitePlayer(){
		var title = "Convide seus amigos para jogar!";
		var message = "Jogue Dino Rush (Android e IOS). Tente me vencer !";
		
		Dictionary<string, string> parameters = new Dictionary<string, string>();
                parameters["message"] = message;
                parameters["title"] = title;
		// Opens the Facebook request dialog for inviting friends.
		FacebookAndroid.showDialog ("apprequests", parameters);
	}

	
	
	// ---------------------------------------------
	// EXTERNAL CALLS FROM UGA	
	// ---------------------------------------------

	public void DoTaskLeaderBoardScene()
	{
		// Like the other external calls, this only sets newState; the work starts on the next
		// frame in SwitchState.
		newState = FaceBookStates.ST_04_DO_TASK_GET_SCORES;
	}
	
	public void DoTaskPostScore()
	{
		// firstTimeLogin makes the connection that follows this login run the end-game record
		// check and post a new record.
		newState = FaceBookStates.ST_04_DO_TASK_LOGIN;
		firstTimeLogin = true;

		LogEvents.LogLoginInFacebook();
	}
	
	public void DoTaskGetOutMyFace()
	{
		newState = FaceBookStates.ST_11_DISCONNECT_FB;
	}
	
	public void DoTaskInviteMoreFriends()
	{
		newState = FaceBookStates.ST_04_DO_TASK_INVITE_FRIENDS;
	}
	
	public void DoTaskLogIn()
	{
		
		newState = FaceBookStates.ST_04_DO_TASK_LOGIN;
			// The mission popup is hidden so it does not cover the login.
			MenuMissionPopUp miss =  FindObjectOfType(typeof(MenuMissionPopUp)) as MenuMissionPopUp;
				if(miss!=null){
					miss.gameObject.SetActive(false);
				}
		
		LogEvents.LogLoginInFacebook();
		
	}
	
	public void GetScoreBoardEndGame()
	{
		
	}
	
	public void GetScoreGameplay()
	{
	}
	
	
	public void PostScore(int newScore)
	{
		
	}
	
	public void CheckLikeOnFanpage()
	{
		
	}
	
	public void PostOnWall(string message)
	{
		
	}
	
	
	// ---------------------------------------------
	// BUILD IN SCENE_STATE HELPERS
	// ---------------------------------------------
	void OnLevelWasLoaded(int level)
	{
		// The debug logs start fresh for each scene.
		msg ="";
		res ="";
		
		// Forces the next score wait to depend on a new ScoresCallback.
		numberFriends = -1;
		// Unsubscribes here and subscribes again at the end, so the SDK handlers never stack up.
		OnDisable();
		
		if(Application.loadedLevelName.Equals("MainMenu")){
			if(trySendFormWhenPossible){
				res += "have FORM to post...\n";
			}
			// The form is sent only from MainMenu with a connection. When logged in, it waits
			// until the profile result has been loaded.
			if(internetConnection && trySendFormWhenPossible){
				if(loggedIn)
				{
					if(fbMeResult!=null){
						SendFormAssync();
					}
				}else{
					SendFormAssync();
				}
				
			}
		}
		
		// Restarts the machine so the next SwitchState takes the setup path for the loaded scene.
		currState = FaceBookStates.ST_00_IDDLE;
		newState = FaceBookStates.ST_00_LEVEL_LOADED;
		
		// MainMenu, Store and Loading keep the current connection flag. Other scenes freeze
		// SwitchState until the probe finishes.
		if(!Application.loadedLevelName.Equals("MainMenu") && !Application.loadedLevelName.Equals("Store") && !Application.loadedLevelName.Equals("Loading"))
		{
			CheckInternetConnection();
		}
		OnEnable();
	}
	
	public void SetGameplayBehaviour(FacebookGameplayBehavior fbgp)
	{
		fbGameplayBehaviour = fbgp;
	}
	
	private void CheckInternetConnection()
	{
		res+="Check Internet\n";
		// Set before the coroutine starts, so no state switch can slip in between.
		isCheckingInternet = true;
		StartCoroutine("CoroutineCheckConnection");
	}

	/// <summary>
	/// Treats any error from a Graph request for the page as offline and then unfreezes the state
	/// machine.
	/// </summary>
	IEnumerator CoroutineCheckConnection()
	{
		var url = "https://graph.facebook.com/" + PAGE_ID;
		var www = new WWW( url );
		yield return www;
		if(string.IsNullOrEmpty(www.error)){
			internetConnection = true;
		}else{
			internetConnection = false;
		}
		isCheckingInternet = false;
		
		res+="Internet="+internetConnection+"\n";
		
		www.Dispose();
		www = null;
	}

	public void EnableAssyncSendForm()
	{
		trySendFormWhenPossible = true;
	}


	private void SendFormAssync()
	{
		// Nothing is posted unless a stored payload exists.
		if(PlayerPrefs.HasKey("form_enc_sql_to_send")){
			StartCoroutine("CoroutinePostForm");
		}
	}

	
	/// <summary>
	/// Sends the stored payload as a form. A transport error or a body containing "ERROR" counts as
	/// failure and keeps the retry armed. Success clears trySendFormWhenPossible and the start
	/// marker, so Start no longer arms a retry.
	/// </summary>
	IEnumerator CoroutinePostForm()
	{		
		res +="BEGIN POST FORM...\n";

				
			string encSqlString = string.Empty;
			if(PlayerPrefs.HasKey("form_enc_sql_to_send")){
				encSqlString = PlayerPrefs.GetString("form_enc_sql_to_send");
			}
			
			
				WWWForm wForm = new WWWForm();
				wForm.AddField("YoUsr", "YOUR_POST_USER");
				wForm.AddField("YoPwd", "YOUR_POST_PASSWORD");
				wForm.AddField("Yosqlstring", encSqlString);

			// Random.Range with integers excludes the maximum, so the query value is 1 to 99999.
			WWW www = new WWW(fullURL+"?v="+Random.Range(1,100000), wForm);
				while(!www.isDone){
					yield return www;
				}

				if(www.error == null)
				{    
					if(www.text.Contains("ERROR"))
					{
						postOk= false;
						res +="POST FAIL: "+www.text+"\n";
					}
					else
					{
						postOk = true;
						trySendFormWhenPossible = false;
						PlayerPrefs.DeleteKey("form_begin_assync_send");
						res +="POST FORM OK\n";
					}
				}
				else
				{
					Debug.LogError("RETURN NOTHING FROM SERVER");
					Debug.LogError("POST ERROR: " + www.error);
					postOk= false;
					res +="POST FAIL: "+www.error+"\n";
				}

		www.Dispose();
		www = null;
	}



	/// <summary>
	/// Reloads the profile result, keeping the previous one when the response is null.
	/// </summary>
	public void GetMyPersonalData()
	{
		Facebook.instance.getMe(OnGetMyDataCallback);
	}

	void OnGetMyDataCallback(string error, FacebookMeResult response)
	{
		if(response!=null)
		{
			facebookMeResult = response;
		}
	}

	void OnGUI()
	{
	}
}
