using UnityEngine;
using Xunit;

namespace BeachFlags.Tests
{
	// Job 17: the vibration switch in the race's intro; running and sliding vibrate when it is on.
	public class VibrationTests
	{
		[Fact]
		public void On_RunningAndDivingVibrate()
		{
			using (HostRun run = new HostRun()) {
				Stage.ToStart(run, Mission.CupType.Standard, 0);
				run.Type("key right", "keyup right");
				Stage.Mash(run, 1f);
				Assert.True(run.Log.FindAll(l => l == "Vibrate").Count >= 2);

				Player2 player = Stage.Runner(0);
				Assert.True(Stage.MashUntil(run, () => player.GetJumpCatchFlg(), 4f));
				int before = run.Log.FindAll(l => l == "Vibrate").Count;
				run.Type("tap GameGUI/MainGUI/JumpButton");
				Assert.Equal(Player2.PlayerState.JumpCatch, player.NowState);
				Stage.Play(1f);
				Assert.True(run.Log.FindAll(l => l == "Vibrate").Count > before);
			}
		}

		[Fact]
		public void Switch_TurnsItOff_Saved_RunningIsSilent()
		{
			using (HostRun run = new HostRun()) {
				Stage.Enter(run, Mission.CupType.Standard, 0);
				run.Type("tap GameGUI/VibrationSwitch");
				Assert.False(Singleton<Game>.Instance.IsVibration);
				Assert.Equal("button_vibration_off", GameObject.Find("GameGUI/VibrationSwitch").GetComponent<tk2dSprite>().CurrentSprite.name);
				run.Type("tap GameGUI/VibrationSwitch");
				Assert.True(run.Logged("Vibrate"));
				run.Type("tap GameGUI/VibrationSwitch");

				Stage.SkipToReady(run);
				// The switch goes with the intro.
				Assert.False(HostRun.Shown("GameGUI/VibrationSwitch"));
				Stage.WaitForStart(run);
				run.Log.Clear();
				run.Type("key right", "keyup right");
				Stage.Mash(run, 1f);
				Assert.False(run.Logged("Vibrate"));

				run.Start();
				Assert.False(Singleton<Game>.Instance.IsVibration);
			}
		}
	}
}
