// Stand-in for UnityEngine.Object: names, Instantiate (whole-tree clones), Destroy, Find, and the "destroyed is null" comparison.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class Object
	{
		static int nextId;

		internal string m_Name = "";
		internal bool m_Destroyed;
		readonly int m_InstanceId = ++nextId;

		public string name
		{
			get
			{
				Component c = this as Component;
				if ((object)c != null && (object)c.m_GameObject != null) return c.m_GameObject.m_Name;
				return m_Name;
			}
			set
			{
				Component c = this as Component;
				if ((object)c != null && (object)c.m_GameObject != null) c.m_GameObject.m_Name = value;
				else m_Name = value;
			}
		}

		public override string ToString()
		{
			return name + " (" + GetType().FullName + ")";
		}

		static bool IsNull(Object o)
		{
			return (object)o == null || o.m_Destroyed;
		}

		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a);
			bool bn = IsNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool(Object o)
		{
			return !IsNull(o);
		}

		public override bool Equals(object other)
		{
			if (other != null && !(other is Object)) return false;
			return this == (other as Object);
		}

		public override int GetHashCode()
		{
			return m_InstanceId;
		}

		// Instantiate

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)Cloner.Clone(original, false, Vector3.zero, Quaternion.identity);
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			return (T)Cloner.Clone(original, true, position, rotation);
		}

		// Destroy: at the end of the frame. DestroyImmediate: now.

		public static void Destroy(Object obj)
		{
			if (IsNull(obj)) return;
			if (obj is GameObject || obj is Component) Engine.QueueDestroy(obj);
			else obj.m_Destroyed = true;
		}

		public static void DestroyImmediate(Object obj)
		{
			if (IsNull(obj)) return;
			if (obj is GameObject || obj is Component) Engine.DestroyNow(obj);
			else obj.m_Destroyed = true;
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject;
			Component c = target as Component;
			if ((object)c != null) go = c.gameObject;
			if (IsNull(go)) return;
			go.transform.root.gameObject.m_DontDestroy = true;
		}

		/// <summary>
		/// Only components are searched in this stub. Unity's FindObjectOfType also finds other
		/// loaded objects of the type, such as ScriptableObject instances.
		/// </summary>
		public static Object FindObjectOfType(Type type)
		{
			foreach (Component c in Engine.components) {
				if (!c.m_Destroyed && type.IsInstanceOfType(c) && c.m_GameObject.activeInHierarchy) return c;
			}
			return null;
		}
	}

	// Object.Instantiate's work: copies a GameObject tree with its components' field values,
	// references inside the tree pointing at their copies.
	static class Cloner
	{
		internal static Object Clone(Object original, bool setPose, Vector3 position, Quaternion rotation)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			if (original is ScriptableObject) {
				ScriptableObject so = ScriptableObject.CreateInstance(original.GetType());
				CopyFields(original, so, new Dictionary<Object, Object>(), new Dictionary<object, object>(ReferenceEqualityComparer.Instance));
				so.name = original.name + "(Clone)";
				return so;
			}
			GameObject srcRoot = original as GameObject;
			if ((object)srcRoot == null) srcRoot = ((Component)original).gameObject;
			if ((object)srcRoot == null) throw new ArgumentException("The Object you want to instantiate is not a GameObject or a component.");

			var map = new Dictionary<Object, Object>();
			var pairs = new List<KeyValuePair<Component, Component>>();
			GameObject root = CopyTree(srcRoot, null, map, pairs);
			root.m_Name = srcRoot.m_Name + "(Clone)";
			Transform st = srcRoot.transform;
			root.transform.SetLocal(setPose ? position : st.position, setPose ? rotation : st.rotation, st.localScale);

			var seen = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			foreach (var p in pairs) CopyFields(p.Key, p.Value, map, seen);

			var created = new List<Component>();
			foreach (var p in pairs) created.Add(p.Value);
			Engine.ComponentsCreated(created);
			return map[original];
		}

		static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
		{
			GameObject go = new GameObject(src.m_Name);
			go.tag = src.tag;
			go.layer = src.layer;
			go.m_ActiveSelf = src.m_ActiveSelf;
			Transform st = src.transform;
			if (st.GetType() != typeof(Transform)) go.ReplaceTransform(st.GetType());
			Transform t = go.transform;
			if ((object)parent != null) t.AttachTo(parent);
			t.SetLocal(st.localPosition, st.localRotation, st.localScale);
			map[src] = go;
			map[st] = t;
			pairs.Add(new KeyValuePair<Component, Component>(st, t));
			foreach (Component c in src.m_Components) {
				if (c is Transform || c.m_Destroyed) continue;
				Component copy = go.CreateComponent(c.GetType(), false);
				if (c is Behaviour) ((Behaviour)copy).m_Enabled = ((Behaviour)c).m_Enabled;
				map[c] = copy;
				pairs.Add(new KeyValuePair<Component, Component>(c, copy));
			}
			foreach (Transform child in st.m_Children) CopyTree(child.gameObject, t, map, pairs);
			return go;
		}

		internal static bool IsEngineBase(Type k)
		{
			return k == typeof(MonoBehaviour) || k == typeof(Behaviour) || k == typeof(Component)
				|| k == typeof(Object) || k == typeof(ScriptableObject) || k == typeof(object) || k == typeof(Transform);
		}

		/// <summary>
		/// Every instance field below the engine base types is copied in this stub, serialized or
		/// not. Unity's Instantiate copies only serialized fields, so a private unserialized field,
		/// or one holding a Dictionary or another type Unity does not serialize, keeps its
		/// initializer's value in Unity. Here it gets the original's value, with the Dictionary
		/// itself shared between the two.
		/// </summary>
		static void CopyFields(object src, object dst, Dictionary<Object, Object> map, Dictionary<object, object> seen)
		{
			for (Type k = src.GetType(); k != null && !IsEngineBase(k); k = k.BaseType) {
				foreach (FieldInfo f in k.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) {
					f.SetValue(dst, CopyValue(f.GetValue(src), map, seen));
				}
			}
		}

		static object CopyValue(object v, Dictionary<Object, Object> map, Dictionary<object, object> seen)
		{
			if (v == null) return null;
			Object o = v as Object;
			if ((object)o != null) {
				Object m;
				return map.TryGetValue(o, out m) ? m : v;
			}
			Type t = v.GetType();
			if (t.IsValueType || v is string) return v;
			object done;
			if (seen.TryGetValue(v, out done)) return done;
			Array a = v as Array;
			if (a != null) {
				if (a.Rank != 1) return a.Clone();
				Array copy = Array.CreateInstance(t.GetElementType(), a.Length);
				seen[v] = copy;
				for (int i = 0; i < a.Length; i++) copy.SetValue(CopyValue(a.GetValue(i), map, seen), i);
				return copy;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) {
				IList list = (IList)Activator.CreateInstance(t);
				seen[v] = list;
				foreach (object e in (IList)v) list.Add(CopyValue(e, map, seen));
				return list;
			}
			if (Serialization.IsSerializableClass(t)) {
				object copy = RuntimeHelpers.GetUninitializedObject(t);
				seen[v] = copy;
				for (Type k = t; k != null && k != typeof(object); k = k.BaseType) {
					foreach (FieldInfo f in k.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) {
						f.SetValue(copy, CopyValue(f.GetValue(v), map, seen));
					}
				}
				return copy;
			}
			return v;
		}
	}

	// What Unity's serializer leaves in a new object: no null strings, arrays, lists or [Serializable] objects.
	static class Serialization
	{
		const BindingFlags Fields = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		internal static bool IsSerializableClass(Type t)
		{
			if (!t.IsClass || t.IsAbstract || !t.IsDefined(typeof(SerializableAttribute), false)) return false;
			if (typeof(Delegate).IsAssignableFrom(t) || typeof(Object).IsAssignableFrom(t)) return false;
			string ns = t.Namespace ?? "";
			return !ns.StartsWith("System") && !ns.StartsWith("Microsoft");
		}

		internal static bool IsSerialized(FieldInfo f)
		{
			if (f.IsStatic || f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false)) return false;
			return f.IsPublic || f.IsDefined(typeof(SerializeField), false);
		}

		internal static void Fill(object obj, int depth)
		{
			for (Type k = obj.GetType(); k != null && !Cloner.IsEngineBase(k); k = k.BaseType) {
				foreach (FieldInfo f in k.GetFields(Fields)) {
					if (!IsSerialized(f)) continue;
					object v = f.GetValue(obj);
					if (v == null) {
						v = NewValue(f.FieldType, depth);
						if (v != null) f.SetValue(obj, v);
					} else {
						FillInside(v, depth);
					}
				}
			}
		}

		static void FillInside(object v, int depth)
		{
			if (depth >= 7) return;
			Type t = v.GetType();
			Array a = v as Array;
			if (a != null && a.Rank == 1) {
				Type e = t.GetElementType();
				for (int i = 0; i < a.Length; i++) {
					object x = a.GetValue(i);
					if (x == null) {
						x = NewValue(e, depth + 1);
						if (x != null) a.SetValue(x, i);
					} else {
						FillInside(x, depth + 1);
					}
				}
			} else if (IsSerializableClass(t)) {
				Fill(v, depth + 1);
			}
		}

		static object NewValue(Type t, int depth)
		{
			if (t == typeof(string)) return "";
			if (t.IsArray && t.GetArrayRank() == 1) return Array.CreateInstance(t.GetElementType(), 0);
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(t);
			if (depth < 7 && IsSerializableClass(t) && t.GetConstructor(Fields & ~BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null) != null) {
				object o = Activator.CreateInstance(t, true);
				Fill(o, depth + 1);
				return o;
			}
			return null;
		}
	}
}
