/*
 * Drives the beach menu scene. It resets per-run game state, spawns the chosen character model at
 * index 0, picks the first panel to show, and then switches panels through paired Open/Close
 * methods. The panel choice rests on flags in Singleton<Game>. Without IsTutorialPlayed the player
 * goes through character select straight to cup select. With IsGameRetun the player lands on type
 * or cup select, and IsUpgrade decides whether the upgrade window and button appear. Start begins
 * a fade-in, and CompleteFadeIn runs the follow-up that may open the upgrade window.
 */
using UnityEngine;

public class BeachMenuManager : MonoBehaviour
{
	[SerializeField]
	private GameObject charManager;

	[SerializeField]
	private GameObject mainMenuGUI;

	[SerializeField]
	private GameObject typeSelectGUI;

	[SerializeField]
	private GameObject cupSelectGUI;

	[SerializeField]
	private GameObject charSelectGUI;

	[SerializeField]
	private GameObject helpGUI;

	[SerializeField]
	private GameObject upgradeWindow;

	[SerializeField]
	private GameObject restoreWindow;

	/// <summary>
	/// Backdrop behind the menu character; it is shown and hidden together with the
	/// PlayerMenuCamera of model index 0, and turned off while cup select or help fills the screen.
	/// </summary>
	[SerializeField]
	private GameObject charaBG;

	/// <summary>
	/// Opened and closed with SelectCupType cast to int, so its index follows the Mission.CupType
	/// order.
	/// </summary>
	[SerializeField]
	private RotationSelector rotationSelector;

	[SerializeField]
	private CourseSelectSub courseSelectSub;

	protected GameObject mPlayer;

	private void Awake()
	{
		// Clears the flags a previous game may have left, so the menu starts outside a game with
		// stage number and FlyingNum at 0.
		Singleton<Game>.Instance.IsRewardRestart = false;

		Singleton<Game>.Instance.IsGame = false;
		Singleton<Game>.Instance.GameNowStageNum = 0;
		Singleton<Game>.Instance.FlyingNum = 0;
		Singleton<Game>.Instance.NotGet = false;

		// ResetData runs before GetCharaModel, and the camera flags select the menu camera; index
		// 0 is used both for the spawn and for the face change below.
		Singleton<CharacterModelManager>.Instance.ResetData();
		Singleton<CharacterModelManager>.Instance.MenuCamera = true;
		Singleton<CharacterModelManager>.Instance.GameCamera = false;

		Vector3 createPos = new Vector3(0, 0, 0);

		// The same integer IsUseCharaType is cast to both CharaType and ModelNum.
		Singleton<Game>.Instance.GameLoadCharaType = (Player2.CharaType)Singleton<Game>.Instance.IsUseCharaType;

		Singleton<CharacterModelManager>.Instance.GetCharaModel(
			(Player2.ModelNum)Singleton<Game>.Instance.IsUseCharaType,
			createPos, 0);
		// Must follow GetCharaModel, because it changes the face of the model that call created.
		Singleton<CharacterModelManager>.Instance.GetCharaData(0).ChangeFace(Player2.FaceType.Happy);

		if (Singleton<Game>.Instance.IsUpgrade == false)
		{
		}
	}

	private void Start()
	{
		// Cup select starts hidden and type select visible; the branches below may still switch
		// panels.
		cupSelectGUI.SetActive(false);
		typeSelectGUI.SetActive(true);

		// First play: the character is picked before anything else, and CloseCharSelect then moves
		// straight on to cup select.
		if (Singleton<Game>.Instance.IsTutorialPlayed == false)
		{
			OpenCharSelect();
		}
		else
		{
			// Normal entry shows the main menu; the Upgrade button is hidden once the upgrade is
			// owned, and the Restore button is always hidden here.
			if (!Singleton<Game>.Instance.IsGameRetun)
			{
				mainMenuGUI.SetActive(true);

				if (Singleton<Game>.Instance.IsUpgrade)
				{
					mainMenuGUI.transform.Find("UpgradeButton").gameObject.SetActive(false);
				}

				GameObject camera = GameObject.Find("GUICamera");
				tk2dCamera tkcamera = camera.GetComponent<tk2dCamera>();
				float horizonRate = tkcamera.TargetResolution.x / tkcamera.NativeResolution.x;
				float vertNumRate = tkcamera.TargetResolution.y / tkcamera.NativeResolution.y;

				mainMenuGUI.transform.Find("RestoreButton").gameObject.SetActive(false);
			}
			else
			{
				// Returning from a game: type select opens while IsTutorial is set, otherwise cup
				// select opens.
				mainMenuGUI.SetActive(true);

				if (Singleton<Game>.Instance.IsTutorial)
				{
					OpenTypeSelect();
				}
				else
				{
					OpenCupSelect();
				}
			}
		}

		//音
		Singleton<SoundManager>.Instance.PlayBGM("BGM_Menu", SoundManager.BGMType.Primary);

		// CompleteFadeIn is named here as a string, so this text must stay in step with the method
		// name below.
		Singleton<Fade>.Instance.FadeIn(Singleton<Fade>.Instance.DefaultFadeTime, this.gameObject, "CompleteFadeIn");

		// The character backdrop is shown only on normal entry; after a game it stays hidden.
		if (!Singleton<Game>.Instance.IsGameRetun)
		{
			charaBG.SetActive(true);
		}
		else
		{
			charaBG.SetActive(false);
		}
	}

