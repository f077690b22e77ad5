using UnityEngine;

namespace BeachFlags
{
	// "BeachMenu": the menu director on "BeachMenuGUI" (PurchaseManager finds it by that name) with its
	// screens: main menu, mode select, character select, help with the volume sliders, the upgrade and
	// restore windows, the course roulette and the stage detail; the bouncing panels, the touch
	// tracker and the character model shown on the menu.
	public static class BeachMenuScene
	{
		// The sound a menu button makes when pressed (a name in SoundManager's table).
		public const string ButtonSound = "SE_Button";
		// Where MenuProductionManager puts the panels before they slide in: the main menu's at this x,
		// mode select's this far right of where they are.
		const float MainMenuStartX = 686f;
		const float TypeSelectShift = 525f;
		// Where the main menu's panels rest (mode select's sit left of them).
		const float MainMenuX = 300f;

		public static void Build()
		{
			// tk2d's camera is orthographic, one unit a pixel: the roulette reads touches through it.
			Camera guiCamera = Layout.GuiCamera("m_Orthographic", true, "m_OrthographicSize", Screen.height * 0.5f);
			guiCamera.transform.position = new Vector3(0f, 0f, -10f);

			Layout.Object("TouchManager").AddComponent<TouchManager>();
			GameObject models = StageCharacters.Manager();

			GameObject gui = Layout.Object("BeachMenuGUI");
			GameObject mainMenu = MainMenu(gui);
			GameObject typeSelect = TypeSelect(gui);
			GameObject charaBG = Layout.Object("CharaBG", gui);
			Layout.Sprite(charaBG, "menu_chara_bg");
			GameObject charSelect = MenuScreens.CharaSelect(gui);
			GameObject help = MenuScreens.Help(gui);
			GameObject upgrade = UpgradeWindow(gui);
			GameObject restore = RestoreWindow(gui);
			GameObject cupSelect = MenuScreens.CupSelect(gui);
			CourseSelectLayout roulette = CourseSelectLayout.Build(gui, cupSelect, guiCamera);
			MenuScreens.WireCupSelect(cupSelect, roulette);

			Layout.Add<BeachMenuManager>(gui,
				"charManager", models,
				"mainMenuGUI", mainMenu,
				"typeSelectGUI", typeSelect,
				"cupSelectGUI", cupSelect,
				"charSelectGUI", charSelect,
				"helpGUI", help,
				"upgradeWindow", upgrade,
				"restoreWindow", restore,
				"charaBG", charaBG,
				"rotationSelector", roulette.Selector,
				"courseSelectSub", roulette.Sub);

			Layout.Add<MenuProductionManager>(Layout.Object("MenuProductionManager"),
				"GameSelectAnimation", mainMenu.transform.Find("GameSelectButton").GetComponent<FallBouncingAnimation>(),
				"CharaSelectAnimation", mainMenu.transform.Find("CharaSelectButton").GetComponent<FallBouncingAnimation>(),
				"StandardAnimation", typeSelect.transform.Find("StandardButton").GetComponent<FallBouncingAnimation>(),
				"StandardDecAnimation", typeSelect.transform.Find("StandardDec").GetComponent<FallBouncingAnimation>(),
				"HuntAnimation", typeSelect.transform.Find("FlagHuntButton").GetComponent<FallBouncingAnimation>(),
				"HuntDecAnimation", typeSelect.transform.Find("FlagHuntDec").GetComponent<FallBouncingAnimation>());
		}

