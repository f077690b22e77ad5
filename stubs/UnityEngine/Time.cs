// Stand-in for UnityEngine.Time: the clock of Engine's fixed 1/60 s frames, scaled by timeScale.
namespace UnityEngine
{
	public static class Time
	{
		internal static double m_Time;
		internal static double m_Unscaled;
		internal static float m_DeltaTime;
		internal static bool m_InFixedUpdate;
		static float m_TimeScale = 1f;

		public static float time { get { return (float)m_Time; } }
		/// <summary>
		/// Unlike Unity's wall-clock value, this is the sum of Engine.FrameTime over the frames
		/// advanced, unaffected by timeScale.
		/// </summary>
		public static float realtimeSinceStartup { get { return (float)m_Unscaled; } }
		public static float deltaTime { get { return m_InFixedUpdate ? fixedDeltaTime : m_DeltaTime; } }
		public static float unscaledDeltaTime { get { return Engine.FrameTime; } }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static int frameCount { get; internal set; }

		public static float timeScale
		{
			get { return m_TimeScale; }
			set { m_TimeScale = value < 0f ? 0f : value; }
		}

		internal static void Advance()
		{
			frameCount++;
			m_DeltaTime = Engine.FrameTime * m_TimeScale;
			m_Time += m_DeltaTime;
			m_Unscaled += Engine.FrameTime;
		}

		internal static void Reset()
		{
			m_Time = 0;
			m_Unscaled = 0;
			m_DeltaTime = 0f;
			m_InFixedUpdate = false;
			m_TimeScale = 1f;
			fixedDeltaTime = 0.02f;
			frameCount = 0;
		}
	}
}