	private void Update()
	{

	}

	/// <summary>
	/// Runs after the fade-in. For players without the upgrade it resets AdmobElapsedTime, and on a
	/// normal entry after the tutorial it also opens the upgrade window.
	/// </summary>
	void CompleteFadeIn()
	{
		Singleton<MenuProductionManager>.Instance.BeginTypeSelectAnimation();

		if (Singleton<Game>.Instance.IsUpgrade == false)
		{
			Singleton<Game>.Instance.AdmobElapsedTime = 0.0f;

			if (Singleton<Game>.Instance.IsTutorialPlayed)
			{
				if (!Singleton<Game>.Instance.IsGameRetun)
				{
					OpenUpgradeWindow();
				}
			}

		}
	}

	/// <summary>
	/// スタンダード、チェイス選択の表示
	/// </summary>
	public void OpenTypeSelect()
	{
		// The main menu stays active underneath the type panel.
		mainMenuGUI.SetActive(true);
		typeSelectGUI.SetActive(true);
		Singleton<MenuProductionManager>.Instance.BeginTypeSelectAnimation();
		GoogleAnalyticsV3.instance.LogEvent("MainMenu", "GameSelect", null, 0);
	}

	/// <summary>
	/// スタンダード、チェイス選択を閉じる。
	/// </summary>
	public void CloseTypeSelect()
	{
		typeSelectGUI.SetActive(false);
		mainMenuGUI.SetActive(true);

		// Non-upgraded players get the upgrade window every time this runs, while upgraded players
		// have the Upgrade button hidden instead.
		if (Singleton<Game>.Instance.IsUpgrade == false)
		{
			OpenUpgradeWindow();
		}

		if (Singleton<Game>.Instance.IsUpgrade)
		{
			mainMenuGUI.transform.Find("UpgradeButton").gameObject.SetActive(false);
		}

		GameObject camera = GameObject.Find("GUICamera");
		tk2dCamera tkcamera = camera.GetComponent<tk2dCamera>();
		float horizonRate = tkcamera.TargetResolution.x / tkcamera.NativeResolution.x;
		float vertNumRate = tkcamera.TargetResolution.y / tkcamera.NativeResolution.y;

		mainMenuGUI.transform.Find("RestoreButton").gameObject.SetActive(false);

		Singleton<MenuProductionManager>.Instance.BeginMainMenuAnimation();
	}

	public void PushLeaderboard()
	{
		// Uses Unity's Social API to show the leaderboard UI of the active social platform.
		UnityEngine.Social.ShowLeaderboardUI();
	}

	public void PushAchievement()
	{
		UnityEngine.Social.ShowAchievementsUI();
	}

	public void PushStandard()
	{
		// SelectCupType is set before OpenCupSelect because that method reads it to pick the
		// rotation selector index.
		Singleton<Game>.Instance.SelectCupType = Mission.CupType.Standard;
		OpenCupSelect();

		GoogleAnalyticsV3.instance.LogEvent("GameSelect", "Standard", null, 0);
	}

	public void PushFlagHunt()
	{
		Singleton<Game>.Instance.SelectCupType = Mission.CupType.FlagHunt;
		OpenCupSelect();

		GoogleAnalyticsV3.instance.LogEvent("GameSelect", "FlagHunt", null, 0);
	}

