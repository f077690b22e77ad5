// Stand-in for UnityEngine.AndroidJavaObject: no Java here; a call prints what was asked.
namespace UnityEngine
{
	public class AndroidJavaObject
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
}
