/*
 * Exercises the menu scenes through the host. It covers settings toggles kept in PlayerPrefs,
 * character selection and its unlock, the missions window, the home carousel and counters, the
 * gift nests and prize draw, and Escape and back navigation. Device.NewDevice gives a fresh save
 * and Device.Relaunch starts again from the saved prefs, which is how tests show that a choice
 * outlives a restart. OpenGift loads the gift scene and returns its GiftScene, so a test can set
 * the draw chances before stepping the frame that shows the prize.
 */
using UnityEngine;
using Xunit;

/// <summary>Settings, characters and missions, eggs, navigation.</summary>
public class MenuTests
{
	private static bool Checked(string toggle)
	{
		// A toggle reads as on when its check object is active.
		return Host.Get<SetPlayerPrefsButton>(toggle).checkedObj.activeSelf;
	}

	[Fact]
	public void SettingsToggleWithTheirCheckAndTheRunFollowsThem()
	{
		Device.NewDevice();
		Application.LoadLevel("Settings_Uga");
		EngineHost.Run(0.1f);
		Assert.True(Checked("Toggle_music"));
		// All three toggles start checked; one tap each unchecks them.
		Host.Tap("Toggle_music");
		Host.Tap("Toggle_audio");
		Host.Tap("Toggle_qualidade");
		Assert.False(Checked("Toggle_music") || Checked("Toggle_audio") || Checked("Toggle_qualidade"));

		// After a relaunch the run follows the saved toggles: there is no SFX manager, music and
		// effects are muted, and with quality off the sky background stays inactive.
		Device.Relaunch();
		Assert.False(ApplicationController.instance.GetMusicOn());
		Program.Play();
		Assert.Null(Host.Find("AudioManager SFX"));
		Assert.True(Run.Audio.bgMusic.mute);
		Assert.True(Run.Audio.hit.mute && Run.Audio.thunder.mute);
		Assert.False(Run.Control.skyBg.activeSelf);
	}

	[Fact]
	public void TheBoyIsAlwaysPlayableAndTheGirlOnlyOnceHerMissionsAreDone()
	{
		Device.NewDevice();
		Assert.Equal("CaveMan", PlayerPrefs.GetString("char"));
		// A new save selects CaveMan. Tapping the locked girl opens the pop-up on character 0
		// instead of starting a run.
		Host.Tap("SelectCaveGirl");
		Assert.True(Host.Find("CharPopUp").activeSelf);
		Assert.Equal(0, Host.Get<CharSelectFrame>("CharSelectFrame").character);
		EngineHost.Frame(1 / 30f);
		Host.Tap("CloseButton");
		Assert.False(Host.Find("CharPopUp").activeSelf);

		// With a Facebook login, a signed form and 301 stars, the girl unlocks, her lock hides and
		// the unlock is logged.
		FacebookAndroid.loginWithReadPermissions(new string[] { "email" });
		ApplicationController.instance.SignForm();
		ApplicationController.instance.SetTotalStars(301);
		EngineHost.Run(0.1f);
		Assert.True(ApplicationController.instance.UnlockedGirl());
		Assert.False(Host.Get<SelectCharButton>("SelectCaveGirl").lockChar.activeSelf);
		Assert.Contains("Unlocked Girl", FlurryAndroid.logged);

		PlayerPrefs.SetInt("Policy", 1);
		Host.Tap("SelectCaveGirl");
		Assert.Equal("GameScene", Application.loadedLevelName);
		// Playing as the girl hides the first character model, and once the intro runs only the
		// girl's scream has played.
		Assert.Contains("Play With Girl", FlurryAndroid.logged);
		Assert.True(Run.Player.selectedCharacter.CompareTag("CaveGirl"));
		Assert.False(Run.Player.chars[0].activeSelf);
		EngineHost.Run(1.1f);
		Assert.NotEmpty(Run.Audio.screamGirl.played);
		Assert.Empty(Run.Audio.screamMan.played);
	}

	[Fact]
	public void TheMissionsPopUpShowsTheMissionsDone()
	{
		Device.NewDevice();
		Assert.False(Host.Find("MissionsWindow").activeSelf);
		Host.Tap("MissionsButton");
		EngineHost.Run(0.1f);
		Assert.True(Host.Find("MissionsWindow").activeSelf);
		// The form check stays hidden until SignForm, the coins check stays hidden with no coins
		// mission done, and a second tap on the button closes the window.
		Assert.False(Host.Find("CheckForm").activeSelf);

		ApplicationController.instance.SignForm();
		EngineHost.Run(0.1f);
		Assert.True(Host.Find("CheckForm").activeSelf);
		Assert.False(Host.Find("CheckCoins").activeSelf);
		Host.Tap("MissionsButton");
		EngineHost.Run(0.1f);
		Assert.False(Host.Find("MissionsWindow").activeSelf);
	}

