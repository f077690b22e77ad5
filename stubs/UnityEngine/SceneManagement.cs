// Stand-in for UnityEngine.SceneManagement: the one loaded scene, by name; loads go through Engine at the end of the frame.
namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		internal int m_Handle;
		internal string m_Name;

		public string name { get { return m_Name; } }
		public bool isLoaded { get { return m_Handle != 0; } }

		public GameObject[] GetRootGameObjects()
		{
			return isLoaded ? Engine.RootObjects() : new GameObject[0];
		}

		public static bool operator ==(Scene a, Scene b)
		{
			return a.m_Handle == b.m_Handle;
		}

		public static bool operator !=(Scene a, Scene b)
		{
			return a.m_Handle != b.m_Handle;
		}

		public override bool Equals(object other)
		{
			return other is Scene && this == (Scene)other;
		}

		public override int GetHashCode()
		{
			return m_Handle;
		}
	}

	public static class SceneManager
	{
		public static Scene GetActiveScene()
		{
			Scene s = new Scene();
			s.m_Handle = Engine.sceneHandle;
			s.m_Name = Engine.sceneName;
			return s;
		}

		// Only the loaded scene is valid; any other name gives an invalid scene, as in Unity.
		public static Scene GetSceneByName(string name)
		{
			if (Engine.sceneHandle != 0 && name == Engine.sceneName) return GetActiveScene();
			return new Scene();
		}

		public static void LoadScene(string sceneName)
		{
			Engine.RequestLoad(sceneName);
		}
	}
}
