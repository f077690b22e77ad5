using UnityEngine;
using Xunit;

namespace BeachFlags.Tests
{
	// Racing.
	public class RaceTests
	{
		[Fact]
		public void MashRunsAhead_DiveAtFlag_CatchesIt()
		{
			using (HostRun run = new HostRun()) {
				Stage.ToStart(run, Mission.CupType.Standard, 0);
				Player2 player = Stage.Runner(0);
				// Up and turned round (mashing hurries it), then running.
				Stage.GetUp(run);
				Assert.True(HostRun.Shown("GameGUI/MainGUI/JumpButton"));

				Stage.Mash(run, 1.5f);
				float z = player.transform.position.z;
				// After 1.5 s of mashing, the player must be more than 3 m up the beach; the
				// message gives the distance.
				Assert.True(z > 3f, "ran " + z);
				// Vibration is on by default: the steps vibrate.
				Assert.True(run.Count("Vibrate") >= 2);
				// A jump: off the ground, then down and running again.
				run.Type("key down", "keyup down");
				Assert.Equal(Player2.PlayerState.Jump, player.NowState);
				Assert.True(player.transform.position.y > 0f);
				// Back to running within a second, with y at 0 to two places.
				Assert.True(Stage.PlayUntil(() => player.NowState == Player2.PlayerState.Dush, 1f));
				Assert.Equal(0f, player.transform.position.y, 2);
				// Dive when the jump button says a flag is in reach.
				Assert.True(Stage.MashUntil(run, () => player.GetJumpCatchFlg(), 3f));
				// Counted before the dive, so the later check sees only the slide's vibration.
				int steps = run.Count("Vibrate");
				run.Type("tap GameGUI/MainGUI/JumpButton");
				Assert.Equal(Player2.PlayerState.JumpCatch, player.NowState);
				Assert.True(Stage.PlayUntil(() => player.FlagCatchSuccess, 1f));
				// The catch demo, then the result.
				Assert.True(Stage.PlayUntil(() => run.Logged("Analytics: PlayResult GetFlag"), 4f));
				Assert.True(HostRun.Shown("GameProduction/GetFlagSlide"));
				// The slide after the dive vibrates too.
				Stage.Play(1f);
				Assert.True(run.Count("Vibrate") > steps);
			}
		}

		// A sand castle: an opponent that sees it ahead jumps it; a runner that hits it breaks it and trips.
		[Fact]
		public void Castle_OpponentJumpsIt_RunnerThatHitsItTrips()
		{
			using (HostRun run = new HostRun()) {
				// Stage 3 has the sand castles on its course.
				Stage.ToStart(run, Mission.CupType.Standard, 3);
				// An opponent running for a flag straight behind the castle at (2, 8).
				Player2 npc = Stage.Runner(1);
				// The opponent is moved only once it runs, then aimed straight through the castle
				// at (2, 20).
				Assert.True(Stage.PlayUntil(() => npc.NowState == Player2.PlayerState.Dush, 4f));
				npc.transform.position = new Vector3(2f, 0f, 4f);
				npc.SetAngle(0f);
				npc.NPCTargetPos = new Vector3(2f, 0f, 20f);
				// It sees the castle ahead and jumps within a second.
				Assert.True(Stage.PlayUntil(() => npc.NowState == Player2.PlayerState.Jump, 1f));
				// Over it: no trip.
				Assert.True(Stage.PlayUntil(() => npc.transform.position.z > 9f, 1f));
				Assert.False(npc.StumbleFlag);

				Player2 player = Stage.Runner(0);
				Stage.GetUp(run);
				// Straight into the castle at (-3, 10).
				player.transform.position = new Vector3(-3f, 0f, 8.5f);
				player.SetAngle(0f);
				Castle castle = GameObject.Find("Stage/Castle00").GetComponent<Castle>();
				Assert.True(Stage.PlayUntil(() => castle.BreakFlg, 1f));
				Assert.True(run.Logged("CastleBreak"));
				Assert.True(player.StumbleFlag);
				// The trip wears off within 3 s.
				Stage.Play(3f);
				Assert.False(player.StumbleFlag);
			}
		}

		// BeachGameGUIManager GyroUpdate: once up, a tilt of 5 degrees or more steers the player that way.
		[Fact]
		public void Tilt_SteersTheRunningPlayer()
		{
			using (HostRun run = new HostRun()) {
				Stage.ToStart(run, Mission.CupType.Standard, 0);
				Player2 player = Stage.Runner(0);
				// Up with a touch, as on a phone (the RunButton shows), then past the turn towards the flags.
				run.Type("tap GameGUI/MainGUI/TouchScreen");
				Assert.True(Stage.PlayUntil(() => player.NowState == Player2.PlayerState.Dush, 3f));
				Stage.Play(2f);
				// Four RunButton taps under that tilt, from x = 0 heading straight up the beach: the x reached.
				System.Func<string, float> sideways = tilt => {
					player.transform.position = new Vector3(0f, 0f, 2f);
					player.SetAngle(0f);
					string tap = "tap GameGUI/MainGUI/RunButton";
					run.Type(tilt, tap, tap, tap, tap);
					return player.transform.position.x;
				};
				float right = sideways("tilt 25");
				float left = sideways("tilt -25");
				// A 3-degree tilt is under the 5-degree threshold, so the player makes no sideways
				// move.
				float straight = sideways("tilt 3");
				// The 0.1 and 0.01 margins allow for floating error; the message shows all three
				// values.
				Assert.True(right > 0.1f && left < -0.1f && Mathf.Abs(straight) < 0.01f, right + " " + left + " " + straight);
			}
		}

