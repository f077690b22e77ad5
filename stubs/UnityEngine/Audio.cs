// Stand-in for UnityEngine.AudioClip, AudioSource and AudioListener: silent; a source "plays" for its clip's length.
namespace UnityEngine
{
	public class AudioClip : Object
	{
		int m_Samples;
		int m_Channels;
		int m_Frequency;

		// Clips come from Create (Resources.Load makes them that way).
		AudioClip()
		{
		}

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			AudioClip clip = new AudioClip();
			clip.name = name;
			clip.m_Samples = lengthSamples;
			clip.m_Channels = channels;
			clip.m_Frequency = frequency;
			return clip;
		}

		public float length { get { return m_Frequency > 0 ? (float)m_Samples / m_Frequency : 0f; } }
		public int samples { get { return m_Samples; } }
		public int channels { get { return m_Channels; } }
		public int frequency { get { return m_Frequency; } }
	}

	// Playback runs on the engine's own clock (Time.realtimeSinceStartup), as sound ignores timeScale.
	public class AudioSource : Behaviour
	{
		[SerializeField]
		AudioClip m_Clip;
		[SerializeField]
		float m_Volume = 1f;
		[SerializeField]
		float m_Pitch = 1f;
		[SerializeField]
		bool m_Loop;
		[SerializeField]
		bool m_Mute;

		bool m_Playing;
		float m_StartTime;
		float m_PausedAt = -1f;
		float m_OneShotEnd = -1f;

		public AudioClip clip { get { return m_Clip; } set { m_Clip = value; } }
		public float volume { get { return m_Volume; } set { m_Volume = Mathf.Clamp01(value); } }
		public float pitch { get { return m_Pitch; } set { m_Pitch = value; } }
		public bool loop { get { return m_Loop; } set { m_Loop = value; } }
		public bool mute { get { return m_Mute; } set { m_Mute = value; } }

		static float Now { get { return Time.realtimeSinceStartup; } }

		// Seconds the clip takes at this pitch.
		float Duration(AudioClip c)
		{
			if (c == null)
				return 0f;
			float p = System.Math.Abs(m_Pitch);
			return p > 0f ? c.length / p : float.PositiveInfinity;
		}

		public bool isPlaying
		{
			get
			{
				if (m_OneShotEnd > Now)
					return true;
				if (!m_Playing || m_Clip == null)
					return false;
				if (m_Loop)
					return true;
				return Now - m_StartTime < Duration(m_Clip);
			}
		}

		// Seconds into the clip.
		public float time
		{
			get
			{
				if (m_Clip == null)
					return 0f;
				float elapsed = m_PausedAt >= 0f ? m_PausedAt : (m_Playing ? (Now - m_StartTime) : 0f);
				float length = Duration(m_Clip);
				if (m_Loop && length > 0f && !float.IsInfinity(length))
					elapsed %= length;
				return System.Math.Min(elapsed, length) * System.Math.Abs(m_Pitch);
			}
		}

		public void Play()
		{
			m_Playing = true;
			m_PausedAt = -1f;
			m_StartTime = Now;
		}

		public void Stop()
		{
			m_Playing = false;
			m_PausedAt = -1f;
			m_OneShotEnd = -1f;
		}

		// Holds the place; UnPause goes on from there.
		public void Pause()
		{
			if (m_Playing && m_PausedAt < 0f)
				m_PausedAt = Now - m_StartTime;
			m_Playing = false;
		}

		public void UnPause()
		{
			if (m_PausedAt >= 0f)
			{
				m_StartTime = Now - m_PausedAt;
				m_PausedAt = -1f;
				m_Playing = true;
			}
		}

		public void PlayOneShot(AudioClip clip)
		{
			PlayOneShot(clip, 1f);
		}

		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
			if (clip == null)
				return;
			m_OneShotEnd = System.Math.Max(m_OneShotEnd, Now + Duration(clip));
		}
	}

	public class AudioListener : Behaviour
	{
		static float s_Volume = 1f;

		public static float volume { get { return s_Volume; } set { s_Volume = Mathf.Clamp01(value); } }
		public static bool pause { get; set; }

		// Engine.Reset.
		internal static void Reset()
		{
			s_Volume = 1f;
			pause = false;
		}
	}
}