		// The main menu: mode select, character select, help, Google Play boards, upgrade and restore.
		static GameObject MainMenu(GameObject gui)
		{
			GameObject menu = Layout.Object("MainMenu", gui);
			Panel(Button("GameSelectButton", menu, gui, "OpenTypeSelect", "menu_gameselect_jp"), MainMenuX, 160f, MainMenuStartX - MainMenuX);
			Panel(Button("CharaSelectButton", menu, gui, "OpenCharSelect", "menu_charaselect_jp"), MainMenuX, 0f, MainMenuStartX - MainMenuX);
			Button("HelpButton", menu, gui, "OpenHelp", "menu_help");
			Button("LeaderboardButton", menu, gui, "PushLeaderboard", "menu_leaderboard");
			Button("AchievementButton", menu, gui, "PushAchievement", "menu_achievement");
			Button("UpgradeButton", menu, gui, "OpenUpgradeWindow", "menu_upgrade_jp");
			Button("RestoreButton", menu, gui, "OpenRestoreWindow", "menu_restore_jp");
			return menu;
		}

		// Mode select: Standard and Flag Hunt with their descriptions, bouncing in.
		static GameObject TypeSelect(GameObject gui)
		{
			GameObject select = Layout.Object("TypeSelect", gui);
			Panel(Button("StandardButton", select, gui, "PushStandard", "gamesel_standard_00"), -300f, 100f, TypeSelectShift);
			Panel(Sprite("StandardDec", select, "gamesel_standard_01"), -300f, -40f, TypeSelectShift);
			Panel(Button("FlagHuntButton", select, gui, "PushFlagHunt", "gamesel_flaghunt_00"), 0f, 100f, TypeSelectShift);
			Panel(Sprite("FlagHuntDec", select, "gamesel_flaghunt_01"), 0f, -40f, TypeSelectShift);
			Button("BackButton", select, gui, "CloseTypeSelect", "button_back");
			return select;
		}

		// The upgrade nag: buy (Android; the iOS button is hidden) or close.
		static GameObject UpgradeWindow(GameObject gui)
		{
			GameObject window = Layout.Inactive(Layout.Object("UpgradeWindow", gui));
			Sprite("Title", window, "upgrade_title");
			GameObject buy = Sprite("YesButton_Android", window, "button_yes");
			Layout.Button(buy, buy, "StartPurchase");
			Layout.Add<ButtonSoundEvent>(buy, "buttonDownSoundName", ButtonSound);
			Layout.Add<PurchaseInfo>(buy,
				"productID", PurchaseManager.kProductIDUpgrade,
				"callbackTarget", gui,
				"callbackMethodName", "OnPurchasedUpgrade");
			Layout.Inactive(Sprite("YesButton_iOS", window, "button_yes"));
			Button("NoButton", window, gui, "CloseUpgradeWindow", "button_no");
			return window;
		}

		// The restore window: OK asks the store to restore, Cancel closes.
		static GameObject RestoreWindow(GameObject gui)
		{
			GameObject window = Layout.Inactive(Layout.Object("RestoreWindow", gui));
			window.AddComponent<RestorePurchasesWindow>();
			Sprite("Title", window, "restore_title");
			Button("OKButton", window, window, "OK", "button_ok");
			Button("CancelButton", window, gui, "CloseRestoreWindow", "button_cancel");
			return window;
		}

		// A sprite under parent.
		public static GameObject Sprite(string name, GameObject parent, string spriteName)
		{
			GameObject go = Layout.Object(name, parent);
			Layout.Sprite(go, spriteName);
			return go;
		}

		// A tk2d button with its sprite and press sound: a press sends message to target.
		public static GameObject Button(string name, GameObject parent, GameObject target, string message, string spriteName)
		{
			GameObject go = Sprite(name, parent, spriteName);
			Layout.Button(go, target, message);
			Layout.Add<ButtonSoundEvent>(go, "buttonDownSoundName", ButtonSound);
			return go;
		}

		// A panel resting at (x, y), placed for the native resolution, that slides in from slide to its
		// right and bounces: its fall undoes MenuProductionManager's shift, so every play ends at rest.
		static GameObject Panel(GameObject go, float x, float y, float slide)
		{
			go.transform.localPosition = new Vector3(x, y, 0f);
			go.AddComponent<AutoScaleSprite>();
			Layout.Add<FallBouncingAnimation>(go, "fallDistance", new Vector2(-slide, 0f));
			return go;
		}
	}
}
