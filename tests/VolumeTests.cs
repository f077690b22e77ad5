using System.Linq;
using UnityEngine;
using Xunit;

namespace BeachFlags.Tests
{
	// The help screen's BGM and SE sliders; closing help saves them. Buttons click.
	public class VolumeTests
	{
		// The volumes of the sources playing clip now.
		static float[] Playing(string clip)
		{
			// SoundManager has several sources, so every one playing the clip is listed.
			return GameObject.Find("SoundManager").GetComponents<AudioSource>()
				.Where(s => s.isPlaying && s.clip != null && s.clip.name == clip)
				.Select(s => s.volume).ToArray();
		}

		[Fact]
		public void Sliders_SetBgmAndSeVolume_FromThePointer_SavedWhenHelpCloses()
		{
			using (HostRun run = new HostRun()) {
				Menu.EnterAndCloseNag(run);
				// Pointer x 580 sets 0.75 on the BGM slider. Later, x 380 sets 0.25 on the SE
				// slider.
				run.Type("tap MainMenu/HelpButton", "mouse 580 100", "tap HelpGUI/BGMVolume");
				Assert.Equal(0.75f, Singleton<Game>.Instance.BGMVolume, 2);
				// Exactly one source plays the menu BGM, at the new volume.
				Assert.Equal(new float[] { 0.75f }, Playing("BGM_Menu"));

				run.Type("mouse 380 100", "tap HelpGUI/SEVolume", "tap HelpGUI/CloseButton");
				Assert.Equal(0.25f, Singleton<Game>.Instance.SEVolume, 2);
				// The close button's click, at the new SE volume.
				Assert.Contains(0.25f, Playing(BeachMenuScene.ButtonSound));

				// The restart loads the volumes saved when help closed.
				run.Start();
				Assert.Equal(0.75f, Singleton<Game>.Instance.BGMVolume, 2);
				Assert.Equal(0.25f, Singleton<Game>.Instance.SEVolume, 2);
			}
		}

		// The title's BGM paused: the menu, asking for the same BGM, plays it on.
		[Fact]
		public void PausedBgm_PlaysOnWhenTheNextSceneAsksForIt()
		{
			using (HostRun run = new HostRun()) {
				Menu.Returning(run);
				Singleton<SoundManager>.Instance.PauseBGM(SoundManager.BGMType.Primary);
				Assert.Empty(Playing("BGM_Menu"));
				run.Type("tap TitleGUI_En(Clone)/GameStartButton", "wait 2.5");
				// Single: the paused source resumes, and no second copy is started.
				Assert.Single(Playing("BGM_Menu"));
			}
		}
	}
}
