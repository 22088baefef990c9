/*
 * Checks the run itself. It covers the intro hand-off, the game clock and the speed curve 20 + 20
 * × timeGame / 120, points, side HUDs on wide screens, the block chain and its recycling, lanes,
 * jumps and crawling, camera curve zones, and stars, totems and gifts. Most tests start with
 * Device.StartRun and Run.QuietTrack, advance engine time, then compare controller and player
 * state against values derived from that curve or from the block length of 30.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>The intro and the run's clock, the track, lanes and jumps, pickups.</summary>
public class RunTests
{
	[Fact]
	public void TheIntroHandsOverToTheRunAndPointsTickAsTheSpeedFollowsItsCurve()
	{
		Device.NewDevice();
		Program.Play();
		Run.QuietTrack();
		Assert.True(Run.Control.startScene);
		Assert.False(Run.Player.basicFsm.Active);

		// 3.5 s covers the intro. After it both state machines run, the player stands at z 8, and
		// the roar and scream have played.
		EngineHost.Run(3.5f);

		Assert.False(Run.Control.startScene);
		Assert.False(Run.Control.cutScene);
		Assert.True(Run.Player.basicFsm.Active && Run.Player.jumpFsm.Active);
		Assert.Equal(8f, Run.Player.transform.localPosition.z, 3);
		Assert.NotEmpty(Run.Audio.dinoRoar.played);
		Assert.NotEmpty(Run.Audio.screamMan.played);
		int before = Run.Control.points;
		EngineHost.Run(2f);
		// Early in the run points tick at about 7 to 10 a second, so 2 s adds 14 to 21.
		Assert.InRange(Run.Control.points - before, 14, 21);
		Assert.Equal(Run.Control.points.ToString(), Run.Control.pointsText.text);
		// At a timeGame of 6 the curve gives 20 + 20 × 6 / 120 = 21.
		Assert.Equal(20 + 20 * Run.Control.timeGame / 120f, Run.Control.actualSpeed, 3);
	}

	[Fact]
	public void PointsTickTwiceAsFastWhileSpeedingUpAndCountTheMultiplier()
	{
		Device.StartRun();
		Run.QuietTrack();
		// A multiplier of 3 makes every point gain a multiple of 3. With the pepper, points tick
		// twice as often and also scale with the speed ratio, so fast is about normal × 2 × new
		// speed / old speed, within 20%.
		Run.Player.playerPointsMultiplier = 3;
		int before = Run.Control.points;
		EngineHost.Run(1f);
		int normal = Run.Control.points - before;
		float speed = Run.Control.actualSpeed;

		Run.Control.StartSpeedup();
		EngineHost.Run(0.2f);
		before = Run.Control.points;
		EngineHost.Run(1f);
		int fast = Run.Control.points - before;

		Assert.Equal(0, normal % 3);
		float faster = 2 * Run.Control.actualSpeed / speed;
		Assert.InRange(fast, normal * faster * 0.8f, normal * faster * 1.2f);
	}

	[Fact]
	public void AHitSlowsTheRunForAMomentAndRewindsItsClock()
	{
		Device.StartRun();
		Run.QuietTrack();
		EngineHost.Run(6f);
		float time = Run.Control.timeGame;

		// A hit drops the speed to 10 for a moment, then takes 5 off the clock. From a clock of 6,
		// speed resumes at 20 + 20 × 1 / 120 ≈ 20.17.
		Run.Control.TakeOneSpeedControl();
		EngineHost.Run(0.5f);
		Assert.Equal(10f, Run.Control.actualSpeed);
		EngineHost.Run(0.3f);

		Assert.Equal(time - 5, Run.Control.timeGame);
		Assert.Equal(20 + 20 * (time - 5) / 120f, Run.Control.actualSpeed, 3);
	}

	[Fact]
	public void APepperRightAfterAHitLeavesOneLevelClock()
	{
		Device.StartRun();
		Run.QuietTrack();
		// A pepper taken 0.3 s after a hit must not leave the clock stuck or skewed once it ends:
		// four seconds later timeGame is exactly four more.
		Run.Control.TakeOneSpeedControl();
		EngineHost.Run(0.3f);
		Run.Control.StartSpeedup();
		EngineHost.Run(6f);
		Assert.False(Run.Control.speedingUp);

		float time = Run.Control.timeGame;
		EngineHost.Run(4f);
		Assert.Equal(time + 4, Run.Control.timeGame);
	}

	[Fact]
	public void TheSideHudsMoveOutOnAScreenWiderThanNineBySixteen()
	{
		// At width 960 the aspect is 0.75, 0.1875 wider than 9:16's 0.5625, so each side HUD moves
		// out 0.1875 × 8 × 74 / 20 = 5.55. The layout is taken at start, and the width goes back
		// to 720 at once so later tests keep 9:16.
		Screen.width = 960;
		Device.StartRun();
		Screen.width = 720;

		Assert.Equal(-(0.75f - 0.5625f) * 8 * 74 / 20, Run.Control.leftHud.transform.localPosition.x, 3);
		Assert.Equal((0.75f - 0.5625f) * 8 * 74 / 20, Run.Control.rightHud.transform.localPosition.x, 3);
	}

	[Fact]
	public void TheTrackLaysBlocksEndToEndMovesThemAndRecyclesThoseBehind()
	{
		Device.StartRun();
		List<Block> blocks = new List<Block>();
		foreach (Block b in Run.Level.activeBlocks) blocks.Add(b);

		// The first block is the initial one with 9 stars. Each later block starts at the previous
		// hook and hooks 30 further on, and the chain reaches at least maxActiveBlocks × 10.
		Assert.Equal(Block.Dificulty.initial, blocks[0].dificulty);
		Assert.Equal(9, blocks[0].coins.Length);
		for (int i = 1; i < blocks.Count; i++)
		{
			Assert.Equal(blocks[i - 1].GetHookPosition(), blocks[i].transform.localPosition.z, 2);
			Assert.Equal(blocks[i].transform.localPosition.z + 30, blocks[i].GetHookPosition(), 2);
		}
		Assert.True(blocks[blocks.Count - 1].GetHookPosition() >= Run.Level.maxActiveBlocks * 10);
		float z = blocks[1].transform.localPosition.z;
		// At a speed near 20, a 0.1 s frame moves blocks about 2 toward the player.
		EngineHost.Frame(0.1f);
		Assert.InRange(z - blocks[1].transform.localPosition.z, 1.9f, 2.2f);

		EngineHost.Run(2f);
		// Two seconds later the first block is behind, dropped from activeBlocks, hidden and
		// parked at x 200.
		Assert.False(blocks[0].gameObject.activeSelf);
		Assert.DoesNotContain(blocks[0], Run.Level.activeBlocks.ToArray());
		Assert.Equal(new Vector3(200, 0, 0), blocks[0].transform.localPosition);
	}

	[Fact]
	public void BlocksComeByTheirDifficultyAndShowTheirPickupsByChance()
	{
		Device.StartRun();
		// The runner is invincible so 4 s pass without a hit, and hardProbability 1 makes the
		// newest block hard. With an egg already collected, its gift stars stay hidden while each
		// random decor shows exactly one object.
		Run.Player.invencible = true;
		Run.Level.hardProbability = 1;
		Run.Control.eggCollected = true;
		EngineHost.Run(4f);

		List<Block> blocks = new List<Block>();
		foreach (Block b in Run.Level.activeBlocks) blocks.Add(b);
		Block last = blocks[blocks.Count - 1];
		Assert.Equal(Block.Dificulty.hard, last.dificulty);
		foreach (Transform child in last.transform)
		{
			CollectableCoinBehaviour star = child.GetComponent<CollectableCoinBehaviour>();
			if (star != null && star.gift) Assert.False(child.gameObject.activeSelf);
			RandomObjects decor = child.GetComponent<RandomObjects>();
			if (decor != null) Assert.Single(System.Array.FindAll(decor.objects, o => o.activeSelf));
		}

		foreach (Transform child in last.transform)
		{
			// Every star chance is forced to 1 and eggCollected is cleared, so a fresh activation
			// shows every star, gift stars included.
			if (child.GetComponent<CollectableCoinBehaviour>() != null) child.GetComponent<CollectableCoinBehaviour>().probability = 1;
		}
		Run.Control.eggCollected = false;
		last.ActivateCollectables();
		foreach (Transform child in last.transform)
		{
			if (child.GetComponent<CollectableCoinBehaviour>() != null) Assert.True(child.gameObject.activeSelf);
		}
	}

	[Fact]
	public void SwipesChangeLaneJumpAndCrawlWithTheCameraFollowing()
	{
		Device.StartRun();
		Run.QuietTrack();
		Graphs.Swipe("swipe_right");
		EngineHost.Frame(1 / 30f);
		// A right swipe enters GOING_RIGHT with its animator flag and lane sound. It then settles
		// in RIGHT at RightLimit with the flag cleared and the camera rig at x 4 to 5.
		Assert.Equal("GOING_RIGHT", Run.Player.basicFsm.ActiveStateName);
		Assert.True(Run.Animator.GetBool("swipe_right"));
		Assert.True(Run.Audio.switchTrack.isPlaying);

		EngineHost.Run(1.5f);
		Assert.Equal("RIGHT", Run.Player.basicFsm.ActiveStateName);
		Assert.Equal(Scenes.RightLimit, Run.Player.transform.localPosition.x);
		Assert.False(Run.Animator.GetBool("swipe_right"));
		Assert.InRange(Camera.main.transform.parent.localPosition.x, 4f, 5f);

		Graphs.Swipe("swipe_up");
		EngineHost.Frame(1 / 30f);
		Assert.True(Run.Animator.GetBool("jump"));
		// The jump returns to RUNNING at y 0 within 1.5 s. The crawl shows smoke and plays its
		// sound for under a second.
		EngineHost.Run(1.5f);
		Assert.Equal("RUNNING", Run.Player.jumpFsm.ActiveStateName);
		Assert.Equal(0f, Run.Player.transform.localPosition.y);

		Graphs.Swipe("swipe_down");
		EngineHost.Frame(1 / 30f);
		Assert.True(Run.Animator.GetBool("down"));
		Assert.True(Run.Player.smokeFx.activeSelf);
		Assert.True(Run.Audio.crawl.isPlaying);
		EngineHost.Run(1f);
		Assert.False(Run.Player.smokeFx.activeSelf);
		Assert.False(Run.Audio.crawl.isPlaying);
	}

	[Fact]
	public void LeavingASideLaneSnapsToTheMiddle()
	{
		Device.StartRun();
		Run.QuietTrack();
		// From the left lane a right swipe lands in MIDDLE at x 0, not on the far side.
		Graphs.Swipe("swipe_left");
		EngineHost.Run(0.5f);
		Assert.Equal(Scenes.LeftLimit, Run.Player.transform.localPosition.x);
		Graphs.Swipe("swipe_right");
		EngineHost.Run(0.5f);
		Assert.Equal("MIDDLE", Run.Player.basicFsm.ActiveStateName);
		Assert.Equal(0f, Run.Player.transform.localPosition.x);
	}

	[Fact]
	public void ACameraZoneFlipsOneAxisOfTheCurveAndTheShaderEasesToIt()
	{
		Device.StartRun();
		Run.QuietTrack();
		Vector4 curve = Run.Control.shader_curve;
		GameObject zone = new GameObject("zone");
		zone.tag = "cameraCollider";
		// A trigger tagged cameraCollider is placed on the camera so it is met in one frame. The
		// new target keeps one of the curve's x and y, negates the other, and zeroes z and w.
		zone.transform.position = Camera.main.transform.position;
		Scenes.Box(zone, 2, 2, 2, true);
		EngineHost.Frame(1 / 30f);
		Object.Destroy(zone);

		Vector4 target = Run.Control.newCurve;
		Assert.True(target.Equals(new Vector4(-curve.x, curve.y, 0, 0)) || target.Equals(new Vector4(curve.x, -curve.y, 0, 0)));
		// canChangeCurve turns other zones away while easing. After 2.9 s the shader curve matches
		// the target within 1e-4 and the material's _QOffset carries it, and half a second later
		// zones are accepted again.
		Assert.False(Run.Control.canChangeCurve);
		Assert.Equal("down", Camera.main.transform.parent.GetComponent<PlayMakerFSM>().ActiveStateName);
		Assert.Equal(Camera.main.transform.parent.position, Camera.main.transform.position);
		EngineHost.Run(2.9f);
		Assert.InRange(Run.Control.shader_curve.x - target.x, -1e-4f, 1e-4f);
		Assert.InRange(Run.Control.shader_curve.y - target.y, -1e-4f, 1e-4f);
		Assert.Equal(Run.Control.shader_curve, Run.Control.material_curved_shader[0].GetVector("_QOffset"));
		EngineHost.Run(0.5f);
		Assert.True(Run.Control.canChangeCurve);
	}

	[Fact]
	public void StarsTotemsAndGiftsAreCounted()
	{
		Device.StartRun();
		Run.QuietTrack();
		int stars = Run.Player.coinsCount;
		Run.Star(false, false, 0, 0);
		EngineHost.Run(0.2f);
		Assert.Equal(stars + 1, Run.Player.coinsCount);
		Assert.Equal((stars + 1).ToString(), Run.Player.coinsHud.GetComponent<TextMesh>().text);

		// Double coins makes each star worth 2, so 1 + 2 + 2 gives stars + 5, and the pickup
		// sound's pitch rises above 1.1.
		Run.Control.StartDoubleCoins();
		Run.Star(false, false, 0, 0);
		EngineHost.Run(0.2f);
		Run.Star(false, false, 0, 0);
		EngineHost.Run(0.2f);
		Assert.Equal(stars + 5, Run.Player.coinsCount);
		Assert.True(Run.Audio.GetComponent<AudioSource>().pitch > 1.1f);

		// The first flag marks a totem, counted in special coins rather than stars. The second
		// marks a gift, which fills nest 1 and leaves the star count unchanged.
		Run.Star(true, false, 0, 0);
		EngineHost.Run(0.2f);
		Assert.Equal(1, ApplicationController.instance.GetSpecialCoinCount());

		Run.Star(false, true, 0, 0);
		EngineHost.Run(0.2f);
		Assert.True(Run.Control.eggCollected);
		Assert.True(ApplicationController.instance.CheckGiftCollect());
		Assert.False(ApplicationController.IsFreeNest(1));
		Assert.Equal(stars + 5, Run.Player.coinsCount);
	}

	[Fact]
	public void AGiftWithNoFreeNestIsNotCollected()
	{
		Device.StartRun();
		Run.QuietTrack();
		// One gift already counted leaves no free nest, so the next gift is not collected and the
		// count stays at 1.
		ApplicationController.instance.IncGiftCount();
		Run.Star(false, true, 0, 0);
		EngineHost.Run(0.2f);

		Assert.False(Run.Control.eggCollected);
		Assert.False(ApplicationController.instance.CheckGiftCollect());
		Assert.Equal(1, ApplicationController.instance.GetGiftCount());
	}

	[Fact]
	public void TheMagnetWidensThePullAndStarsFlyInUntilItEnds()
	{
		Device.StartRun();
		Run.QuietTrack();
		// The magnet widens the child sphere collider to 25, which pulls in a star in the right
		// lane 15 ahead within a second. About six seconds in, the radius is back at 2 and the
		// effect is hidden.
		Run.Control.StartMagnet();
		SphereCollider magnet = Run.Player.GetComponentInChildren<SphereCollider>();
		Assert.Equal(25f, magnet.radius);

		int stars = Run.Player.coinsCount;
		CollectableCoinBehaviour star = Run.Star(false, false, Scenes.RightLimit, 15);
		EngineHost.Run(1f);
		Assert.Equal(stars + 1, Run.Player.coinsCount);
		Assert.False(star.gameObject.activeSelf);

		EngineHost.Run(5f);
		Assert.Equal(2f, magnet.radius);
		Assert.False(Run.Player.magnetFx.activeSelf);
	}
}
