using System;
using System.Collections.Generic;

namespace BeachFlags
{
	// The scenes by name, as Unity's build settings list them: Engine.SceneBuilder.
	public static class SceneTable
	{
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action> {
			{ "Title", TitleScene.Build },
			{ "BeachMenu", BeachMenuScene.Build },
			{ "Standard00", () => StageScene.Build("Standard00") },
			{ "Standard01", () => StageScene.Build("Standard01") },
			{ "Standard02", () => StageScene.Build("Standard02") },
			{ "Standard03", () => StageScene.Build("Standard03") },
			{ "Standard04", () => StageScene.Build("Standard04") },
			{ "Standard05", () => StageScene.Build("Standard05") },
			{ "Standard06", () => StageScene.Build("Standard06") },
			{ "Standard07", () => StageScene.Build("Standard07") },
			{ "Standard08", () => StageScene.Build("Standard08") },
			{ "Standard09", () => StageScene.Build("Standard09") },
			{ "Standard10", () => StageScene.Build("Standard10") },
			{ "Standard11", () => StageScene.Build("Standard11") },
			{ "Standard12", () => StageScene.Build("Standard12") },
			{ "Standard13", () => StageScene.Build("Standard13") },
			{ "Standard14", () => StageScene.Build("Standard14") },
			{ "Standard15", () => StageScene.Build("Standard15") },
			{ "FlagHunt00", () => StageScene.Build("FlagHunt00") },
			{ "FlagHunt01", () => StageScene.Build("FlagHunt01") },
			{ "FlagHunt02", () => StageScene.Build("FlagHunt02") },
			{ "FlagHunt03", () => StageScene.Build("FlagHunt03") },
			{ "FlagHunt04", () => StageScene.Build("FlagHunt04") },
			{ "FlagHunt05", () => StageScene.Build("FlagHunt05") },
			{ "FlagHunt06", () => StageScene.Build("FlagHunt06") },
			{ "FlagHunt07", () => StageScene.Build("FlagHunt07") },
		};

		// Builds the scene of that name into the emptied world; false when there is no such scene.
		public static bool Build(string name)
		{
			Action build;
			if (name == null || !scenes.TryGetValue(name, out build)) {
				return false;
			}
			build();
			return true;
		}
	}
}
