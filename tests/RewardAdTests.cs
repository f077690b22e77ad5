/*
 * Picks a locked Standard stage on the roulette, pays for it with a rewarded ad and enters it;
 * only the offered stage opens.
 */
using UnityEngine;
using Xunit;

namespace BeachFlags.Tests
{
	// A rewarded ad unlocks a locked stage from the roulette.
	public class RewardAdTests
	{
		[Fact]
		public void WatchingTheAd_UnlocksTheOfferedStage_ThenEnterOpensIt()
		{
			using (HostRun run = new HostRun()) {
				Menu.EnterAndCloseNag(run);
				run.Type("tap TypeSelect/StandardButton", "tap CourseSelect/StandardRoulette/Card02", "wait 1",
					"tap CourseSelect/StandardRoulette/Card03", "wait 0.5");
				// Front gives the index of the card at the front: stage 3.
				Assert.Equal(3, Menu.Front("StandardRoulette"));

				run.Type("tap CourseSelect/EnterButton", "tap CourseSelect/ConfirmGUI/YesButton");
				Assert.True(run.Logged("Ad: rewarded video shown"));
				Assert.True(Singleton<Game>.Instance.GetStageUnlockFlg(Mission.CupType.Standard, 3));
				// Stage 1, passed over on the roulette, stays locked.
				Assert.False(Singleton<Game>.Instance.GetStageUnlockFlg(Mission.CupType.Standard, 1));

				run.Type("tap CourseSelect/EnterButton");
				Assert.True(HostRun.Shown("CupSelectGUI/Window/EntryButton"));
				// Stage index 3 shows as level 4 in the cup window.
				Assert.Equal("cosel_lv_4", HostRun.SpriteName("CupSelectGUI/Window/CupLvNum"));
			}
		}
	}
}
