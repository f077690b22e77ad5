using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace BeachFlags.Tests
{
	// NPC opponents.
	public class NpcTests
	{
		[Fact]
		public void Npcs_StartStaggered_RunToFlags_AndCatchThem()
		{
			using (HostRun run = new HostRun()) {
				Stage.ToStart(run, Mission.CupType.Standard, 0);
				// Index 0 is the player and stays 0; runners 1 to 3 are the opponents.
				float[] started = new float[4];
				for (float t = 0f; t < 2f; t += Engine.FrameTime) {
					Stage.Play(Engine.FrameTime);
					for (int i = 1; i < 4; i++) {
						// Relies on PlayerState's order: every state from StartDush on counts as
						// started.
						if (started[i] == 0f && Stage.Runner(i).NowState >= Player2.PlayerState.StartDush) {
							// The time at the end of the frame just played, never 0, so 0 can mean
							// not yet started.
							started[i] = t + Engine.FrameTime;
						}
					}
				}
				// Each opponent starts between 0.2 and 1.3 s, and they don't all start at once.
				Assert.All(started.Skip(1), t => Assert.InRange(t, 0.2f, 1.3f));
				Assert.True(started.Skip(1).Distinct().Count() > 1);

				// The player stays down: the opponents take every flag, each its nearest.
				Assert.True(Stage.PlayUntil(() => Singleton<Game>.Instance.NotGet, 20f));
				Assert.Equal(3, Enumerable.Range(1, 3).Count(i => Stage.Runner(i).FlagCatchSuccess));
			}
		}

		// Flag Hunt: Efficiency goes mostly for the nearest flag, OpenPoint for the farthest,
		// MarkPoint for the one nearest the player, Standard for any.
		[Fact]
		public void FlagHunt_TargetChoiceByAiType()
		{
			using (HostRun run = new HostRun()) {
				Stage.Enter(run, Mission.CupType.FlagHunt, 0);
				FlagManager flags = Singleton<FlagManager>.Instance;
				Player2 npc = Stage.Runner(1);
				// The NPC stands by flag 0: the others lie farther, in some order.
				npc.transform.position = flags.GetFlagPos(0) + new Vector3(0.5f, 0f, 0f);
				// Ranked after the move, from the NPC's new position.
				int[] byDistance = Enumerable.Range(0, 3)
					.OrderBy(f => Vector3.Distance(npc.transform.position, flags.GetFlagPos(f))).ToArray();
				int nearPlayer = Enumerable.Range(0, 3)
					.OrderBy(f => Vector3.Distance(Stage.Runner(0).transform.position, flags.GetFlagPos(f))).First();

				Assert.Equal(byDistance[0], Favourite(npc, Player2.NPCTargetAIType.Efficiency));
				Assert.Equal(byDistance[2], Favourite(npc, Player2.NPCTargetAIType.OpenPoint));
				Assert.Equal(nearPlayer, Favourite(npc, Player2.NPCTargetAIType.MarkPoint));
				// Standard picks each of the three flags at least once over the 200 draws.
				Assert.Equal(3, Targets(npc, Player2.NPCTargetAIType.Standard).Distinct().Count());
			}
		}

		// Player2 FindCheckPoint: a flag within diving reach becomes the running opponent's target only when it lies ahead.
		[Fact]
		public void FlagHunt_CheckPointSearch_TakesOnlyAFlagAhead()
		{
			using (HostRun run = new HostRun()) {
				Stage.ToStart(run, Mission.CupType.FlagHunt, 0);
				Player2 npc = Stage.Runner(1);
				Assert.True(Stage.PlayUntil(() => npc.NowState == Player2.PlayerState.Dush, 4f));
				FlagManager flags = Singleton<FlagManager>.Instance;
				// Just past flag 0, heading on up the beach, bound for a far point.
				npc.transform.position = flags.GetFlagPos(0) + new Vector3(0f, 0f, 0.5f);
				// Bound for a far point with no check point taken, so a target found later shows
				// in TargetPointNum.
				npc.NPCTargetPos = new Vector3(0f, 0f, 100f);
				npc.TargetPointNum = -1;
				npc.SetAngle(0f);
				npc.FindCheckPoint();
				// Flag 0 lies behind, so no check point is taken.
				Assert.Equal(-1, npc.TargetPointNum);
				// Turned round: the flag is ahead.
				npc.SetAngle(180f);
				npc.FindCheckPoint();
				// TargetPointNum holds the number GetSelectFlagNum gives for flag 0, not 0 itself.
				Assert.Equal(flags.GetSelectFlagNum(0), npc.TargetPointNum);
			}
		}

		static List<int> Targets(Player2 npc, Player2.NPCTargetAIType type)
		{
			// Sets the field by its name, so renaming mNPCTargetAIType breaks this helper.
			Layout.Set(npc, "mNPCTargetAIType", type);
			List<int> targets = new List<int>();
			// 200 draws, so a random choice shows all its targets and a favourite stands out.
			for (int i = 0; i < 200; i++) {
				Singleton<NPCAIManager>.Instance.NPCSetTarget(1);
				targets.Add(npc.TargetFlagNum);
			}
			return targets;
		}

		static int Favourite(Player2 npc, Player2.NPCTargetAIType type)
		{
			// The most frequent target; a tie goes to the one drawn first.
			return Targets(npc, type).GroupBy(t => t).OrderByDescending(g => g.Count()).First().Key;
		}
	}
}
