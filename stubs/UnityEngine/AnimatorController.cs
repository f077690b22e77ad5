// Stand-in for Unity's animation assets: the Animator controller (UnityEditor.Animations) with its states and
// transitions, and the clips (UnityEngine) whose curves drive the Animator's float parameters.
using System;
using System.Collections.Generic;
using UnityEditor.Animations;

namespace UnityEngine
{
	public class RuntimeAnimatorController : Object
	{
		internal virtual AnimatorState DefaultState { get { return null; } }
		internal virtual IEnumerable<string> Curves { get { yield break; } }
		internal virtual AnimatorState Find(string name) { return null; }
	}

	public class Motion : Object
	{
	}

	public enum WrapMode
	{
		Once = 1,
		Loop = 2,
	}

	// The curves of a clip by parameter name; a clip plays as long as its last key, then holds or loops.
	public class AnimationClip : Motion
	{
		internal readonly Dictionary<string, AnimationCurve> curves = new Dictionary<string, AnimationCurve>();

		public WrapMode wrapMode { get; set; }

		public float length
		{
			get
			{
				float last = 0f;
				foreach (AnimationCurve curve in curves.Values)
					last = Mathf.Max(last, curve.keys[curve.keys.Length - 1].time);
				return last;
			}
		}

		// Only curves on the Animator's parameters (relative path "", type Animator) are played.
		public void SetCurve(string relativePath, Type type, string propertyName, AnimationCurve curve)
		{
			curves[propertyName] = curve;
		}

		internal AnimationCurve Curve(string name)
		{
			AnimationCurve curve;
			return curves.TryGetValue(name, out curve) ? curve : null;
		}

		internal float TimeAt(float stateTime)
		{
			float l = length;
			return wrapMode == WrapMode.Loop && l > 0f ? stateTime % l : stateTime;
		}
	}

	public struct Keyframe
	{
		public float time;
		public float value;

		public Keyframe(float time, float value)
		{
			this.time = time;
			this.value = value;
		}
	}

	// Keys in time order, straight lines between them, the end values held outside them.
	public class AnimationCurve
	{
		public Keyframe[] keys;

		public AnimationCurve(params Keyframe[] keys)
		{
			this.keys = keys;
		}

		public float Evaluate(float time)
		{
			if (time <= keys[0].time) return keys[0].value;
			for (int i = 1; i < keys.Length; i++) {
				if (time <= keys[i].time) {
					Keyframe a = keys[i - 1], b = keys[i];
					return a.value + (b.value - a.value) * (time - a.time) / (b.time - a.time);
				}
			}
			return keys[keys.Length - 1].value;
		}
	}
}

namespace UnityEditor.Animations
{
	using UnityEngine;

	public enum AnimatorConditionMode
	{
		If = 1,
		IfNot = 2,
	}

	public class AnimatorController : RuntimeAnimatorController
	{
		readonly AnimatorControllerLayer[] m_Layers = { new AnimatorControllerLayer() };

		public AnimatorControllerLayer[] layers { get { return m_Layers; } }

		AnimatorStateMachine Machine { get { return m_Layers[0].stateMachine; } }

		internal override AnimatorState DefaultState { get { return Machine.defaultState; } }

		// The parameters that any state's clip drives, gathered when an Animator first plays the controller
		// (a laid-out asset does not change after that).
		HashSet<string> m_Curves;

		internal override IEnumerable<string> Curves
		{
			get
			{
				if (m_Curves == null) {
					m_Curves = new HashSet<string>();
					foreach (AnimatorState state in Machine.states) {
						AnimationClip clip = state.motion as AnimationClip;
						if (clip != null) m_Curves.UnionWith(clip.curves.Keys);
					}
				}
				return m_Curves;
			}
		}

		internal override AnimatorState Find(string name)
		{
			return Machine.states.Find(s => s.name == name);
		}
	}

	public class AnimatorControllerLayer
	{
		public AnimatorStateMachine stateMachine = new AnimatorStateMachine();
	}

	public class AnimatorStateMachine
	{
		internal readonly List<AnimatorState> states = new List<AnimatorState>();

		public AnimatorState defaultState { get; set; }

		// The first state added is the default one.
		public AnimatorState AddState(string name)
		{
			AnimatorState state = new AnimatorState { name = name };
			states.Add(state);
			if (defaultState == null) defaultState = state;
			return state;
		}
	}

	public class AnimatorState
	{
		public string name;
		public Motion motion;
		internal readonly List<AnimatorStateTransition> transitions = new List<AnimatorStateTransition>();

		internal float Length
		{
			get
			{
				AnimationClip clip = motion as AnimationClip;
				return clip == null ? 0f : clip.length;
			}
		}

		public AnimatorStateTransition AddTransition(AnimatorState destinationState)
		{
			AnimatorStateTransition t = new AnimatorStateTransition { destinationState = destinationState };
			transitions.Add(t);
			return t;
		}
	}

	public class AnimatorStateTransition
	{
		public AnimatorState destinationState;
		public bool hasExitTime;
		public float exitTime;
		// Each parameter with whether it must be set (If) or not (IfNot); the threshold is for Unity's other modes.
		readonly List<KeyValuePair<string, bool>> conditions = new List<KeyValuePair<string, bool>>();

		public void AddCondition(AnimatorConditionMode mode, float threshold, string parameter)
		{
			conditions.Add(new KeyValuePair<string, bool>(parameter, mode == AnimatorConditionMode.If));
		}

		internal bool Holds(Parameters parameters)
		{
			foreach (var c in conditions) {
				if ((parameters.Value(c.Key) != 0f) != c.Value) return false;
			}
			return true;
		}
	}
}
