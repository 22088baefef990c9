/*
 * Checks what collisions do to the runner during a run. Meet places an object with the given tag
 * just ahead of the player, fires the Enter contact by hand and destroys it, so each call is one
 * isolated hit. Tests then read life, invincibility, the chaser's position and the lane state
 * machine.
 */
using UnityEngine;
using Xunit;

/// <summary>What the player runs into.</summary>
public class HitTests
{
	private static void Meet(string tag)
	{
		GameObject thing = Run.Place(tag, 0, 0.5f, 0, false);
		// The contact is sent directly instead of waiting for physics, so its effect is visible on
		// the next line.
		EngineHost.Contact(Run.Player.collider, thing.collider, "Enter");
		Object.Destroy(thing);
	}

	[Fact]
	public void ABlockCostsALifeWithABlinkThenTheLifeComesBack()
	{
		Device.StartRun();
		Run.QuietTrack();
		// This block is left to the engine for one frame, so the ordinary collision path runs
		// instead of Meet's direct contact.
		GameObject rock = Run.Place("Block", 0, 0.5f, 0, false);
		EngineHost.Frame(1 / 30f);
		Object.Destroy(rock);

		Assert.Equal(2, Run.Player.life);
		Assert.True(Run.Player.invencible);
		Assert.Equal("Blinking", Run.Player.fx.playing);
		EngineHost.Run(1f);
		// One second after the hit the life bar's y scale is near 0.33, and the chaser has moved
		// forward to z above 0.
		Assert.InRange(Host.Find("Life").transform.localScale.y, 0.3f, 0.34f);
		Assert.True(Run.Player.selectedEnemy.transform.localPosition.z > 0);

		EngineHost.Run(1.1f);
		Assert.False(Run.Player.invencible);
		Assert.Null(Run.Player.fx.playing);
		EngineHost.Run(5f);
		// About seven seconds after the hit the lost life is back and the chaser falls behind
		// again, to z below 0.
		Assert.Equal(3, Run.Player.life);
		Assert.False(Run.Player.enemyClose);
		EngineHost.Run(3f);
		Assert.True(Run.Player.selectedEnemy.transform.localPosition.z < 0);
	}

	[Fact]
	public void WhatHurtsDependsOnTheObstacleAndTheMove()
	{
		Device.StartRun();
		Run.QuietTrack();
		// While crawling, Creep and Box do no harm, and a Block met from above at y 1.25 also
		// leaves life at 3. BlockDie costs one life without ending the run while three lives
		// remain.
		Graphs.Swipe("swipe_down");
		EngineHost.Frame(1 / 30f);
		Meet("Creep");
		Meet("Box");
		Assert.Equal(3, Run.Player.life);

		EngineHost.Run(1f);
		Run.Player.transform.localPosition = new Vector3(0, 1.25f, 8);
		GameObject block = Run.Place("Block", 0, -0.75f, 0, false);
		EngineHost.Contact(Run.Player.collider, block.collider, "Enter");
		Object.Destroy(block);
		Assert.Equal(3, Run.Player.life);
		Run.Player.transform.localPosition = new Vector3(0, 0, 8);

		Graphs.Swipe("swipe_right");
		Meet("BlockDie");
		Assert.Equal(2, Run.Player.life);
		Assert.False(Run.Control.gameEnded);

		// Invincibility from the previous hit is cleared by hand so the next Creep counts.
		Run.Player.invencible = false;
		Meet("Creep");
		Assert.Equal(1, Run.Player.life);
	}

	[Fact]
	public void AHitFromBehindDuringALaneChangeBringsTheRunnerAndTheCameraBack()
	{
		Device.StartRun();
		Run.QuietTrack();
		Graphs.Swipe("swipe_right");
		EngineHost.Run(0.1f);
		// Hit during a right lane change, the runner returns to MIDDLE at x 0 and the camera rig
		// follows to within 0.1.
		Meet("Box");
		Assert.Equal(2, Run.Player.life);

		EngineHost.Run(1.5f);
		Assert.Equal("MIDDLE", Run.Player.basicFsm.ActiveStateName);
		Assert.Equal(0f, Run.Player.transform.localPosition.x);
		Assert.InRange(Camera.main.transform.parent.localPosition.x, -0.1f, 0.1f);
	}

	[Fact]
	public void DyingEndsTheRunStopsThePowerUpsAndBringsTheSaveMeHud()
	{
		Device.StartRun();
		Run.QuietTrack();
		// The magnet is on before death so the test can see it stop and the pull radius fall back
		// to 2.
		Run.Control.StartMagnet();
		Meet("BlockDie");

		Assert.True(Run.Control.gameEnded);
		Assert.False(Run.Control.isMagnet);
		Assert.Equal(2f, Run.Player.GetComponentInChildren<SphereCollider>().radius);
		Assert.False(Run.Player.basicFsm.Active || Run.Player.jumpFsm.Active);
		Assert.True(Run.Animator.GetBool("die"));
		// Points are captured at death and must not grow while the SaveMe HUD appears about a
		// second later.
		int points = Run.Control.points;
		Assert.False(Host.Find("SaveMeHud").activeSelf);
		EngineHost.Run(1.1f);
		Assert.True(Host.Find("SaveMeHud").activeSelf);
		Assert.Equal(points, Run.Control.points);
	}
}
