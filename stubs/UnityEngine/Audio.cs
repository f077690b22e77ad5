// Stand-in for UnityEngine.AudioClip and AudioSource: silent; a source "plays" for its clip's length.
namespace UnityEngine
{
	public class AudioClip : Object
	{
		int m_Samples;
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
			clip.m_Frequency = frequency;
			return clip;
		}

		public float length { get { return m_Frequency > 0 ? (float)m_Samples / m_Frequency : 0f; } }
	}

	// Playback runs on the engine's own clock (Time.realtimeSinceStartup), as sound ignores timeScale.
	public class AudioSource : Behaviour
	{
		[SerializeField]
		AudioClip m_Clip;
		[SerializeField]
		float m_Volume = 1f;
		[SerializeField]
		bool m_Loop;

		bool m_Playing;
		bool m_Paused;
		float m_StartTime;

		public AudioClip clip { get { return m_Clip; } set { m_Clip = value; } }
		public float volume { get { return m_Volume; } set { m_Volume = Mathf.Clamp01(value); } }
		public bool loop { get { return m_Loop; } set { m_Loop = value; } }

		static float Now { get { return Time.realtimeSinceStartup; } }

		public bool isPlaying
		{
			get
			{
				if (!m_Playing || m_Clip == null)
					return false;
				if (m_Loop)
					return true;
				return Now - m_StartTime < m_Clip.length;
			}
		}

		public void Play()
		{
			m_Playing = true;
			m_Paused = false;
			m_StartTime = Now;
		}

		public void Stop()
		{
			m_Playing = false;
			m_Paused = false;
		}

		public void Pause()
		{
			m_Paused = m_Playing;
			m_Playing = false;
		}

		// A paused source plays again; a stopped one stays stopped.
		public void UnPause()
		{
			if (!m_Paused)
				return;
			// Time spent paused still counts here, as m_StartTime is kept; Unity resumes from
			// where the clip paused.
			m_Paused = false;
			m_Playing = true;
		}
	}
}