	[Fact]
	public void TheCarouselShowsTheCountersAndTurnsWithItsArrows()
	{
		Device.NewDevice();
		PlayerPrefs.SetInt("Record", 1234);
		PlayerPrefs.SetInt("totalStars", 567);
		PlayerPrefs.SetInt("specialCoin", 8);
		// The counters are read at launch, so the prefs are written before relaunching.
		Device.Relaunch();
		Assert.Equal("1234", Host.Get<TextMesh>("RecordCount").text);
		Assert.Equal("567", Host.Get<TextMesh>("StarsCount").text);
		Assert.Equal("8", Host.Get<TextMesh>("TotemsCount").text);

		GameCharactersSelect carousel = Host.Get<GameCharactersSelect>("Carousel");
		Assert.Equal(carousel.chars[0], carousel.charFocused);
		// From chars[0] the right arrow focuses chars[2], which after 0.5 s sits at the centre
		// showing its lock on a new save. The left arrow returns to chars[0].
		Host.Tap("CarouselRight");
		EngineHost.Run(0.5f);
		Assert.Equal(carousel.chars[2], carousel.charFocused);
		Assert.True(Vector3.Distance(Vector3.zero, carousel.chars[2].transform.localPosition) < 0.02f);
		Assert.True(carousel.chars[2].lockedObj.activeSelf);
		Host.Tap("CarouselLeft");
		Assert.Equal(carousel.chars[0], carousel.charFocused);

		// RowNext slides CharRow to x -50 and sets atChar to 1. Two RowBack taps end at 0, not
		// below it.
		Host.Tap("RowNext");
		EngineHost.Run(3f);
		Assert.InRange(Host.Find("CharRow").transform.localPosition.x, -50.01f, -49.99f);
		Assert.Equal(1, Host.Get<ChangeCharButton>("RowBack").atChar);
		Host.Tap("RowBack");
		Host.Tap("RowBack");
		Assert.Equal(0, Host.Get<ChangeCharButton>("RowNext").atChar);
	}

