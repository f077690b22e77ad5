// Stand-in for UnityEngine.ScriptableObject: a data object, made by CreateInstance or loaded by Resources.Load from JSON.
using System;
using System.Reflection;

namespace UnityEngine
{
	public class ScriptableObject : Object
	{
		public static ScriptableObject CreateInstance(Type type)
		{
			ScriptableObject so = Make(type);
			so.Wake();
			return so;
		}

		internal static ScriptableObject Make(Type type)
		{
			ScriptableObject so = (ScriptableObject)Activator.CreateInstance(type, true);
			Serialization.Fill(so, 0);
			return so;
		}

		internal void Wake()
		{
			Call(this, "Awake");
			Call(this, "OnEnable");
		}

		static void Call(ScriptableObject so, string name)
		{
			for (Type k = so.GetType(); k != null && k != typeof(ScriptableObject); k = k.BaseType) {
				MethodInfo m = k.GetMethod(name, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
				if (m != null) {
					Engine.Invoke(m, so, null);
					return;
				}
			}
		}
	}
}
