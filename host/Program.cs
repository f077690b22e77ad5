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

		// Builds "Title" as Unity's first scene and lets it settle.
		public static void Start()
		{
			Engine.SceneBuilder = SceneTable.Build;
			Engine.LoadFirstScene("Title");
			Engine.Frames(Commands.SettleFrames);
		}
	}
}