	[Fact]
	public void AGiftFillsANestThatHatchesIntoAPrize()
	{
		Device.NewDevice();
		PlayerPrefs.SetInt("Policy", 1);
		ApplicationController app = ApplicationController.instance;
		// Equal minimum and maximum fix the egg timer at 10, so after 0.1 s the nest shows 10:00
		// or 9:59 depending on rounding.
		app.minTimeToOpenEgg = 10;
		app.maxTimeToOpenEgg = 10;
		app.IncGiftCount();
		EngineHost.Run(0.1f);
		// One gift fills Nest1 while Nest0 and Nest2 stay locked. Tapping an egg that is still
		// counting keeps the main menu.
		Assert.True(Host.Find("Nest0").GetComponent<NestBehaviour>().lockedObj.activeSelf);
		Assert.True(Host.Get<NestBehaviour>("Nest2").lockedObj.activeSelf);
		Assert.True(Host.Get<NestBehaviour>("Nest1").eggObj.activeSelf);
		Assert.Contains(Host.Get<NestBehaviour>("Nest1").timeText.text, new[] { "9:59", "10:00" });
		Host.Tap("Nest1");
		Assert.Equal("MainMenu", Application.loadedLevelName);

		// After OpenEgg(1), a gift with a zero timer makes Nest1 ready at once. Tapping it loads
		// the gift scene, takes the gift count to 0 and leaves the nest free.
		ApplicationController.OpenEgg(1);
		app.minTimeToOpenEgg = 0;
		app.maxTimeToOpenEgg = 0;
		app.IncGiftCount();
		EngineHost.Run(0.1f);
		Assert.True(Host.Get<NestBehaviour>("Nest1").readyObj.activeSelf);
		Host.Tap("Nest1");
		Assert.Equal("GiftScene", Application.loadedLevelName);
		Assert.Equal(0, app.GetGiftCount());
		Assert.True(ApplicationController.IsFreeNest(1));

		EngineHost.Frame(1 / 30f);
		Assert.NotEqual(string.Empty, Host.Get<TextMesh>("Prize").text);
		Assert.Contains("Eggs Openeds", FlurryAndroid.logged);
		Assert.False(Host.Get<MeshRenderer>("Prize").enabled);
		// SpeedUp triples the time scale until the reveal about a second later. The reveal
		// restores 1, shows the prize and offers continue in place of the speed-up area.
		Host.Tap("SpeedUp");
		Assert.Equal(3f, Time.timeScale);
		EngineHost.Run(1.1f);
		Assert.Equal(1f, Time.timeScale);
		Assert.True(Host.Get<MeshRenderer>("Prize").enabled);
		Assert.True(Host.Find("TouchToContinue").activeSelf);
		Assert.False(Host.Find("SpeedUpArea").activeSelf);
		EngineHost.Frame(1 / 30f);
		Host.Tap("TouchToContinue");
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	private static GiftScene OpenGift()
	{
		Application.LoadLevel("GiftScene");
		return Host.Get<GiftScene>("GiftScene");
	}

	[Fact]
	public void TheDrawPassesOverOwnedDinosAndFullThunder()
	{
		Device.NewDevice();
		// Every dino but the last is owned and thunder is at 100. With all chances at 1, the draw
		// gives the big gold prize of 500 to 1000 stars, thunder stays at 100 and the number of
		// owned dinos is unchanged.
		for (int i = 0; i < Scenes.Dinos - 1; i++) ApplicationController.instance.CollectDino(i);
		ApplicationController.instance.SetRaioPowerUp(100);
		GiftScene gift = OpenGift();
		gift.dinoProb = 1;
		gift.thunderProb = 1;
		gift.bigGoldProb = 1;
		EngineHost.Frame(1 / 30f);

		Assert.True(gift.bigGold.activeSelf);
		Assert.InRange(ApplicationController.instance.GetTotalStars(), 500, 1000);
		Assert.Equal(100, ApplicationController.instance.GetRaioPowerUp());
		Assert.Equal(Scenes.Dinos - 1, System.Array.FindAll(gift.dinos, d => ApplicationController.instance.HaveDino(System.Array.IndexOf(gift.dinos, d))).Length);
	}

	[Fact]
	public void ADrawnDinoIsOneNotOwnedAndTheSpecialOneShowsOnce()
	{
		Device.NewDevice();
		// Among the regular dinos only 3 is missing, so a forced dino draw gives 3 and labels it.
		for (int i = 0; i < Scenes.Dinos - 1; i++) if (i != 3) ApplicationController.instance.CollectDino(i);
		GiftScene gift = OpenGift();
		gift.dinoProb = 1;
		EngineHost.Frame(1 / 30f);
		Assert.True(gift.dinos[3].activeSelf);
		Assert.True(ApplicationController.instance.HaveDino(3));
		Assert.Equal("Dino 3", gift.texto.text);

		// With the special dino owned, a default draw shows it on the gold egg top whose
		// _SecondTex offset scrolls. Forcing the dino chance to 0 hides it and stops the
		// scrolling.
		ApplicationController.instance.CollectDino(gift.specialDinoID);
		gift = OpenGift();
		EngineHost.Frame(1 / 30f);
		Assert.True(gift.dinos[gift.specialDinoID].activeSelf);
		Assert.Equal(gift.eggGold, gift.eggTop.renderer.material);
		Assert.True(gift.goldOffset.enabled);
		EngineHost.Run(0.5f);
		Assert.True(gift.eggTop.renderer.material.GetTextureOffset("_SecondTex").x > 0);

		gift = OpenGift();
		gift.dinoProb = 0;
		EngineHost.Frame(1 / 30f);
		Assert.False(gift.dinos[gift.specialDinoID].activeSelf);
		Assert.False(gift.goldOffset.enabled);
	}

	[Fact]
	public void EscapeGoesBackOrQuitsAndButtonsReachTheirTargets()
	{
		Device.NewDevice();
		Host.Tap("StoreButton");
		EngineHost.Run(0.1f);
		Host.Find("Tab_characters").GetComponent<TouchScript.Gestures.PressGesture>().Tap();
		Assert.Equal("characters", Host.Get<PlayMakerFSM>("StoreMenu").ActiveStateName);

		// Escape leaves the store for the main menu, and Escape on the main menu requests quit.
		// Back leaves the end and gift screens, and leaving the gift screen after a speed-up
		// resets the time scale to 1.
		EngineHost.KeysDown.Add(KeyCode.Escape);
		EngineHost.Frame(1 / 30f);
		Assert.Equal("MainMenu", Application.loadedLevelName);
		EngineHost.Run(0.1f);
		EngineHost.KeysDown.Add(KeyCode.Escape);
		EngineHost.Frame(1 / 30f);
		Assert.True(EngineHost.QuitRequested);
		Application.LoadLevel("End_Game_Uga");
		EngineHost.Run(0.1f);
		Host.Back();
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Application.LoadLevel("GiftScene");
		EngineHost.Run(0.1f);
		Host.Tap("SpeedUp");
		Host.Back();
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.Equal(1f, Time.timeScale);

		// A bare button whose message has no receiver logs no error by default and exactly one
		// once isRequireReceiver is set.
		GameObject lone = Scenes.Button("Lone");
		ButtonSendMessage button = lone.AddComponent<ButtonSendMessage>();
		button.buttonMesh = lone.transform.GetComponentInChildren<MeshRenderer>();
		button.buttonUp = button.buttonDown = Scenes.Blank();
		button.messageToSend = "MSGNobodyListens";
		button.isMessageUp = false;
		EngineHost.Frame(1 / 30f);
		Host.Tap("Lone");
		Assert.Empty(EngineHost.Errors);
		button.isRequireReceiver = true;
		Host.Tap("Lone");
		Assert.Single(EngineHost.Errors);
	}
}
