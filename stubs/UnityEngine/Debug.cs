// Stand-in for UnityEngine.Debug: log lines go to Engine.Log; a release build (isDebugBuild false).
namespace UnityEngine
{
	public static class Debug
	{
		/// <summary>
		/// This is always false here, whereas Unity returns true in the editor and in development
		/// builds.
		/// </summary>
		public static bool isDebugBuild { get { return false; } }

		public static void Log(object message)
		{
			Engine.Write(Text(message));
		}

		public static void LogError(object message)
		{
			Engine.Write("Error: " + Text(message));
		}

		static string Text(object message)
		{
			return message == null ? "Null" : message.ToString();
		}
	}
}
