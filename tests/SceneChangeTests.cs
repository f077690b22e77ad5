using UnityEngine;
using Xunit;

namespace BeachFlags.Tests
{
	// Job 2: scene change with fade, and the ad between scenes.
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
				Assert.True(HostRun.Shown("Fade/Filter"));
				Assert.Equal("Title", Application.loadedLevelName);

				run.Type("wait 1.5");
				Assert.True(run.Logged("CompleteFadeOut"));
				Assert.Equal("BeachMenu", Application.loadedLevelName);
				Assert.True(HostRun.Shown("Game") && HostRun.Shown("SoundManager") && HostRun.Shown("Fade"));
				Assert.False(HostRun.Shown("TitleManager"));
			}
		}
	}
}
