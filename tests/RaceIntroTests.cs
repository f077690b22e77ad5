/*
 * Checks the race intro in order against game time: the stage demo's flight, the start demo with
 * the round title, the tutorial window, the Ready countdown and the start, then the false-start
 * rule. Each wait advances the run by that many seconds, so every assertion falls at a fixed point
 * on that timeline, and a longer demo shifts all the checks after it. AtPoint compares the demo
 * camera with the points placed on the stage rather than with fixed coordinates.
 */
using UnityEngine;
using Xunit;

namespace BeachFlags.Tests
{
	// Race intro.
	public class RaceIntroTests
	{
		[Fact]
		public void Intro_StageDemoThenStartDemo_Tutorial_Ready123_Start()
		{
			using (HostRun run = new HostRun()) {
				Stage.Enter(run, Mission.CupType.Standard, 0);
				GameDemoCamera demo = Singleton<BeachGameGUIManager>.Instance.DemoCamera;
				Assert.Equal((int)GameDemoCamera.DemoType.StageDemo, demo.NowDemoType);
				Assert.True(HostRun.Shown("GameGUI/SkipButton"));

				// The camera flies along the course through the points laid out on the stage.
				run.Type("wait 2.3");
				AtPoint(demo, "Stage/DemoPoint01");
				run.Type("wait 2.3");
				AtPoint(demo, "Stage/DemoPoint02");
				// 0.3 seconds past the second point the stage demo has handed over to the start
				// demo.
				run.Type("wait 0.3");
				Assert.Equal((int)GameDemoCamera.DemoType.GameStart, demo.NowDemoType);
				run.Type("wait 2");
				Assert.True(HostRun.Shown("GameProduction/TitleStr00"));
				Assert.Equal("title_r1", HostRun.SpriteName("GameProduction/TitleRoundNum"));

				run.Type("wait 2");
				// -1 means no demo is running once the start demo ends.
				Assert.Equal(-1, demo.NowDemoType);
				Assert.True(HostRun.Shown("GameGUI/Tutorial"));
				// The window takes no touch for its first two seconds.
				run.Type("tap GameGUI/Tutorial");
				Assert.True(HostRun.Shown("GameGUI/Tutorial"));
				run.Type("wait 2", "tap GameGUI/Tutorial");
				Assert.False(HostRun.Shown("GameGUI/Tutorial"));
				Assert.True(HostRun.Shown("GameProduction/Ready"));
				Assert.False(HostRun.Shown("GameProduction/TitleStr00"));

				// The countdown advances a number a second: ReadyCount1 a second after the
				// tutorial closes, ReadyCount3 two seconds later.
				run.Type("wait 1");
				Assert.True(HostRun.Shown("GameProduction/ReadyCount1"));
				run.Type("wait 2");
				Assert.True(HostRun.Shown("GameProduction/ReadyCount3"));
				Stage.WaitForStart(run);
				Assert.True(HostRun.Shown("GameProduction/Start"));
				Assert.True(HostRun.Shown("GameGUI/MainGUI/StartSprite"));
				// The stage scene logs this once per load, so the false-start test counts it to
				// see a reload.
				Assert.True(run.Logged("Scene: Standard00"));
			}
		}

		// The demo camera within a metre of that point.
		static void AtPoint(GameDemoCamera demo, string point)
		{
			// GameObject.Find returns null for a missing point, so a renamed point fails here with
			// a null reference, not a range assertion.
			Assert.InRange(Vector3.Distance(demo.transform.position, GameObject.Find(point).transform.position), 0f, 1f);
		}

		[Fact]
		public void FalseStart_FirstRestartsTheRace_SecondLoses()
		{
			using (HostRun run = new HostRun()) {
				Stage.Enter(run, Mission.CupType.Standard, 0);
				Stage.SkipToReady(run);
				run.Type("tap GameGUI/MainGUI/TouchScreen");
				Assert.True(HostRun.Shown("GameProduction/FlyingStart"));
				run.Type("wait 2");
				// The first false start only warns: FlyingNum 1 and the FlyingDec window, with the
				// race still to run.
				Assert.Equal(1, Singleton<Game>.Instance.FlyingNum);
				Assert.True(HostRun.Shown("GameGUI/FlyingDec"));

				run.Type("tap GameGUI/FlyingDec/OKButton", "wait 1.5");
				// OK reloads the stage, so the scene line is logged a second time.
				Assert.Equal(2, run.Count("Scene: Standard00"));
				// A second race: no stage demo this time.
				Assert.Equal((int)GameDemoCamera.DemoType.GameStart, Singleton<BeachGameGUIManager>.Instance.DemoCamera.NowDemoType);

				Stage.SkipToReady(run);
				// Pressing left before the start is the second false start, and the race is lost.
				run.Type("key left", "keyup left", "wait 3");
				Assert.Equal(2, Singleton<Game>.Instance.FlyingNum);
				Assert.True(HostRun.Shown("GameProduction/StageLose"));
				Assert.Equal(Player2.PlayerState.Result, Stage.Runner(0).NowState);
				run.Type("wait 3");
				Assert.True(HostRun.Shown("GameGUI/ResultGUI/ExitResult"));
				// A lost cup offers only ExitResult, with no next stage.
				Assert.False(HostRun.Shown("GameGUI/ResultGUI/NextStage"));
			}
		}
	}
}
