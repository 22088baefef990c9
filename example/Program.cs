using System;
using System.IO;
using UnityEngine;

/// <summary>
/// The start: launches the game on a new device and plays a session as a player would: the store,
/// the privacy policy agreed, one run printed a line a second, the record and end screens, the
/// main menu again, the leaderboard and the settings.
/// </summary>
public static class Program
{
	public static int Main(string[] args)
	{
		string prefs = args.Length > 0 ? args[0] : Path.Combine(Path.GetTempPath(), "runner-example.prefs");
		Host.NewDevice(prefs);
		bool ended = Session();
		Application.Quit();
		Host.server.Dispose();
		return ended ? 0 : 1;
	}

	/// <summary>The session, from the main menu after a launch; true when the run ended.</summary>
	public static bool Session()
	{
		EngineHost.Run(1);
		Host.Tap("StoreButton");
		EngineHost.Run(1);
		Host.Back();
		EngineHost.Run(1);

		Play();
		PlayRun();
		EngineHost.Run(1);

		ApplicationController app = ApplicationController.instance;
		Console.WriteLine("run over: scene " + Application.loadedLevelName + ", match points " + app.GetMatchPoints()
			+ ", match stars " + app.GetMatchCoins() + ", total stars " + app.GetTotalStars() + ", record " + app.GetRecord());
		bool ended = Application.loadedLevelName != "GameScene";
		foreach (string button in new string[] { "ContinueButton", "MenuButton", "LeaderboardButton", null, "SettingsButton", null })
		{
			if (button == null) Host.Back();
			else Host.Tap(button);
			EngineHost.Run(1);
		}
		Console.WriteLine("session over: scene " + Application.loadedLevelName + ", " + Host.Count<ApplicationController>() + " ApplicationController, "
			+ Host.Count<FacebookController>() + " FacebookController, " + Host.Count<AskForReview>() + " AskForReview, errors " + EngineHost.Errors.Count);
		return ended;
	}

	/// <summary>Play from the main menu, agreeing to the privacy policy when it is asked.</summary>
	public static void Play()
	{
		Host.Tap("PlayButton");
		EngineHost.Run(0.2f);
		if (EtceteraAndroid.alertButtons.Contains("Li e Concordo"))
		{
			Console.WriteLine("[player] agrees to the privacy policy");
			EtceteraAndroid.PressAlertButton("Li e Concordo");
		}
		EngineHost.Run(0.2f);
	}

	/// <summary>Frames of a run, with a swipe every few seconds, until the end scene loads.</summary>
	public static void PlayRun()
	{
		string[] swipes = { "swipe_right", "swipe_up", "swipe_left", "swipe_left", "swipe_down", "swipe_right" };
		int second = 0;
		for (int frame = 0; Application.loadedLevelName == "GameScene" && frame < 30 * 300; frame++)
		{
			EngineHost.Frame(1f / 30f);
			if (Application.loadedLevelName != "GameScene" || frame % 30 != 29) continue;
			second++;
			if (second % 3 == 0) Graphs.Swipe(swipes[second / 3 % swipes.Length]);
			GameControl control = Host.Get<GameControl>("GameControl");
			PlayerBehaviour player = Host.Get<PlayerBehaviour>("Player");
			Console.WriteLine("t=" + second + "s speed=" + control.actualSpeed.ToString("F1") + " points=" + control.points
				+ " stars=" + player.coinsCount + " life=" + player.life + " lane=" + player.transform.localPosition.x.ToString("F1"));
		}
	}
}
