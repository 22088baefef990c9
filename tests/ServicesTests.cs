/*
 * Checks the services around the game: free-star rewards, the offer wall, the questionnaire and
 * its upload, feedback mail, the review prompt, interstitial ads and analytics. The platform
 * plugins are fakes that record what they were asked to show, log, post or consume, and the tests
 * assert on those records and on the stars in PlayerPrefs. OpenFreeStars brings a new device to
 * the free-stars section that most reward tests start from.
 */
using UnityEngine;
using Xunit;

/// <summary>Free stars, the offer wall, the questionnaire, feedback, review, ads, analytics.</summary>
public class ServicesTests
{
	/// <summary>
	/// Every reward lands in totalStars, so it is read straight from PlayerPrefs.
	/// </summary>
	private static int Stars { get { return PlayerPrefs.GetInt("totalStars"); } }

	/// <summary>
	/// Each 0.1-second wait lets a tap's change settle before the next tap.
	/// </summary>
	private static void OpenFreeStars()
	{
		Device.NewDevice();
		Host.Tap("StoreButton");
		EngineHost.Run(0.1f);
		Host.Tap("GetCoinsButton");
		EngineHost.Run(0.1f);
	}

	[Fact]
	public void ALikeIsPaidOnceThreeSecondsAfterItsPageOpens()
	{
		OpenFreeStars();
		Assert.Equal("500", Host.Find("Free_Like").GetComponentInChildren<TextMesh>().text);
		// The page opens in a web view. Nothing is paid at 2.5 seconds and 500 stars are paid at
		// 3.5 seconds, so payment falls about three seconds after the tap.
		Host.Tap("Free_Like");
		Assert.Contains("web view: https://fanpage.example/pages/dino-game", EtceteraAndroid.shown);
		EngineHost.Run(2.5f);
		Assert.Equal(0, Stars);
		EngineHost.Run(1f);
		Assert.Equal(500, Stars);
		Assert.Contains("FreeMoneyFacebookLike", FlurryAndroid.logged);
		Assert.True(Host.Get<ItemFreeCoinBehaviour>("Free_Like").checkObject.activeSelf);

		// A second tap after the check mark shows pays nothing, however long it waits.
		Host.Tap("Free_Like");
		EngineHost.Run(3.5f);
		Assert.Equal(500, Stars);
	}

	[Fact]
	public void AFollowPaysAtOnceAndAPostAgainOnlyAfterItsHours()
	{
		OpenFreeStars();
		// A follow pays 200 at once and opens the profile URL. The second tap pays nothing.
		Host.Tap("Free_Twitter");
		Assert.Equal(200, Stars);
		Assert.Contains("FreeMoneyTwitterFollow", FlurryAndroid.logged);
		Assert.Contains("https://social.example/dinogame", EngineHost.OpenedUrls);
		Host.Tap("Free_Twitter");
		Assert.Equal(200, Stars);

		// A post opens a stream.publish dialog and pays 300 after the wait, making 200 + 300 =
		// 500. A repeat tap within the waiting time opens no dialog, so the list still holds one.
		Host.Tap("Free_Post");
		Assert.StartsWith("stream.publish: ", FacebookAndroid.dialogs[0]);
		EngineHost.Run(3.5f);
		Assert.Equal(500, Stars);
		Assert.Contains("FreeMoneyFacebookPost", FlurryAndroid.logged);
		Host.Tap("Free_Post");
		EngineHost.Run(3.5f);
		Assert.Equal(500, Stars);
		Assert.Single(FacebookAndroid.dialogs);

		// Storing a post time 25 hours back makes the post due again: 500 + 300 = 800.
		PlayerPrefs.SetString("PostFacebook", System.DateTime.Now.AddHours(-25).ToString());
		Host.Tap("Free_Post");
		EngineHost.Run(3.5f);
		Assert.Equal(800, Stars);
	}

