using UnityEngine;
using Xunit;

namespace BeachFlags.Tests
{
	// The course roulette, its cards and the more-games banners.
	public class CourseSelectTests
	{
		[Fact]
		public void Roulette_TurnsBySideCardFlickAndSlowSwipe_FlickAfterCancelledDrag_CardsShowLocksStarsAndAdOffer()
		{
			using (HostRun run = new HostRun()) {
				Menu.EnterAndCloseNag(run);
				// Set before the roulette opens, so its cards are built with two flags on stage 0.
				Singleton<Game>.Instance.StageInfoDataStandard[0].IsClearFlagNum = 2;
				run.Type("tap TypeSelect/StandardButton");
				Assert.Equal(0, Menu.Front("StandardRoulette"));
				Assert.Equal("e_star_on", HostRun.SpriteName("StandardRoulette/Card00/Star2"));
				Assert.Equal("e_star_off", HostRun.SpriteName("StandardRoulette/Card00/Star3"));
				Assert.False(HostRun.Shown("StandardRoulette/Card00/Lock"));
				// Enter stays shown because the front card, stage 0, is open.
				Assert.True(HostRun.Shown("StandardRoulette/Card01/Lock") && HostRun.Shown("CourseSelect/EnterButton"));
				// The first locked stage from the fourth on offers an ad instead of its lock.
				Assert.True(HostRun.Shown("StandardRoulette/Card03/Ad") && !HostRun.Shown("StandardRoulette/Card03/Lock"));

				// The wait lets the turn finish before the front card is read.
				run.Type("tap CourseSelect/StandardRoulette/Card01", "wait 0.5");
				Assert.Equal(1, Menu.Front("StandardRoulette"));
				// Enter is hidden while the front card is locked.
				Assert.False(HostRun.Shown("CourseSelect/EnterButton"));

				// A fast 300-pixel drag left is a flick and turns two pages, from 1 to 3.
				run.Type("mouse 700 320", "drag 400 320", "wait 1");
				Assert.Equal(3, Menu.Front("StandardRoulette"));
				Assert.True(HostRun.Shown("CourseSelect/EnterButton"));

				// A slow swipe turns the ring by the distance dragged, not as a flick.
				run.Log.Clear();
				run.Type("mouse 700 320", "drag 550 320 1", "wait 1");
				Assert.Equal(4, Menu.Front("StandardRoulette"));
				Assert.False(run.Logged("フリック扱い"));

				// A flick right after a short drag that turned nothing is still a flick (two pages).
				run.Type("mouse 700 320", "drag 690 320", "wait 1", "mouse 700 320", "drag 400 320", "wait 1");
				// The short drag turns nothing, then the flick turns two pages: from 4 to 6.
				Assert.Equal(6, Menu.Front("StandardRoulette"));

				// Two quick flicks (and clicks): the first one's reset doesn't cut the second short.
				run.Log.Clear();
				// Each drag takes 0.05 s, and both must be logged as flicks.
				run.Type("mouse 700 320", "drag 400 320 0.05", "mouse 700 320", "drag 400 320 0.05");
				Assert.Equal(2, run.Count("Flick : Left"));
				TouchManager touch = Singleton<TouchManager>.Instance;
				// Second click 0.1 s after the first; 0.15 s later it must still count as a click.
				touch.ClickOn();
				Engine.Run(0.1f);
				touch.ClickOn();
				Engine.Run(0.15f);
				Assert.True(touch.IsClick());
			}
		}

		[Fact]
		public void MoreGamesBanners_RotateEveryFiveSeconds_TapOpensStorePage()
		{
			using (HostRun run = new HostRun()) {
				Menu.EnterAndCloseNag(run);
				run.Type("tap TypeSelect/StandardButton");
				Assert.Equal("ad17_en", HostRun.SpriteName("CourseSelect/Banner0"));

				// After five seconds the first banner has moved on to another ad.
				run.Type("wait 5");
				Assert.Equal("ad08_en", HostRun.SpriteName("CourseSelect/Banner0"));
				run.Type("tap CourseSelect/Banner0");
				// The tap reaches the platform only as a logged OpenURL line.
				Assert.True(run.Logged("OpenURL: http://www.studio-games.example/apps/android_bass2_en.html"));
			}
		}
	}
}
