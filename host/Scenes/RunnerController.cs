// Stands in for the runners' Animator controller and its clips (art): the states that Player2 asks for, how
// they follow each other, and the curves of each clip that drive the float parameters Player2 reads.
using UnityEditor.Animations;
using UnityEngine;

namespace BeachFlags
{
	public static class RunnerController
	{
		// The running motions, slow to fast, as animDushState 0..3 and UpdateRun's CrossFade name them.
		static readonly string[] RunStates = { "walk", "dush_low", "dush", "dush_hight" };
		static readonly float[] StepTimes = { 1f, 0.8f, 0.7f, 0.6f };

		static AnimatorController controller;

		// The one controller asset that every runner model's Animator uses.
		public static AnimatorController Controller
		{
			get
			{
				if (controller == null) {
					controller = Build();
				}
				return controller;
			}
		}

		static AnimatorController Build()
		{
			AnimatorController c = new AnimatorController();
			AnimatorStateMachine sm = c.layers[0].stateMachine;

			// Crouched at the start line (the default state).
			AnimatorState wait = sm.AddState("Wait");
			// Turning round and getting up, slowed at first (speed 0.5) and hurried by taps: which way to
			// turn is read until animStartTurnChange, the turn starts at animStandupTurnStart, the run at animDushMotion.
			AnimatorState startDush = State(sm, "StartDush", Clip(false,
				"animStartTurnChange", Ramp(0f, 0.3f),
				"animStandupTurnStart", Ramp(0.4f, 0.45f),
				"animDushMotion", Ramp(0.8f, 0.9f, 1f)));
			On(wait, startDush, "animStartDush");

			AnimatorState[] runs = new AnimatorState[RunStates.Length];
			for (int i = 0; i < runs.Length; i++) {
				float l = StepTimes[i];
				// A stride: the right foot down (animStepSE 1), then the left (-1); animDushMotionTime through the loop.
				runs[i] = State(sm, RunStates[i], Clip(true,
					"animStepSE", Curve(0f, 0f, l * 0.25f, 1f, l * 0.5f, 0f, l * 0.75f, -1f, l, 0f),
					"animDushMotionTime", Curve(0f, 0f, l, 1f)));
			}
			Exit(startDush, runs[0]);

			AnimatorState stop = sm.AddState("stop");
			On(stop, runs[0], "animWalkToStop", false);
			// Off the ground in its first frame (animJumpState 1: a runner jumps a castle just ahead), highest at
			// 0.4 s, down at 0.8 s (back to 0).
			AnimatorState jump = State(sm, "jump", Clip(false,
				"animJumpState", Curve(0f, 1f, 0.7f, 1f, 0.8f, 0f, 0.9f, 0f),
				"animJumpHeight", Curve(0f, 0f, 0.4f, 1f, 0.8f, 0f),
				"animJumpSE", Curve(0f, 1f, 0.05f, 0f, 0.75f, 0f, 0.8f, -1f, 0.85f, 0f)));
			Exit(jump, runs[0]);
			AnimatorState stagger = sm.AddState("stagger");
			On(stagger, runs[0], "animStaggersFlg", false);

			// The dive: on the sand (SE), the hand on the flag, down for good, the catch demo's turn, up again.
			AnimatorState jumpCatch = State(sm, "JumpCatch", Clip(false,
				"animDivingSE", Ramp(0.25f, 0.3f),
				"animCatchFlag", Ramp(0.4f, 0.45f),
				"animJumpCatchEnd", Ramp(0.85f, 0.9f),
				"animFlagCatchDemoStart", Ramp(1.05f, 1.1f),
				"animJumpCatchToStand", Ramp(1.75f, 1.8f)));
			On(jumpCatch, runs[0], "animJumpCatch", false);

			// The running catch: the hand at the flag, then on with it (the demo's turn first) or after a miss.
			AnimatorState runningCatch = State(sm, "RunningCatch", Clip(false, "animCatchFlag", Ramp(0.25f, 0.3f, 0.5f)));
			AnimatorState caught = State(sm, "RunningCatchSuccess", Clip(false,
				"animFlagCatchDemoStart", Ramp(0.15f, 0.2f),
				"animRunningCatchEnd", Ramp(0.55f, 0.6f),
				"animRunnigCatchEndWait", Ramp(0.75f, 0.8f)));
			AnimatorState missed = State(sm, "RunningCatchFailed", Clip(false,
				"animRunningCatchFailed", Ramp(0.45f, 0.5f),
				"animRunnigCatchEndWait", Ramp(0.55f, 0.6f)));
			Exit(runningCatch, caught).AddCondition(AnimatorConditionMode.If, 0f, "animFlagCatchSucces");
			Exit(runningCatch, missed).AddCondition(AnimatorConditionMode.IfNot, 0f, "animFlagCatchSucces");
			On(caught, runs[0], "animRunningCatch", false);
			On(missed, runs[0], "animRunningCatch", false);

			foreach (AnimatorState from in Append(runs, stop)) {
				On(from, stagger, "animStaggersFlg");
				On(from, jumpCatch, "animJumpCatch");
				On(from, runningCatch, "animRunningCatch");
				On(from, jump, "animJumpStart");
			}
			foreach (AnimatorState from in runs) {
				On(from, stop, "animWalkToStop");
			}
			On(jump, stagger, "animStaggersFlg");
			On(jump, jumpCatch, "animJumpCatch");

			// The player's catch demos (Play): the flag into the hand, the happy face, the hand's pose, then the result.
			State(sm, "FlagJumpCatchDemo", Clip(false,
				"animDivingSE", Ramp(0.35f, 0.4f),
				"animDemoFlagToHand", Ramp(0.55f, 0.6f),
				"animDemoHandType", Ramp(0.55f, 0.6f),
				"animDemoFlagFaceType", Ramp(0.95f, 1f),
				"animResultStart", Ramp(2.45f, 2.5f)));
			State(sm, "FlagRunningCatchDemo", Clip(false,
				"animDemoFlagToHand", Ramp(0.45f, 0.5f),
				"animDemoHandType", Ramp(0.45f, 0.5f),
				"animDemoFlagFaceType", Ramp(0.85f, 0.9f),
				"animResultStart", Ramp(2.15f, 2.2f)));
			// The result poses (Play).
			sm.AddState("Win");
			sm.AddState("Lose");
			return c;
		}

