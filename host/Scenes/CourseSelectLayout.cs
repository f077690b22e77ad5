using UnityEngine;

namespace BeachFlags
{
	// The course roulette: a ring of stage cards for each cup (RotationGUI, saved active so that it
	// sets up its ring, then hides itself until opened), the cards' contents (CourseSelectSub), enter
	// and back, the "watch an ad to unlock" question (RotationSelector) and the more-games banners.
	public class CourseSelectLayout
	{
		public RotationGUI[] Roulettes;
		public RotationSelector Selector;
		public CourseSelectSub Sub;

		// The ring's radius, and the band of the screen (viewport height) where a swipe turns it.
		const float Range = 250f;
		const float SwipeYMin = 0.25f;
		const float SwipeYMax = 0.8f;
		// How far a released swipe must have turned the ring to finish the turn.
		const float MoveLimit = 0.2f;
		// The banners' place in the rotation, and the page the last one ("more games") opens.
		static readonly float[] BannerNums = { 0f, 1f };
		const string MoreGamesURL = "http://www.studio-games.example/moregames/";

		public static CourseSelectLayout Build(GameObject gui, GameObject cupSelect, Camera guiCamera)
		{
			CourseSelectLayout layout = new CourseSelectLayout();
			GameObject root = Layout.Object("CourseSelect", gui);

			GameObject[] banners = new GameObject[BannerNums.Length];
			for (int i = 0; i < banners.Length; i++) {
				GameObject banner = Layout.Inactive(BeachMenuScene.Sprite("Banner" + i, root, "moregames"));
				Layout.Button(banner, banner, "OpenURL");
				Layout.Add<MoreGameView>(banner, "targetURL", MoreGamesURL, "targetNum", BannerNums[i]);
				banners[i] = banner;
			}

			GameObject[] standardCards;
			GameObject[] flagHuntCards;
			RotationGUI standard = Roulette(root, "StandardRoulette", Mission.CupType.Standard, StageScene.StandardStages, guiCamera, banners, out standardCards);
			RotationGUI flagHunt = Roulette(root, "FlagHuntRoulette", Mission.CupType.FlagHunt, StageScene.FlagHuntStages, guiCamera, banners, out flagHuntCards);
			layout.Roulettes = new RotationGUI[] { standard, flagHunt };

			GameObject enter = Layout.Inactive(BeachMenuScene.Button("EnterButton", root, root, "StageOpen", "cosel_enter_jp"));
			GameObject back = Layout.Inactive(BeachMenuScene.Button("BackButton", root, gui, "CloseCupSelect", "button_back"));

			GameObject confirm = Layout.Inactive(BeachMenuScene.Sprite("ConfirmGUI", root, "cosel_ad_confirm_jp"));
			BeachMenuScene.Button("YesButton", confirm, root, "confirmYes", "button_yes");
			BeachMenuScene.Button("NoButton", confirm, root, "confirmNo", "button_no");

			layout.Selector = Layout.Add<RotationSelector>(root,
				"rotationGUI", layout.Roulettes,
				"transitionObject", new GameObject[] { cupSelect },
				"backButton", back,
				"enterButton", enter,
				"callMessage", new string[] { "OpenNewPage" },
				"confirmGUI", confirm);
			layout.Sub = Layout.Add<CourseSelectSub>(root,
				"fastUIObject", standardCards,
				"secondUIObject", flagHuntCards,
				"originObject", layout.Roulettes,
				"enterButton", enter);
			return layout;
		}

		// One cup's ring: a card per stage; a tap on a side card turns it to the front.
		static RotationGUI Roulette(GameObject parent, string name, Mission.CupType cup, int stages,
			Camera guiCamera, GameObject[] banners, out GameObject[] cards)
		{
			GameObject ring = Layout.Object(name, parent);
			cards = new GameObject[stages];
			RotationGUI.RotationInfo[] infos = new RotationGUI.RotationInfo[stages];
			for (int i = 0; i < stages; i++) {
				cards[i] = Card(ring, i);
				infos[i].RotationGUI = cards[i];
			}
			RotationGUI rotation = Layout.Add<RotationGUI>(ring,
				"m_RotationInfo", infos,
				"m_ScreenYMin", SwipeYMin,
				"m_ScreenYMax", SwipeYMax,
				"GuiCamera", guiCamera,
				"m_Range", Range,
				"banner", banners,
				"moveLimit", MoveLimit,
				"type", cup);
			for (int i = 0; i < stages; i++) {
				Layout.Add<RotationPressIcon>(cards[i], "m_RotationIconIndex", i, "m_RotationGUI", rotation);
			}
			return rotation;
		}

		// A stage card: lock, the ad offer, level, distance, straight/obstacles, rule and three stars.
		static GameObject Card(GameObject ring, int stage)
		{
			GameObject card = BeachMenuScene.Sprite("Card" + stage.ToString("D2"), ring, "frame_select");
			Layout.Button(card, card, "SliderIconPressed");
			BeachMenuScene.Sprite("Lock", card, "frame_select_lock");
			Layout.Inactive(BeachMenuScene.Sprite("Ad", card, "frame_select_ad"));
			BeachMenuScene.Sprite("CupLvNum", card, "cosel_lv_" + (stage + 1));
			BeachMenuScene.Sprite("Title_meter", card, "cosel_title_20m");
			BeachMenuScene.Sprite("Title_type", card, "cosel_title_straight_jp");
			BeachMenuScene.Sprite("Title_num", card, "cosel_title_tournament_jp");
			for (int i = 1; i <= 3; i++) {
				BeachMenuScene.Sprite("Star" + i, card, "e_star_off");
			}
			return card;
		}
	}
}
