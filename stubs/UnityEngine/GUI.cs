// Stand-in for UnityEngine.GUI (immediate-mode GUI), GUIStyle and GUIStyleState: nothing is drawn and no button is ever pressed.
namespace UnityEngine
{
	public class GUIStyleState
	{
		public Color textColor { get; set; } = Color.black;
	}

	public class GUIStyle
	{
		public int fontSize { get; set; }
		public GUIStyleState normal { get; set; } = new GUIStyleState();
	}

	public static class GUI
	{
		// There is no screen to press on: a button is never clicked.
		public static bool Button(Rect position, string text)
		{
			return false;
		}
	}
}
