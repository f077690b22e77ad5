// Stand-in for UnityEngine.Application: the Android player; language, data path and network state set by the host.
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		IPhonePlayer = 8,
		Android = 11
	}

	public enum SystemLanguage
	{
		English = 10,
		Japanese = 22
	}

	public enum NetworkReachability
	{
		NotReachable = 0,
		ReachableViaCarrierDataNetwork = 1,
		ReachableViaLocalAreaNetwork = 2
	}

	public static class Application
	{
		public static bool isEditor { get { return false; } }
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;
		public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

		// The working directory, so the save files land where the host runs.
		public static string persistentDataPath { get { return Directory.GetCurrentDirectory(); } }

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
		}
	}
}
