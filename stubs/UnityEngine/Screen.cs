// Stand-in for UnityEngine.Screen, Resolution and SystemInfo: the window size and the device's abilities, as the host sets them.
namespace UnityEngine
{
	public struct Resolution
	{
		public int width { get; set; }
	}

	public static class Screen
	{
		public const int DefaultWidth = 960;
		public const int DefaultHeight = 640;
		public const float DefaultDpi = 160f;

		public static int width { get; set; } = DefaultWidth;
		public static int height { get; set; } = DefaultHeight;
		public static float dpi { get; set; } = DefaultDpi;

		// The display's own mode: the window size.
		public static Resolution currentResolution
		{
			get
			{
				Resolution r = new Resolution();
				r.width = width;
				return r;
			}
		}

		// Engine.Reset.
		internal static void Reset()
		{
			width = DefaultWidth;
			height = DefaultHeight;
			dpi = DefaultDpi;
		}
	}

	public static class SystemInfo
	{
		public static bool supportsVibration { get; set; } = true;

		// Engine.Reset.
		internal static void Reset()
		{
			supportsVibration = true;
		}
	}
}
