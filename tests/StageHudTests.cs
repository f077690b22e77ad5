using UnityEngine;
using Xunit;

namespace BeachFlags.Tests
{
	// The stage's small parts: the screen touch that gets the player up, the blinking prompt,
	// the analog pad that runs, the scrolling sea.
	public class StageHudTests
	{
		[Fact]
		public void TouchGetsUp_PromptBlinks_PadPushedForwardRuns_SeaScrolls()
		{
			using (HostRun run = new HostRun()) {
				Stage.ToStart(run, Mission.CupType.Standard, 0);
				tk2dSprite prompt = GameObject.Find("GameGUI/MainGUI/StartSprite").GetComponent<tk2dSprite>();
				float alpha = prompt.color.a;
				run.Type("wait 0.3");
				// A change in alpha within 0.3 s shows that the prompt is blinking.
				Assert.NotEqual(alpha, prompt.color.a);

				run.Type("tap GameGUI/MainGUI/TouchScreen");
				Assert.False(HostRun.Shown("GameGUI/MainGUI/StartSprite"));
				Assert.True(HostRun.Shown("GameGUI/MainGUI/RunButton"));
				// Up and off, then slowing to a stop without more taps.
				Stage.Play(4f);
				Player2 player = Stage.Runner(0);
				Assert.Equal(Player2.PlayerState.Dush, player.NowState);
				float stopped = player.transform.position.z;
				Stage.Play(0.5f);
				// The positions are compared to 2 decimal places.
				Assert.Equal(stopped, player.transform.position.z, 2);

				// Thumb on the pad, pushed up.
				GameObject pad = GameObject.Find("GameGUI/MainGUI/ControlManager/AnalogKey");
				// The pointer is placed before the touch, so the pad's origin is (100, 100).
				// Moving to (100, 200) then pushes 100 px up.
				Input.mousePosition = new Vector3(100f, 100f, 0f);
				Engine.TouchDown(pad);
				Stage.Play(0.1f);
				Engine.MoveTouch(new Vector3(100f, 200f, 0f));
				float z = player.transform.position.z;
				Stage.Play(2f);
				Engine.TouchUp();
				Assert.True(player.transform.position.z > z + 1f);

				// Vector2 is a struct, so this keeps the offset as it is now.
				Vector2 wave = GameObject.Find("Stage/Sea").GetComponent<Renderer>().material.mainTextureOffset;
				Stage.Play(0.5f);
				Assert.NotEqual(wave, GameObject.Find("Stage/Sea").GetComponent<Renderer>().material.mainTextureOffset);
			}
		}
	}
}
