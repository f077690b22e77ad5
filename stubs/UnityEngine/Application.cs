// Stand-in for UnityEngine.Application: a desktop player; language, data path and network state set by the host.
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		OSXEditor = 0,
		OSXPlayer = 1,
		WindowsPlayer = 2,
		WindowsEditor = 7,
		IPhonePlayer = 8,
		Android = 11,
		LinuxPlayer = 13,
		LinuxEditor = 16
	}

	public enum SystemLanguage
	{
		Chinese = 6,
		English = 10,
		French = 14,
		German = 15,
		Italian = 21,
		Japanese = 22,
		Korean = 23,
		Portuguese = 28,
		Russian = 30,
		Spanish = 34,
		ChineseSimplified = 40,
		ChineseTraditional = 41,
		Unknown = 42
	}

	public enum NetworkReachability
	{
		NotReachable = 0,
		ReachableViaCarrierDataNetwork = 1,
		ReachableViaLocalAreaNetwork = 2
	}

	public static class Application
	{
		static string m_PersistentDataPath;

		public static bool isEditor { get { return false; } }
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;
		public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

		public static string persistentDataPath
		{
			get { return m_PersistentDataPath ?? Directory.GetCurrentDirectory(); }
			set { m_PersistentDataPath = value; }
		}

		public static string loadedLevelName { get { return Engine.sceneName; } }

		public static void LoadLevel(string name)
		{
			Engine.RequestLoad(name);
		}

		public static void OpenURL(string url)
		{
			Engine.Write("OpenURL: " + url);
		}

		internal static void Reset()
		{
			systemLanguage = SystemLanguage.English;
			internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			m_PersistentDataPath = null;
		}
	}
}
