/*
 * Drives the Facebook flow end to end through the scene host. Each test starts from
 * Device.NewDevice, seeds the Facebook.instance fake with users and scores, taps scene buttons and
 * advances engine time with EngineHost.Run. It then checks FacebookController state, on-screen
 * TextMesh labels, and the scores and dialogs the fakes recorded. Friends, LogIn, Load and Rows
 * write to or read from static fakes (Facebook.instance, FacebookAndroid, Host.server), so order
 * matters: friends must be seeded before the login or scene load that should list them or post
 * over them. The last test uses FacebookRanking directly with no scene.
 */
using System.Collections.Generic;
using Prime31;
using UnityEngine;
using Xunit;

/// <summary>Facebook login and logout, the record, the friends' leaderboard.</summary>
public class FacebookTests
{
	/// <summary>
	/// Looked up again on every access, so a scene load between steps still yields whatever
	/// controller is current at that moment.
	/// </summary>
	private static FacebookController Fb { get { return Host.Get<FacebookController>("FacebookController"); } }

	/// <summary>Me and two friends with their scores and pictures.</summary>
	private static void Friends(int mine)
	{
		Facebook.instance.meId = "1";
		Facebook.instance.users["1"] = "Ana Silva";
		Facebook.instance.users["2"] = "Bruno Costa";
		Facebook.instance.users["3"] = "Carla Dias";
		if (mine > 0) Facebook.instance.scores["1"] = mine;
		Facebook.instance.scores["2"] = 400;
		Facebook.instance.scores["3"] = 150;
		Host.server.pictures.Add("2");
	}

	private static void LogIn()
	{
		Host.Tap("FacebookButton");
		// Gives the login 0.2 seconds of engine time before callers assert on its outcome.
		EngineHost.Run(0.2f);
	}

	private static void Load(string scene)
	{
		Application.LoadLevel(scene);
		// Half a second lets the new scene's start-up run before the caller looks objects up by
		// name.
		EngineHost.Run(0.5f);
	}

	private static List<UserRecordFrame> Rows()
	{
		// Keeps the order GetComponentsInChildren returns, and the assertions on rows[0], rows[1]
		// and rows[2] rely on that order matching rank.
		return new List<UserRecordFrame>(Host.Find("LeaderBoard").GetComponentsInChildren<UserRecordFrame>());
	}

	[Fact]
	public void TheMainMenuButtonLogsInAndClosesTheMissions()
	{
		Device.NewDevice();
		LogIn();

		// A login from the main menu also completes the Facebook mission, hides the missions
		// panel, logs the event and leaves the controller in ST_03_READ_FOR_TASK.
		Assert.True(Fb.loggedIn);
		Assert.True(ApplicationController.instance.CompletedMissionFacebook());
		Assert.Equal(FaceBookStates.ST_03_READ_FOR_TASK, Fb.state);
		Assert.False(Host.Find("Missions").activeSelf);
		Assert.Contains("Login Facebook", FlurryAndroid.logged);
	}

	[Fact]
	public void TheSettingsButtonLogsOutAndKeepsItsLabelWhenALoginFails()
	{
		Device.NewDevice();
		LogIn();
		Load("Settings_Uga");
		// Once logged in, the settings button shows the logout label. Tapping it logs out and
		// brings back the connect label.
		Assert.Equal("Sair do Facebook", Host.Get<TextMesh>("Message").text);

		Host.Tap("ConnectFacebook");
		EngineHost.Run(2.2f);
		Assert.False(Fb.loggedIn);
		Assert.Equal("Conectar no Facebook", Host.Get<TextMesh>("Message").text);

		Load("Settings_Uga");
		// With the fake set to fail logins, a tap must leave the connect label as it was.
		FacebookAndroid.loginFails = true;
		Host.Tap("ConnectFacebook");
		EngineHost.Run(2.2f);
		Assert.Equal("Conectar no Facebook", Host.Get<TextMesh>("Message").text);
	}

	[Fact]
	public void ARecordIsPostedAndTheFriendsAreListedOnTheEndScreen()
	{
		Device.NewDevice();
		Friends(100);
		LogIn();
		// Saved match points of 300 beat my seeded 100, so the end screen posts 300 and the
		// session gains publish_actions.
		PlayerPrefs.SetInt("matchPoints", 300);
		Load("End_Game_Uga");
		EngineHost.Run(0.5f);

		Assert.Equal(300, Facebook.instance.scores["1"]);
		Assert.Contains("publish_actions", FacebookAndroid.getSessionPermissions());
		List<UserRecordFrame> rows = Rows();
		// Three rows ranked by score: friend 2 with 400 first, me with 300 second and marked, and
		// friend 3 with 150 last. Labels are rank, dash and first name. Each row sits 8 below the
		// previous one, so the third is at y -16.
		Assert.Equal(3, rows.Count);
		Assert.Equal("1 - Bruno", rows[0].nameText.text);
		Assert.Equal("2 - Ana", rows[1].nameText.text);
		Assert.True(rows[1].meMark.activeSelf);
		Assert.Equal("150", rows[2].recordText.text);
		Assert.Equal(64, rows[0].photo.material.mainTexture.width);
		Assert.Equal(Fb.faceNotFound, rows[2].photo.material.mainTexture);
		Assert.Equal(-8f * 2, rows[2].transform.localPosition.y);
		Assert.False(Host.Find("WaitingFacebook").activeSelf);
		Assert.Equal("Convide seus amigos", Host.Get<TextMesh>("Message").text);
	}

