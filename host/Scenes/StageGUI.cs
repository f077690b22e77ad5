using UnityEngine;

namespace BeachFlags
{
	// The race's screen: the GUI manager with its HUD, pause, result, tutorial and false-start windows,
	// and the production manager's banners (title, ready, start, flag get, clear, lose, retry).
	public static class StageGUI
	{
		// How far above its resting place a falling banner starts (FallBouncingAnimation's fall).
		const float FallHeight = 300f;

		public static void Build(GameDemoCamera demoCamera)
		{
			BuildProduction();

			GameObject gui = Layout.Object("GameGUI");
			GameObject main = BuildMain(gui);
			GameObject pause = BuildPause(gui);
			GameObject result = BuildResult(gui);

			// The how-to window before each first race; a touch anywhere closes it and starts "Ready".
			GameObject tutorial = Layout.Inactive(Layout.Object("Tutorial", gui));
			Layout.Sprite(Layout.Object("DecSprite", tutorial), "help_00_en");
			GameObject attention = Layout.Object("Attention", tutorial);
			Layout.Sprite(Layout.Object("TapSprite", attention), "touch_screen");
			Layout.Add<FullScreenTouch>(tutorial,
				"attentionObject", attention.AddComponent<AttentionObject>(),
				"Object", gui, "Message", "CloseTutorialWindow");

			// The false-start notice after a first false start; OK restarts the race.
			GameObject flying = Layout.Inactive(Layout.Object("FlyingDec", gui));
			Layout.Sprite(flying, "falsestart_dec");
			Layout.Button(Layout.Object("OKButton", flying), gui, "CloseFlyingDecWindow");

			GameObject skip = Layout.Inactive(Layout.Object("SkipButton", gui));
			Layout.Sprite(skip, "button_skip");
			tk2dButton skipButton = Layout.Button(skip, gui, "DemoCameraSkip");

			GameObject courseOut = Layout.Inactive(Layout.Object("CourseOutSprite", gui));
			tk2dSprite courseOutSprite = Layout.Sprite(courseOut, "courseout");

			// Shown while the intro plays: vibration on or off.
			GameObject vibration = Layout.Object("VibrationSwitch", gui);
			Layout.Sprite(vibration, "button_vibration_on");
			Layout.Button(vibration, vibration, "SwitchVibration");
			vibration.AddComponent<VibrationSwitch>();

			Layout.Add<BeachGameGUIManager>(gui,
				"JumpButton", main.transform.Find("JumpButton").GetComponent<tk2dButton>(),
				"JumpButton_Analog", main.transform.Find("JumpButton_Analog").GetComponent<tk2dButton>(),
				"RunButton", main.transform.Find("RunButton").GetComponent<tk2dButton>(),
				"courseOutSprite", courseOutSprite,
				"skipButton", skipButton,
				"demoCamera", demoCamera,
				"mainGUI", main,
				"pauseGUI", pause,
				"resultGUI", result,
				"controlManager", main.transform.Find("ControlManager").GetComponent<ControlManager>(),
				// Tilt steering: ignored under 5 degrees, full turn up to 45.
				"accelerationAngle", new float[] { 5f, 45f });
		}

		// The HUD: start touch, run and jump buttons, the analog pad, the Flag Hunt map, pause.
		static GameObject BuildMain(GameObject gui)
		{
			GameObject main = Layout.Object("MainGUI", gui);

			// A touch on the screen gets up from the start line (a false start while "Ready" shows).
			GameObject touch = Layout.Object("TouchScreen", main);
			Layout.Button(touch, gui, "StartDash");
			// "Get up!": blinks until the player gets up.
			GameObject startSprite = Layout.Inactive(Layout.Object("StartSprite", main));
			Layout.Sprite(startSprite, "sousa_okiagari_00");
			startSprite.AddComponent<Tk2dAlphaSet>();

			GameObject run = Layout.Inactive(Layout.Object("RunButton", main));
			Layout.Sprite(run, "button_run");
			run.AddComponent<tk2dButton>();
			foreach (string jump in new string[] { "JumpButton", "JumpButton_Analog" }) {
				GameObject button = Layout.Inactive(Layout.Object(jump, main));
				Layout.Sprite(button, "button_jump");
				button.AddComponent<tk2dButton>();
			}
			Layout.Sprite(Layout.Inactive(Layout.Object("OperationSprite", main)), "sousa_tilt");

			GameObject control = Layout.Inactive(Layout.Object("ControlManager", main));
			GameObject pad = Layout.Object("AnalogKey", control);
			GameObject stick = Layout.Object("Stick", pad);
			Layout.Sprite(stick, "analog_stick");
			Layout.Add<ControlManager>(control, "Anlogpad", Layout.Add<AnalogKey>(pad, "stick", stick.transform));

			// Flag Hunt's map: the player and up to four flags, each hidden until the map shows its flag.
			GameObject map = Layout.Inactive(Layout.Object("FlagMap", main));
			Layout.Sprite(map, "map_00");
			Layout.Sprite(Layout.Object("Player", map), "map_player");
			for (int i = 0; i < 4; i++) {
				Layout.Sprite(Layout.Inactive(Layout.Object("Flag" + i.ToString("D2"), map)), "map_flag");
			}

			GameObject pause = Layout.Object("PauseButton", main);
			Layout.Sprite(pause, "button_pause");
			Layout.Button(pause, gui, "OpenPauseGUI");
			return main;
		}

