using System.IO;
using Stores;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

namespace Digo.Tests
{
    // The game's rules as the controllers call DigoLife and ZePurchaser
    public class RulesTests
    {
        [Fact]
        public void FinishingTheCurrentLevelOpensTheNextOnly()
        {
            Play.NewGame(4);
            // Level 2 lies behind the current level 4, so completing it leaves progress where it
            // was.
            DigoLife.OnLevelCompleted(2);
            Assert.Equal(4, DigoLife.UserState.LevelNumber);
            DigoLife.OnLevelCompleted(4);
            Assert.Equal(5, DigoLife.UserState.LevelNumber);
        }

        [Fact]
        public void FriendsAreRescuedEveryThirdLevelAndTheGameEndsAfterSixteen()
        {
            Play.NewGame();
            string rescued = "";
            for (int level = 0; level < 16; level++)
            {
                Assert.False(DigoLife.UserState.IsGameCompleted());
                // The friend flags are summed after each completion: the first friend appears
                // after level index 2, then one more after every third level, reaching five after
                // index 14.
                DigoLife.OnLevelCompleted(level);
                UserState user = DigoLife.UserState;
                rescued += (user.Friend1 ? 1 : 0) + (user.Friend2 ? 1 : 0) + (user.Friend3 ? 1 : 0) + (user.Friend4 ? 1 : 0) + (user.Friend5 ? 1 : 0);
            }
            Assert.Equal("0011122233344455", rescued);
            // Completing index 15, the sixteenth level, is what ends the game.
            Assert.True(DigoLife.UserState.IsGameCompleted());
        }

        [Fact]
        public void LivesNeverGoBelowZeroAndTheAdAddsThree()
        {
            Play.NewGame();
            // Seven deaths from the starting five would reach minus two, but the count stays at
            // zero.
            for (int i = 0; i < 7; i++) { DigoLife.UserState.LiveDied(); }
            Assert.Equal(0, DigoLife.UserState.LivesLeft());
            DigoLife.OnBuy3Lives();
            Assert.Equal(3, DigoLife.UserState.LivesLeft());
            // The new count is also written to the Lives pref.
            Assert.Equal(3, PlayerPrefs.GetInt("Lives", -1));
        }

        [Fact]
        public void TheUnpaidPurchasePassesTheStoresReasonAndThePaidOneAddsTen()
        {
            Play.NewGame();
            string failed = null;
            bool bought = false;
            // Success and failure are caught in the locals, and the third callback is left null
            // here.
            DigoLife.InitPurchaseCallbacks(() => bought = true, reason => failed = reason, null);
            ZePurchaser purchaser = new GameObject("ZePurch").AddComponent<ZePurchaser>();

            purchaser.BuyConsumableLives10();
            Assert.Equal(Store.Unavailable, failed);
            Assert.False(bought);
            Assert.Equal(5, DigoLife.UserState.LivesLeft());

            Store.AnswerPaidForTest(true);
            // Answered as paid, the same call adds ten, so 5 + 10 = 15, and that total is saved to
            // the pref as well.
            purchaser.BuyConsumableLives10();
            Assert.True(bought);
            Assert.Equal(15, DigoLife.UserState.LivesLeft());
            Assert.Equal(15, PlayerPrefs.GetInt("Lives", -1));
        }

        [Fact]
        public void ResetStartsANewGame()
        {
            Play.NewGame(7);
            DigoLife.UserState.IsTutorialCompleted = true;
            DigoLife.UserState.LiveDied();
            // Reset undoes the level, the tutorial flag and the lost life, and writes level 0 back
            // to the prefs.
            DigoLife.ResetGame();
            Assert.Equal(0, DigoLife.UserState.LevelNumber);
            Assert.False(DigoLife.UserState.IsTutorialCompleted);
            Assert.Equal(5, DigoLife.UserState.LivesLeft());
            Assert.Equal(0, PlayerPrefs.GetInt("LevelNumber", -1));
        }

        [Fact]
        public void LanguageSoundAndProgressOutliveARestart()
        {
            string folder = Path.Combine(Path.GetTempPath(), "digo-restart-" + System.Guid.NewGuid());
            // The first run picks language 2, toggles sound in the options panel and enters the
            // first level, pressing Down once it has started.
            Play.Start(folder, "click MainController.SetLanguage 2\nclick MainController.ShowOptions\nclick PanelOptionsUI.ToggleSound\n"
                + "click MainController.GoToMap\nclick MapController.PlayLevel\nwait 2\nkey Down\nwait 1\n");

            // A second, separate process in the same folder shows the menu and the map, so the
            // asserted text must come from what the first run left behind.
            string menu = Play.Start(folder, "show\nclick MainController.GoToMap\nshow\n");
            Assert.Contains("text LngNameText: english", menu);
            Assert.Contains("sound muted", menu);
            Assert.Contains("image PointLevel1", menu);
            Directory.Delete(folder, true);
        }
    }
}