	/// <summary>
	/// カップ選択の表示
	/// </summary>
	public void OpenCupSelect()
	{
		//AdMobバナーのスタート.
		Singleton<AdmobAllManager>.Instance.AdMobBannerShow(true);

		//全ステージフィルターをかける.
		courseSelectSub.StageUpdate();

		// Hides the character camera and backdrop so only the course selection shows;
		// CloseCupSelect turns both back on.
		Singleton<CharacterModelManager>.Instance.SetCameraActive(0, "PlayerMenuCamera", false);

		charaBG.SetActive(false);

		typeSelectGUI.SetActive(false);

		CupSelect cupSelect = cupSelectGUI.GetComponent<CupSelect>();

		// After the tutorial the rotation selector opens at the chosen cup type. During the first
		// play the CupSelect panel opens instead, and CloseCupMessenger later hands over to the
		// rotation selector.
		if (Singleton<Game>.Instance.IsTutorialPlayed)
		{
			rotationSelector.Open((int)Singleton<Game>.Instance.SelectCupType);
		}
		else
		{
			cupSelect.CupSelectOpen();
		}
	}

	public void CloseCupMessenger()
	{
		// The rotation selector opens at the current SelectCupType before the cup panel is hidden.
		rotationSelector.Open((int)Singleton<Game>.Instance.SelectCupType);
		cupSelectGUI.SetActive(false);

		//AdMobバナーのスタート.
		Singleton<AdmobAllManager>.Instance.AdMobBannerShow(true);
	}

	/// <summary>
	/// カップ選択を閉じる。
	/// </summary>
	public void CloseCupSelect()
	{
		//AdMobバナーの終了.
		Singleton<AdmobAllManager>.Instance.AdMobBannerShow(false);

		//インタースティシャルの表示.
		Singleton<AdmobAllManager>.Instance.AdmobInterstitialShow();

		//キャラクター表示.
		Singleton<CharacterModelManager>.Instance.SetActive(0, true);

		// Undoes OpenCupSelect: the banner goes off, an interstitial is shown, and the character,
		// its camera and backdrop come back with type select visible again.
		rotationSelector.Close((int)Singleton<Game>.Instance.SelectCupType);
		Singleton<CharacterModelManager>.Instance.SetCameraActive(0, "PlayerMenuCamera", true);
		charaBG.SetActive(true);

		cupSelectGUI.SetActive(false);
		typeSelectGUI.SetActive(true);
		Singleton<MenuProductionManager>.Instance.BeginTypeSelectAnimation();
	}

	/// <summary>
	/// キャラ選択の表示
	/// </summary>
	public void OpenCharSelect()
	{
		// Hides the main menu so the character panel is the only GUI; OpenCharaSelect refreshes
		// the shown character.
		mainMenuGUI.SetActive(false);
		charSelectGUI.SetActive(true);
		charSelectGUI.transform.GetComponent<CharaSelect>().OpenCharaSelect();
		GoogleAnalyticsV3.instance.LogEvent("MainMenu", "CharaSelect", null, 0);
	}

