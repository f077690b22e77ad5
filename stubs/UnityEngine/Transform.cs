// Stand-in for UnityEngine.Transform: parent and ordered children, local and world position/rotation/scale, Find by path.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform m_Parent;
		internal List<Transform> m_Children = new List<Transform>();
		Vector3 m_LocalPosition = Vector3.zero;
		Quaternion m_LocalRotation = Quaternion.identity;
		Vector3 m_LocalScale = Vector3.one;

		public Vector3 localPosition { get { return m_LocalPosition; } set { m_LocalPosition = value; } }
		public Quaternion localRotation { get { return m_LocalRotation; } set { m_LocalRotation = value; } }
		public Vector3 localScale { get { return m_LocalScale; } set { m_LocalScale = value; } }

		public Vector3 localEulerAngles
		{
			get { return m_LocalRotation.eulerAngles; }
			set { m_LocalRotation = Quaternion.Euler(value); }
		}

		public Vector3 position
		{
			get { return (object)m_Parent == null ? m_LocalPosition : m_Parent.TransformPoint(m_LocalPosition); }
			set { m_LocalPosition = (object)m_Parent == null ? value : m_Parent.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return (object)m_Parent == null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation; }
			set { m_LocalRotation = (object)m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value; }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		public Vector3 lossyScale
		{
			// Multiplies scales axis by axis up the parent chain and ignores rotation, so it can
			// differ from Unity's lossyScale, which comes from the world matrix, under a rotated
			// parent with non-uniform scale.
			get { return (object)m_Parent == null ? m_LocalScale : Vector3.Scale(m_Parent.lossyScale, m_LocalScale); }
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public Vector3 TransformPoint(Vector3 point)
		{
			Vector3 p = m_LocalRotation * Vector3.Scale(m_LocalScale, point) + m_LocalPosition;
			return (object)m_Parent == null ? p : m_Parent.TransformPoint(p);
		}

		public Vector3 InverseTransformPoint(Vector3 point)
		{
			Vector3 p = (object)m_Parent == null ? point : m_Parent.InverseTransformPoint(point);
			p = Quaternion.Inverse(m_LocalRotation) * (p - m_LocalPosition);
			return new Vector3(Divide(p.x, m_LocalScale.x), Divide(p.y, m_LocalScale.y), Divide(p.z, m_LocalScale.z));
		}

		static float Divide(float a, float b)
		{
			return b == 0f ? 0f : a / b;
		}

		public void LookAt(Vector3 worldPosition)
		{
			LookAt(worldPosition, Vector3.up);
		}

		public void LookAt(Vector3 worldPosition, Vector3 worldUp)
		{
			Vector3 dir = worldPosition - position;
			if (dir.sqrMagnitude > 0f) rotation = Quaternion.LookRotation(dir, worldUp);
		}

		// Hierarchy

		public Transform parent
		{
			get { return m_Parent; }
			set { SetParent(value, true); }
		}

		public Transform root
		{
			get
			{
				Transform t = this;
				while ((object)t.m_Parent != null) t = t.m_Parent;
				return t;
			}
		}

		public int childCount { get { return m_Children.Count; } }

		public void SetParent(Transform parent, bool worldPositionStays)
		{
			if ((object)parent == (object)m_Parent) return;
			for (Transform t = parent; (object)t != null; t = t.m_Parent) {
				if (t == this) return;
			}
			Vector3 pos = position;
			Quaternion rot = rotation;
			Vector3 scale = lossyScale;
			bool wasActive = m_GameObject.activeInHierarchy;
			if ((object)m_Parent != null) m_Parent.m_Children.Remove(this);
			m_Parent = parent;
			if ((object)parent != null) parent.m_Children.Add(this);
			if (worldPositionStays) {
				position = pos;
				rotation = rot;
				Vector3 ps = (object)parent == null ? Vector3.one : parent.lossyScale;
				// Keeping world scale divides by the new parent's lossyScale axis by axis, with a
				// zero axis giving 0, so a rotated parent with non-uniform scale is not handled as
				// in Unity.
				m_LocalScale = new Vector3(Divide(scale.x, ps.x), Divide(scale.y, ps.y), Divide(scale.z, ps.z));
			}
			bool nowActive = m_GameObject.activeInHierarchy;
			if (wasActive != nowActive && !m_GameObject.m_IsAsset) {
				if (nowActive) Engine.Activated(m_GameObject);
				else Engine.Deactivated(m_GameObject);
			}
		}

		public Transform GetChild(int index)
		{
			if (index < 0 || index >= m_Children.Count) throw new UnityException("Transform child out of bounds");
			return m_Children[index];
		}

		// Finds a child by name, or a descendant by a path "a/b"; inactive ones too.
		public Transform Find(string name)
		{
			if (name == null) return null;
			Transform t = this;
			foreach (string part in name.Split('/')) {
				if (part.Length == 0) continue;
				t = t.FindChild(part);
				if ((object)t == null) return null;
			}
			return t;
		}

		internal Transform FindChild(string name)
		{
			foreach (Transform child in m_Children) {
				if (!child.m_Destroyed && child.m_GameObject.m_Name == name) return child;
			}
			return null;
		}

		public IEnumerator GetEnumerator()
		{
			return m_Children.ToArray().GetEnumerator();
		}

		internal void AttachTo(Transform parent)
		{
			m_Parent = parent;
			parent.m_Children.Add(this);
		}

		internal void SetLocal(Vector3 position, Quaternion rotation, Vector3 scale)
		{
			m_LocalPosition = position;
			m_LocalRotation = rotation;
			m_LocalScale = scale;
		}

		// Takes the place of another transform of the same object (AddComponent<RectTransform>).
		internal void TakeOver(Transform old)
		{
			SetLocal(old.m_LocalPosition, old.m_LocalRotation, old.m_LocalScale);
			m_Parent = old.m_Parent;
			if ((object)m_Parent != null) m_Parent.m_Children[m_Parent.m_Children.IndexOf(old)] = this;
			m_Children = old.m_Children;
			foreach (Transform child in m_Children) child.m_Parent = this;
			old.m_Children = new List<Transform>();
			old.m_Parent = null;
		}
	}

	public class UnityException : System.Exception
	{
		public UnityException(string message) : base(message)
		{
		}
	}
}
