/*
 * Loses a Standard race by leaving the player down, then answers the retry window both ways:
 * watching the rewarded ad runs the same race again, and cancelling ends the cup. LoseTheRace is
 * the shared first step and also checks the game is paused at time scale 0 while the window is up.
 */
using UnityEngine;
using Xunit;

namespace BeachFlags.Tests
{
	// A lost race offers a rewarded ad to run it again, or gives up.
	public class RetryAdTests
	{
		static void LoseTheRace(HostRun run)
		{
			Stage.ToStart(run, Mission.CupType.Standard, 0);
			// The player stays down; the opponents take the flags.
			Assert.True(Stage.PlayUntil(() => HostRun.Shown("GameProduction/RetryUI"), 25f));
			Assert.True(run.Logged("Analytics: PlayResult Failed"));
			Assert.Equal(0f, Time.timeScale);
			Assert.Equal("retry_title_en", HostRun.SpriteName("GameProduction/RetryUI/Title"));
		}

		[Fact]
		public void Retry_WatchesAd_RunsTheRaceAgain()
		{
			using (HostRun run = new HostRun()) {
				LoseTheRace(run);
				run.Type("tap GameProduction/RetryUI/RetryButton", "wait 1.5");
				Assert.True(run.Logged("Analytics: RewardSucces GameRetry"));
				Assert.Equal(2, run.Count("Scene: Standard00"));
				// The retry restarts round 0 with all four runners rather than moving on.
				Assert.Equal(0, Singleton<Game>.Instance.GameNowStageNum);
				Assert.Equal(4, Stage.RunnerCount);
			}
		}

		[Fact]
		public void Cancel_LosesTheCup()
		{
			using (HostRun run = new HostRun()) {
				LoseTheRace(run);
				run.Type("tap GameProduction/RetryUI/CancelButton");
				// Cancelling unpauses at once: time scale is 1 again before the lose banner plays.
				Assert.Equal(1f, Time.timeScale);
				run.Type("wait 2");
				Assert.True(HostRun.Shown("GameProduction/StageLose"));
				Assert.True(Stage.PlayUntil(() => HostRun.Shown("GameGUI/ResultGUI/ExitResult"), 5f));
				run.Type("tap GameGUI/ResultGUI/ExitResult", "wait 1.5");
				Assert.Equal("BeachMenu", Application.loadedLevelName);
				// Giving up leaves the stage uncleared.
				Assert.False(Singleton<Game>.Instance.GetStageClearFlg(Mission.CupType.Standard, 0));
			}
		}
	}
}
