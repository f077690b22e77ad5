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
		};

		static SceneTable()
		{
			AddStages("Standard", StageScene.StandardStages);
			AddStages("FlagHunt", StageScene.FlagHuntStages);
		}

		// The cup's stage scenes "<cup>00", "<cup>01"...: one stage layout, by name.
		static void AddStages(string cup, int count)
		{
			for (int i = 0; i < count; i++) {
				string name = cup + i.ToString("D2");
				scenes.Add(name, () => StageScene.Build(name));
			}
		}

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
