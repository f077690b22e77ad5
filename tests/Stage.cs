using UnityEngine;
using Xunit;

namespace BeachFlags.Tests
{
	// Reaching and playing a stage as a player would: from the menu's roulette and the stage detail's Start.
	public static class Stage
	{
		// From the title, with the tutorial played and the stage open: the cup, its roulette turned card by card
		// to the stage, Enter and the detail's Start (CupSelect.GameStart). setup runs before the stage loads, as
		// the rounds before it would leave Game. Returns once the stage is loaded and shown.
		public static void Enter(HostRun run, Mission.CupType cup, int stageNo, System.Action<Game> setup = null)
		{
			// The stage is unlocked before the menu loads, because Enter on a locked stage asks
			// for an ad instead of opening the detail.
			Menu.Enter(run, game => game.SetStageUnlockFlg(cup, stageNo));
			string roulette = "CourseSelect/" + cup + "Roulette/Card";
			// The upgrade window covers the menu, so it is closed before the cup's button is
			// tapped.
			run.Type("tap UpgradeWindow/NoButton", "tap TypeSelect/" + cup + "Button");
			// Stage 0 needs no turn. For stage 3 the cards Card01, Card02 and Card03 are tapped in
			// that order, with 0.5 s for each turn.
			for (int i = 1; i <= stageNo; i++) {
				run.Type("tap " + roulette + i.ToString("D2"), "wait 0.5");
			}
			run.Type("tap CourseSelect/EnterButton", "tap CupSelectGUI/Window/EntryButton");
			if (setup != null) {
				setup(Singleton<Game>.Instance);
			}
			// Cup name and two-digit stage number, for example "Standard03".
			string scene = cup.ToString() + stageNo.ToString("D2");
			// The rectangle ad between the scenes holds the fade-in until it is closed.
			run.Type("wait 1.5", "tap AdmobRectangleManager/Loading/CloseButton");
			Assert.Equal(scene, Application.loadedLevelName);
		}

		// Skips the intro, waits out the tutorial window's touch delay and closes it: "Ready" starts.
		public static void SkipToReady(HostRun run)
		{
			run.Type("wait 1", "tap GameGUI/SkipButton", "wait 2", "tap GameGUI/Tutorial");
		}

		// Waits for "Start" (the longest random wait is 3 s after the count).
		public static void WaitForStart(HostRun run)
		{
			// This waits at most 80 × 5 = 400 frames and stops as soon as the game reaches
			// GameMain.
			for (int i = 0; i < 80 && Singleton<BeachGameBase>.Instance.NowGameState != BeachGameBase.GameState.GameMain; i++) {
				Engine.Frames(5);
			}
			Assert.Equal(BeachGameBase.GameState.GameMain, Singleton<BeachGameBase>.Instance.NowGameState);
		}

		// Enter, skip the intro, close the tutorial and wait for "Start".
		public static void ToStart(HostRun run, Mission.CupType cup, int stageNo, System.Action<Game> setup = null)
		{
			Enter(run, cup, stageNo, setup);
			SkipToReady(run);
			WaitForStart(run);
		}

		// The player gets up: a tap, then mashing (which hurries the stand-up) until running.
		public static void GetUp(HostRun run)
		{
			// The press is released at once; GetUp needs a tap, not a held key.
			run.Type("key right", "keyup right");
			Assert.True(MashUntil(run, () => Runner(0).NowState == Player2.PlayerState.Dush, 3f));
		}

		// Up, then mashing straight ahead until the player holds a flag.
		public static void RunToFlag(HostRun run)
		{
			GetUp(run);
			Assert.True(MashUntil(run, () => Runner(0).FlagCatchSuccess, 8f));
		}

		// The player mashes left and right (a run straight ahead) for that long.
		public static void Mash(HostRun run, float seconds)
		{
			MashUntil(run, () => false, seconds);
		}

		// The player mashes until the condition holds (at most that long); true if it did.
		public static bool MashUntil(HostRun run, System.Func<bool> done, float seconds)
		{
			// Each 12-frame step alternates keys: left is pressed at frame 0 and released at 6,
			// right is pressed at 12 and released at 18, and left is pressed again at 24.
			int frames = Mathf.CeilToInt(seconds / Engine.FrameTime);
			for (int f = 0; f < frames && !done(); f++) {
				// A press every 0.2 s, left and right in turn.
				int step = f % 12;
				string key = (f / 12) % 2 == 0 ? "left" : "right";
				if (step == 0) {
					Engine.SetKey(key, true);
				} else if (step == 6) {
					Engine.SetKey(key, false);
				}
				Play(Engine.FrameTime);
			}
			// Both keys are released, so a key still down when done() ended the loop is not held
			// into later frames.
			Engine.SetKey("left", false);
			Engine.SetKey("right", false);
			// This is checked again, so a condition met on the last frame still counts.
			return done();
		}

		// Plays until the condition holds (at most that long); true if it did.
		public static bool PlayUntil(System.Func<bool> done, float seconds)
		{
			// Play runs in 0.1 s steps, so it can overrun by up to one step. With 0.25 s, 0.3 s is
			// played.
			for (float t = 0f; t < seconds && !done(); t += 0.1f) {
				Play(0.1f);
			}
			return done();
		}

		public static int RunnerCount
		{
			get { return Singleton<CharacterModelManager>.Instance.CharaNowNum; }
		}

		// The player, or a runner, by index (0 is the player).
		public static Player2 Runner(int index)
		{
			return Singleton<CharacterModelManager>.Instance.GetCharaData(index);
		}

		// Frames of the race.
		public static void Play(float seconds)
		{
			Engine.Run(seconds);
		}
	}
}