	[Fact]
	public void AnInviteShowsFacebooksDialogAndIsPaidOnce()
	{
		OpenFreeStars();
		// Two taps give 100 stars and one apprequests dialog, so an invite is paid once.
		Host.Tap("Free_AddFriend");
		Host.Tap("Free_AddFriend");
		Assert.Equal(100, Stars);
		Assert.Single(FacebookAndroid.dialogs);
		Assert.StartsWith("apprequests: ", FacebookAndroid.dialogs[0]);
		Assert.Contains("FreeMoneyInviteFriend", FlurryAndroid.logged);
		Assert.True(Host.Get<ItemFreeCoinBehaviour>("Free_AddFriend").checkObject.activeSelf);
	}

	[Fact]
	public void TheOfferWallPaysAPositiveBalanceOnce()
	{
		OpenFreeStars();
		// The offer wall uses the configured placement ID and the device's unique identifier as
		// its user.
		Assert.Equal(AarkiStarter.placementID, new AarkiStarter.ConfigAarki().placementID);
		Assert.Equal(SystemInfo.deviceUniqueIdentifier, AarkiAndroid.userId);
		// With a zero balance, confirming the alert pays nothing and shows no "Info!" alert.
		Host.Tap("Free_Aarki");
		EtceteraAndroid.PressAlertButton("Ok");
		EngineHost.Run(0.2f);
		Assert.Equal(0, Stars);

		// A balance of 5 becomes 1000 stars, with a single "Info!" alert. The balance is then
		// reset to 0 so it cannot be paid again.
		AarkiAndroid.addToBalance(AarkiStarter.placementID, 5);
		Host.Tap("Free_Aarki");
		EtceteraAndroid.PressAlertButton("Ok");
		EngineHost.Run(0.2f);
		Assert.Equal(1000, Stars);
		Assert.Single(EtceteraAndroid.shown.FindAll(s => s.StartsWith("alert: Info!")));
		Assert.Equal(0, AarkiAndroid.balances[AarkiStarter.placementID]);
	}

	[Fact]
	public void OfflineTheFreeStarsSayTheyCanNotConnect()
	{
		OpenFreeStars();
		// With no network, each of the four taps shows the can-not-connect notice and pays
		// nothing.
		Application.internetReachability = NetworkReachability.NotReachable;
		Host.Tap("Free_Like");
		Host.Tap("Free_Twitter");
		Host.Tap("Free_Aarki");
		Host.Tap("Free_AddFriend");
		EngineHost.Run(3.5f);

		Assert.Equal(4, EtceteraAndroid.shown.FindAll(s => s == "alert: Notice: Can not connect...").Count);
		Assert.Equal(0, Stars);
	}

	[Fact]
	public void TheQuestionnairePopsAtItsStarsAndItsAnswersArePostedFromTheMainMenu()
	{
		Device.NewDevice();
		// 300 stars is enough to pop the questionnaire after a relaunch; the next test shows 299
		// is not.
		PlayerPrefs.SetInt("totalStars", 300);
		Device.Relaunch();
		Host.Tap("FormGo");
		Assert.Equal("Qestionaire", Application.loadedLevelName);
		EngineHost.Run(0.5f);
		// Choosing q2_c clears q2_a in the same question, and q1_a stays selected by default.
		Host.Tap("q2_c");
		Assert.True(Host.Get<FormRadioBehaviour>("q2_c").selected);
		Assert.False(Host.Get<FormRadioBehaviour>("q2_a").selected);
		Assert.True(Host.Get<FormRadioBehaviour>("q1_a").selected);

		// A tap on a disabled send button does nothing; only after MSGEnableButton does it sign
		// the form.
		Host.Find("SendForm").SendMessage("MSGDisableButton");
		Host.Tap("SendForm");
		Assert.False(ApplicationController.instance.SignedForm());
		Host.Find("SendForm").SendMessage("MSGEnableButton");
		Host.Tap("SendForm");
		Assert.True(ApplicationController.instance.SignedForm());
		// Answers are kept as a query string and sent from MainMenu URL-encoded in the Yosqlstring
		// field. After a successful post the pending key is removed.
		Assert.Equal("q1=q1_a&q2=q2_c&q3=q3_a", PlayerPrefs.GetString("form_enc_sql_to_send"));
		Assert.Contains("Form Ok facebook=False", FlurryAndroid.logged);
		Assert.Equal("MainMenu", Application.loadedLevelName);
		EngineHost.Run(0.5f);
		Assert.Single(Host.server.posts);
		Assert.Contains("Yosqlstring=q1%3Dq1_a%26q2%3Dq2_c%26q3%3Dq3_a", Host.server.posts[0]);
		Assert.False(PlayerPrefs.HasKey("form_begin_assync_send"));
	}

