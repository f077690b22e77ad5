/*
 * A first start writes seven save files and default progress; the test then changes progress and
 * settings, saves, starts again and reads every value back, including the volume handed on to
 * SoundManager.
 */
using System.IO;
using UnityEngine;
using Xunit;

namespace BeachFlags.Tests
{
	// Progress saved and loaded.
	public class SaveTests
	{
		/// <summary>
		/// Every file a new game must write into the run's folder.
		/// </summary>
		static readonly string[] Files = {
			"system.dat", "player.dat", "chara.dat", "stage.dat", "stageInfo.dat", "star.dat", "common.dat",
		};

		[Fact]
		public void NewGame_WritesSevenFiles_ProgressSurvivesRestart()
		{
			using (HostRun run = new HostRun()) {
				// A first start on an empty folder: defaults are created, with only the first
				// character and the first Standard stage open.
				run.Start();
				foreach (string file in Files) {
					Assert.True(File.Exists(Path.Combine(run.Folder, file)), file);
				}
				Assert.True(run.Logged("new system data created."));
				Game game = Singleton<Game>.Instance;
				Assert.True(game.GetCharaUseOpen(Player2.ModelNum.Model00) && !game.GetCharaUseOpen(Player2.ModelNum.Model01));
				Assert.True(game.GetStageUnlockFlg(Mission.CupType.Standard, 0) && !game.GetStageUnlockFlg(Mission.CupType.Standard, 1));

				game.SetStageClearFlg(Mission.CupType.Standard, 0);
				game.SetStageUnlockFlg(Mission.CupType.Standard, 1);
				game.SetCharaUseOpen(Player2.ModelNum.Model05);
				game.StageInfoDataFlagHunt[2].IsClearFlagNum = 3;
				game.IsUseCharaType = 5;
				game.BGMVolume = 0.4f;
				game.IsVibration = false;
				// Save writes all the changes above before the restart.
				game.Save();

				run.Start();
				// A substring of every "... data created." line, so on the second start no file
				// may be made anew.
				Assert.False(run.Logged("data created."));
				game = Singleton<Game>.Instance;
				Assert.True(game.GetStageClearFlg(Mission.CupType.Standard, 0));
				Assert.True(game.GetStageUnlockFlg(Mission.CupType.Standard, 1));
				Assert.True(game.GetCharaUseOpen(Player2.ModelNum.Model05) && !game.GetCharaUseOpen(Player2.ModelNum.Model01));
				Assert.Equal(3, game.StageInfoDataFlagHunt[2].IsClearFlagNum);
				Assert.Equal(5, game.IsUseCharaType);
				Assert.Equal(0.4f, game.BGMVolume, 2);
				// The loaded volume reaches SoundManager too, not just Game.
				Assert.Equal(0.4f, Singleton<SoundManager>.Instance.BGMVolume, 2);
				Assert.False(game.IsVibration);
			}
		}
	}
}