		[Fact]
		public void CourseOut_PushedBack_WithWarning()
		{
			using (HostRun run = new HostRun()) {
				Stage.ToStart(run, Mission.CupType.Standard, 0);
				Player2 player = Stage.Runner(0);
				Stage.GetUp(run);
				// Past the turn towards the flags after the start, then towards the side of the beach.
				Stage.Mash(run, 1f);
				// At x 6 and facing 90 degrees, the player runs straight at the side of the beach.
				player.transform.position = new Vector3(6f, 0f, 5f);
				player.SetAngle(90f);
				Stage.Mash(run, 2f);
				// Two seconds of running sideways would carry it past the edge, yet it stays
				// inside GroundHalfWidth.
				Assert.True(player.transform.position.x < StageScene.GroundHalfWidth, "x " + player.transform.position.x);
				Assert.True(HostRun.Shown("GameGUI/CourseOutSprite"));
			}
		}

		// Player2 JumpCatchEndWait: the wait of a missed dive ends, so a later catch plays its demo once.
		[Fact]
		public void MissedDive_ThenRunningCatch_PlaysTheCatchOnce()
		{
			using (HostRun run = new HostRun()) {
				Stage.ToStart(run, Mission.CupType.Standard, 0);
				Player2 player = Stage.Runner(0);
				FlagManager flags = Singleton<FlagManager>.Instance;
				// Up, and near the flags well before the opponents.
				Stage.GetUp(run);
				// Placed 6 m short of flag 0 and facing it, well before any opponent nears.
				player.transform.position = flags.GetFlagPos(0) - new Vector3(0f, 0f, 6f);
				player.SetAngle(0f);
				Assert.True(Stage.MashUntil(run, () => player.GetJumpCatchFlg(), 2f));
				run.Type("tap GameGUI/MainGUI/JumpButton");
				Assert.Equal(Player2.PlayerState.JumpCatch, player.NowState);
				// An opponent's hand is on that flag first.
				int missed = player.TargetFlagNum;
				// Marking it caught turns the dive into a miss; the player must get up and run
				// again.
				flags.SetCatchFlag(missed, true);
				Assert.True(Stage.PlayUntil(() => player.NowState == Player2.PlayerState.Dush, 3f));

				// Up again, straight at another flag.
				int other = missed == 0 ? 1 : 0;
				// 3.5 m short, so mashing reaches this flag by running, with no dive.
				player.transform.position = flags.GetFlagPos(other) - new Vector3(0f, 0f, 3.5f);
				player.SetAngle(0f);
				Assert.True(Stage.MashUntil(run, () => player.FlagCatchSuccess, 2f));
				Assert.NotEqual(missed, player.TargetFlagNum);
				Assert.True(Stage.PlayUntil(() => run.Logged("Analytics: PlayResult GetFlag"), 4f));
				// Half a second more would show a second result log if the missed dive's wait were
				// still running.
				Stage.Play(0.5f);
				Assert.Equal(1, run.Count("Analytics: PlayResult GetFlag"));
				Assert.False(run.Logged("Exception"));
				// One result: one star.
				Stage.Play(4f);
				// A second result would have counted a second star.
				Assert.Equal(1, Singleton<Game>.Instance.GetStarStandard());
			}
		}

		// Player2 UpdateCollision: on sand that lies higher than 0, the runners stand on it.
		[Fact]
		public void RaisedSand_RunnersStandOnIt()
		{
			using (HostRun run = new HostRun()) {
				Stage.Enter(run, Mission.CupType.Standard, 0);
				// The ground is raised by 0.5; 0.1 s lets the runners settle on it.
				GameObject.Find("Stage/Ground").transform.position = new Vector3(0f, 0.5f, 0f);
				Stage.Play(0.1f);
				Assert.Equal(0.5f, Stage.Runner(0).transform.position.y, 3);
			}
		}

		// Player2 OnTriggerEnter: the push on bumping into a runner goes straight away from it.
		[Fact]
		public void Bump_PushesStraightAwayFromTheOtherRunner()
		{
			using (HostRun run = new HostRun()) {
				Stage.Enter(run, Mission.CupType.Standard, 0);
				Player2 player = Stage.Runner(0);
				Vector3 start = player.transform.position;
				// The other runner is 0.6 to the player's right, so the push is to the left only.
				Stage.Runner(1).transform.position = start + new Vector3(0.6f, 0f, 0f);
				Stage.Play(0.1f);
				Vector3 moved = player.transform.position - start;
				Assert.True(moved.x < 0f, "pushed " + moved);
				// z unchanged to 4 places: the push runs along the line between the two runners.
				Assert.Equal(0f, moved.z, 4);
			}
		}
	}
}
