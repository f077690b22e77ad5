/*
 * Checks the race's pause and retire windows through typed taps. Pausing sets Time.timeScale to 0
 * and stops the runner, and Resume sets it back to 1. In the retire window, No closes it and Yes
 * loads BeachMenu with the game flag cleared. Retiring from a won round's result also asks first
 * and then returns to the menu.
 */
using UnityEngine;
using Xunit;

namespace BeachFlags.Tests
{
	// Pause and retire windows in the race.
	public class PauseTests
	{
		[Fact]
		public void Pause_StopsTheRace_Resume_ThenRetireToMenu()
		{
			using (HostRun run = new HostRun()) {
				Stage.ToStart(run, Mission.CupType.Standard, 0);
				run.Type("key right", "keyup right");
				Stage.Mash(run, 1f);
				run.Type("tap GameGUI/MainGUI/PauseButton");
				Assert.True(HostRun.Shown("GameGUI/PauseGUI"));
				Assert.Equal(0f, Time.timeScale);
				// With timeScale at 0, a second of Stage.Play must leave runner 0 exactly in
				// place. Assert.Equal goes through Vector3.Equals, which compares exactly, not
				// through the 1e-5 tolerance of ==.
				Vector3 at = Stage.Runner(0).transform.position;
				Stage.Play(1f);
				Assert.Equal(at, Stage.Runner(0).transform.position);

				run.Type("tap GameGUI/PauseGUI/ResumeButton");
				Assert.Equal(1f, Time.timeScale);
				Assert.True(HostRun.Shown("GameGUI/MainGUI"));

				run.Type("tap GameGUI/MainGUI/PauseButton", "tap GameGUI/PauseGUI/RetireButton");
				Assert.True(HostRun.Shown("GameGUI/PauseGUI/RetireWindow"));
				run.Type("tap GameGUI/PauseGUI/RetireWindow/NoButton");
				Assert.False(HostRun.Shown("GameGUI/PauseGUI/RetireWindow"));
				run.Type("tap GameGUI/PauseGUI/RetireButton", "tap GameGUI/PauseGUI/RetireWindow/YesButton", "wait 1.5");
				Assert.Equal("BeachMenu", Application.loadedLevelName);
				Assert.False(Singleton<Game>.Instance.IsGame);
			}
		}

		// Retire from the result of a won round: the cup ends there.
		[Fact]
		public void Result_RetireAsksThenGoesToMenu()
		{
			using (HostRun run = new HostRun()) {
				Stage.ToStart(run, Mission.CupType.Standard, 0);
				Stage.RunToFlag(run);
				// PlayUntil gives the round up to 10 seconds to reach its result with the Retire
				// button shown; the assert fails if that never happens.
				Assert.True(Stage.PlayUntil(() => HostRun.Shown("GameGUI/ResultGUI/RetireButton"), 10f));
				run.Type("tap GameGUI/ResultGUI/RetireButton");
				Assert.True(HostRun.Shown("GameGUI/ResultGUI/RetireWindow"));
				Assert.Equal("retire_title_en", HostRun.SpriteName("GameGUI/ResultGUI/RetireWindow/Title"));
				run.Type("tap GameGUI/ResultGUI/RetireWindow/YesButton", "wait 1.5");
				Assert.Equal("BeachMenu", Application.loadedLevelName);
			}
		}
	}
}
