// Stand-in for UnityEngine.MonoBehaviour: coroutines and Invoke, run by Engine's frame loop.
using System.Collections;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Engine.StartCoroutine(this, routine, null);
		}

		public Coroutine StartCoroutine(string methodName)
		{
			return Engine.StartCoroutine(this, methodName, null, false);
		}

		public Coroutine StartCoroutine(string methodName, object value)
		{
			return Engine.StartCoroutine(this, methodName, value, true);
		}

		public void StopCoroutine(string methodName)
		{
			Engine.StopCoroutines(this, methodName, null);
		}

		public void Invoke(string methodName, float time)
		{
			Engine.AddInvoke(this, methodName, time);
		}

		public void CancelInvoke(string methodName)
		{
			Engine.CancelInvoke(this, methodName);
		}
	}
}
