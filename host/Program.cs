using System;
using UnityEngine;

namespace BeachFlags
{
	// The start: builds "Title" as Unity's first scene, then plays one input command a line.
	public static class Program
	{
		public static void Main(string[] args)
		{
			for (int i = 0; i < args.Length; i++) {
				if (args[i] == "--lang" && i + 1 < args.Length && args[++i] == "ja") {
					Application.systemLanguage = SystemLanguage.Japanese;
				}
				if (args[i] == "--screen" && i + 1 < args.Length) {
					ScreenSize(args[++i]);
				}
				// The ad networks have no ad to give: every ad load fails.
				if (args[i] == "--no-fill") {
					AdNetworks.Fill = false;
				}
			}
			Start();

			string line;
			while ((line = Console.ReadLine()) != null && Commands.Run(line)) {
			}
		}

		// The screen's size from "WxH", e.g. 1280x720.
		static void ScreenSize(string size)
		{
			string[] parts = size.Split('x');
			int width, height;
			if (parts.Length != 2 || !int.TryParse(parts[0], out width) || !int.TryParse(parts[1], out height) || width <= 0 || height <= 0) {
				Console.WriteLine("not a screen size (WxH): " + size);
				return;
			}
			Screen.width = width;
			Screen.height = height;
		}

		// Builds "Title" as Unity's first scene and lets it settle.
		public static void Start()
		{
			Engine.SceneBuilder = SceneTable.Build;
			Engine.LoadFirstScene("Title");
			Engine.Frames(Commands.SettleFrames);
		}
	}
}
