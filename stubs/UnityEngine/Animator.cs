// Stand-in for UnityEngine.Animator and the legacy Animation: parameters, and the controller's states, which switch
// on their transitions and whose clips' curves drive float parameters over the state's time (no bones are posed).
using System.Collections.Generic;
using UnityEditor.Animations;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		RuntimeAnimatorController m_Controller;
		AnimatorState m_State;
		float m_StateTime;
		float m_Speed = 1f;
		Parameters m_Parameters;

		// The parameter values; a clone made by Instantiate starts from a copy of the original's.
		Parameters Params
		{
			get
			{
				if (m_Parameters == null)
					m_Parameters = new Parameters(this);
				else if (m_Parameters.owner != this)
					m_Parameters = m_Parameters.CopyFor(this);
				return m_Parameters;
			}
		}

		public RuntimeAnimatorController runtimeAnimatorController { get { return m_Controller; } set { m_Controller = value; m_State = null; } }

		public float speed { get { return m_Speed; } set { m_Speed = value; } }

		public float GetFloat(string name) { float v; return Params.floats.TryGetValue(name, out v) ? v : 0f; }
		public void SetInteger(string name, int value) { Params.ints[name] = value; }
		public int GetInteger(string name) { int v; return Params.ints.TryGetValue(name, out v) ? v : 0; }
		public void SetBool(string name, bool value) { Params.bools[name] = value; }
		public bool GetBool(string name) { bool v; return Params.bools.TryGetValue(name, out v) && v; }

		public void Play(string stateName)
		{
			Play(stateName, -1, 0f);
		}

		public void Play(string stateName, int layer, float normalizedTime)
		{
			AnimatorState state = m_Controller == null ? null : m_Controller.Find(stateName);
			if (state == null) return;
			Enter(state, float.IsNegativeInfinity(normalizedTime) ? 0f : normalizedTime * state.Length);
		}

		public void CrossFade(string stateName, float transitionDuration, int layer, float normalizedTime)
		{
			Play(stateName, layer, normalizedTime);
		}

		void Enter(AnimatorState state, float time)
		{
			m_State = state;
			m_StateTime = time;
		}

		// One frame of the controller, after the scripts' Update: the state's time goes on, a transition whose
		// conditions hold (and whose exit time is reached) enters its state, and the state's clip sets its curves.
		internal void Animate(float deltaTime)
		{
			if (m_Controller == null) return;
			if (m_State == null) Enter(m_Controller.DefaultState, 0f);
			m_StateTime += deltaTime * m_Speed;
			foreach (AnimatorStateTransition t in m_State.transitions) {
				if (t.hasExitTime && m_StateTime < t.exitTime * m_State.Length) continue;
				if (!t.Holds(Params)) continue;
				Enter(t.destinationState, 0f);
				break;
			}
			AnimationClip clip = m_State.motion as AnimationClip;
			foreach (string name in m_Controller.Curves) {
				AnimationCurve curve = clip == null ? null : clip.Curve(name);
				Params.floats[name] = curve == null ? 0f : curve.Evaluate(clip.TimeAt(m_StateTime));
			}
		}
	}

	class Parameters
	{
		internal readonly Animator owner;
		internal readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		internal readonly Dictionary<string, int> ints = new Dictionary<string, int>();
		internal readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

		internal Parameters(Animator owner)
		{
			this.owner = owner;
		}

		internal Parameters CopyFor(Animator animator)
		{
			Parameters copy = new Parameters(animator);
			foreach (KeyValuePair<string, float> p in floats)
				copy.floats[p.Key] = p.Value;
			foreach (KeyValuePair<string, int> p in ints)
				copy.ints[p.Key] = p.Value;
			foreach (KeyValuePair<string, bool> p in bools)
				copy.bools[p.Key] = p.Value;
			return copy;
		}

		// A parameter as a number: a bool is 1 or 0.
		internal float Value(string name)
		{
			bool b;
			int i;
			float f;
			if (bools.TryGetValue(name, out b)) return b ? 1f : 0f;
			if (ints.TryGetValue(name, out i)) return i;
			return floats.TryGetValue(name, out f) ? f : 0f;
		}
	}

	// Stand-in for the legacy UnityEngine.Animation: it has no clips, so nothing is ever playing.
	public class Animation : Behaviour
	{
		public bool isPlaying { get { return false; } }
	}
}
