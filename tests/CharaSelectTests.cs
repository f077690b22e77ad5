/*
 * Drives character select through HostRun's typed taps. It checks browsing with the right arrow,
 * what the window shows for a character, and leaving with Back. It restarts the program to check
 * that the choice was kept. For a locked character, it checks that the unlock level is shown and
 * that tapping the lock falls back to character 0.
 */
using UnityEngine;
using Xunit;

namespace BeachFlags.Tests
{
	// Character select.
	public class CharaSelectTests
	{
		/// <summary>
		/// Two right taps go from character 0 to character 2. After Back, the menu shows the Cathy
		/// model and no Lisa model.
		/// </summary>
		[Fact]
		public void Browse_ShowsNameStatsAndText_ConfirmSavesChoiceAndChangesMenuModel()
		{
			using (HostRun run = new HostRun()) {
				Menu.EnterAndCloseNag(run);
				run.Type("tap MainMenu/CharaSelectButton");
				Assert.Equal("pcsel_name_00_en", HostRun.SpriteName("CharaSelectGUI/Window/Name"));

				run.Type("tap CharaSelectGUI/RightButton", "tap CharaSelectGUI/RightButton");
				Assert.Equal("pcsel_name_02_en", HostRun.SpriteName("CharaSelectGUI/Window/Name"));
				// Chara02's Speed is 7: pips 1..6.
				Assert.True(HostRun.Shown("CharaSelectGUI/Window/Speed/point6") && !HostRun.Shown("CharaSelectGUI/Window/Speed/point7"));
				Assert.Equal(AutoTextSetter.GetText("Text/en/chara_2"), HostRun.Text("CharaSelectGUI/Window/Text"));

				run.Type("tap CharaSelectGUI/BackButton");
				Assert.False(HostRun.Shown("CharaSelectGUI"));
				Assert.True(HostRun.Shown("MainMenu") && HostRun.Shown("CharacterModelManager/Cathy(Clone)"));
				Assert.False(HostRun.Shown("CharacterModelManager/Lisa(Clone)"));

				// run.Start restarts the program on the same folder, so reading IsUseCharaType
				// afterwards checks that the choice was saved and not only held in memory.
				run.Start();
				Assert.Equal(2, Singleton<Game>.Instance.IsUseCharaType);
			}
		}

		/// <summary>
		/// One right tap lands on character 1, which is locked. The lock and unlock condition show,
		/// while Back and the Flag Hunt level stay hidden, so the character cannot be confirmed.
		/// </summary>
		[Fact]
		public void LockedChara_ShowsUnlockCondition_CannotBeConfirmed_LockTapReturnsToOwnChara()
		{
			using (HostRun run = new HostRun()) {
				Menu.EnterAndCloseNag(run);
				run.Type("tap MainMenu/CharaSelectButton", "tap CharaSelectGUI/RightButton");
				Assert.True(HostRun.Shown("CharaSelectGUI/Lock") && HostRun.Shown("CharaSelectGUI/Unlock"));
				// Chara01 opens with Standard level 2.
				Assert.Equal("moji_unlocklv_st02", HostRun.SpriteName("CharaSelectGUI/StandardLv"));
				Assert.False(HostRun.Shown("CharaSelectGUI/BackButton") || HostRun.Shown("CharaSelectGUI/FlagHuntLv"));

				// Tapping the lock leaves IsUseCharaType at 0 and sets the window back to
				// character 0's name.
				run.Type("tap CharaSelectGUI/Lock");
				Assert.Equal(0, Singleton<Game>.Instance.IsUseCharaType);
				Assert.Equal("pcsel_name_00_en", HostRun.SpriteName("CharaSelectGUI/Window/Name"));
			}
		}
	}
}