	/// <summary>
	/// キャラ選択を閉じる。
	/// </summary>
	public void CloseCharSelect()
	{
		charSelectGUI.SetActive(false);

		Debug.Log("Use Chara:" + Singleton<Game>.Instance.IsUseCharaType);
		
		// IsUseCharaType holds the choice CharaSelect made; each listed model logs one
		// UseCharacter event, and an index with no case logs nothing.
		switch(Singleton<Game>.Instance.IsUseCharaType)
		{
			case (int)Player2.ModelNum.Lisa:
				GoogleAnalyticsV3.instance.LogEvent("UseCharacter", "Lisa", null, 0);
				break;
			case (int)Player2.ModelNum.Judy:
				GoogleAnalyticsV3.instance.LogEvent("UseCharacter", "Judy", null, 0);
				break;
			case (int)Player2.ModelNum.Cathy:
				GoogleAnalyticsV3.instance.LogEvent("UseCharacter", "Cathy", null, 0);
				break;
			case (int)Player2.ModelNum.Natasha:
				GoogleAnalyticsV3.instance.LogEvent("UseCharacter", "Natasha", null, 0);
				break;
			case (int)Player2.ModelNum.HongFa:
				GoogleAnalyticsV3.instance.LogEvent("UseCharacter", "Hong-fa", null, 0);
				break;
			case (int)Player2.ModelNum.Alice:
				GoogleAnalyticsV3.instance.LogEvent("UseCharacter", "Alice", null, 0);
				break;
			case (int)Player2.ModelNum.Olga:
				GoogleAnalyticsV3.instance.LogEvent("UseCharacter", "Olga", null, 0);
				break;
			case (int)Player2.ModelNum.Salina:
				GoogleAnalyticsV3.instance.LogEvent("UseCharacter", "Salina", null, 0);
				break;
		}


		// First play: the cup type is forced to Standard and cup select opens directly, skipping
		// the main menu.
		if (Singleton<Game>.Instance.IsTutorialPlayed == false)
		{
			Singleton<Game>.Instance.SelectCupType = Mission.CupType.Standard;
			OpenCupSelect();
		}
		else
		{
			mainMenuGUI.SetActive(true);

			if (Singleton<Game>.Instance.IsUpgrade == false)
			{
				OpenUpgradeWindow();
			}

			if (Singleton<Game>.Instance.IsUpgrade)
			{
				mainMenuGUI.transform.Find("UpgradeButton").gameObject.SetActive(false);
			}

			GameObject camera = GameObject.Find("GUICamera");
			tk2dCamera tkcamera = camera.GetComponent<tk2dCamera>();
			float horizonRate = tkcamera.TargetResolution.x / tkcamera.NativeResolution.x;
			float vertNumRate = tkcamera.TargetResolution.y / tkcamera.NativeResolution.y;

			mainMenuGUI.transform.Find("RestoreButton").gameObject.SetActive(false);

			Singleton<MenuProductionManager>.Instance.BeginTypeSelectAnimation();
		}
	}

	/// <summary>
	/// ヘルプの表示
	/// </summary>
	public void OpenHelp()
	{
		// Hides the character camera and backdrop as OpenCupSelect does; CloseHelp restores them.
		Singleton<CharacterModelManager>.Instance.SetCameraActive(0, "PlayerMenuCamera", false);

		charaBG.SetActive(false);

		mainMenuGUI.SetActive(false);
		helpGUI.SetActive(true);
		helpGUI.transform.GetComponent<HelpMenu>().OpenHelpMenu();

	}

	/// <summary>
	/// ヘルプを閉じる。
	/// </summary>
	public void CloseHelp()
	{
		Singleton<CharacterModelManager>.Instance.SetCameraActive(0, "PlayerMenuCamera", true);
		charaBG.SetActive(true);

		helpGUI.SetActive(false);
		mainMenuGUI.SetActive(true);

		if (Singleton<Game>.Instance.IsUpgrade == false)
		{
			OpenUpgradeWindow();
		}

		GameObject camera = GameObject.Find("GUICamera");
		tk2dCamera tkcamera = camera.GetComponent<tk2dCamera>();
		float horizonRate = tkcamera.TargetResolution.x / tkcamera.NativeResolution.x;
		float vertNumRate = tkcamera.TargetResolution.y / tkcamera.NativeResolution.y;

		// The Upgrade button's x becomes 316 scaled by TargetResolution.x / NativeResolution.x,
		// keeping y and z; a target width of 1920 over a native 960 puts it at x = 632.
		Vector3 temp;
		temp = mainMenuGUI.transform.Find("UpgradeButton").gameObject.transform.position;
		temp.x = 316 * horizonRate;

		mainMenuGUI.transform.Find("RestoreButton").gameObject.SetActive(false);
		mainMenuGUI.transform.Find("UpgradeButton").gameObject.transform.position = temp;

		Singleton<MenuProductionManager>.Instance.BeginMainMenuAnimation();

		// Game data is saved each time help closes.
		Singleton<Game>.Instance.Save();
	}

	/// <summary>
	/// アップグレードウィンドウを開く
	/// </summary>
	public void OpenUpgradeWindow()
	{
		upgradeWindow.SetActive(true);

		// The title sprite is chosen by system language: Japanese uses upgrade_title, and any
		// other language uses upgrade_title_en.
		tk2dSprite sprite = (tk2dSprite)upgradeWindow.transform.Find("Title").gameObject.GetComponent("tk2dSprite");
		string name = "upgrade_title";
		if (Application.systemLanguage != SystemLanguage.Japanese)
			name += "_en";

		sprite.spriteId = sprite.GetSpriteIdByName(name);

		// The Android purchase button is the one shown here; the iOS one is hidden.
		upgradeWindow.transform.Find("YesButton_Android").gameObject.SetActive(true);
		upgradeWindow.transform.Find("YesButton_iOS").gameObject.SetActive(false);

		//AdMobバナーの終了.
		Singleton<AdmobAllManager>.Instance.AdMobBannerShow(false);
	}

