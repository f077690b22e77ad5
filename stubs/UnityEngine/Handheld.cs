// Stand-in for UnityEngine.Handheld: the phone's vibrator, which prints what it was asked.
namespace UnityEngine
{
	public static class Handheld
	{
		public static void Vibrate()
		{
			Debug.Log("Vibrate");
		}
	}
}
