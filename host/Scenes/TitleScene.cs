using UnityEngine;

namespace BeachFlags
{
	// "Title", the first scene: the objects that live across scenes, the title director,
	// its two title GUIs (prefabs by language), the login window and the privacy policy.
	public static class TitleScene
	{
		public static void Build()
		{
			CommonObjects.Build();

			Layout.GuiCamera();

			GameObject manager = Layout.Object("TitleManager");

			// Shown by TitleManager until the tutorial has been played; agree closes it.
			GameObject privacy = Layout.Inactive(Layout.Object("PrivacyPolicyGUI"));
			tk2dSprite title = Layout.Sprite(Layout.Object("Title", privacy), "privacy_title_jp");
			GameObject agree = Layout.Object("AgreeButton", privacy);
			tk2dSprite agreeSprite = Layout.Sprite(agree, "button_agree_jp");
			Layout.Button(agree, privacy, "Close");
			Layout.Add<PrivacyPolicyGUI>(privacy, "m_ButtonSprite", agreeSprite, "m_TitleSprite", title);

			GameObject login = Layout.Object("LoginWindow");
			Layout.Button(Layout.Object("OKButton", login), manager, "TouchOK");
			Layout.Button(Layout.Object("CancelButton", login), manager, "TouchCancel");

			Layout.Add<TitleManager>(manager,
				"TitleGUI_Jp", Engine.MakeAsset(TitleGUI("TitleGUI_Jp", "jp")),
				"TitleGUI_En", Engine.MakeAsset(TitleGUI("TitleGUI_En", "en")),
				"LoginWindow", login,
				"PrivacyPolicyGUI", privacy);
		}

		// The title GUI prefab: start button, full-screen touch, the tutorial offer and the tutorial window.
		static GameObject TitleGUI(string name, string lang)
		{
			GameObject gui = Layout.Object(name);

			GameObject start = Layout.Object("GameStartButton", gui);
			Layout.Sprite(start, "title_start_" + lang);
			Layout.Button(start, gui, "TouchGameStart");

			GameObject touch = Layout.Object("TouchScreen", gui);
			Layout.Button(touch, gui, "TouchGameStart");

			// The first run's offer: play the tutorial race.
			GameObject tutorial = Layout.Inactive(Layout.Object("Tutorial", gui));
			Layout.Sprite(tutorial, "title_tutorial_" + lang);
			Layout.Button(Layout.Object("TutorialButton", tutorial), gui, "TouchTutorial");

			// How to play: opened from the title, its close goes on to the menu.
			GameObject howTo = Layout.Object("HowToPlayButton", gui);
			Layout.Button(howTo, gui, "OpenTutorial");
			GameObject window = Layout.Inactive(Layout.Object("TutorialWindow", gui));
			Layout.Sprite(window, "title_howtoplay_" + lang);
			Layout.Button(Layout.Object("CloseButton", window), gui, "CloseTutorial");

			Layout.Add<TitleGUIManager>(gui,
				"tutorialWindow", window,
				"gameStartButton", start,
				"TouchScreen", touch);
			return gui;
		}
	}
}
