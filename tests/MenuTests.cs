using UnityEngine;
using Xunit;

namespace BeachFlags.Tests
{
	// The way to the menu as a returning player: tutorial played (no privacy policy), title's Start, the ad between scenes.
	internal static class Menu
	{
		public static void Enter(HostRun run, System.Action<Game> saved = null)
		{
			Returning(run, saved);
			// 2.5 s is enough for the menu to finish fading in.
			run.Type("tap TitleGUI_En(Clone)/GameStartButton", "wait 2.5");
			Assert.True(run.Logged("CompleteFadeIn"));
		}

		// The title on a save whose tutorial has been played; saved: what the earlier play left in it besides.
		public static void Returning(HostRun run, System.Action<Game> saved = null)
		{
			// The first Start makes the save; the flag and saved are written into it, and the
			// second Start reads it back.
			run.Start();
			Singleton<Game>.Instance.IsTutorialPlayed = true;
			if (saved != null) {
				saved(Singleton<Game>.Instance);
			}
			Singleton<Game>.Instance.Save();
			run.Start();
			// A save whose tutorial has been played must not show the privacy policy.
			Assert.False(HostRun.Shown("PrivacyPolicyGUI"));
		}

		// The menu with the upgrade nag closed.
		public static void EnterAndCloseNag(HostRun run)
		{
			Enter(run);
			run.Type("tap UpgradeWindow/NoButton");
		}

		// The stage at the front of the cup's roulette.
		public static int Front(string roulette)
		{
			// The stage number comes from the roulette's GetMissionNum.
			return GameObject.Find("CourseSelect/" + roulette).GetComponent<RotationGUI>().GetMissionNum();
		}
	}

	// Main menu and mode select, the upgrade nag, help, leaderboard and achievements.
	public class MenuTests
	{
		[Fact]
		public void Entry_NagsUpgrade_ModeSelectOpensThatCupsRoulette_BoardsReachSocial()
		{
			using (HostRun run = new HostRun()) {
				Menu.Enter(run);
				// An interstitial was shown on the way from the title.
				Assert.True(run.Logged("interstitialAd show start"));
				Assert.Equal("BeachMenu", Application.loadedLevelName);
				Assert.True(HostRun.Shown("UpgradeWindow") && HostRun.Shown("TypeSelect/FlagHuntButton"));
				Assert.Equal("upgrade_title_en", HostRun.SpriteName("UpgradeWindow/Title"));

				run.Type("tap UpgradeWindow/NoButton", "tap TypeSelect/FlagHuntButton");
				Assert.Equal(Mission.CupType.FlagHunt, Singleton<Game>.Instance.SelectCupType);
				Assert.True(HostRun.Shown("CourseSelect/FlagHuntRoulette") && !HostRun.Shown("CourseSelect/StandardRoulette"));
				Assert.False(HostRun.Shown("TypeSelect"));
				// The top banner, installed and shown as the Android player does; hidden again on the way back.
				Assert.True(run.Logged("Ad: banner smart loaded") && run.Logged("adViewController admob showAd amazon"));
				// Cleared so that the lines checked below come from the way back, not from
				// entering the cup.
				run.Log.Clear();

				run.Type("tap CourseSelect/BackButton", "tap MainMenu/LeaderboardButton", "tap MainMenu/AchievementButton");
				Assert.True(run.Logged("Ad: banner smart hidden"));
				// Leaving the cup shows an interstitial: a new one was loaded after the title's closed.
				Assert.True(run.Logged("Ad: interstitial shown"));
				Assert.True(HostRun.Shown("TypeSelect") && !HostRun.Shown("CourseSelect/FlagHuntRoulette"));
				Assert.True(run.Logged("PlayGames: leaderboard UI shown") && run.Logged("PlayGames: achievements UI shown"));
			}
		}

		[Fact]
		public void MenuPanels_SlideInToTheSameRestOnScreen_EveryTime()
		{
			using (HostRun run = new HostRun()) {
				Menu.Returning(run);
				// Where the panels rest, read while the menu fades in, before they first slide.
				run.Type("tap TitleGUI_En(Clone)/GameStartButton", "wait 1.5");
				Assert.False(run.Logged("CompleteFadeIn"));
				Vector3 standard = Position("TypeSelect/StandardButton");
				Vector3 hunt = Position("TypeSelect/FlagHuntButton");
				Vector3 chara = Position("MainMenu/CharaSelectButton");
				// Within half the screen width of centre: the panel rests on screen.
				Assert.InRange(standard.x, -Screen.width / 2, Screen.width / 2);
				Assert.InRange(hunt.x, -Screen.width / 2, Screen.width / 2);
				// Mode select opened as soon as the menu has faded in, while its panels still bounce in.
				run.Type("wait 0.7", "tap UpgradeWindow/NoButton", "tap MainMenu/GameSelectButton", "wait 3");
				// Assert.Equal uses Vector3.Equals, which compares exactly, not within 1e-5 as ==
				// does.
				Assert.Equal(standard, Position("TypeSelect/StandardButton"));
				Assert.Equal(hunt, Position("TypeSelect/FlagHuntButton"));
				// Each time, mode select is also closed before its panels settle: mid-fall, then just after landing.
				foreach (string closeAfter in new[] { "wait 0.3", "wait 1" }) {
					// The upgrade nag shows again on the way back and must be closed; the 2 s wait
					// lets the main menu settle.
					run.Type("tap TypeSelect/BackButton", "tap UpgradeWindow/NoButton", "wait 2");
					Assert.InRange(Position("MainMenu/GameSelectButton").x, -Screen.width / 2, Screen.width / 2);
					// Opened, closed after closeAfter, opened again and left 2 s to settle.
					run.Type("tap MainMenu/GameSelectButton", closeAfter, "tap TypeSelect/BackButton", "tap MainMenu/GameSelectButton", "wait 2");
					Assert.Equal(standard, Position("TypeSelect/StandardButton"));
					Assert.Equal(hunt, Position("TypeSelect/FlagHuntButton"));
					Assert.Equal(chara, Position("MainMenu/CharaSelectButton"));
				}
			}
		}

		static Vector3 Position(string path)
		{
			return GameObject.Find(path).transform.localPosition;
		}

		[Fact]
		public void Help_WrapsAtTwentyPagesBothWays()
		{
			using (HostRun run = new HostRun()) {
				Menu.EnterAndCloseNag(run);
				run.Type("tap MainMenu/HelpButton");
				Assert.Equal("help_page_1", HostRun.SpriteName("HelpGUI/PageNum"));
				Assert.Equal(AutoTextSetter.GetText("Text/en/help_0"), HostRun.Text("HelpGUI/Text"));

				// Before on page 1 wraps to page 20, whose text is help_19.
				run.Type("tap HelpGUI/BeforeButton");
				Assert.Equal("help_page_20", HostRun.SpriteName("HelpGUI/PageNum"));
				Assert.Equal(AutoTextSetter.GetText("Text/en/help_19"), HostRun.Text("HelpGUI/Text"));

				// Next on page 20 wraps back to page 1.
				run.Type("tap HelpGUI/NextButton");
				Assert.Equal("help_page_1", HostRun.SpriteName("HelpGUI/PageNum"));
				// No text looked up along the way logged a "Missing:" line.
				Assert.DoesNotContain(run.Log, l => l.Contains("Missing:"));
			}
		}
	}
}