	[Fact]
	public void TheQuestionnaireCanWaitAndIsNotOfferedOnceSigned()
	{
		Device.NewDevice();
		PlayerPrefs.SetInt("totalStars", 299);
		Device.Relaunch();
		// At 299 stars no popup object exists at all.
		Assert.Null(Host.Find("WindowFormPopUp"));
		PlayerPrefs.SetInt("totalStars", 300);
		Device.Relaunch();
		// FormLater only hides the popup.
		Host.Tap("FormLater");
		Assert.False(Host.Find("WindowFormPopUp").activeSelf);

		Host.Tap("StoreButton");
		EngineHost.Run(0.1f);
		Host.Tap("GetCoinsButton");
		EngineHost.Run(0.1f);
		// Once signed, the Free_Formulary item stays in Store. Deleting signedForm lets it open
		// the questionnaire again.
		ApplicationController.instance.SignForm();
		Host.Tap("Free_Formulary");
		Assert.Equal("Store", Application.loadedLevelName);
		PlayerPrefs.DeleteKey("signedForm");
		Host.Tap("Free_Formulary");
		Assert.Equal("Qestionaire", Application.loadedLevelName);
	}

	[Fact]
	public void AFormTheServerRefusesIsKeptForLater()
	{
		Device.NewDevice();
		Application.LoadLevel("Qestionaire");
		EngineHost.Run(0.5f);
		// The finally block turns failing posts back off even if a tap throws, so later code in
		// this test sees a working server.
		Host.server.postFails = true;
		try
		{
			Host.Tap("SendForm");
			EngineHost.Run(0.5f);
		}
		finally
		{
			Host.server.postFails = false;
		}
		// After a refused post the pending-send key stays for a later try, and the fake server
		// records no post.
		Assert.True(PlayerPrefs.HasKey("form_begin_assync_send"));
		Assert.Empty(Host.server.posts);
	}

	[Fact]
	public void FeedbackIsMailedWithTheDeviceSignatureWhenLongEnough()
	{
		Device.NewDevice();
		Application.LoadLevel("Settings_Uga");
		EngineHost.Run(0.1f);
		SendFeedBackController feedback = Host.Get<SendFeedBackController>("Feedback");
		Host.Tap("FeedbackButton");
		// Opening feedback hides the settings toggles and shows the mail background.
		Assert.False(Host.Find("Toggle_music").activeSelf);
		Assert.True(feedback.bgMail.activeSelf);
		EngineHost.Frame(1 / 30f);

		// A 9-character text sends nothing and closes the window; the 19-character text below is
		// mailed.
		feedback.stringEmail = "too short";
		Host.Tap("SendMail");
		Assert.DoesNotContain(EtceteraAndroid.shown, s => s.StartsWith("mail"));
		Assert.True(Host.Find("Toggle_music").activeSelf);

		Host.Tap("FeedbackButton");
		feedback.stringEmail = "Great game, thanks!";
		EngineHost.Frame(1 / 30f);
		// CloseMail throws the typed text away.
		Host.Tap("CloseMail");
		Assert.Equal(string.Empty, feedback.stringEmail);
		Host.Tap("FeedbackButton");
		feedback.stringEmail = "Great game, thanks!";
		EngineHost.Frame(1 / 30f);
		Host.Tap("SendMail");
		string mail = EtceteraAndroid.shown.Find(s => s.StartsWith("mail"));
		// The mail is prefixed with "Feedback: ", carries the device model, and clears the window
		// and text once sent.
		Assert.StartsWith("mail to feedback@studio.example: Feedback: Great game, thanks!", mail);
		Assert.Contains(SystemInfo.deviceModel, mail);
		Assert.Contains("FeedbackSent", FlurryAndroid.logged);
		Assert.False(feedback.bgMail.activeSelf);
		Assert.Equal(string.Empty, feedback.stringEmail);
	}

