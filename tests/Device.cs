using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The tests' device: the example's host on a prefs file of its own, and the player's usual steps.
/// </summary>
public static class Device
{
	public static readonly string Prefs = Path.Combine(Path.GetTempPath(), "runner-tests.prefs");

	/// <summary>A first launch on a new device, at the main menu.</summary>
	public static void NewDevice()
	{
		Host.NewDevice(Prefs);
		EngineHost.Run(0.5f);
	}

	/// <summary>The player leaves the game and starts it again.</summary>
	public static void Relaunch()
	{
		Application.Quit();
		Host.Launch(Prefs);
		EngineHost.Run(0.5f);
	}

	/// <summary>A new device in GameScene, once the intro is over.</summary>
	public static void StartRun()
	{
		NewDevice();
		Program.Play();
		EngineHost.Run(3.5f);
	}
}
