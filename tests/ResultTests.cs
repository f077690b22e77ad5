using System.Linq;
using UnityEngine;
using Xunit;

namespace BeachFlags.Tests
{
	// Result.
	public class ResultTests
	{
		// The player takes a flag: the runner left without one is out, the next round runs with three.
		[Fact]
		public void Tournament_RoundWon_RunnerWithoutFlagOut_NextRoundLoads()
		{
			using (HostRun run = new HostRun()) {
				Stage.ToStart(run, Mission.CupType.Standard, 0);
				Stage.RunToFlag(run);
				// 10 s covers the catch demo and the result production.
				Assert.True(Stage.PlayUntil(() => HostRun.Shown("GameGUI/ResultGUI/NextStage"), 10f));
				Assert.True(run.Logged("score 1 to LEADERBOARD_STANDARD_ID"));
				bool[] left = Singleton<Game>.Instance.TournamentCharaFlg;
				Assert.Equal(3, left.Count(b => b));
				// The player, slot 0, stays in.
				Assert.True(left[0]);

				run.Type("tap GameGUI/ResultGUI/NextStage", "wait 1.5");
				// The next round reloads the same stage scene.
				Assert.Equal(2, run.Count("Scene: Standard00"));
				Assert.Equal(1, Singleton<Game>.Instance.GameNowStageNum);
				Assert.Equal(3, Stage.RunnerCount);
				// One flag fewer than runners: 3 runners, 2 flags.
				Assert.Equal(2, Singleton<FlagManager>.Instance.FlagNowNum);
			}
		}

		// The final won: the stage is cleared, the next stage and the mission's character open, with notices.
		[Fact]
		public void Tournament_FinalWon_ClearsStage_UnlocksNextStageAndCharacter()
		{
			using (HostRun run = new HostRun()) {
				// The callback sets the game as before the final: round index 2, with runners 0
				// and 2 left.
				Stage.ToStart(run, Mission.CupType.Standard, 1, game => {
					// As after two rounds won: no stage demo any more.
					game.StageDemoFlg = true;
					game.GameNowStageNum = 2;
					game.TournamentCharaFlg = new bool[] { true, false, true, false };
				});
				Assert.Equal(2, Stage.RunnerCount);
				Stage.RunToFlag(run);
				// 16 s: the catch, the clear banners and their bounce all come before the exit
				// button.
				Assert.True(Stage.PlayUntil(() => HostRun.Shown("GameGUI/ResultGUI/ExitResult"), 16f));
				Game game = Singleton<Game>.Instance;
				Assert.True(game.GetStageClearFlg(Mission.CupType.Standard, 1));
				Assert.True(game.GetStageUnlockFlg(Mission.CupType.Standard, 2));
				Assert.True(game.GetCharaUseOpen(Player2.ModelNum.Model01));
				Assert.Equal(3, game.StageInfoDataStandard[1].IsClearFlagNum);
				Assert.True(run.Logged("PlayGames: score 2001 to LEADERBOARD_STANDARD_ID sent"));
				// The stage-clear banner has slid in and now bounces in scale.
				Assert.True(HostRun.Shown("GameProduction/StageClearScale") && !HostRun.Shown("GameProduction/StageClearSlide"));

				// Exit shows the notices in turn, next cup first, then the character; the menu
				// loads only after both.
				run.Type("tap GameGUI/ResultGUI/ExitResult");
				Assert.True(HostRun.Shown("GameGUI/ResultGUI/NextCupOpenWindow"));
				run.Type("tap GameGUI/ResultGUI/NextCupOpenWindow/OKButton");
				Assert.True(HostRun.Shown("GameGUI/ResultGUI/CharaOpenWindow"));
				Assert.Equal("chara_01", HostRun.SpriteName("GameGUI/ResultGUI/CharaOpenWindow/Chara"));
				run.Type("tap GameGUI/ResultGUI/CharaOpenWindow/OKButton", "wait 1.5");
				Assert.Equal("BeachMenu", Application.loadedLevelName);

				// Saved: a new start still has them.
				run.Start();
				Assert.True(Singleton<Game>.Instance.GetStageUnlockFlg(Mission.CupType.Standard, 2));
				Assert.True(Singleton<Game>.Instance.GetCharaUseOpen(Player2.ModelNum.Model01));
			}
		}

		// Point match: each flag is a point; the player's third point wins the stage.
		[Fact]
		public void PointMatch_FlagsScorePoints_ReachingTheRulesPointsClears()
		{
			using (HostRun run = new HostRun()) {
				// Stage 4 is a point match; the player starts on 2 points, one short of the 3 that
				// win.
				Stage.ToStart(run, Mission.CupType.Standard, 4, game => {
					game.TournamentCharaPoint = new int[] { 2, 1, 0, 1 };
					game.StageDemoFlg = true;
					game.GameNowStageNum = 2;
				});
				Stage.RunToFlag(run);
				Assert.True(Stage.PlayUntil(() => HostRun.Shown("GameGUI/ResultGUI/Window"), 10f));
				int[] points = Singleton<Game>.Instance.TournamentCharaPoint;
				Assert.Equal(3, points[0]);
				// Two flags a race: the other went to an opponent.
				Assert.Equal(6, points.Sum());
				Assert.True(Stage.PlayUntil(() => HostRun.Shown("GameGUI/ResultGUI/NextStage"), 4f));
				// A cleared stage offers no retire.
				Assert.False(HostRun.Shown("GameGUI/ResultGUI/RetireButton"));

				run.Type("tap GameGUI/ResultGUI/NextStage");
				// NextStage here runs the clear production instead of a next round.
				Assert.True(run.Logged("StageClearStart End"));
				Assert.True(Singleton<Game>.Instance.GetStageClearFlg(Mission.CupType.Standard, 4));
			}
		}
	}
}
