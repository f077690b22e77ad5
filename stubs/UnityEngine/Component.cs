// Stand-in for UnityEngine.Component: the part of a GameObject that scripts reach it through.
namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject m_GameObject;
		// Lifecycle state, kept by Engine.
		internal bool m_Awoken;
		internal bool m_Started;
		internal bool m_OnEnableCalled;
		internal bool m_Deferred;

		public GameObject gameObject { get { return m_GameObject; } }
		public Transform transform { get { return m_GameObject.transform; } }

		internal virtual bool IsEnabled { get { return true; } }

		public T GetComponent<T>()
		{
			return m_GameObject.GetComponent<T>();
		}

		public T GetComponentInChildren<T>(bool includeInactive = false)
		{
			return m_GameObject.GetComponentInChildren<T>(includeInactive);
		}

		public void SendMessage(string methodName, object value)
		{
			m_GameObject.SendMessage(methodName, value);
		}
	}
}
