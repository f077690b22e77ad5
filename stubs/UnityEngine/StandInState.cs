// Stand-in engine state outside the object model: Engine.Reset calls StandInState.Reset to put it back to its defaults.
namespace UnityEngine
{
	internal static class StandInState
	{
		// Input, Screen, SystemInfo, layer names, physics contacts, the social platform, Random.
		internal static void Reset()
		{
			Input.Reset();
			Screen.Reset();
			SystemInfo.Reset();
			LayerMask.Reset();
			Physics.Reset();
			Social.Reset();
			Random.Reset();
		}
	}
}
