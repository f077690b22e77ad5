using UnityEngine;
using Xunit;

namespace BeachFlags.Tests
{
	// The vibration switch in the race's intro (running and sliding vibrate when it is on: RaceTests).
	public class VibrationTests
	{
		[Fact]
		public void Switch_TurnsItOff_Saved_RunningIsSilent()
		{
			using (HostRun run = new HostRun()) {
				Stage.Enter(run, Mission.CupType.Standard, 0);
				run.Type("tap GameGUI/VibrationSwitch");
				Assert.False(Singleton<Game>.Instance.IsVibration);
				Assert.Equal("button_vibration_off", HostRun.SpriteName("GameGUI/VibrationSwitch"));
				// Turning the switch back on vibrates once as feedback. The next tap turns it off
				// again.
				run.Type("tap GameGUI/VibrationSwitch");
				Assert.True(run.Logged("Vibrate"));
				run.Type("tap GameGUI/VibrationSwitch");

				Stage.SkipToReady(run);
				// The switch goes with the intro.
				Assert.False(HostRun.Shown("GameGUI/VibrationSwitch"));
				Stage.WaitForStart(run);
				// Only vibrations from running should count.
				run.Log.Clear();
				Stage.GetUp(run);
				Stage.Mash(run, 1f);
				Assert.False(run.Logged("Vibrate"));

				// A restart reads the saved switch.
				run.Start();
				Assert.False(Singleton<Game>.Instance.IsVibration);
			}
		}
	}
}
