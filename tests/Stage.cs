using UnityEngine;
using Xunit;

namespace BeachFlags.Tests
{
	// Reaching and playing a stage as the menu's Start button and the clips would.
	public static class Stage
	{
		// The curves that the clips of each state drive to their end: the stand-up (turn and get up),
		// the catches, and the player's catch demo.
		static readonly string[] StandUp = { "animStartTurnChange", "animStandupTurnStart", "animDushMotion" };
		static readonly string[] Catch = {
			"animCatchFlag", "animJumpCatchEnd", "animJumpCatchToStand", "animRunningCatchEnd", "animRunningCatchFailed",
		};
		static readonly string[] Demo = { "animFlagCatchDemoStart", "animDemoFlagToHand", "animDemoFlagFaceType", "animResultStart" };

		// From the title, with the tutorial played: the selection that CupSelect.GameStart makes, then the
		// scene load through Game; returns once the stage is loaded.
		public static void Enter(HostRun run, Mission.CupType cup, int stageNo, System.Action<Game> setup = null)
		{
			run.Start();
			Game game = Singleton<Game>.Instance;
			game.IsTutorialPlayed = true;
			// The stage's scene, e.g. "Standard00", and its mission data.
			string scene = cup.ToString() + stageNo.ToString("D2");
			MissionExcelData data = Resources.Load<MissionExcelData>("Data/Mission/" + scene);
			game.SelectCupType = cup;
			game.IsTutorial = false;
			game.SelectCourseRule = data.courseRule;
			game.SelectCourseLength = data.courseLength;
			game.RuleGetPoint = data.pointRule;
			game.TournamentCharaFlg = new bool[] { true, true, true, true };
			game.TournamentCharaPoint = new int[4];
			game.TournamentCharaType[0] = (Player2.CharaType)game.IsUseCharaType;
			int charaNum = 0;
			for (int i = 0; i < 4 && charaNum < 3; i++) {
				if ((int)data.npcType[i] == game.IsUseCharaType) {
					continue;
				}
				game.TournamentCharaType[1 + charaNum] = data.npcType[i];
				charaNum++;
			}
			game.GameWinFlg = false;
			game.IsGame = true;
			game.StageNo = stageNo;
			game.StageDemoFlg = false;
			for (int i = 0; i < 4; i++) {
				game.NPCOldCondition[i] = -1;
			}
			if (setup != null) {
				setup(game);
			}
			game.LoadNextScene(scene);
			run.Type("wait 1.5");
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

		// The player mashes left and right (a run straight ahead) for that long.
		public static void Mash(HostRun run, float seconds)
		{
			MashUntil(run, () => false, seconds);
		}

		// The player mashes until the condition holds (at most that long); true if it did.
		public static bool MashUntil(HostRun run, System.Func<bool> done, float seconds)
		{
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
			Engine.SetKey("left", false);
			Engine.SetKey("right", false);
			return done();
		}

		// Plays until the condition holds (at most that long); true if it did.
		public static bool PlayUntil(System.Func<bool> done, float seconds)
		{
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

		// Sets curves on a runner's Animator, as its clips would.
		public static void Curves(int runner, float value, params string[] names)
		{
			Animator animator = Runner(runner).GetComponentInChildren<Animator>(true);
			foreach (string name in names) {
				animator.SetFloat(name, value);
			}
		}

		// Frames, each followed by what the runners' clips would do: a motion's curves reach their end
		// one frame after its state begins, and are back at 0 once the runner runs again.
		public static void Play(float seconds)
		{
			int frames = Mathf.CeilToInt(seconds / Engine.FrameTime);
			for (int f = 0; f < frames; f++) {
				Engine.Frame();
				CharacterModelManager models = Singleton<CharacterModelManager>.Instance;
				for (int i = 0; models != null && i < models.CharaNowNum; i++) {
					switch (Runner(i).NowState) {
					case Player2.PlayerState.StartDush:
						Curves(i, 1f, StandUp);
						break;
					case Player2.PlayerState.Dush:
					case Player2.PlayerState.Jump:
						Curves(i, 0f, StandUp);
						Curves(i, 0f, Catch);
						Curves(i, 0f, Demo);
						break;
					case Player2.PlayerState.JumpCatch:
					case Player2.PlayerState.RunningCatch:
					case Player2.PlayerState.JumpCatchEnd:
					case Player2.PlayerState.RunningCatchEnd:
						Curves(i, 1f, Catch);
						Curves(i, 1f, Demo);
						break;
					}
				}
			}
		}
	}
}
