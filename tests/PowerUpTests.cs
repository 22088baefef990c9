/*
 * Checks the kite, magnet, pepper speed-up, jackpot and thunder boost during a run. Pickup builds
 * a collectable of the requested type just ahead of the player with a Model child, so one frame
 * lets the player collect it. Other tests call the run controller's Start methods directly, or
 * send the jackpot HUD its Activate message with a chosen outcome. Durations are checked by
 * running engine time in steps and reading the controller's flags, speeds and HUD transforms
 * between them.
 */
using UnityEngine;
using Xunit;

/// <summary>The power-ups, the jackpot and the thunder boost.</summary>
public class PowerUpTests
{
	private static T Pickup<T>() where T : CollectableBehaviour, new()
	{
		GameObject go = Run.Place("Untagged", 0, 0.5f, 0, true);
		GameObject model = Scenes.Make("Model", go);
		T pickup = go.AddComponent<T>();
		// T must be KiteBehaviour or JackPotBehaviour, the two types whose model field is filled
		// here.
		if (pickup is KiteBehaviour) (pickup as KiteBehaviour).model = model;
		else (pickup as JackPotBehaviour).model = model;
		return pickup;
	}

	[Fact]
	public void TheKiteLiftsThePlayerWithFullLifeAndLandsWhenItsTimeIsOver()
	{
		Device.StartRun();
		Run.QuietTrack();
		// Starting at one life shows the kite restoring all three. The same pickup adds at least
		// 50 points and puts the player in kinematic FLYING.
		Run.Player.life = 1;
		int points = Run.Control.points;
		KiteBehaviour kite = Pickup<KiteBehaviour>();
		EngineHost.Frame(1 / 30f);
		Object.Destroy(kite.gameObject);

		Assert.True(Run.Control.points >= points + 50);
		Assert.Equal(3, Run.Player.life);
		Assert.Equal("FLYING", Run.Player.jumpFsm.ActiveStateName);
		Assert.True(Run.Control.kitePrefab.activeSelf);
		Assert.True(Run.Player.GetComponent<Rigidbody>().isKinematic);
		EngineHost.Run(3f);
		// Three seconds into the flight the player has climbed to between 5.5 and 6.
		Assert.InRange(Run.Player.transform.localPosition.y, 5.5f, 6f);

		// Bounded at 200 frames, about 6.7 s, so a kite that never ends fails on the asserts
		// instead of looping. Landing leaves a kiteInvencible window that ends within 1.1 s.
		for (int i = 0; i < 200 && Run.Control.onKite; i++) EngineHost.Frame(1 / 30f);
		Assert.Equal("RUNNING", Run.Player.jumpFsm.ActiveStateName);
		Assert.False(Run.Control.kitePrefab.activeSelf);
		Assert.True(Run.Control.kiteInvencible);
		EngineHost.Run(1.1f);
		Assert.False(Run.Control.kiteInvencible);
	}

	[Fact]
	public void ASwipeDownDropsFromTheKiteAtOnce()
	{
		Device.StartRun();
		Run.QuietTrack();
		Run.Control.StartKite();
		EngineHost.Run(1f);
		// A swipe down mid-flight ends the kite at once, restores physics and gives a negative
		// vertical velocity.
		Graphs.Swipe("swipe_down");
		EngineHost.Frame(1 / 30f);

		Assert.False(Run.Control.onKite);
		Assert.False(Run.Player.GetComponent<Rigidbody>().isKinematic);
		Assert.True(Run.Player.GetComponent<Rigidbody>().velocity.y < 0);
	}

	[Fact]
	public void EachPowerUpLastsTheTimeOfItsBoughtLevelWithItsHudBar()
	{
		Device.NewDevice();
		// The magnet is bought at level 3 before Play. It outlasts the pepper and is still on
		// about 5.2 s after both start, but off 4 s later.
		ApplicationController.instance.SetMagnetPowerUp(3);
		Program.Play();
		EngineHost.Run(3.5f);
		Run.QuietTrack();
		float speed = Run.Control.actualSpeed;
		Run.Control.StartMagnet();
		Run.Control.StartSpeedup();
		EngineHost.Frame(1 / 30f);

		// The two active HUD bars stack, with the magnet at y 0 and the speed-up at y 4.
		Assert.Equal(0f, Run.Control.magnetHud.transform.localPosition.y);
		Assert.Equal(4f, Run.Control.speedupHud.transform.localPosition.y);
		// The pepper adds 10 to the speed, raises music pitch to 1.2 and widens the field of view
		// to 85–90. Speed and pitch return when it ends.
		Assert.Equal(speed + 10, Run.Control.actualSpeed, 3);
		Assert.Equal(1.2f, Run.Audio.bgMusic.pitch, 3);
		EngineHost.Run(2f);
		Assert.InRange(Run.Control.speedupHud.planeMeshBar.transform.localScale.x, 0.5f, 0.65f);
		Assert.InRange(Camera.main.fieldOfView, 85f, 90f);
		Assert.Equal(speed + 10, Run.Control.actualSpeed, 3);

		EngineHost.Run(3.2f);
		Assert.False(Run.Control.speedingUp);
		Assert.Equal(speed, Run.Control.actualSpeed, 3);
		Assert.Equal(1f, Run.Audio.bgMusic.pitch);
		Assert.False(Run.Control.speedupHud.gameObject.activeSelf);
		Assert.True(Run.Control.isMagnet);
		EngineHost.Run(4f);
		Assert.False(Run.Control.isMagnet);
		Assert.False(Run.Control.magnetHud.gameObject.activeSelf);
		// Once both end, speed is above its starting value because the base speed keeps rising
		// with game time.
		Assert.True(Run.Control.actualSpeed > speed);
		// StopPowerUp must leave the game clock at its normal rate: two seconds later timeGame is
		// exactly two more.
		Run.Control.StopPowerUp();
		float time = Run.Control.timeGame;
		EngineHost.Run(2f);
		Assert.Equal(time + 2, Run.Control.timeGame);
	}

