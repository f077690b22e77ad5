/*
 * Four xUnit facts drive the game through its UI. Each taps objects by hierarchy path in its own
 * disposed HostRun, then checks the stage detail window and the state Singleton<Game> holds after
 * Entry. Three facts start from the menu via Menu.EnterAndCloseNag. The first-run fact boots fresh
 * with run.Start, agrees to the privacy policy and takes the title's tutorial button. Expected
 * values come from the mission asset, AutoTextSetter text and sprite names, so the tests follow
 * the data rather than hard-coding opponents.
 */
using UnityEngine;
using Xunit;

namespace BeachFlags.Tests
{
	// The stage detail (CupSelect), its Start, the locked stage, the first run's tutorial path.
	public class StageDetailTests
	{
		[Fact]
		public void Enter_ShowsStageDetailFromMissionData_StartLoadsTheStage()
		{
			using (HostRun run = new HostRun()) {
				// Tapping Enter without turning the roulette to any card opens stage 0, which is
				// why the scene checked after Entry is Standard00.
				Menu.EnterAndCloseNag(run);
				run.Type("tap TypeSelect/StandardButton", "tap CourseSelect/EnterButton");
				// The detail replaces the roulette on screen rather than opening over it.
				Assert.True(HostRun.Shown("CupSelectGUI") && !HostRun.Shown("CourseSelect/StandardRoulette"));
				Assert.Equal("cosel_lv_1", HostRun.SpriteName("CupSelectGUI/Window/CupLvNum"));
				Assert.Equal("cosel_title_20m_usa", HostRun.SpriteName("CupSelectGUI/Window/Title_meter"));
				Assert.Equal("cosel_title_tournament_en", HostRun.SpriteName("CupSelectGUI/Window/Title_num"));
				Assert.Equal(AutoTextSetter.GetText("Text/en/course_0"), HostRun.Text("CupSelectGUI/Window/Text"));
				Assert.False(HostRun.Shown("CupSelectGUI/Window/Clear") || HostRun.Shown("CupSelectGUI/Window/Lock"));

				// Opponents: the mission's runners other than the player's character.
				MissionExcelData data = Resources.Load<MissionExcelData>("Data/Mission/Standard00");
				// The opponent is the first npcType entry unless that entry is Chara00, in which
				// case it is the second. An enum value of 3 formatted with D2 gives the sprite
				// "cosel_pc_03".
				Player2.CharaType first = data.npcType[0] == Player2.CharaType.Chara00 ? data.npcType[1] : data.npcType[0];
				Assert.Equal("cosel_pc_" + ((int)first).ToString("D2"), HostRun.SpriteName("CupSelectGUI/Chara1"));

				run.Type("tap CupSelectGUI/Window/EntryButton");
				Assert.Equal("Standard00", Singleton<Game>.Instance.NextSceneName);
				// Entry copies the shown opponent into slot 1 of TournamentCharaType; slot 0 is
				// not checked here.
				Assert.Equal(first, Singleton<Game>.Instance.TournamentCharaType[1]);
				// A normal Entry leaves IsTutorial false, unlike the first-run path at the end of
				// this class.
				Assert.False(Singleton<Game>.Instance.IsTutorial);
			}
		}

		[Fact]
		public void Arrows_LeftHiddenAtTheFirstStageOnly_ShownAgainOnTheNext()
		{
			using (HostRun run = new HostRun()) {
				Menu.EnterAndCloseNag(run);
				// Stage 1 is unlocked first so the roulette can later be turned to Card01 and
				// entered.
				Singleton<Game>.Instance.SetStageUnlockFlg(Mission.CupType.Standard, 1);
				run.Type("tap TypeSelect/StandardButton", "tap CourseSelect/EnterButton");
				Assert.True(!HostRun.Shown("CupSelectGUI/LeftButton") && HostRun.Shown("CupSelectGUI/RightButton"));

				// Back returns to the roulette; the 0.5 s wait after tapping a card matches
				// Stage.Enter's per-card wait before Enter.
				run.Type("tap CupSelectGUI/BackButton", "tap CourseSelect/StandardRoulette/Card01", "wait 0.5", "tap CourseSelect/EnterButton");
				Assert.Equal("cosel_lv_2", HostRun.SpriteName("CupSelectGUI/Window/CupLvNum"));
				Assert.True(HostRun.Shown("CupSelectGUI/LeftButton") && HostRun.Shown("CupSelectGUI/RightButton"));
			}
		}

		[Fact]
		public void LockedStage_EnterAsksForAnAd_NoKeepsItLocked()
		{
			using (HostRun run = new HostRun()) {
				Menu.EnterAndCloseNag(run);
				// The locked stage that offers the ad: Enter asks first.
				run.Type("tap TypeSelect/StandardButton", "tap CourseSelect/StandardRoulette/Card02", "wait 1",
					"tap CourseSelect/StandardRoulette/Card03", "wait 0.5", "tap CourseSelect/EnterButton");
				// Stage 3 was never unlocked, so Enter opens the confirm dialog and the detail
				// stays hidden.
				Assert.True(HostRun.Shown("CourseSelect/ConfirmGUI") && !HostRun.Shown("CupSelectGUI"));
				run.Type("tap CourseSelect/ConfirmGUI/NoButton");
				Assert.False(HostRun.Shown("CourseSelect/ConfirmGUI") || HostRun.Shown("CupSelectGUI"));
				// Declining closes both windows and leaves the stage's unlock flag unset.
				Assert.False(Singleton<Game>.Instance.GetStageUnlockFlg(Mission.CupType.Standard, 3));
			}
		}

		[Fact]
		public void FirstRun_CharaSelectThenTutorialDetail_StartsTheTutorialStage()
		{
			using (HostRun run = new HostRun()) {
				// Plain run.Start boots to the title as a first run, so the privacy policy must be
				// agreed before the start button leads anywhere.
				run.Start();
				run.Type("tap PrivacyPolicyGUI/AgreeButton",
					"tap TitleGUI_En(Clone)/GameStartButton",
					"tap TitleGUI_En(Clone)/Tutorial/TutorialButton", "wait 2.5");
				// On the tutorial path, character select hides its back button.
				Assert.True(HostRun.Shown("CharaSelectGUI/Tutorial") && !HostRun.Shown("CharaSelectGUI/BackButton"));
				// Not Japanese: the tutorial's character is 2.
				Assert.Equal(2, Singleton<Game>.Instance.IsUseCharaType);

				run.Type("tap CharaSelectGUI/Tutorial/CloseButton", "tap CharaSelectGUI/TutorialNext");
				// The detail's tutorial overlay hides EntryButton until it is closed, and the
				// roulette is never shown on this path.
				Assert.True(HostRun.Shown("CupSelectGUI/Tutorial") && !HostRun.Shown("CupSelectGUI/Window/EntryButton"));
				Assert.False(HostRun.Shown("CourseSelect/StandardRoulette"));

				run.Type("tap CupSelectGUI/Tutorial/CloseButton", "tap CupSelectGUI/Window/EntryButton");
				Assert.Equal("Standard00", Singleton<Game>.Instance.NextSceneName);
				// Same scene as a normal Entry, but IsTutorial is now true.
				Assert.True(Singleton<Game>.Instance.IsTutorial);
			}
		}
	}
}
