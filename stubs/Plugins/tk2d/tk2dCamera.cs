// Stand-in for tk2d's tk2dCamera: the native resolution the layout was made for and the screen's target resolution.
using UnityEngine;

public class tk2dCamera : MonoBehaviour
{
	public int nativeResolutionWidth = 960;
	public int nativeResolutionHeight = 640;

	// The resolution the camera renders at: the screen's.
	public Vector2 TargetResolution
	{
		get { return new Vector2(Screen.width, Screen.height); }
	}

	// The resolution the layout was made for.
	public Vector2 NativeResolution
	{
		get { return new Vector2(nativeResolutionWidth, nativeResolutionHeight); }
	}
}
