using UnityEngine;

namespace BeachFlags
{
	// "BeachMenu": for now the GUI camera and the menu's root only, so that the scene load shows.
	public static class BeachMenuScene
	{
		public static void Build()
		{
			GameObject camera = Layout.Object("GUICamera");
			camera.AddComponent<Camera>();
			camera.AddComponent<tk2dCamera>();

			Layout.Object("BeachMenuGUI");
		}
	}
}
