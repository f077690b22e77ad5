// Stand-in for UnityEngine.SceneManagement: the one loaded scene, by name; loads go through Engine at the end of the frame.
namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		internal int m_Handle;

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
			return s;
		}

		// Only the loaded scene is valid; any other name gives an invalid scene, as in Unity.
		public static Scene GetSceneByName(string name)
		{
			if (Engine.sceneHandle != 0 && name == Engine.sceneName) return GetActiveScene();
			return new Scene();
		}
	}
}
