using UnityEngine;

namespace BeachFlags
{
	// The objects of the first scene that live across scenes (DontDestroyOnLoad):
	// sound, game state and save, fade, ads, purchase, sign-in.
	public static class CommonObjects
	{
		// Every BGM, SE and jingle name that the scripts play; each is Sound/<name> under Resources.
		static readonly string[] SoundNames = {
			"BGM_Menu", "BGM_ST", "BGM_FH",
			"SE_Start", "SE_Run_1", "SE_Run_2", "SE_Jump_1", "SE_Jump_2", "SE_DivingCatch",
			"SE_Castle", "SE_Frying", "SE_bonus",
			"JIN_Win", "JIN_Lose", "JIN_FlagGet", "JIN_FlagMiss",
			// The menu buttons' press sound (ButtonSoundEvent, an inspector name).
			"SE_Button",
		};

		// Characters open on a new save: the tutorial's ones (Japanese 0, other languages 2).
		static readonly int[] OpenCharas = { 0, 2 };

		public static void Build()
		{
			// SoundManager wakes first: Game's Awake sets its volumes.
			Layout.Add<SoundManager>(Layout.Object("SoundManager"),
				"rootPath", "Sound/",
				"names", SoundNames,
				"fileNames", SoundNames);

			Layout.Add<Game>(Layout.Object("Game"), "saveData", NewSaveData());

			GameObject fade = Layout.Object("Fade");
			GameObject filter = Filter("Filter", fade);
			Layout.Add<Fade>(fade, "defaultFadeTime", 1.0f, "filter", filter);

			BuildAds();

			GameObject purchase = Layout.Object("PurchaseManager");
			Layout.Add<PurchaseManager>(purchase, "filter", Filter("Filter", purchase));

			Layout.Object("GooglePlayGameManager").AddComponent<GooglePlayGameManager>();
			Layout.Object("SocialManager").AddComponent<SocialManager>();
		}

		static void BuildAds()
		{
			Layout.Add<AdMobManager>(Layout.Object("AdMobManager"),
				"androidAdmobID", "ca-app-pub-banner",
				"position", GoogleMobileAds.Api.AdPosition.Top);
			Layout.Add<AdMobInterstitialManager>(Layout.Object("AdMobInterstitialManager"),
				"androidAdmobID", "ca-app-pub-interstitial");
			Layout.Add<AdmobRewardManager>(Layout.Object("AdmobRewardManager"),
				"m_AdUnitId_Android", "ca-app-pub-reward");

			// The rectangle ad: a loading panel with its camera and a dark filter, shown while the ad is up.
			GameObject rect = Layout.Object("AdmobRectangleManager");
			GameObject loading = Layout.Inactive(Layout.Object("Loading", rect));
			GameObject loadingCamera = Layout.Inactive(Layout.Object("LoadingCamera", rect));
			loadingCamera.AddComponent<Camera>();
			GameObject rectFilter = Filter("Filter", rect);
			AdmobRectangleManager rectangle = Layout.Add<AdmobRectangleManager>(rect,
				"AndroidBannerUnitId", "ca-app-pub-rectangle",
				"loadObj", loading, "loadCameraObj", loadingCamera, "filter", rectFilter);
			Layout.Button(Layout.Object("CloseButton", loading), rect, "hide");

			// The house ad: one picture of the company's games, a button to its store page, a close button.
			GameObject house = Layout.Object("OnesCompanyRectangle");
			GameObject display = Layout.Inactive(Layout.Object("Display", house));
			GameObject picture = Layout.Object("AdButton", display);
			tk2dSprite sprite = Layout.Sprite(picture, "rectangle_ad00");
			Layout.Button(picture, house, "OnPushButton");
			Layout.Button(Layout.Object("CloseButton", display), house, "OnCloseButton");
			string[] urls = {
				"https://play.google.com/store/apps/details?id=jp.example.game1",
				"https://play.google.com/store/apps/details?id=jp.example.game2",
			};
			int[] order = { 0, 1 };
			Layout.Add<OnesCompanyRectangle>(house,
				"m_AdOnesCompanySprite", sprite,
				"m_SpriteName", "rectangle_ad",
				"m_DisplayObject", display,
				"m_AdUrl_Android", urls, "m_AdUrl_Android_jp", urls,
				"m_AdUrl_Amazon", urls, "m_AdUrl_Amazon_jp", urls,
				"m_AdDisplay_Android", order, "m_AdDisplay_Amazon", order, "m_AdDisplay_ios", order,
				"m_AnalyticsName", new string[] { "Game1", "Game2" },
				"m_OnesCompanyAdTurn", 3);

			// The hub over the ad managers.
			Layout.Add<AdmobAllManager>(Layout.Object("AdmobAllManager"));
		}

		// A full-screen dark panel, hidden until shown.
		static GameObject Filter(string name, GameObject parent)
		{
			GameObject filter = Layout.Inactive(Layout.Object(name, parent));
			MeshRenderer renderer = filter.AddComponent<MeshRenderer>();
			renderer.material = new Material(Shader.Find("Unlit/Transparent"));
			renderer.material.color = new Color(0f, 0f, 0f, 0f);
			return filter;
		}

		// Game's inspector save data: what a new save holds before the first Save.
		static SaveData NewSaveData()
		{
			SaveData save = new SaveData();
			save.systemData = new SaveData.SystemData();
			save.playerData = new SaveData.PlayerData();
			save.starData = new SaveData.StarData();
			for (int i = 0; i < save.charaData.Length; i++) {
				save.charaData[i] = new SaveData.CharaData();
				save.charaData[i].IsUseOpen = System.Array.IndexOf(OpenCharas, i) >= 0;
			}
			for (int i = 0; i < save.standardStageData.Length; i++) {
				save.standardStageData[i] = new SaveData.StageClearData();
				save.flagHuntStageData[i] = new SaveData.StageClearData();
				save.standardStageInfoData[i] = new SaveData.StageClearDataInfo();
				save.flagHuntStageInfoData[i] = new SaveData.StageClearDataInfo();
			}
			save.commonSaveData = new SaveData.CommonSaveData();
			// Unity's serializer leaves no string null.
			Layout.Set(save.commonSaveData, "m_Location", "");
			return save;
		}
	}
}
