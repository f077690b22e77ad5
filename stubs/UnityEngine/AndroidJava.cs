// Stand-in for UnityEngine.AndroidJavaObject and AndroidJavaClass: no Java here; calls print and return defaults.
using System;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		readonly string className;

		public AndroidJavaObject(string className, params object[] args)
		{
			this.className = className;
			Debug.Log("AndroidJavaObject: new " + className);
		}

		public void Call(string methodName, params object[] args)
		{
			Debug.Log("AndroidJavaObject: " + className + "." + methodName + "(" + Join(args) + ")");
		}

		public T Call<T>(string methodName, params object[] args)
		{
			Call(methodName, args);
			return default(T);
		}

		public void CallStatic(string methodName, params object[] args)
		{
			Debug.Log("AndroidJavaObject: " + className + "." + methodName + "(" + Join(args) + ")");
		}

		public T CallStatic<T>(string methodName, params object[] args)
		{
			CallStatic(methodName, args);
			return default(T);
		}

		public T Get<T>(string fieldName)
		{
			return default(T);
		}

		public T GetStatic<T>(string fieldName)
		{
			return default(T);
		}

		public void Dispose()
		{
		}

		static string Join(object[] args)
		{
			if (args == null)
				return "";
			string[] parts = new string[args.Length];
			for (int i = 0; i < args.Length; i++)
				parts[i] = args[i] == null ? "null" : args[i].ToString();
			return string.Join(", ", parts);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className)
		{
		}
	}
}
