/*
 * Puts each small component on a hand-built object, lets the engine run a frame or two, and checks
 * its effect: the auto-scale parts on a wider screen, the number counter, the effect that removes
 * itself, billboards, the camera lookup, the social reports and the touch and geometry helpers.
 * Wide and Counter build the shared set-ups. Most tests need no started game, only a HostRun
 * disposed at the end.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace BeachFlags.Tests
{
	// The small parts that the game's code places in no scene: each on an object as a scene holds it, or called.
	public class SmallPartsTests
	{
		// On a screen 2x as wide and 1.5x as high as the native 960x640 (its GUI camera laid out): a 100x100 panel
		// at (10, 10, 5), with a sprite if named, then with T, a frame on.
		static RectTransform Wide<T>(string sprite = null) where T : Component
		{
			// 1920 / 960 = 2 across and 960 / 640 = 1.5 down; the smaller, 1.5, is the one uniform
			// scales use.
			Screen.width = 1920;
			Screen.height = 960;
			Layout.GuiCamera();
			RectTransform rect = Layout.Object("Panel").AddComponent<RectTransform>();
			rect.position = new Vector3(10f, 10f, 5f);
			if (sprite != null) {
				Layout.Sprite(rect.gameObject, sprite);
			}
			rect.gameObject.AddComponent<T>();
			// One frame so the component's start-up scaling has run before the checks.
			Engine.Frames(1);
			return rect;
		}

		[Fact]
		public void AutoScale3DGUI_MovesByTheScreen_ScalesBySmallerSide()
		{
			using (new HostRun()) {
				Transform t = Wide<AutoScale3DGUI>();
				// (10, 10) times 2 and 1.5 gives (20, 15); z stays 5, and the scale is the smaller
				// factor, 1.5.
				Assert.True(t.position == new Vector3(20f, 15f, 5f) && t.localScale == Vector3.one * 1.5f);
			}
		}

		[Fact]
		public void AutoScaleSpriteXY_MovesAndScalesItsSpriteByEachSide()
		{
			using (new HostRun()) {
				Transform t = Wide<AutoScaleSpriteXY>("window");
				// The sprite's scale takes each side's own factor: 2 across, 1.5 down.
				Assert.True(t.position == new Vector3(20f, 15f, 5f) && t.GetComponent<tk2dSprite>().scale == new Vector3(2f, 1.5f, 1f));
			}
		}

		[Fact]
		public void AutoScaleUnityGui_Scales_KeepsItsLeftEdgeOnTheWiderScreen()
		{
			using (new HostRun()) {
				Transform t = Wide<AutoScaleUnityGui>();
				// x and y scale by the smaller factor, 1.5.
				Assert.True(t.localScale == new Vector3(1.5f, 1.5f, 1.125f));
				// The left edge, -40 on the native screen, at -80: -5 less half the width scaled.
				Assert.Equal(-5f, t.localPosition.x, 3);
			}
		}

		[Fact]
		public void AutoScaleUnityScrollGui_MovesByTheScreen_SizeBySmallerSide()
		{
			using (new HostRun()) {
				RectTransform rect = Wide<AutoScaleUnityScrollGui>();
				// 100 times 1.5 is 150 both ways: the smaller factor for both sides.
				Assert.Equal(new Vector2(150f, 150f), rect.sizeDelta);
				// x: its left edge, -40, at -80, plus half its new width: -5; y by 1.5, z by 1.125.
				Assert.Equal(new Vector3(-5f, 15f, 5.625f), rect.localPosition);
			}
		}

		[Fact]
		public void ScrollVerticalAutoScaleWidth_SizeByTheScreen()
		{
			using (new HostRun()) {
				// Width 100 times 2, height 100 times 1.5: each side by its own factor.
				Assert.Equal(new Vector2(200f, 150f), Wide<ScrollVerticalAutoScaleWidth>().sizeDelta);
			}
		}

		[Fact]
		public void Utility_RandomDiffersCallToCall_MultipleRandomPicksFromMinToMax()
		{
			using (new HostRun()) {
				// Utility finds the GUI camera once, at its first use.
				Layout.GuiCamera();
				// Ten draws over the whole int range; a repeat is very unlikely unless the same
				// seed is used call after call.
				int[] draws = new int[10];
				for (int i = 0; i < draws.Length; i++) {
					draws[i] = Utility.Random(0, int.MaxValue);
				}
				Assert.Equal(10, draws.Distinct().Count());
				// Five distinct values from 10 up to 19: the upper bound 20 is excluded.
				int[] picks = Utility.MultipleRandom(5, 10, 20);
				Assert.True(picks.Distinct().Count() == 5 && picks.All(n => n >= 10 && n < 20));
			}
		}

		[Fact]
		public void NumberCounter_ShowsDigits_LeadingZerosOnlyWhenZeroAligned()
		{
			using (new HostRun()) {
				Assert.Equal("-42", Counter(NumberCounter.Type.RightAligned));
				// Right-aligned hides the unused leading digit; zero-aligned fills it with 0.
				Assert.Equal("042", Counter(NumberCounter.Type.ZeroAligned));
			}
		}

		// Three digits showing 42, "-" for a hidden one (laid out inactive: the fields are in place at Awake).
		static string Counter(NumberCounter.Type align)
		{
			GameObject go = Layout.Inactive(Layout.Object("Counter"));
			tk2dSprite[] digits = new tk2dSprite[3];
			for (int i = 0; i < 3; i++) {
				// Every digit starts on num_8, so a digit SetNum does not set would still read 8.
				digits[i] = Layout.Sprite(Layout.Object("Num" + i, go), "num_8");
			}
			Layout.Add<NumberCounter>(go, "baseSpriteName", "num_", "numbers", digits, "align", align);
			go.SetActive(true);
			go.GetComponent<NumberCounter>().SetNum(42);
			// Substring(4) strips "num_" and leaves the digit's name.
			return string.Concat(System.Array.ConvertAll(digits, d => d.gameObject.activeSelf ? d.CurrentSprite.name.Substring(4) : "-"));
		}

		[Fact]
		public void SimpleEffect_RemovesItsObjectWhenItsAnimationEnds()
		{
			using (new HostRun()) {
				GameObject go = Layout.Object("Effect");
				Layout.Add<SimpleEffect>(go, "targetAnimation", go.AddComponent<Animation>());
				// The Animation has no clip, so it is over at once; two frames let the removal
				// take effect.
				Engine.Frames(2);
				Assert.False(HostRun.Shown("Effect"));
			}
		}

		[Fact]
		public void Billboard_KeepsItsObjectLevelUnderATurnedParent()
		{
			using (new HostRun()) {
				Transform label = Layout.Object("Label", Layout.Object("Runner")).transform;
				label.parent.rotation = Quaternion.Euler(0f, 90f, 0f);
				label.localRotation = Quaternion.Euler(10f, 20f, 30f);
				label.gameObject.AddComponent<Billboard>();
				Engine.Frames(1);
				// Despite the parent's 90-degree turn and the label's own tilt, its rotation in
				// the world comes back to zero.
				Assert.True(label.eulerAngles == Vector3.zero);
			}
		}

		[Fact]
		public void CameraBillboard_FacesTheCamera_JustPastItsNearPlane()
		{
			using (new HostRun()) {
				Transform camera = Layout.Object("Camera").transform;
				camera.position = new Vector3(0f, 2f, -10f);
				camera.rotation = Quaternion.Euler(0f, 30f, 0f);
				Transform sign = Layout.Object("Sign").transform;
				Layout.Add<CameraBillboard>(sign.gameObject, "positionInFrontOfCamera", true).TargetCamera = camera.gameObject.AddComponent<Camera>();
				Engine.Frames(1);
				// 0.301 is the Camera's default near plane, 0.3, plus 0.001.
				Assert.True(sign.forward == -camera.forward && sign.position == camera.position + camera.forward * 0.301f);
			}
		}

		[Fact]
		public void FindCamera_HandsItsCanvasTheNamedCamera()
		{
			using (new HostRun()) {
				Camera camera = Layout.Object("UICamera").AddComponent<Camera>();
				// Inactive until cameraName is set, so the name is in place when FindCamera runs.
				GameObject go = Layout.Inactive(Layout.Object("Canvas"));
				go.AddComponent<Canvas>();
				Layout.Add<FindCamera>(go, "cameraName", "UICamera");
				go.SetActive(true);
				Assert.Same(camera, go.GetComponent<Canvas>().worldCamera);
			}
		}

		[Fact]
		public void SocialManager_ReportsToGooglePlayOnceLoggedIn()
		{
			using (HostRun run = new HostRun()) {
				run.Start();
				SocialManager social = Singleton<SocialManager>.Instance;
				AchievementInfo clear = new AchievementInfo();
				Layout.SetFields(clear, "name", "Clear", "id_Android", "ACH_CLEAR", "num", 1f);
				Layout.Set(social, "achievements", new[] { clear });
				social.ReportScore("BOARD", 7);
				// Before LogIn no score reaches Play Games.
				Assert.False(run.Logged("score 7"));

				social.LogIn();
				social.ReportScore("BOARD", 7);
				social.ReportAchievement("Clear");
				social.ShowLeaderboardUI();
				social.ShowAchievementsUI();
				// An achievement num of 1 reports as 100.
				Assert.True(run.Logged("PlayGames: score 7 to BOARD sent") && run.Logged("PlayGames: achievement ACH_CLEAR 100 sent"));
				Assert.True(run.Logged("PlayGames: leaderboard UI shown") && run.Logged("PlayGames: achievements UI shown"));
			}
		}

		[Fact]
		public void Common_TouchOnAndroid_PathAnglesAndDistances()
		{
			using (HostRun run = new HostRun()) {
				Engine.Log = run.Log.Add;
				Input.mousePosition = new Vector3(100f, 200f, 0f);
				// With no touch the position reads zero, wherever the mouse is.
				Assert.True(Common.GetTouchPosition() == Vector3.zero);
				Engine.TouchDown(Layout.Object("Pad"));
				Engine.Frames(1);
				Assert.True(Common.GetTouchPosition() == Input.mousePosition);
				// One finger: no second touch to read.
				Assert.True(Common.GetTouchPosition(1) == Vector3.zero && !run.Logged("no such touch"));
				Assert.Equal(Application.persistentDataPath + "/", Common.GetDocumentPath());
				// Forward and (1, 1, 0) flattened onto the ground plane are forward and right: 90
				// degrees apart.
				Assert.Equal(90f, Common.AxisAngleOnAxisPlane(Vector3.zero, Vector3.forward, new Vector3(1f, 1f, 0f), Vector3.up), 3);
				Assert.Equal(350f, Common.NearAngle(10f, 350f, 40f));

				Transform[] flags = { Layout.Object("Flag").transform };
				flags[0].position = new Vector3(3f, 5f, 4f);
				Transform runner = Layout.Object("Runner").transform;
				// Height is dropped: the flag at (3, 5, 4) is measured on the ground as (3, 0, 4),
				// 5 metres away.
				Assert.True(Common.MinDistanceChack(runner, flags) == new Vector3(3f, 0f, 4f));
				// atan(3 / 4) is about 36.87 degrees from the runner's forward axis to the flag.
				Assert.Equal(36.87f, Common.AngleChack(runner, flags), 1);
				// The flag at 36.87 degrees falls inside a 40-degree field and outside a 30-degree
				// one.
				Assert.True(Common.VisualFieldChack(runner, flags, 40f) && !Common.VisualFieldChack(runner, flags, 30f));
			}
		}
	}
}