		static AnimatorState[] Append(AnimatorState[] states, AnimatorState last)
		{
			AnimatorState[] all = new AnimatorState[states.Length + 1];
			states.CopyTo(all, 0);
			all[states.Length] = last;
			return all;
		}

		static AnimatorState State(AnimatorStateMachine sm, string name, AnimationClip clip)
		{
			AnimatorState state = sm.AddState(name);
			state.motion = clip;
			return state;
		}

		// A transition taken when the bool parameter is (or is not) set.
		static AnimatorStateTransition On(AnimatorState from, AnimatorState to, string parameter, bool value = true)
		{
			AnimatorStateTransition t = from.AddTransition(to);
			t.AddCondition(value ? AnimatorConditionMode.If : AnimatorConditionMode.IfNot, 0f, parameter);
			return t;
		}

		// A transition at the end of the clip.
		static AnimatorStateTransition Exit(AnimatorState from, AnimatorState to)
		{
			AnimatorStateTransition t = from.AddTransition(to);
			t.hasExitTime = true;
			t.exitTime = 1f;
			return t;
		}

		// A clip from pairs of parameter name and curve.
		static AnimationClip Clip(bool loop, params object[] curves)
		{
			AnimationClip clip = new AnimationClip();
			clip.wrapMode = loop ? WrapMode.Loop : WrapMode.Once;
			for (int i = 0; i < curves.Length; i += 2) {
				clip.SetCurve("", typeof(Animator), (string)curves[i], (AnimationCurve)curves[i + 1]);
			}
			return clip;
		}

		// From 0 at from up to 1 at to, then held (a last key at end makes the clip that long).
		static AnimationCurve Ramp(float from, float to, float end = 0f)
		{
			return Curve(0f, 0f, from, 0f, to, 1f, Mathf.Max(to, end), 1f);
		}

		// Keys from pairs of time and value.
		static AnimationCurve Curve(params float[] timesAndValues)
		{
			Keyframe[] keys = new Keyframe[timesAndValues.Length / 2];
			for (int i = 0; i < keys.Length; i++) {
				keys[i] = new Keyframe(timesAndValues[i * 2], timesAndValues[i * 2 + 1]);
			}
			return new AnimationCurve(keys);
		}
	}
}
