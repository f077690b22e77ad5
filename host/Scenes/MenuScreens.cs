using UnityEngine;

namespace BeachFlags
{
	// The menu's screens that sit under "BeachMenuGUI", hidden until opened: character select,
	// help (with the volume sliders, saved when it closes) and the stage detail (CupSelect).
	public static class MenuScreens
	{
		// The text files that AutoTextSetter pages through: Text/<lang>/<name>_<page>.
		const string CharaText = "chara";
		const int CharaPages = 8;
		const string HelpText = "help";
		const int HelpPages = 20;
		const string CourseText = "course";
		// Standard 0..15, then Flag Hunt 16..23.
		const int CoursePages = 24;

		// Character select: name and Power/Speed/Jump pips in its window, the lock with the
		// unlock condition, arrows, back (confirm) and the tutorial's window and next button.
		public static GameObject CharaSelect(GameObject gui)
		{
			GameObject select = Layout.Inactive(Layout.Object("CharaSelectGUI", gui));

			GameObject window = Layout.Object("Window", select);
			BeachMenuScene.Sprite("Name", window, "pcsel_name_00");
			foreach (string stat in new string[] { "Power", "Speed", "Jump" }) {
				GameObject bar = BeachMenuScene.Sprite(stat, window, "pcsel_" + stat.ToLower());
				// Nine pips per stat, named point1 to point9 under the stat's bar.
				for (int i = 1; i < 10; i++) {
					BeachMenuScene.Sprite("point" + i, bar, "pcsel_point");
				}
			}
			AutoTextSetter text = Text(window, CharaText, CharaPages);

			// Tapping the lock goes back to the character in use.
			GameObject lockMark = Layout.Inactive(BeachMenuScene.Button("Lock", select, select, "CharaReleaseCheck", "pcsel_lock"));
			GameObject unlock = BeachMenuScene.Sprite("Unlock", select, "moji_unlock_jp");
			GameObject standardLv = BeachMenuScene.Sprite("StandardLv", select, "moji_unlocklv_st00");
			GameObject flagHuntLv = BeachMenuScene.Sprite("FlagHuntLv", select, "moji_flaghuntlv_st00");

			BeachMenuScene.Button("LeftButton", select, select, "ArrowButtonLeft", "button_arrow_l");
			BeachMenuScene.Button("RightButton", select, select, "ArrowButtonRight", "button_arrow_r");
			// Back and TutorialNext send CloseCharSelect to gui, not to select, so the close is
			// handled on the GUI root.
			BeachMenuScene.Button("BackButton", select, gui, "CloseCharSelect", "button_ok");
			Layout.Inactive(BeachMenuScene.Button("TutorialNext", select, gui, "CloseCharSelect", "button_next"));
			for (int i = 1; i <= 3; i++) {
				// Cosplay1 to 3 send ChangeCosplayButton1 to 3; the sprite name pads the number
				// with one zero, giving pcsel_cosplay01 to 03.
				BeachMenuScene.Button("Cosplay" + i, select, select, "ChangeCosplayButton" + i, "pcsel_cosplay0" + i);
			}

			GameObject tutorial = Layout.Inactive(BeachMenuScene.Sprite("Tutorial", select, "tutorial_charasel_jp"));
			// The close message goes to select, the screen, not to the tutorial window it sits in.
			BeachMenuScene.Button("CloseButton", tutorial, select, "CloseTutorialWindow", "button_close");

			// Field name and value pairs: each name is a string that has to match a field of
			// CharaSelect. m_StandardLv, m_FlagHuntLv and m_Unlock take the tk2dSprite, not the
			// object.
			Layout.Add<CharaSelect>(select,
				"AutoTextCharaDec", text,
				"m_StandardLv", standardLv.GetComponent<tk2dSprite>(),
				"m_FlagHuntLv", flagHuntLv.GetComponent<tk2dSprite>(),
				"m_Unlock", unlock.GetComponent<tk2dSprite>());
			return select;
		}

		// Help: 20 pages of text with the page number, and the BGM and SE volume sliders.
		public static GameObject Help(GameObject gui)
		{
			GameObject help = Layout.Inactive(Layout.Object("HelpGUI", gui));
			AutoTextSetter text = Text(help, HelpText, HelpPages);
			GameObject page = BeachMenuScene.Sprite("PageNum", help, "help_page_1");
			BeachMenuScene.Button("BeforeButton", help, help, "HelpBeforPage", "button_arrow_l");
			BeachMenuScene.Button("NextButton", help, help, "HelpNextPage", "button_arrow_r");
			BeachMenuScene.Button("CloseButton", help, gui, "CloseHelp", "button_close");
			// BGM sits 80 units above SE: y 60 against -20 in the help screen's space.
			Slider(help, "BGMVolume", VolumeController.VolumeType.BGM, 60f);
			Slider(help, "SEVolume", VolumeController.VolumeType.SE, -20f);

			Layout.Add<HelpMenu>(help,
				"AutoTextHelpMenu", text,
				"nowPageNum", page.GetComponent<tk2dSprite>());
			return help;
		}

