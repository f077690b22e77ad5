// Stand-in for UnityEngine.Animator and the legacy Animation: parameters and the state last asked for; no clips, so values stay as set.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		string m_State;
		float m_NormalizedTime;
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

		public float speed { get { return m_Speed; } set { m_Speed = value; } }

		public void SetFloat(string name, float value) { Params.floats[name] = value; }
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
			m_State = stateName;
			m_NormalizedTime = float.IsNegativeInfinity(normalizedTime) ? 0f : normalizedTime;
		}

		public void CrossFade(string stateName, float transitionDuration, int layer, float normalizedTime)
		{
			Play(stateName, layer, normalizedTime);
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
	}

	// Stand-in for the legacy UnityEngine.Animation: it has no clips, so nothing is ever playing.
	public class Animation : Behaviour
	{
		public bool isPlaying { get { return false; } }
	}
}