	/// <summary>
	/// アップグレードウィンドウを閉じる。
	/// </summary>
	public void CloseUpgradeWindow()
	{
		upgradeWindow.SetActive(false);
		if (Singleton<Game>.Instance.IsUpgrade == false)
		{

		}
	}

	/// <summary>
	/// リストアウィンドウを開く
	/// </summary>
	public void OpenRestoreWindow()
	{
		restoreWindow.SetActive(true);

		// The window is activated before Open is called on its RestorePurchasesWindow; the title
		// is then set by language as in OpenUpgradeWindow.
		restoreWindow.transform.GetComponent<RestorePurchasesWindow>().Open();

		tk2dSprite sprite = (tk2dSprite)restoreWindow.transform.Find("Title").gameObject.GetComponent("tk2dSprite");
		string name = "restore_title";
		if (Application.systemLanguage != SystemLanguage.Japanese)
			name += "_en";

		sprite.spriteId = sprite.GetSpriteIdByName(name);
	}

	/// <summary>
	/// リストアウィンドウを閉じる。
	/// </summary>
	public void CloseRestoreWindow()
	{
		restoreWindow.SetActive(false);

		if (Singleton<Game>.Instance.IsUpgrade == false)
		{

		}
	}

	public void OnPurchasedUpgrade()
	{
		// Marks the upgrade as owned, hides the purchase UI and informs AdmobAllManager before
		// unlocking content.
		if (Singleton<Game>.Instance.IsUpgrade == false)
		{
			Singleton<Game>.Instance.IsUpgrade = true;
		}

		upgradeWindow.SetActive(false);
		mainMenuGUI.transform.Find("UpgradeButton").gameObject.SetActive(false);
		mainMenuGUI.transform.Find("RestoreButton").gameObject.SetActive(false);

		Singleton<AdmobAllManager>.Instance.AdmobSetUpgrade();

		//スタンダードを全開放する。
		for (int i = 1; i < Singleton<Game>.Instance.GetStageNum(Mission.CupType.Standard); i++)
		{
			// Stage indices start at 1, so index 0 is left as it is; with 10 Standard stages,
			// indices 1 to 9 get set.
			if (Singleton<Game>.Instance.GetStageUnlockFlg(Mission.CupType.Standard, i) == false)
			{
				Singleton<Game>.Instance.SetStageUnlockFlg(Mission.CupType.Standard, i);
			}
		}

		//フラグハントを全開放する。
		for (int i = 1; i < Singleton<Game>.Instance.GetStageNum(Mission.CupType.FlagHunt); i++)
		{
			if (Singleton<Game>.Instance.GetStageUnlockFlg(Mission.CupType.FlagHunt, i) == false)
			{
				Singleton<Game>.Instance.SetStageUnlockFlg(Mission.CupType.FlagHunt, i);
			}
		}

		//キャラクターも解放する
		for (int i = 0; i < (int)Player2.ModelNum.Max; i++)
		{
			// Each model from 0 to ModelNum.Max - 1 is opened if it is not already.
			if (!Singleton<Game>.Instance.GetCharaUseOpen((Player2.ModelNum)i))
			{
				//開放する
				Singleton<Game>.Instance.SetCharaUseOpen((Player2.ModelNum)i);
			}
		}

		// One save after all the unlock flags are set.
		Singleton<Game>.Instance.Save();
	}

	public void NewOnPurchasedUpgrade()
	{
		// Only updates the UI, and only when IsUpgrade is already true; it sets no flags and does
		// not save.
		if (Singleton<Game>.Instance.IsUpgrade == false) return;

		upgradeWindow.SetActive(false);
		mainMenuGUI.transform.Find("UpgradeButton").gameObject.SetActive(false);
		mainMenuGUI.transform.Find("RestoreButton").gameObject.SetActive(false);
	}

	public void OpenRestore()
	{
	}

	public void TouchTestStage()
	{
		// IsGame is set before the scene load; Awake clears it again when the menu loads.
		Singleton<Game>.Instance.IsGame = true;
		Singleton<Game>.Instance.LoadNextScene("testStage2");
	}
}

// --------------------------------------------------
// EOF
// --------------------------------------------------
