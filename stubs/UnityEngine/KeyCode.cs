// Stand-in for UnityEngine.KeyCode: the keys the game names.
namespace UnityEngine
{
	public enum KeyCode
	{
		Space = 32,
		Mouse0 = 323
	}
}
