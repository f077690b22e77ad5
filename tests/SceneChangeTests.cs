using UnityEngine;
using Xunit;

namespace BeachFlags.Tests
{
	// Scene change with fade, and the ad between scenes.
	public class SceneChangeTests
	{
		[Fact]
		public void TutorialButton_FadesOutThenLoadsBeachMenu()
		{
			using (HostRun run = new HostRun()) {
				run.Start();
				run.Type("tap PrivacyPolicyGUI/AgreeButton",
					"tap TitleGUI_En(Clone)/GameStartButton",
					"tap TitleGUI_En(Clone)/Tutorial/TutorialButton");
				// The fade starts at once, but the scene changes only when the fade-out completes.
				Assert.True(HostRun.Shown("Fade/Filter"));
				Assert.Equal("Title", Application.loadedLevelName);

				run.Type("wait 1.5");
				Assert.True(run.Logged("CompleteFadeOut"));
				Assert.Equal("BeachMenu", Application.loadedLevelName);
				// The carried-over objects survive the load, while the title's manager goes with
				// its scene.
				Assert.True(HostRun.Shown("Game") && HostRun.Shown("SoundManager") && HostRun.Shown("Fade"));
				Assert.False(HostRun.Shown("TitleManager"));
			}
		}

		// A fade-out with no one to tell when it ends, then a fade-in: the screen clears, the game runs on.
		[Fact]
		public void FadeOutWithoutCallback_ThenFadeIn_ClearsTheScreen()
		{
			using (HostRun run = new HostRun()) {
				run.Start();
				// A fade-out with no callback must still finish, so the fade-in after it can run.
				Singleton<Fade>.Instance.FadeOut(0.5f);
				run.Type("wait 1");
				Singleton<Fade>.Instance.FadeIn(0.5f);
				run.Type("wait 1");
				Assert.True(run.Logged("CompleteFadeIn") && !HostRun.Shown("Fade/Filter"));
				Assert.False(Singleton<Game>.Instance.IsPause);
			}
		}

		// No ad to give: the house ad shows instead of the interstitial; closing it lets the menu go on.
		[Fact]
		public void NoFill_TitleToMenu_ShowsHouseAd_CloseGoesOn()
		{
			using (HostRun run = new HostRun()) {
				// Fill is static, so it is set back in finally; the later part of this test
				// expects fill again.
				AdNetworks.Fill = false;
				try {
					Menu.Returning(run);
					run.Type("tap TitleGUI_En(Clone)/GameStartButton", "wait 2.5");
				} finally {
					AdNetworks.Fill = true;
				}
				Assert.Equal("BeachMenu", Application.loadedLevelName);
				Assert.True(run.Logged("interstitialAd Lode Failed"));
				Assert.True(HostRun.Shown("OnesCompanyRectangle/Display"));
				// While the house ad is up, the fade-in waits; it runs only after the ad closes.
				Assert.False(run.Logged("Ad: interstitial shown") || run.Logged("CompleteFadeIn"));

				run.Type("tap OnesCompanyRectangle/Display/CloseButton", "wait 1.5");
				Assert.False(HostRun.Shown("OnesCompanyRectangle/Display"));
				Assert.True(run.Logged("CompleteFadeIn") && HostRun.Shown("UpgradeWindow"));

				// With ads to give again, the next scene change asks for a new interstitial, and it loads.
				run.Log.Clear();
				run.Type("tap UpgradeWindow/NoButton", "tap TypeSelect/StandardButton", "tap CourseSelect/EnterButton",
					"tap CupSelectGUI/Window/EntryButton");
				Assert.True(run.Logged("interstitialAd Lode Succes"));
			}
		}
	}
}
