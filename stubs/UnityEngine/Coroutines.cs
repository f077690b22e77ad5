// Stand-in for Unity's coroutine types: Coroutine and the yield instruction WaitForSeconds.
using System.Collections;

namespace UnityEngine
{
	public class YieldInstruction
	{
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal enum Wait { Frame, Seconds, Routine }

		internal MonoBehaviour m_Owner;
		internal IEnumerator m_Routine;
		internal string m_MethodName;
		internal bool m_Done;
		internal Wait m_Wait;
		internal int m_ResumeFrame;
		internal double m_ResumeTime;
		internal Coroutine m_WaitFor;
		// Started by a yield of an IEnumerator: stops with the coroutine that waits for it.
		internal bool m_Nested;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float m_Seconds;

		public WaitForSeconds(float seconds)
		{
			m_Seconds = seconds;
		}
	}
}
