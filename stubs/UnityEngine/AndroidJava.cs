// Stand-in for UnityEngine.AndroidJavaObject: no Java here; a call prints what was asked.
namespace UnityEngine
{
	public class AndroidJavaObject
	{
		public void Call(string methodName, params object[] args)
		{
			Debug.Log("AndroidJavaObject: " + methodName + "(" + string.Join(", ", args) + ")");
		}
	}
}
