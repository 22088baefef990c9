/*
 * Drives the game from the main menu as a player would. Each test checks the loaded scene, saved
 * prefs, shown alerts, opened links and logged errors. Each test starts from a fresh device, and
 * Program.Play, Program.PlayRun and Program.Session stand in for whole stretches of play.
 */
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void ConsentAndPlayLeadThroughARunToTheEndScene()
	{
		Device.NewDevice();
		Program.Play();
		Assert.Equal("GameScene", Application.loadedLevelName);
		Assert.Equal(1, PlayerPrefs.GetInt("Policy"));
		Assert.True(Host.Get<AudioSource>("AudioManager SFX").isPlaying);

		Program.PlayRun();

		Assert.Equal("NewHighscore", Application.loadedLevelName);
		int points = PlayerPrefs.GetInt("matchPoints");
		Assert.True(points > 0);
		// On a new device the first run's points are also the record, and the stars total equals
		// that run's coins.
		Assert.Equal(points, PlayerPrefs.GetInt("Record"));
		Assert.Equal(PlayerPrefs.GetInt("matchCoins"), PlayerPrefs.GetInt("totalStars"));
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void ASessionThroughEveryScreenKeepsOneOfEachControllerAndLogsNoError()
	{
		Device.NewDevice();
		Assert.True(Program.Session());
		Assert.Equal("MainMenu", Application.loadedLevelName);
		// Going through every screen and back must leave exactly one of each of these controllers.
		Assert.Equal(1, Host.Count<ApplicationController>());
		Assert.Equal(1, Host.Count<FacebookController>());
		Assert.Equal(1, Host.Count<AskForReview>());
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void ASecondLaunchReadsThePrefsBackAndPlaysWithoutTheAlert()
	{
		Device.NewDevice();
		Program.Play();
		Device.Relaunch();
		// Alerts from the first launch are cleared, so only what follows the tap after the
		// relaunch is checked.
		EtceteraAndroid.shown.Clear();

		Host.Tap("PlayButton");
		EngineHost.Run(0.2f);

		// No alert appears because the consent given on the first launch was read back from the
		// prefs.
		Assert.Empty(EtceteraAndroid.shown);
		Assert.Equal("GameScene", Application.loadedLevelName);
	}

	[Fact]
	public void RefusingConsentOpensThePolicyAndDoesNotPlay()
	{
		Device.NewDevice();
		Host.Tap("PlayButton");
		EngineHost.Run(0.2f);

		EtceteraAndroid.PressAlertButton("Ler política");
		EngineHost.Run(0.2f);

		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.Equal(0, PlayerPrefs.GetInt("Policy"));
		Assert.Single(EngineHost.OpenedUrls);

		// After the refusal, agreeing following a tap on the settings button opens Settings_Uga
		// rather than the game.
		Host.Tap("SettingsButton");
		EtceteraAndroid.PressAlertButton("Li e Concordo");
		EngineHost.Run(0.2f);
		Assert.Equal("Settings_Uga", Application.loadedLevelName);
	}
}