	[Fact]
	public void TheReviewPromptShowsOnceUnlockedAndThenWaits()
	{
		Device.NewDevice();
		// ShowPrompt is false before unlocking. The first Unlock returns true and shows the prompt
		// once; after that both calls return false and no second prompt appears.
		Assert.False(AskForReview.ShowPrompt());
		Assert.True(AskForReview.Unlock());
		Assert.Single(EtceteraAndroid.shown.FindAll(s => s.StartsWith("review prompt")));
		Assert.False(AskForReview.Unlock());
		Assert.False(AskForReview.ShowPrompt());
		Assert.Single(EtceteraAndroid.shown.FindAll(s => s.StartsWith("review prompt")));
	}

	[Fact]
	public void AnInterstitialShowsAtTheMainMenuAfterEveryThirdDeathUnlessAdsWereRemoved()
	{
		Device.NewDevice();
		// The ad SDK is started and an interstitial cached as soon as the device starts.
		Assert.Equal(new[] { "init YOUR_CHARTBOOST_APP_ID", "cache interstitial" }, ChartboostAndroid.calls.ToArray());
		for (int i = 0; i < 3; i++)
		{
			// Visits to the menu without deaths show no ad.
			Application.LoadLevel("MainMenu");
			EngineHost.Run(0.1f);
		}
		Assert.DoesNotContain("show interstitial", ChartboostAndroid.calls);
		for (int i = 0; i < 3; i++)
		{
			Program.Play();
			EngineHost.Run(3.5f);
			SaveMeTests.Die();
			// With no totems, 6 seconds outlast the 5-second countdown, so each run ends. Only the
			// third death's menu visit (i == 2) shows the interstitial.
			EngineHost.Run(6f);
			Application.LoadLevel("MainMenu");
			EngineHost.Run(0.1f);
			Assert.Equal(i == 2, ChartboostAndroid.calls.Contains("show interstitial"));
		}
		Assert.Contains("ChartBoost ChartBoost=OnMainMenu", FlurryAndroid.logged);

		ChartboostAndroid.calls.Clear();
		// NoAds set to 1 stops both caching and showing.
		PlayerPrefs.SetInt("NoAds", 1);
		for (int i = 0; i < 3; i++)
		{
			Application.LoadLevel("MainMenu");
			EngineHost.Run(0.1f);
		}
		Assert.DoesNotContain(ChartboostAndroid.calls, c => c.Contains("interstitial"));
	}

	[Fact]
	public void AnalyticsStartWithThePlatformsKeyAndBucketTheirValues()
	{
		Device.NewDevice();
		// The first log opens a session with the platform's key.
		Assert.Equal("session YOUR_FLURRY_ANDROID_KEY", FlurryAndroid.logged[0]);
		LogEvents.logMoneyLevel(120, 75);
		// 120 falls in the 100 - 150 bucket and 75 in 50 - 100.
		Assert.Contains("MoneyLevel 100 - 150=50 - 100", FlurryAndroid.logged);
		// MakeValueDivisions(5000, 100, v) cuts 0..5000 into 100 steps of 50, so 4999 lands in
		// 4950 - 5000. 0, negatives and values above 5000 get their own labels.
		Assert.Equal("ZERO", LogEvents.MakeValueDivisions(5000, 100, 0));
		Assert.Equal("< ZERO", LogEvents.MakeValueDivisions(5000, 100, -1));
		Assert.Equal("> 5000", LogEvents.MakeValueDivisions(5000, 100, 5001));
		Assert.Equal("4950 - 5000", LogEvents.MakeValueDivisions(5000, 100, 4999));

		FlurryAndroid.logged.Clear();
		PlatformManager.instance.selectedCategory = Category.Debug;
		// In the Debug category a new analytics manager logs nothing, even a session, after a
		// frame.
		Add<FlurryManagerZalvedor>();
		EngineHost.Frame(1 / 30f);
		Assert.Empty(FlurryAndroid.logged);
	}

	/// <summary>
	/// Makes a GameObject named after the type and adds that component to it.
	/// </summary>
	private static T Add<T>() where T : Component, new()
	{
		return new GameObject(typeof(T).Name).AddComponent<T>();
	}
}