	[Fact]
	public void PickupsWaitBetweenPowerUps()
	{
		Device.StartRun();
		Run.QuietTrack();
		EngineHost.Run(10.1f);
		// After ten seconds no wait is pending, so the first activation shows the kite and starts
		// the wait. A second activation during the wait hides it, and another ten seconds clears
		// the wait.
		Assert.False(Run.Control.powerUpWaiting);
		KiteBehaviour kite = Pickup<KiteBehaviour>();
		kite.gameObject.SetActive(false);
		kite.ActivateCollectable();
		Assert.True(kite.gameObject.activeSelf);
		Assert.True(Run.Control.powerUpWaiting);

		kite.ActivateCollectable();
		Assert.False(kite.gameObject.activeSelf);
		EngineHost.Run(10.1f);
		Assert.False(Run.Control.powerUpWaiting);
	}

	[Fact]
	public void TheJackpotSpinsItsRoulettesInSlowTimeAndEndsThem()
	{
		Device.StartRun();
		Run.QuietTrack();
		JackPotHud hud = Run.Player.jackPot;
		int points = Run.Control.points;
		Pickup<JackPotBehaviour>();
		EngineHost.Frame(1 / 30f);

		Assert.True(Run.Control.points >= points + 50);
		Assert.True(hud.obj.activeSelf);
		// The jackpot adds at least 50 points, halves the time scale and spins the roulettes at
		// 5000. The first roulette stops after 1.3 s while the third still spins. 3.5 s later the
		// HUD closes and the time scale is back to 1.
		Assert.Equal(0.5f, Time.timeScale);
		Assert.Equal(5000f, hud.roletas[0].GetComponent<RotateObjectBehaviour>().speed.z);
		EngineHost.Run(1.3f);
		Assert.Equal(0f, hud.roletas[0].GetComponent<RotateObjectBehaviour>().speed.z);
		Assert.Equal(5000f, hud.roletas[2].GetComponent<RotateObjectBehaviour>().speed.z);
		EngineHost.Run(3.5f);
		Assert.False(hud.obj.activeSelf);
		Assert.False(hud.sorteando);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void EachJackpotOutcomeGivesItsPrize()
	{
		Device.StartRun();
		Run.QuietTrack();
		GameObject hud = Run.Player.jackPot.gameObject;
		ApplicationController app = ApplicationController.instance;
		int stars = Run.Player.coinsCount;
		// Outcomes 0 to 9 are sent once each. Together they give double coins, an egg, the magnet,
		// one thunder charge, the kite, a totem, 100 stars and the speed-up, and each plays the
		// jackpot sound.
		for (int outcome = 0; outcome < 10; outcome++) hud.SendMessage("Activate", (float)outcome);

		Assert.True(Run.Control.doubleCoins);
		Assert.True(Run.Control.eggCollected);
		Assert.Equal(1, app.GetGiftCount());
		Assert.True(Run.Control.isMagnet);
		Assert.Equal(1, app.GetRaioPowerUp());
		Assert.True(Run.Control.onKite);
		Assert.Equal(1, app.GetSpecialCoinCount());
		Assert.Equal(stars + 100, Run.Player.coinsCount);
		Assert.True(Run.Control.speedingUp);
		Assert.Equal(10, Run.Audio.jackpotFx.played.Count);

		// With six thunder charges stored, outcome 4 leaves the count at 6.
		app.SetRaioPowerUp(6);
		hud.SendMessage("Activate", 4f);
		Assert.Equal(6, app.GetRaioPowerUp());
	}

	[Fact]
	public void TheThunderBoostRunsFasterWithStoppedControlsAndSpendsACharge()
	{
		Device.NewDevice();
		ApplicationController.instance.SetRaioPowerUp(2);
		// A stored multiplier of 3 reads 2 during the boost and is back to 3 after it.
		PlayerPrefs.SetInt("Multiplicador", 3);
		Program.Play();
		Run.QuietTrack();
		EngineHost.Run(3.5f);
		// The logo shows after the 3.5 s intro with the chaser hidden. 1.5 s later speed rises by
		// 20, both state machines stop and the animator doubles. 5.2 s after that everything
		// returns and one of the two charges is spent.
		Assert.Equal(2, Run.Player.playerPointsMultiplier);
		Assert.True(Run.Control.boostLogo.activeSelf);
		Assert.False(Run.Player.selectedEnemy.activeSelf);
		float speed = Run.Control.actualSpeed;

		EngineHost.Run(1.5f);
		Assert.False(Run.Control.boostLogo.activeSelf);
		Assert.Equal(speed + 20, Run.Control.actualSpeed, 3);
		Assert.False(Run.Player.basicFsm.Active || Run.Player.jumpFsm.Active);
		Assert.Equal(2f, Run.Player.selectedCharacter.GetComponent<Animator>().speed);

		EngineHost.Run(5.2f);
		Assert.Equal(speed, Run.Control.actualSpeed, 3);
		Assert.True(Run.Player.basicFsm.Active && Run.Player.jumpFsm.Active);
		Assert.Equal(1f, Run.Player.selectedCharacter.GetComponent<Animator>().speed);
		Assert.Equal(3, Run.Player.playerPointsMultiplier);
		Assert.Equal(1, ApplicationController.instance.GetRaioPowerUp());
	}

	[Fact]
	public void APepperStillRunningWhenTheBoostBeginsEndsThereAndTheBoostGivesBackTheSpeedFromBeforeIt()
	{
		Device.NewDevice();
		ApplicationController.instance.SetRaioPowerUp(2);
		Program.Play();
		Run.QuietTrack();
		EngineHost.Run(3.5f);
		float speed = Run.Control.actualSpeed;
		// A pepper started just before the boost is stopped when the boost begins. After the
		// boost, speed goes back to its value before the pepper, not that plus 10.
		Run.Control.StartSpeedup();

		EngineHost.Run(1.5f);
		Assert.False(Run.Control.speedingUp);
		Assert.Equal(speed + 20, Run.Control.actualSpeed, 3);
		EngineHost.Run(5.2f);
		Assert.Equal(speed, Run.Control.actualSpeed, 3);
	}

	[Fact]
	public void TheBoostsStretchIsClearAndADeathDuringItStillEndsIt()
	{
		Device.NewDevice();
		ApplicationController.instance.SetRaioPowerUp(2);
		ApplicationController.instance.IncSpecialCoinCount(1);
		Program.Play();
		// Waits through the intro, the boost start and four seconds of boost. Still having three
		// lives shows nothing was hit in that stretch.
		EngineHost.Run(3.5f + 1.5f + 4f);
		Assert.Equal(3, Run.Player.life);
		Assert.False(Run.Control.gameEnded);

		// Dying mid-boost and using the stored special coin to continue must still end the boost:
		// multiplier 1, chaser back, normal animation and one charge spent. The clock then runs at
		// the normal rate.
		SaveMeTests.Die();
		Host.Tap("SaveMeButton");
		Run.QuietTrack();
		EngineHost.Run(1.2f);
		Assert.Equal(1, Run.Player.playerPointsMultiplier);
		Assert.True(Run.Player.selectedEnemy.activeSelf);
		Assert.Equal(1f, Run.Player.selectedCharacter.GetComponent<Animator>().speed);
		Assert.Equal(1, ApplicationController.instance.GetRaioPowerUp());
		float time = Run.Control.timeGame;
		EngineHost.Run(3f);
		Assert.Equal(time + 3, Run.Control.timeGame);
	}

	[Fact]
	public void EachTrackBlockShowsItsKiteOrItsJackpotAndSomeTheJackpot()
	{
		Device.StartRun();
		int kites = 0, jackPots = 0;
		// For each easy or hard block, powerUpWaiting is cleared first so a wait started by one
		// block does not hide the next block's pickup. Across the track at least one kite and one
		// jackpot must show.
		foreach (Transform block in Run.Level.transform)
		{
			Block.Dificulty dificulty = block.GetComponent<Block>().dificulty;
			if (dificulty != Block.Dificulty.easy && dificulty != Block.Dificulty.hard) continue;
			Run.Control.powerUpWaiting = false;
			block.GetComponent<Block>().ActivateCollectables();
			foreach (Transform child in block)
			{
				if (child.GetComponent<KiteBehaviour>() != null && child.gameObject.activeSelf) kites++;
				if (child.GetComponent<JackPotBehaviour>() != null && child.gameObject.activeSelf) jackPots++;
			}
		}
		Assert.True(kites > 0 && jackPots > 0);
	}
}
