// Stand-in for UnityEngine.GameObject: name, tag, layer, active state, components, Find and SendMessage.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public enum SendMessageOptions
	{
		RequireReceiver = 0,
		DontRequireReceiver = 1
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_Components = new List<Component>();
		internal bool m_ActiveSelf = true;
		internal bool m_DontDestroy;
		internal bool m_IsAsset;
		Transform m_Transform;

		public GameObject(string name)
		{
			m_Name = name ?? "";
			m_Transform = (Transform)CreateComponent(typeof(Transform), false);
			Engine.objects.Add(this);
		}

		/// <summary>
		/// Any string is kept as the tag in this stub, unlike Unity, which throws when the tag is
		/// not defined in the project's tag list.
		/// </summary>
		public string tag { get; set; } = "Untagged";
		/// <summary>
		/// Any int is kept as the layer in this stub; Unity accepts only layers 0 to 31 and logs an
		/// error for any other value.
		/// </summary>
		public int layer { get; set; }
		public Transform transform { get { return m_Transform; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return m_ActiveSelf; } }

		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = m_Transform; (object)t != null; t = t.m_Parent) {
					if (!t.m_GameObject.m_ActiveSelf) return false;
				}
				return true;
			}
		}

		public void SetActive(bool value)
		{
			if (m_ActiveSelf == value) return;
			bool was = activeInHierarchy;
			m_ActiveSelf = value;
			bool now = activeInHierarchy;
			if (was != now && !m_IsAsset && !m_Destroyed) {
				if (now) Engine.Activated(this);
				else Engine.Deactivated(this);
			}
		}

		// Finds an active object by name, or by a path "a/b" (a is any active object named so).
		public static GameObject Find(string name)
		{
			if (name == null) return null;
			string[] parts = name.Split('/');
			bool rootOnly = name.StartsWith("/");
			int first = rootOnly ? 1 : 0;
			foreach (GameObject go in Engine.objects) {
				if (go.m_Destroyed || go.m_Name != parts[first]) continue;
				if (rootOnly && (object)go.transform.m_Parent != null) continue;
				Transform t = go.transform;
				for (int i = first + 1; i < parts.Length && (object)t != null; i++) t = t.FindChild(parts[i]);
				if ((object)t != null && t.m_GameObject.activeInHierarchy) return t.m_GameObject;
			}
			return null;
		}

		// Components

		internal Component CreateComponent(Type type, bool fill)
		{
			Component c = (Component)RuntimeHelpers.GetUninitializedObject(type);
			c.m_GameObject = this;
			ConstructorInfo ctor = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			if (ctor == null) throw new ArgumentException("AddComponent: " + type.Name + " has no parameterless constructor.");
			ctor.Invoke(c, null);
			if (fill) Serialization.Fill(c, 0);
			m_Components.Add(c);
			return c;
		}

		// A Transform subclass (RectTransform) takes the place of the plain Transform.
		internal Transform ReplaceTransform(Type type)
		{
			Transform old = m_Transform;
			Transform t = (Transform)RuntimeHelpers.GetUninitializedObject(type);
			t.m_GameObject = this;
			type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null).Invoke(t, null);
			t.TakeOver(old);
			m_Components[m_Components.IndexOf(old)] = t;
			m_Transform = t;
			old.m_Destroyed = true;
			return t;
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type componentType)
		{
			if (typeof(Transform).IsAssignableFrom(componentType)) {
				if (m_Transform.GetType() == componentType) return m_Transform;
				return ReplaceTransform(componentType);
			}
			Component c = CreateComponent(componentType, true);
			Engine.ComponentsCreated(new List<Component> { c });
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in m_Components) {
				if (!c.m_Destroyed && c is T) return (T)(object)c;
			}
			return default(T);
		}

		public Component GetComponent(string type)
		{
			foreach (Component c in m_Components) {
				if (!c.m_Destroyed && (c.GetType().Name == type || c.GetType().FullName == type)) return c;
			}
			return null;
		}

		public T[] GetComponents<T>()
		{
			var list = new List<T>();
			foreach (Component c in m_Components) {
				if (!c.m_Destroyed && c is T) list.Add((T)(object)c);
			}
			return list.ToArray();
		}

		public T GetComponentInChildren<T>(bool includeInactive = false)
		{
			if (!includeInactive && !activeInHierarchy) return default(T);
			T found = GetComponent<T>();
			if (found != null) return found;
			foreach (Transform child in m_Transform.m_Children) {
				if (!includeInactive && !child.m_GameObject.m_ActiveSelf) continue;
				found = child.m_GameObject.GetComponentInChildren<T>(includeInactive);
				if (found != null) return found;
			}
			return default(T);
		}

		// Messages: the method of that name on every component, private ones included.
		// As in Unity, an inactive object gets no messages.

		public void SendMessage(string methodName)
		{
			Send(methodName, null, false, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, object value)
		{
			Send(methodName, value, true, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			Send(methodName, null, false, options);
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			Send(methodName, value, true, options);
		}

		void Send(string methodName, object value, bool hasValue, SendMessageOptions options)
		{
			if (m_Destroyed || m_IsAsset || !activeInHierarchy) return;
			if (!Deliver(methodName, value, hasValue) && options == SendMessageOptions.RequireReceiver) {
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
			}
		}

		bool Deliver(string methodName, object value, bool hasValue)
		{
			bool received = false;
			foreach (Component c in m_Components.ToArray()) {
				if (c.m_Destroyed) continue;
				if (Engine.CallMessage(c, methodName, value, hasValue)) received = true;
			}
			return received;
		}
	}
}
