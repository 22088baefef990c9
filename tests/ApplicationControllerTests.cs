/*
 * Checks ApplicationController's egg and nest rules and its saved settings, with each test
 * starting from a fresh device. Tests that add eggs first set minTimeToOpenEgg and
 * maxTimeToOpenEgg on the shared instance, so each egg's wait is fixed.
 */
using UnityEngine;
using Xunit;

public class ApplicationControllerTests
{
	[Fact]
	public void AFreeUnlockedNestTakesATimedEggThatIsReadyOnceItsTimeHasPassed()
	{
		Device.NewDevice();
		ApplicationController app = ApplicationController.instance;
		// With both bounds at zero the egg's wait is zero, so CanOpenEgg holds at once without
		// running the clock.
		app.minTimeToOpenEgg = 0;
		app.maxTimeToOpenEgg = 0;

		app.IncGiftCount();

		Assert.Equal(1, app.GetGiftCount());
		// The first egg fills nest 1 and leaves nest 0 free.
		Assert.False(ApplicationController.IsFreeNest(1));
		Assert.True(ApplicationController.IsFreeNest(0));
		Assert.True(ApplicationController.CanOpenEgg());

		ApplicationController.OpenEgg(1);

		Assert.True(ApplicationController.IsFreeNest(1));
		Assert.Equal(0, app.GetGiftCount());
	}

	[Fact]
	public void AnEggIsNotReadyBeforeItsTime()
	{
		Device.NewDevice();
		ApplicationController app = ApplicationController.instance;
		app.minTimeToOpenEgg = 10;
		app.maxTimeToOpenEgg = 10;

		ApplicationController.SetNewEgg();

		float left = ApplicationController.GetCurrentTimeEgg(1);
		// The range of 540 to 600 reads the bound of 10 as ten minutes counted in seconds, and
		// leaves up to a minute for time already passed.
		Assert.InRange(left, 9 * 60, 10 * 60);
		Assert.False(ApplicationController.CanOpenEgg());
	}

	[Fact]
	public void LockedAndFullNestsTakeNoEgg()
	{
		Device.NewDevice();
		ApplicationController app = ApplicationController.instance;
		app.minTimeToOpenEgg = 10;
		app.maxTimeToOpenEgg = 20;

		app.IncGiftCount();
		app.IncGiftCount();
		// The second gift finds no free unlocked nest and is not counted.
		Assert.Equal(1, app.GetGiftCount());
		Assert.False(PlayerPrefs.HasKey("NestEgg-1"));
		Assert.False(ApplicationController.AvailableNests());
		Assert.Equal(-1, ApplicationController.GetFreeNestId());

		Assert.True(ApplicationController.IsLockedNest(2));
		// A locked nest still reports free, so IsFreeNest alone does not say whether a nest can
		// take an egg.
		Assert.True(ApplicationController.IsFreeNest(2));

		ApplicationController.UnlockNest(2);
		Assert.True(ApplicationController.AvailableNests());
		app.IncGiftCount();
		Assert.False(ApplicationController.IsFreeNest(2));
		Assert.Equal(2, app.GetGiftCount());
	}

	[Fact]
	public void SettingsStartOnAndAChoiceSurvivesARelaunch()
	{
		Device.NewDevice();
		ApplicationController app = ApplicationController.instance;
		Assert.True(app.GetMusicOn());
		Assert.True(app.GetAudioOn());
		Assert.True(app.GetQualityOn());

		app.SetMusic(false);
		app.SetQuality(false);
		// Relaunch quits and launches again on the same prefs file. The two choices must come back
		// from that file, and audio was never changed, so it stays on.
		Device.Relaunch();

		app = ApplicationController.instance;
		Assert.False(app.GetMusicOn());
		Assert.True(app.GetAudioOn());
		Assert.False(app.GetQualityOn());
	}
}