		// The pause window: back to the race, retry the cup, or retire to the menu (each asks first).
		static GameObject BuildPause(GameObject gui)
		{
			GameObject pause = Layout.Inactive(Layout.Object("PauseGUI", gui));
			Layout.Button(Layout.Object("ResumeButton", pause), gui, "ClosePauseGUI");
			Layout.Button(Layout.Object("RetryButton", pause), pause, "OpenRetryWindow");
			Layout.Button(Layout.Object("RetireButton", pause), pause, "OpenRetireWindow");

			GameObject retry = Layout.Inactive(Layout.Object("RetryWindow", pause));
			Layout.Button(Layout.Object("YesButton", retry), gui, "Retry");
			Layout.Button(Layout.Object("NoButton", retry), pause, "CloseRetryWindow");
			GameObject retire = Layout.Inactive(Layout.Object("RetireWindow", pause));
			Layout.Button(Layout.Object("YesButton", retire), gui, "ReturnMenu");
			Layout.Button(Layout.Object("NoButton", retire), pause, "CloseRetireWindow");

			Layout.Add<PauseMenu>(pause, "retryWindow", retry, "retireWindow", retire);
			return pause;
		}

		// The result screen: point-match scoreboard, next race, retire (asks first), exit, unlock notices.
		static GameObject BuildResult(GameObject gui)
		{
			GameObject result = Layout.Object("ResultGUI", gui);

			GameObject window = Layout.Object("Window", result);
			foreach (string part in new string[] { "Title", "TitleNum", "Stage", "StageNum" }) {
				Layout.Object(part, window).AddComponent<tk2dSprite>();
			}
			for (int i = 0; i < 4; i++) {
				GameObject chara = Layout.Object("Chara" + i.ToString("D2"), window);
				chara.transform.localPosition = new Vector3(-300f, 150f - 100f * i, 0f);
				chara.AddComponent<tk2dSprite>();
				Layout.Object("Name", chara).AddComponent<tk2dSprite>();
				Layout.Sprite(Layout.Inactive(Layout.Object("GetFlag", chara)), "result_getflag");
				GameObject flag = Layout.Inactive(Layout.Object("Flag", chara));
				flag.transform.localPosition = new Vector3(200f, 0f, 0f);
				Layout.Sprite(flag, "result_flag");
			}

			Layout.Button(Layout.Inactive(Layout.Object("NextStage", result)), gui, "NextStage");
			Layout.Button(Layout.Inactive(Layout.Object("RetireButton", result)), gui, "OpenRetireWindow");
			Layout.Button(Layout.Inactive(Layout.Object("ExitResult", result)), gui, "ReturnMenu");

			GameObject retire = Layout.Inactive(Layout.Object("RetireWindow", result));
			Layout.Object("Title", retire).AddComponent<tk2dSprite>();
			Layout.Button(Layout.Object("YesButton", retire), gui, "RetryReturnMenu");
			Layout.Button(Layout.Object("NoButton", retire), gui, "CloseRetireWindow");

			GameObject level = Layout.Inactive(Layout.Object("NextCupOpenWindow", result));
			Layout.Object("Title", level).AddComponent<tk2dSprite>();
			Layout.Button(Layout.Object("OKButton", level), gui, "ReturnMenu");

			GameObject newChara = Layout.Inactive(Layout.Object("CharaOpenWindow", result));
			Layout.Object("Title", newChara).AddComponent<tk2dSprite>();
			GameObject picture = Layout.Object("Chara", newChara);
			picture.AddComponent<tk2dSprite>();
			Layout.Object("Name", picture).AddComponent<tk2dSprite>();
			Layout.Button(Layout.Object("OKButton", newChara), gui, "ReturnMenu");
			return result;
		}

