/*
 * Checks the map scene as "show" prints it: the level points drawn, the friends, the lives count,
 * and the lives, friend and rate panels. The static Advertisement fields and
 * Store.AnswerPaidForTest set how the ad and the store answer before a click. On the map the lives
 * show in TimeTxt, and they are read back from PlayerPrefs or DigoLife.UserState.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;
using Xunit;

namespace Digo.Tests
{
    // The map (MapController and its panels, ZePurchaser) as a player uses it
    public class MapTests
    {
        /// <summary>
        /// Starts a new game at the given level and opens the map from the menu.
        /// </summary>
        private static Example.Host Map(int levelNumber = 0)
        {
            Example.Host host = Play.NewGame(levelNumber);
            host.Run("click MainController.GoToMap");
            return host;
        }

        [Fact]
        public void TheMapShowsTheWayUpToTheCurrentLevelAndTheRescuedFriends()
        {
            // At level 7 the points and dots go up to 7 and no further, and the current point sits
            // on point 7. Friends show up to the second one.
            string screen = Map(7).Run("show");
            Assert.Contains("text FriendTitleTxt: Друзья", screen);
            // A new game has five lives, shown in TimeTxt.
            Assert.Contains("text TimeTxt: 5", screen);
            Assert.Contains("image PointLevel7: - at 80,0", screen);
            Assert.Contains("image DotLevel7", screen);
            Assert.DoesNotContain("PointLevel8", screen);
            Assert.DoesNotContain("DotLevel8", screen);
            Assert.Contains("image CurrentPoint: - at 80,0", screen);
            Assert.Contains("image Friend2Btn", screen);
            Assert.DoesNotContain("Friend3Btn", screen);
            Assert.Contains("image PlayBtn", screen);
            Assert.DoesNotContain("TutorialBtn", screen);
        }

        [Fact]
        public void TheTutorialIsOfferedOnlyOnTheFirstLevelUntilDone()
        {
            // At level 0, with the tutorial not done, the tutorial button shows. Marking the
            // tutorial done before the map opens hides it.
            Assert.Contains("image TutorialBtn", Map().Run("show"));
            Example.Host host = Play.NewGame();
            DigoLife.UserState.IsTutorialCompleted = true;
            Assert.DoesNotContain("TutorialBtn", host.Run("click MainController.GoToMap", "show"));
        }

        [Fact]
        public void AFinishedGameHasNoPlayButtonAndAllFriends()
        {
            // At level 16 the game is finished: there is no Play button and the fifth friend
            // shows.
            Example.Host host = Play.NewGame(16);
            DigoLife.SetLanguage(GameLanguages.English);
            string screen = host.Run("click MainController.GoToMap", "show");
            Assert.DoesNotContain("PlayBtn", screen);
            Assert.Contains("image Friend5Btn", screen);
            Assert.Contains("text FriendTitleTxt: Friends", screen);
        }

        [Fact]
        public void TheAdButtonWaitsUntilTheAdIsReady()
        {
            Example.Host host = Play.NewGame();
            // With no ad ready, the panel waits and the ad button is hidden.
            Advertisement.Ready = false;
            string waiting = host.Run("click MainController.GoToMap", "click MapController.ShowLivesPanel", "show");
            Assert.Contains("text AdvLogText: Ожидание..", waiting);
            Assert.DoesNotContain("AdvBtn", waiting);

            Advertisement.Ready = true;
            // Once the ad is ready, a plain "show" with no click brings the button.
            string ready = host.Run("show");
            Assert.Contains("image AdvBtn: SpriteRus", ready);
            Assert.Contains("text AdvLogText: \n", ready);
        }

        [Fact]
        public void PlayLoadsTheCurrentLevelWhileLivesAreLeft()
        {
            // Level 3 loads the scene "Level4".
            Assert.Contains("scene Level4", Map(3).Run("click MapController.PlayLevel", "show"));

            Example.Host host = Map(3);
            // Five deaths use up every life. Play then keeps the map and opens the lives panel
            // over it.
            for (int i = 0; i < 5; i++) { DigoLife.UserState.LiveDied(); }
            string screen = host.Run("click MapController.PlayLevel", "show");
            Assert.Contains("scene Map", screen);
            Assert.Contains("text TitleText: Жизни", screen);
            Assert.DoesNotContain("PlayBtn", screen);
        }

        [Fact]
        public void TheTutorialButtonLoadsTheTutorial()
        {
            Assert.Contains("scene Tutorial", Map().Run("click MapController.GoToTutorialLevel", "show"));
        }

        [Fact]
        public void EachFriendShowsItsNameTextAndPhoto()
        {
            Example.Host host = Map();
            // ShowFriend takes the friend's number. Its panel hides the Play button until the
            // panel is closed.
            string screen = host.Run("click MapController.ShowFriend 3", "show");
            Assert.Contains("text TitleText: Зайчишка", screen);
            Assert.Contains("text DescText: Очень трусливый, но добрый друг.", screen);
            Assert.Contains("image PhotoImg: SpriteFriend3", screen);
            Assert.DoesNotContain("PlayBtn", screen);
            Assert.Contains("image PlayBtn", host.Run("click MapController.HideFriendPanel", "show"));

            DigoLife.SetLanguage(GameLanguages.English);
            // English names in friend order, so friend n is at index n - 1.
            string[] names = { "Poppik", "Cockock", "Jumpuk", "Earlik", "Catik" };
            for (int friend = 1; friend <= 5; friend++)
            {
                screen = host.Run("click MapController.ShowFriend " + friend, "show");
                Assert.Contains("text TitleText: " + names[friend - 1], screen);
                Assert.Contains("image PhotoImg: SpriteFriend" + friend, screen);
                // "back" closes each friend panel before the next friend is shown.
                host.Run("back");
            }
            Assert.Contains("image PlayBtn", host.Run("show"));
        }

        [Fact]
        public void TheStoreAnswersUnpaidAndTheLivesStay()
        {
            Example.Host host = Map();
            // The store answers unpaid, and the panel prints the store's reason. The buy button is
            // hidden and the lives stay at five.
            string screen = host.Run("click MapController.ShowLivesPanel", "click MapController.Buy10LivesDo", "show");
            Assert.Contains("text BuyLogText: " + Store.Unavailable, screen);
            Assert.DoesNotContain("Buy10Btn", screen);
            Assert.Contains("text TimeTxt: 5", screen);
            Assert.Equal(5, DigoLife.UserState.LivesLeft());
        }

        [Fact]
        public void APaidPurchaseAddsTenLivesAndClosesThePanel()
        {
            Example.Host host = Map();
            // A paid answer adds ten lives: 5 + 10 = 15, which is saved, and the panel closes.
            Store.AnswerPaidForTest(true);
            string screen = host.Run("click MapController.ShowLivesPanel", "click MapController.Buy10LivesDo", "show");
            Assert.Contains("text TimeTxt: 15", screen);
            Assert.DoesNotContain("Жизни", screen);
            Assert.Equal(15, PlayerPrefs.GetInt("Lives", -1));
        }

        [Fact]
        public void AWatchedAdAddsThreeLivesAndOthersNone()
        {
            Example.Host host = Map();
            // A finished ad adds three lives: 5 + 3 = 8.
            string screen = host.Run("click MapController.ShowLivesPanel", "click MapController.ViewAdv", "show");
            Assert.Contains("text TimeTxt: 8", screen);
            Assert.DoesNotContain("Жизни", screen);
            Assert.Equal(8, PlayerPrefs.GetInt("Lives", -1));

            // A skipped ad reports that it was cancelled and hides the button. A failed one, here
            // in English, reports the failure, and neither adds lives.
            Advertisement.Result = ShowResult.Skipped;
            screen = host.Run("click MapController.ShowLivesPanel", "click MapController.ViewAdv", "show");
            Assert.Contains("text AdvLogText: отменено", screen);
            Assert.DoesNotContain("AdvBtn", screen);

            DigoLife.SetLanguage(GameLanguages.English);
            Advertisement.Result = ShowResult.Failed;
            screen = host.Run("click MapController.ViewAdv", "show");
            Assert.Contains("text AdvLogText: failed", screen);
            Assert.Contains("text TimeTxt: 8", screen);
        }

        [Fact]
        public void RatingOpensTheStorePageAndIsSaved()
        {
            Example.Host host = Map();
            // The rate panel covers the map's Play button.
            string screen = host.Run("click MapController.ShowRatePanel", "show");
            Assert.Contains("text TitleText: Оцените игру", screen);
            Assert.DoesNotContain("PlayBtn", screen);

            // Rating opens the game's store page and saves GameRated as 1.
            screen = host.Run("click MapController.HideRatePanelAndRated", "show");
            Assert.Contains("url market://details?id=com.ixradex.digo", screen);
            Assert.DoesNotContain("Оцените", screen);
            Assert.Contains("image PlayBtn", screen);
            Assert.Equal(1, PlayerPrefs.GetInt("GameRated", 0));

            // Closing the panel without rating opens no page.
            screen = host.Run("click MapController.ShowRatePanel", "click MapController.HideRatePanel", "show");
            Assert.DoesNotContain("Оцените", screen);
            Assert.DoesNotContain("url", screen);
        }

        [Fact]
        public void BackClosesTheOpenPanelThenGoesToTheMenu()
        {
            Example.Host host = Map();
            // "back" closes an open panel first. Only when no panel is open does it go to the main
            // menu.
            Assert.DoesNotContain("Жизни", host.Run("click MapController.ShowLivesPanel", "back", "show"));
            Assert.DoesNotContain("Оцените", host.Run("click MapController.ShowRatePanel", "back", "show"));
            Assert.Contains("scene Main", host.Run("back", "show"));
        }
    }
}
