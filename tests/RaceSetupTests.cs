/*
 * Enters a stage of each cup type and checks what the scene holds before the race: runners on
 * their start points, opponents' conditions drawn from the mission data, flags on fixed or
 * candidate points, and each cup's own music. The last test adds flags by hand to hit
 * FlagManager's limit. Field reads a private instance field by reflection, so renaming
 * NPCConditionRate breaks the test only when it runs.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace BeachFlags.Tests
{
	// Race setup.
	public class RaceSetupTests
	{
		[Fact]
		public void Standard_RunnersOnStartPoints_NpcConditionsFromMission_FlagsOnAllPoints_StageBgm()
		{
			using (HostRun run = new HostRun()) {
				Stage.Enter(run, Mission.CupType.Standard, 0);
				Assert.Equal(4, Stage.RunnerCount);
				float[] xs = Enumerable.Range(0, 4).Select(i => Stage.Runner(i).transform.position.x).OrderBy(x => x).ToArray();
				// Sorted because the runners' order need not follow their places: four start
				// points two metres apart, centred on x = 0.
				Assert.Equal(new float[] { -3f, -1f, 1f, 3f }, xs);
				Assert.Equal(Player2.CharaType.Chara00, Stage.Runner(0).UseCharaType);

				// Each opponent gets its own condition of the mission's five.
				float[] mission = Resources.Load<MissionExcelData>("Data/Mission/Standard00").NPCCondition;
				int[] picked = Singleton<Game>.Instance.NPCOldCondition;
				// Skip(1) leaves out runner 0, the player; the three opponents' condition indices
				// must all differ.
				Assert.Equal(3, picked.Skip(1).Distinct().Count());
				for (int i = 1; i < 4; i++) {
					// Each opponent's rate is its mission value times 0.8, to four decimals: a
					// mission value of 0.5 gives 0.4.
					Assert.Equal(mission[picked[i]] * 0.8f, (float)Field(Stage.Runner(i), "NPCConditionRate"), 4);
				}

				Assert.Equal(3, Singleton<FlagManager>.Instance.FlagNowNum);
				// In Standard all three flags stand on one line, at z = StageScene.ShortLength.
				Assert.All(Enumerable.Range(0, 3), i => Assert.Equal(StageScene.ShortLength, Singleton<FlagManager>.Instance.GetFlagPos(i).z));
				Assert.Equal("BGM_ST", GameObject.Find("SoundManager").GetComponent<AudioSource>().clip.name);
			}
		}

		[Fact]
		public void FlagHunt_FlagsAmongCandidates_OpenAndHidden_MapShown()
		{
			using (HostRun run = new HostRun()) {
				Stage.Enter(run, Mission.CupType.FlagHunt, 0);
				FlagManager flags = Singleton<FlagManager>.Instance;
				Assert.Equal(5, flags.GetCandidatePosNum());
				// Some of the five candidate points are open and some hidden; both kinds must
				// occur.
				bool[] open = Enumerable.Range(0, 5).Select(i => flags.GetFlagOpenFlg(i)).ToArray();
				Assert.Contains(true, open);
				Assert.Contains(false, open);
				Assert.Equal(3, flags.FlagNowNum);
				for (int i = 0; i < 3; i++) {
					// GetSelectFlagNum(i) is the candidate chosen for flag i, so each flag stands
					// exactly on its candidate.
					Assert.Equal(flags.GetCandidatePos(flags.GetSelectFlagNum(i)), flags.GetFlagPos(i));
				}
				Assert.Equal("BGM_FH", GameObject.Find("SoundManager").GetComponent<AudioSource>().clip.name);

				Stage.SkipToReady(run);
				Assert.True(HostRun.Shown("GameGUI/MainGUI/FlagMap/Flag02"));
			}
		}

		// FlagManager: flags made in one frame past the four it holds go, the first four register.
		[Fact]
		public void CreateFlag_PastFourInOneFrame_ExtraFlagGoes()
		{
			using (HostRun run = new HostRun()) {
				Stage.Enter(run, Mission.CupType.Standard, 0);
				FlagManager flags = Singleton<FlagManager>.Instance;
				// Three flags are already placed: the fourth fills FlagManager and the fifth is
				// one too many.
				flags.CreateFlag(new Vector3(-6f, 0f, 10f));
				flags.CreateFlag(new Vector3(6f, 0f, 10f));
				// Two frames for the new flags to register and the extra one to be removed.
				Engine.Frames(2);
				Assert.False(run.Logged("Exception"));
				Assert.Equal(4, flags.FlagNowNum);
				// The extra flag is gone from the scene, not left standing unregistered.
				Assert.DoesNotContain(Engine.RootObjects(), o => o.name == "BeachFlag(Clone)");
			}
		}

		static object Field(object target, string name)
		{
			// Only non-public instance fields; a wrong name makes GetField return null, and
			// GetValue then throws.
			return target.GetType().GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(target);
		}
	}
}
