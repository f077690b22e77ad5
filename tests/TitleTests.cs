/*
 * Two facts boot the game with run.Start, each in its own HostRun. They check the menu BGM playing
 * on the SoundManager source, the privacy policy blocking the title's tutorial offer until agreed,
 * and the language flag choosing the title prefab.
 */
using UnityEngine;
using Xunit;

namespace BeachFlags.Tests
{
	// Boot and title.
	public class TitleTests
	{
		[Fact]
		public void FirstRun_PlaysMenuBgm_ShowsPrivacyPolicyUntilAgreed_ThenOffersTutorial()
		{
			using (HostRun run = new HostRun()) {
				run.Start();
				AudioSource bgm = GameObject.Find("SoundManager").GetComponent<AudioSource>();
				Assert.True(bgm.isPlaying && bgm.clip != null);
				Assert.True(HostRun.Shown("PrivacyPolicyGUI"));

				// Before agreeing, tapping start does not reveal the tutorial offer.
				run.Type("tap TitleGUI_En(Clone)/GameStartButton");
				Assert.False(HostRun.Shown("TitleGUI_En(Clone)/Tutorial"));

				run.Type("tap PrivacyPolicyGUI/AgreeButton", "tap TitleGUI_En(Clone)/GameStartButton");
				Assert.False(HostRun.Shown("PrivacyPolicyGUI"));
				Assert.True(HostRun.Shown("TitleGUI_En(Clone)/Tutorial"));
				Assert.Equal("Title", Application.loadedLevelName);
			}
		}

		[Fact]
		public void Japanese_ShowsJapaneseTitleGui()
		{
			using (HostRun run = new HostRun()) {
				// With japanese set, the Jp title prefab replaces the En one and the agree button
				// uses its own sprite.
				run.Start(japanese: true);
				Assert.True(HostRun.Shown("TitleGUI_Jp(Clone)"));
				Assert.False(HostRun.Shown("TitleGUI_En(Clone)"));
				Assert.Equal("button_agree_jp", HostRun.SpriteName("PrivacyPolicyGUI/AgreeButton"));
			}
		}
	}
}
