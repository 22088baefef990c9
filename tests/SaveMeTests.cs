/*
 * Drives a run to a death and checks each way it can end: a save that spends totems at a rising
 * price, too few totems, or a countdown that runs out. Every test starts from Device.NewDevice and
 * seeds totems, stars or a record. It then starts play and lets EngineHost advance time before
 * Die, so the save-me screen is reached in a known state. Die is public static because
 * ServicesTests reuses it to count deaths.
 */
using UnityEngine;
using Xunit;

/// <summary>Save me for totems, or the end of the run.</summary>
public class SaveMeTests
{
	/// <summary>
	/// Kills the player by reporting an Enter contact between the player's collider and a BlockDie
	/// object placed on its path. The object is destroyed at once, and the 1.1 seconds let the
	/// save-me screen come up before callers check it.
	/// </summary>
	public static void Die()
	{
		GameObject wall = Run.Place("BlockDie", 0, 0.5f, 0, false);
		EngineHost.Contact(Run.Player.collider, wall.collider, "Enter");
		Object.Destroy(wall);
		EngineHost.Run(1.1f);
	}

	[Fact]
	public void TotemsSaveThePlayerAtARisingPriceAndTheRunGoesOn()
	{
		Device.NewDevice();
		ApplicationController.instance.IncSpecialCoinCount(3);
		Program.Play();
		EngineHost.Run(3.5f);
		Run.QuietTrack();
		Die();
		// Three totems are seeded: the first save costs x1 and leaves 2, and the second costs x2
		// and leaves 0.
		Assert.Equal("x1", Host.Get<TextMesh>("TotemPrice").text);
		Host.Tap("SaveMeButton");

		Assert.False(Host.Find("SaveMeHud").activeSelf);
		Assert.False(Run.Control.gameEnded);
		// After a save the player goes back to local position (0, 1, 8) with animator layer 3
		// cleared and stays invincible for a while.
		Assert.Equal(new Vector3(0, 1, 8), Run.Player.transform.localPosition);
		Assert.Equal(0f, Run.Animator.GetLayerWeight(3));
		Assert.Equal(2, ApplicationController.instance.GetSpecialCoinCount());
		Assert.True(Run.Player.invencible);
		int points = Run.Control.points;
		// 2.1 seconds outlast the invincibility, and rising points show the run went on rather
		// than ending.
		EngineHost.Run(2.1f);
		Assert.False(Run.Player.invencible);
		Assert.Equal(3, Run.Player.life);
		Assert.True(Run.Control.points > points);

		Die();
		Assert.Equal("x2", Host.Get<TextMesh>("TotemPrice").text);
		Host.Tap("SaveMeButton");
		Assert.Equal(0, ApplicationController.instance.GetSpecialCoinCount());
		// Still GameScene, because the second save also lets the run continue.
		Assert.Equal("GameScene", Application.loadedLevelName);
	}

	[Fact]
	public void ACurveChangedJustBeforeADeathCanChangeAgainAfterTheSave()
	{
		Device.NewDevice();
		ApplicationController.instance.IncSpecialCoinCount(1);
		Program.Play();
		EngineHost.Run(3.5f);
		Run.QuietTrack();
		// A curve change is begun right before the death; after the save the flag must be true
		// again.
		Run.Control.StartChangeCurve();
		Die();
		Host.Tap("SaveMeButton");
		Assert.True(Run.Control.canChangeCurve);
	}

	[Fact]
	public void TooFewTotemsEndTheRunWithItsRecordOnTheHighscoreScene()
	{
		// No totems are seeded, so this death cannot be saved and the run ends.
		Device.NewDevice();
		PlayerPrefs.SetString("char", "CaveGirl");
		PlayerPrefs.SetInt("totalStars", 10);
		Program.Play();
		Run.QuietTrack();
		EngineHost.Run(6f);
		Run.Star(false, false, 0, 0);
		EngineHost.Run(0.2f);
		int stars = Run.Player.coinsCount;
		Assert.True(stars > 0);
		Die();
		// Screen hides at once. After 3 seconds NewHighscore loads, since points above 0 beat a
		// new device's record.
		Assert.False(Host.Find("Screen").activeSelf);
		EngineHost.Run(3f);

		Assert.Equal("NewHighscore", Application.loadedLevelName);
		int points = ApplicationController.instance.GetMatchPoints();
		Assert.True(points > 0);
		Assert.Equal(points, ApplicationController.instance.GetRecord());
		Assert.Equal(stars, ApplicationController.instance.GetMatchCoins());
		// The 10 seeded stars plus those picked up in this run.
		Assert.Equal(10 + stars, ApplicationController.instance.GetTotalStars());
		// One frame lets the scene show the character set in "char" and the record.
		EngineHost.Frame(1 / 30f);
		Assert.False(Host.Find("CaveMan").activeSelf);
		Assert.True(Host.Find("CaveGirl").activeSelf);
		Assert.Equal(points.ToString(), Host.Get<TextMesh>("Record").text);
	}

	[Fact]
	public void TheCountdownEndsTheRunAndALowerScoreGoesToTheEndScreen()
	{
		Device.NewDevice();
		ApplicationController.instance.IncSpecialCoinCount(1);
		// A record of 100000 keeps this run from being a new highscore.
		ApplicationController.instance.SetRecord(100000);
		Program.Play();
		EngineHost.Run(3.5f);
		Die();
		// The countdown starts at 5. The scene is still GameScene at 4.5 seconds and is
		// End_Game_Uga at 5.1 seconds.
		Assert.Equal("5", Host.Get<TextMesh>("Timer").text);
		EngineHost.Run(4.5f);
		Assert.Equal("GameScene", Application.loadedLevelName);
		EngineHost.Run(0.6f);

		Assert.Equal("End_Game_Uga", Application.loadedLevelName);
		EngineHost.Frame(1 / 30f);
		Assert.Equal(ApplicationController.instance.GetMatchPoints().ToString(), Host.Get<TextMesh>("MatchPoints").text);
		Assert.Equal(100000, ApplicationController.instance.GetRecord());
		// The one seeded totem is untouched, because save was never tapped.
		Assert.Equal(1, ApplicationController.instance.GetSpecialCoinCount());
	}
}