	[Fact]
	public void AFirstLoginOnTheEndScreenPostsTheRecordOnceAllowedToPublish()
	{
		Device.NewDevice();
		// Friends(0) leaves my score absent, so the 300 found after connecting on the end screen
		// can only come from the post made after login.
		Friends(0);
		PlayerPrefs.SetInt("matchPoints", 300);
		Load("End_Game_Uga");
		Host.Tap("ConnectFacebook");
		EngineHost.Run(1f);

		Assert.Equal(300, Facebook.instance.scores["1"]);
		// Errors collects engine errors; empty means the post that follows the granted permission
		// threw nothing.
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void AScoreSavedWhileLoggedOutIsTheOnePostedOnceAllowed()
	{
		Device.NewDevice();
		Friends(0);
		// The 500 is saved while logged out and is still the value posted once RequestPermissions
		// runs.
		Fb.SaveScore(500);
		EngineHost.Run(0.2f);
		Fb.RequestPermissions();
		EngineHost.Run(0.2f);

		Assert.Equal(500, Facebook.instance.scores["1"]);
	}

	[Fact]
	public void AFailedScoresRequestEndsInTheErrorState()
	{
		Device.NewDevice();
		Friends(100);
		Load("leaderboard");
		Host.Tap("ConnectFacebook");
		// Steps at most 30 frames until the controller reaches ST_09_GET_ME_OK. Logging the fake
		// out at that moment makes the scores request that follows fail.
		for (int i = 0; i < 30 && Fb.state != FaceBookStates.ST_09_GET_ME_OK; i++) EngineHost.Frame(1f / 30f);
		FacebookAndroid.logout();
		EngineHost.Run(0.5f);

		Assert.Equal(FaceBookStates.ERR_03_GENERAL_ERROR, Fb.state);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void AFailedLoginOnTheEndScreenLeavesTheButtonToConnect()
	{
		Device.NewDevice();
		Load("End_Game_Uga");
		// Before any login the end screen shows no waiting indicator and offers to connect.
		Assert.False(Host.Find("WaitingFacebook").activeSelf);
		Assert.Equal("Conectar no Facebook", Host.Get<TextMesh>("Message").text);
		FacebookAndroid.loginFails = true;
		Host.Tap("ConnectFacebook");
		EngineHost.Run(2.2f);

		Assert.False(Fb.loggedIn);
		// A failed login returns the controller to ST_03_READ_FOR_TASK, so the button can be
		// tapped again.
		Assert.Equal(FaceBookStates.ST_03_READ_FOR_TASK, Fb.state);
		Assert.Equal("Conectar no Facebook", Host.Get<TextMesh>("Message").text);
	}

	[Fact]
	public void InARunTheNextFriendAboveIsTheOneToBeat()
	{
		Device.NewDevice();
		Friends(100);
		LogIn();
		// The 3.5 seconds cover the intro before the friend HUD shows. With my score at 100, the
		// friend to beat is the one with 150.
		Program.Play();
		Run.QuietTrack();
		EngineHost.Run(3.5f);
		Assert.True(Host.Find("FriendHud").activeSelf);
		Assert.Equal("150", Host.Get<TextMesh>("FriendPoints").text);

		// Passing 150 with 200 points moves the target to the next friend up, 400, whose picture
		// exists. tempPoints then holds a value above my current points.
		Run.Control.points = 200;
		EngineHost.Run(0.2f);
		Assert.Equal(FaceBookStates.ST_08_INGAME_CHECK_BEAT_PLAYER, Fb.state);
		Assert.True(Fb.tempPoints > 200);
		Assert.Equal("400", Host.Get<TextMesh>("FriendPoints").text);
		Assert.Equal(64, Host.Get<MeshRenderer>("FriendFace").material.mainTexture.width);
	}

	[Fact]
	public void TheLeaderboardConnectsThenInvitesAndARecordGoesToTheWall()
	{
		Device.NewDevice();
		Friends(0);
		Load("leaderboard");
		// Without a login the leaderboard waits in ST_03_READ_FOR_TASK. After connecting with my
		// score unset, two rows are listed.
		Assert.Equal(FaceBookStates.ST_03_READ_FOR_TASK, Fb.state);
		Host.Tap("ConnectFacebook");
		EngineHost.Run(0.5f);
		Assert.True(Fb.loggedIn);
		Assert.Equal(2, Rows().Count);

		EngineHost.Run(2f);
		// Once logged in, the same button opens the invite dialog, which the fake records in its
		// dialogs list.
		Host.Tap("ConnectFacebook");
		EngineHost.Run(0.1f);
		Assert.StartsWith("apprequests: ", FacebookAndroid.dialogs[0]);

		Fb.PostScoreToWall(1234);
		Assert.StartsWith("stream.publish: ", FacebookAndroid.dialogs[1]);
		// The wall post formats the score with a thousands separator: 1234 becomes 1,234.
		Assert.Contains("1,234", FacebookAndroid.dialogs[1]);
		// Posting after the fake has logged out ends with loggedIn true again.
		FacebookAndroid.logout();
		Fb.PostScoreToWall(1234);
		EngineHost.Run(0.1f);
		Assert.True(Fb.loggedIn);
	}

	[Fact]
	public void OffMobileTheLeaderboardShowsNineFakeRows()
	{
		// Application.platform is static, so it is restored in finally to keep later tests on
		// Android even if the load throws.
		Application.platform = RuntimePlatform.WindowsEditor;
		try
		{
			Device.NewDevice();
			Assert.Equal(PlatformTarget.EDITOR, PlatformManager.getPlatformTarget());
			Load("leaderboard");
		}
		finally
		{
			Application.platform = RuntimePlatform.Android;
		}
		// Off mobile the leaderboard lists nine fake players, marks the first as me and reaches
		// ST_99_TASK_DONE with no login.
		Assert.Equal(9, Rows().Count);
		Assert.Equal("1 - Jogador Fake 0", Rows()[0].nameText.text);
		Assert.True(Rows()[0].meMark.activeSelf);
		Assert.Equal(FaceBookStates.ST_99_TASK_DONE, Fb.state);
	}

	[Fact]
	public void WithoutInternetTheButtonSaysSoAndTheEndScreenDoesNotWait()
	{
		Device.NewDevice();
		// With no reachability the controller enters ERR_01_NO_INTERNET_CONNECTION on load and the
		// end screen does not wait. Neither the leaderboard button nor the main menu button logs
		// in.
		Application.internetReachability = NetworkReachability.NotReachable;
		Load("End_Game_Uga");

		Assert.Equal(FaceBookStates.ERR_01_NO_INTERNET_CONNECTION, Fb.state);
		Assert.False(Host.Find("WaitingFacebook").activeSelf);
		Load("leaderboard");
		Assert.Equal(FaceBookStates.ERR_01_NO_INTERNET_CONNECTION, Fb.state);
		Assert.Equal("Internet não disponível", Host.Get<TextMesh>("Message").text);
		Host.Tap("ConnectFacebook");
		EngineHost.Run(0.2f);
		Assert.False(Fb.loggedIn);
		Load("MainMenu");
		LogIn();
		Assert.False(Fb.loggedIn);
	}

	[Fact]
	public void TheFriendToBeatIsTheLowestScoreAboveMine()
	{
		// FacebookRanking targets the lowest score strictly above mine. From 100 the candidates
		// are 150, 300 and 500, so it picks b with 150.
		Dictionary<string, FacebookPlayer> friends = new Dictionary<string, FacebookPlayer>();
		friends["me"] = new FacebookPlayer("me", "Ana", 100, null);
		friends["a"] = new FacebookPlayer("a", "Bia", 300, null);
		friends["b"] = new FacebookPlayer("b", "Caio", 150, null);
		friends["c"] = new FacebookPlayer("c", "Duda", 50, null);
		friends["d"] = new FacebookPlayer("d", "Edu", 500, null);
		FacebookRanking ranking = new FacebookRanking("me", friends);
		Assert.Equal("b", ranking.GetNextPlayerByScore().id);
		Assert.Equal(150, ranking.scoreToBeat);

		// An equal score of 150 returns false. 350 returns true and moves the target past 300 to
		// 500. 600 is above everyone, so it returns false and there is no next player.
		Assert.False(ranking.UpdateMyScore(150));
		Assert.True(ranking.UpdateMyScore(350));
		Assert.Equal(500, ranking.scoreToBeat);
		Assert.False(ranking.UpdateMyScore(600));
		Assert.Null(ranking.GetNextPlayerByScore());

		// With no entry for me, the target starts from the lowest score, c with 50. Reaching 60
		// passes it, and the next target is 150.
		friends.Remove("me");
		ranking = new FacebookRanking("me", friends);
		Assert.Equal("c", ranking.GetNextPlayerByScore().id);
		Assert.True(ranking.UpdateMyScore(60));
		Assert.Equal(150, ranking.scoreToBeat);
	}
}