		// The production manager and its banners, each hidden until its moment.
		static void BuildProduction()
		{
			GameObject gpm = Layout.Object("GameProduction");

			tk2dSprite titleBar = Banner(gpm, "TitleBar", "title_bar");
			GameObject[] titleStr = new GameObject[4];
			string[] titleNames = { "title_2", "title_0m", "title_3p", "title_tm" };
			for (int i = 0; i < titleStr.Length; i++) {
				titleStr[i] = Falling(gpm, "TitleStr" + i.ToString("D2"), titleNames[i], new Vector3(-300f + 200f * i, 100f, 0f), null, null).gameObject;
			}
			tk2dSprite[] stageNum = { Banner(gpm, "TitleRound", "title_round"), Banner(gpm, "TitleRoundNum", "title_r1") };

			tk2dSprite ready = Banner(gpm, "Ready", "ready");
			tk2dSprite[] count = new tk2dSprite[3];
			for (int i = 0; i < count.Length; i++) {
				count[i] = Banner(gpm, "ReadyCount" + (i + 1), "ready_" + (i + 1));
			}
			ScaleBouncingAnimation start = Layout.Add<ScaleBouncingAnimation>(Banner(gpm, "Start", "start").gameObject,
				"targetObject", gpm, "messageName", "EndStartAnimation");
			tk2dSprite flying = Banner(gpm, "FlyingStart", "falsestart_en");

			GameProductionManager.StageClearAnim clear = new GameProductionManager.StageClearAnim();
			clear.StageClearSlide = Falling(gpm, "StageClearSlide", "stageclear", Vector3.zero, gpm, "StageClearScaleStart");
			clear.StageClearScale = Layout.Add<ScaleBouncingAnimation>(Banner(gpm, "StageClearScale", "stageclear").gameObject,
				"targetObject", gpm, "messageName", "StageClearAlphaStart");
			clear.StageClearAlpha = Banner(gpm, "StageClearAlpha", "stageclear_light");

			FallBouncingAnimation lose = Falling(gpm, "StageLose", "stagelose", Vector3.zero, null, null);
			FallBouncingAnimation failed = Falling(gpm, "StageFailed", "stagefailed", Vector3.zero, gpm, "StartLoseAnim");

			GameProductionManager.GetFlagAnim getFlag = new GameProductionManager.GetFlagAnim();
			getFlag.GetFlagSlide = Falling(gpm, "GetFlagSlide", "getflag", Vector3.zero, gpm, "GetFlagAlphaStart");
			getFlag.GetFlagAlpha = Banner(gpm, "GetFlagAlpha", "getflag_light");

			// After a lost race: watch an ad to run it again, or give up.
			GameObject retry = Layout.Inactive(Layout.Object("RetryUI", gpm));
			tk2dSprite retryTitle = Layout.Sprite(Layout.Object("Title", retry), "retry_title_en");
			Layout.Button(Layout.Object("RetryButton", retry), gpm, "StartRetry");
			Layout.Button(Layout.Object("CancelButton", retry), gpm, "RetryCancel");

			Layout.Add<GameProductionManager>(gpm,
				"TitleBarAnimation", titleBar,
				"TitleStrAnimation", titleStr,
				"TitleStageNumAnimation", stageNum,
				"ReadyAnimation", ready,
				"ReadySubAnimation", count,
				"StartAnimation", start,
				"FlyingStartSprite", flying,
				"StageClearAnimtion", clear,
				"StageLoseSprite", lose,
				"StageFailedSprite", failed,
				"GetFlagAnimtion", getFlag,
				"m_RetryUI", retry,
				"m_RetrySprite", retryTitle);
		}

		// A hidden banner sprite.
		static tk2dSprite Banner(GameObject parent, string name, string sprite)
		{
			return Layout.Sprite(Layout.Inactive(Layout.Object(name, parent)), sprite);
		}

		// A hidden banner that falls from above to rest and then calls message on target (if any).
		static FallBouncingAnimation Falling(GameObject parent, string name, string sprite, Vector3 rest, GameObject target, string message)
		{
			tk2dSprite banner = Banner(parent, name, sprite);
			banner.transform.localPosition = rest + new Vector3(0f, FallHeight, 0f);
			banner.gameObject.AddComponent<AutoScaleSprite>();
			return Layout.Add<FallBouncingAnimation>(banner.gameObject,
				"targetObject", target, "messageName", message ?? "");
		}
	}
}
