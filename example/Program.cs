using System;
using System.IO;
using UnityEngine;

/// <summary>
/// The start: launches the game on a new device, agrees to the privacy policy, plays one run from
/// the main menu to the end screen and prints it, a line a second.
/// </summary>
public static class Program
{
	public static int Main(string[] args)
	{
		string prefs = args.Length > 0 ? args[0] : Path.Combine(Path.GetTempPath(), "runner-example.prefs");
		Host.NewDevice(prefs);
		EngineHost.Run(1);

		Play();
		PlayRun();
		EngineHost.Run(1);

		ApplicationController app = ApplicationController.instance;
		Console.WriteLine("run over: scene " + Application.loadedLevelName + ", match points " + app.GetMatchPoints()
			+ ", match stars " + app.GetMatchCoins() + ", total stars " + app.GetTotalStars() + ", record " + app.GetRecord());
		Application.Quit();
		Host.server.Dispose();
		return Application.loadedLevelName == "GameScene" ? 1 : 0;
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