		// A volume slider: a press (and hold) at the pointer sets the volume, bar and cursor follow.
		static void Slider(GameObject parent, string name, VolumeController.VolumeType type, float y)
		{
			GameObject slider = BeachMenuScene.Sprite(name, parent, "option_slider_base");
			slider.transform.localPosition = new Vector3(0f, y, 0f);
			slider.AddComponent<tk2dButton>();
			GameObject bar = BeachMenuScene.Sprite("Bar", slider, "option_slider_bar");
			GameObject cursor = BeachMenuScene.Sprite("Cursor", slider, "option_slider_cursor");
			// barSprite takes the bar's tk2dSprite; cursorSprite takes the cursor's GameObject
			// itself.
			Layout.Add<VolumeController>(slider,
				"volumeType", type,
				"barSprite", bar.GetComponent<tk2dSprite>(),
				"cursorSprite", cursor);
		}

		// The stage detail window: cup and level, distance, straight/obstacles, rule, description,
		// cleared mark and lock, the player and three opponents, Start, the tutorial's window.
		public static GameObject CupSelect(GameObject gui)
		{
			GameObject cup = Layout.Inactive(Layout.Object("CupSelectGUI", gui));

			GameObject window = Layout.Object("Window", cup);
			BeachMenuScene.Sprite("CupType", window, "cosel_lv_st");
			BeachMenuScene.Sprite("CupLvNum", window, "cosel_lv_1");
			BeachMenuScene.Sprite("Title_meter", window, "cosel_title_20m");
			BeachMenuScene.Sprite("Title_type", window, "cosel_title_straight_jp");
			BeachMenuScene.Sprite("Title_num", window, "cosel_title_tournament_jp");
			BeachMenuScene.Sprite("Clear", window, "cosel_clear");
			// The lock starts hidden.
			Layout.Inactive(BeachMenuScene.Sprite("Lock", window, "cosel_lock"));
			BeachMenuScene.Button("EntryButton", window, cup, "GameStart", "cosel_entry_jp");
			// This must stay named Text, directly under Window: WireCupSelect finds it by the path
			// Window/Text.
			Text(window, CourseText, CoursePages);

			// Chara0 to Chara3: WireCupSelect looks up exactly these four names, and a missing one
			// stops it with a null reference.
			for (int i = 0; i < 4; i++) {
				GameObject chara = BeachMenuScene.Sprite("Chara" + i, cup, "cosel_pc_00");
				BeachMenuScene.Sprite("Name", chara, "cosel_name_pc_00");
			}

			// The arrows: hidden until a page is shown; AddPage hides the left one at the first stage, the right one at the last.
			Layout.Inactive(BeachMenuScene.Button("LeftButton", cup, cup, "ArrowButtonLeft", "button_arrow_l"));
			Layout.Inactive(BeachMenuScene.Button("RightButton", cup, cup, "ArrowButtonRight", "button_arrow_r"));
			// Back sends CloseCupMessenger to gui; the tutorial's close below goes to cup.
			BeachMenuScene.Button("BackButton", cup, gui, "CloseCupMessenger", "button_back");

			GameObject tutorial = Layout.Inactive(BeachMenuScene.Sprite("Tutorial", cup, "tutorial_cosel_jp"));
			BeachMenuScene.Button("CloseButton", tutorial, cup, "CloseTutorialWindow", "button_close");
			return cup;
		}

		// CupSelect follows the roulette of its cup and reopens it: added once the roulette is laid out.
		public static void WireCupSelect(GameObject cup, CourseSelectLayout roulette)
		{
			// Four, matching the Chara0 to 3 made by CupSelect, which must have run on this object
			// first.
			GameObject[] charas = new GameObject[4];
			for (int i = 0; i < charas.Length; i++) {
				charas[i] = cup.transform.Find("Chara" + i).gameObject;
			}
			// Roulettes and Selector are read now, so the roulette has to be laid out before this
			// call.
			Layout.Add<CupSelect>(cup,
				"AutoTextCourseDec", cup.transform.Find("Window/Text").GetComponent<AutoTextSetter>(),
				"CharaImage", charas,
				"rotationGui", roulette.Roulettes,
				"rotationSelector", roulette.Selector);
		}

		// A text mesh that shows page n of Text/<lang>/<file>_<n>.
		static AutoTextSetter Text(GameObject parent, string file, int pages)
		{
			GameObject go = Layout.Object("Text", parent);
			go.AddComponent<tk2dTextMesh>();
			// pageNum is the page count given here, for example 24 for the course file.
			return Layout.Add<AutoTextSetter>(go, "textFileName", file, "pageNum", pages);
		}
	}
}
