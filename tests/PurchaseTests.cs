/*
 * Drives the menu's upgrade window and restore window through a HostRun, typing taps and waits as
 * text commands, then checks the Game singleton, which objects are shown and what the run logged.
 * Each test opens its own HostRun in a using block, so it is disposed even when an assertion
 * fails. The paid test sets the static UnityPurchasing.TestAnswersPaid only around the tap and
 * clears it in a finally, so the flag cannot carry into later tests.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

namespace BeachFlags.Tests
{
	// The upgrade window's purchase and the restore window.
	public class PurchaseTests
	{
		[Fact]
		public void UnpaidPurchase_UnlocksNothing()
		{
			using (HostRun run = new HostRun()) {
				Menu.Enter(run);
				run.Type("tap UpgradeWindow/YesButton_Android");
				Assert.True(run.Logged("unpaid"));
				Game game = Singleton<Game>.Instance;
				Assert.False(game.IsUpgrade);
				// Neither the second Standard stage nor the second character opens without
				// payment.
				Assert.False(game.GetStageUnlockFlg(Mission.CupType.Standard, 1) || game.GetCharaUseOpen(Player2.ModelNum.Model01));
				Assert.True(HostRun.Shown("UpgradeWindow") && HostRun.Shown("MainMenu/UpgradeButton"));
			}
		}

		[Fact]
		public void PaidPurchase_GrantsUpgrade_AllStagesAndCharas_Saved()
		{
			using (HostRun run = new HostRun()) {
				Menu.Enter(run);
				// Set just before the tap so this purchase answers as paid; the finally clears it
				// even if the tap throws.
				UnityPurchasing.TestAnswersPaid = true;
				try {
					run.Type("tap UpgradeWindow/YesButton_Android");
				} finally {
					UnityPurchasing.TestAnswersPaid = false;
				}
				Assert.False(HostRun.Shown("UpgradeWindow") || HostRun.Shown("MainMenu/UpgradeButton"));

				// Starting again means the checks below read progress loaded back, not what the
				// purchase left in memory.
				run.Start();
				Game game = Singleton<Game>.Instance;
				Assert.True(game.IsUpgrade);
				// The last stages of both cups, 15 and 7, stand for every stage being open.
				Assert.True(game.GetStageUnlockFlg(Mission.CupType.Standard, 15) && game.GetStageUnlockFlg(Mission.CupType.FlagHunt, 7));
				Assert.True(game.GetCharaUseOpen(Player2.ModelNum.Model07));
			}
		}

		[Fact]
		public void BackFromARace_RestoreButtonOpensWindow_OkAsksStore_CancelCloses()
		{
			using (HostRun run = new HostRun()) {
				Stage.ToStart(run, Mission.CupType.Standard, 0);
				run.Type("tap GameGUI/MainGUI/PauseButton", "tap GameGUI/PauseGUI/RetireButton",
					"tap GameGUI/PauseGUI/RetireWindow/YesButton", "wait 2.5");
				// Back from a race: the roulette of the cup played, no nag; the main menu's restore button is left up.
				Assert.True(HostRun.Shown("CourseSelect/StandardRoulette") && !HostRun.Shown("UpgradeWindow"));

				run.Type("tap MainMenu/RestoreButton");
				Assert.Equal("restore_title_en", HostRun.SpriteName("RestoreWindow/Title"));
				run.Type("tap RestoreWindow/OKButton");
				Assert.True(run.Logged("CompleteRestore"));
				run.Type("tap RestoreWindow/CancelButton");
				Assert.False(HostRun.Shown("RestoreWindow"));
			}
		}
	}
}
