/*
 * Drives one level through commands sent to a host and checks the printed screen that "show"
 * returns. Each test starts a game or a level, then sends clicks, keys, swipes, waits and placed
 * objects. Game time moves only on "wait", so the waits decide what each screen shows. The hero's
 * place comes from the HeroMan line, and saved progress is read back through PlayerPrefs.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

namespace Digo.Tests
{
    // A level (LevelContoller, HeroMan, StopLogic, the panels) as a player plays it
    public class LevelTests
    {
        /// <summary>
        /// Returns the rest of the HeroMan line after its last " at ", such as "0,6". The dot does
        /// not match a line break, so only that one line is taken.
        /// </summary>
        private static string Hero(string screen)
        {
            return Regex.Match(screen, "HeroMan .* at (.*)").Groups[1].Value;
        }

        [Fact]
        public void TheIntroNamesTheLevelThenTheClockAndTheHeroGo()
        {
            // A game at level number 2 shows "Уровень 3", so the title counts from one.
            Example.Host host = Play.NewGame(2);
            string intro = host.Run("click MainController.GoToMap", "click MapController.PlayLevel", "show");
            Assert.Contains("text TitleTxt: Уровень 3", intro);
            Assert.Contains("text DescTxt: первый друг", intro);
            // While the intro shows, the hero still stands at its start.
            Assert.Equal("0,0", Hero(intro));

            // After 2.6 seconds the intro has closed and the clock has started. The hero has run
            // to the stop at 0,6, and the camera has followed it.
            string play = host.Run("wait 2.6");
            play = host.Run("show");
            Assert.DoesNotContain("Уровень 3", play);
            Assert.Contains("text TimeTxt: 39", play);
            Assert.Contains("anim HeroPref(Clone): Stopping", play);
            Assert.Equal("0,6", Hero(play));
            Assert.Contains("LevelCameraLogic CameraLogic at 20,8", play);

            // The level's description is read again when the level restarts from the pause panel
            // that "back" opens, so it now shows in English.
            DigoLife.SetLanguage(GameLanguages.English);
            Assert.Contains("text DescTxt: first friend", host.Run("back", "click PanelPauseUI.OnRestart", "show"));
        }

        [Fact]
        public void AnAskedTurnIsTakenAtTheNextStopThatAllowsIt()
        {
            Example.Host host = Play.InLevel();
            // The stop at 0,4 allows Up, so the Up key asked before the hero gets there is taken
            // at that stop. The arrows keep showing the way that was asked.
            host.Run("put StopLogic 0 4 CanMoveUp=true CanMoveRight=true", "key Up");
            Assert.Contains("anim Arrows: last Up", host.Run("show"));
            string screen = host.Run("wait 1", "show");
            // Up moves the hero toward negative x, and y stays at 4.
            Assert.Matches("HeroMan .* at -[0-9.]+,4", screen);
            Assert.Contains("LevelCameraLogic CameraLogic at 20,6", screen);
            Assert.Contains("sound AudioHeroMove", screen);
        }

        [Fact]
        public void AStopThatRefusesTheAskedTurnLetsTheHeroRunOnOrStopsIt()
        {
            Example.Host host = Play.InLevel();
            // This stop allows only Right, so the asked Up is dropped and the hero runs on to 0,6.
            host.Run("put StopLogic 0 4 CanMoveRight=true", "swipe Up", "wait 1");
            Assert.Equal("0,6", Hero(host.Run("show")));

            // A swipe Down given with 20 leaves the hero at 0,6. A plain swipe Down sends it along
            // positive x.
            Assert.Equal("0,6", Hero(host.Run("swipe Down 20", "wait 0.5", "show")));
            Assert.StartsWith("5", Hero(host.Run("swipe Down", "wait 0.5", "show")));
        }

        [Fact]
        public void TheOppositeWayTurnsTheHeroRoundAtOnce()
        {
            Example.Host host = Play.InLevel();
            // Left, given after 0.2 seconds, is the reverse of the way the hero runs. The hero
            // turns at once, runs back to its start and stops there.
            host.Run("wait 0.2", "key Left");
            string screen = host.Run("wait 1", "show");
            Assert.Equal("0,0", Hero(screen));
            Assert.Contains("anim HeroPref(Clone): Stopping", screen);
        }

        [Fact]
        public void ThreeKeysOpenTheExitAndTheHeroWinsTheLevel()
        {
            Example.Host host = Play.InLevel();
            // Half a second of running collects the second key, and the exit stays shut.
            string keys = host.Run("wait 0.5", "show");
            Assert.Contains("image Key2Img: KeyCollectedSprite", keys);
            Assert.Contains("anim Key2Img: last Collect", keys);
            Assert.Contains("sound AudioKeyCollected", keys);
            Assert.DoesNotContain("ExitOpenTxt", keys);

            // Going Down from 0,6 reaches the exit, which the three keys have opened.
            string win = host.Run("key Down", "wait 0.7", "show");
            Assert.Contains("image ExitOpenTxt: SpriteRus", win);
            Assert.Contains("anim ExitLogic_9: last Active", win);
            Assert.Contains("text TitleTxt: Уровень пройден!", win);
            Assert.Contains("anim HeroPref(Clone): Winning", win);
            Assert.Contains("sound AudioGameWin", win);
            // The Next button appears only a second after the win.
            Assert.DoesNotContain("NextBtn", win);
            // Progress is saved at the win: level 0 becomes 1.
            Assert.Equal(1, PlayerPrefs.GetInt("LevelNumber", -1));

            Assert.Contains("image NextBtn", host.Run("wait 1", "show"));
            // The map now draws the point for level 1.
            Assert.Contains("image PointLevel1", host.Run("click PanelWinUI.NextToWin", "show"));
        }

        [Fact]
        public void AnExitNotYetOpenLetsTheHeroPass()
        {
            Example.Host host = Play.InLevel();
            // An exit at 0,3 that has not been opened is run through, and the hero stops at 0,6 as
            // usual.
            host.Run("put ExitLogic 0 3 Controller=LevelController");
            string screen = host.Run("wait 1", "show");
            Assert.Equal("0,6", Hero(screen));
            Assert.DoesNotContain("пройден", screen);
        }

        [Fact]
        public void TheClockHurriesTicksAndRunsOut()
        {
            Example.Host host = Play.InLevel();
            // At 9.6 seconds the hurry label and its sound are on. 1.2 seconds later the label is
            // gone.
            string hurry = host.Run("wait 9.6", "show");
            Assert.Contains("image HurryupTxt: SpriteRus", hurry);
            Assert.Contains("sound AudioHurryUp", hurry);
            Assert.DoesNotContain("HurryupTxt", host.Run("wait 1.2", "show"));

            Assert.Contains("sound AudioTimeTick", host.Run("wait 21", "show"));
            // The waits add up to 9.6 + 1.2 + 21 + 8.3 = 40.1 seconds, and the level is lost to
            // time. The loss takes one of the five lives, so 4 are saved.
            string lose = host.Run("wait 8.3", "show");
            Assert.Contains("text TitleTxt: Поражение", lose);
            Assert.Contains("text DescTxt: закончилось время", lose);
            Assert.Contains("anim HeroPref(Clone): LoseTime", lose);
            Assert.DoesNotContain("RestartBtn", lose);
            Assert.Equal(4, PlayerPrefs.GetInt("Lives", -1));

            // Restart appears a second after the loss, and "back" from the loss panel leads to the
            // map.
            Assert.Contains("image RestartBtn", host.Run("wait 1", "show"));
            Assert.Contains("scene Map", host.Run("back", "show"));
        }

        [Fact]
        public void PauseStopsTheLevelUntilContinued()
        {
            Example.Host host = Play.NewGame();
            // While the intro shows, "back" opens no pause panel.
            host.Run("click MainController.GoToMap", "click MapController.PlayLevel", "back");
            Assert.DoesNotContain("ПАУЗА", host.Run("show"));

            // After 1.6 seconds the intro is over and "back" pauses the level. A paused second
            // moves neither the hero nor the clock.
            host.Run("wait 1.6", "back");
            string paused = host.Run("wait 1", "show");
            Assert.Contains("text TitleTxt: ПАУЗА", paused);
            Assert.Contains("anim HeroPref(Clone): Running, stopped", paused);
            string later = host.Run("wait 1", "show");
            Assert.Equal(Hero(paused), Hero(later));
            Assert.Equal(Regex.Match(paused, "TimeTxt: .*").Value, Regex.Match(later, "TimeTxt: .*").Value);

            Assert.DoesNotContain("ПАУЗА", host.Run("click PanelPauseUI.OnContinue", "show"));
            // Continue closes the pause, and so does a second "back".
            Assert.DoesNotContain("ПАУЗА", host.Run("back", "back", "show"));

            // The "pause" command opens the pause panel, and afterwards the life just lost is
            // found saved, so Lives reads 4.
            DigoLife.UserState.LiveDied();
            Assert.Contains("text TitleTxt: ПАУЗА", host.Run("pause", "show"));
            Assert.Equal(4, PlayerPrefs.GetInt("Lives", -1));
        }

        [Fact]
        public void RestartReplaysTheLevelWhileLivesLastAndExitGoesToTheMap()
        {
            Example.Host host = Play.InLevel(1);
            // Level 1 restarts with its own title, "Уровень 2".
            Assert.Contains("text TitleTxt: Уровень 2", host.Run("back", "click PanelPauseUI.OnRestart", "show"));
            // Waiting 1.7 seconds lets the intro close, so that "back" opens the pause panel.
            Assert.Contains("scene Map", host.Run("wait 1.7", "back", "click PanelPauseUI.OnExit", "show"));

            host = Play.InLevel();
            // Four deaths leave one life, and the fire at 0,3 takes it. Restart on the loss panel
            // then goes to the map instead of replaying the level.
            for (int i = 0; i < 4; i++) { DigoLife.UserState.LiveDied(); }
            host.Run("put StaticFireLogic 0 3", "wait 1.3");
            Assert.Contains("scene Map", host.Run("click PanelLoseUI.OnRestart", "show"));

            host = Play.InLevel();
            // With lives left, Exit on the loss panel still leads to the map.
            host.Run("put StaticFireLogic 0 3", "wait 1.3");
            Assert.Contains("scene Map", host.Run("click PanelLoseUI.OnExit", "show"));
        }

        [Fact]
        public void TheTutorialHoldsTheGameForEachHintAndIsDoneOnceWon()
        {
            Example.Host host = Play.NewGame();
            string intro = host.Run("click MainController.GoToMap", "click MapController.GoToTutorialLevel", "show");
            Assert.Contains("text TitleTxt: Обучение", intro);
            Assert.Contains("text DescTxt: учимся спасать", intro);
            // The first hint follows the intro after 1.7 seconds.
            Assert.Contains("text TitleTxt: управляй зефиркой.", host.Run("wait 1.7", "show"));

            // Hiding a hint brings the next one, and the hero stands still while it shows.
            string hint = host.Run("click LevelContoller.HideTutorialPanel", "wait 1", "show");
            Assert.Contains("text TitleTxt: необходимо собрать все три золотых ключа", hint);
            Assert.Equal(Hero(hint), Hero(host.Run("wait 1", "show")));
            // "back" also moves on from a hint.
            Assert.Contains("text TitleTxt: можно заранее указать", host.Run("back", "wait 1", "show"));
            // Restart in the tutorial reloads the tutorial scene, not a numbered level.
            Assert.Contains("scene Tutorial", host.Run("click PanelPauseUI.OnRestart", "show"));

            // The intro, three hints dismissed by "back", then Down to the exit win the tutorial.
            // The win marks the tutorial done and leaves the level number at 0.
            host.Run("wait 1.7", "back", "wait 1", "back", "wait 1", "back", "key Down", "wait 1");
            Assert.True(DigoLife.UserState.IsTutorialCompleted);
            Assert.Equal(0, DigoLife.UserState.LevelNumber);
            // After that win the map offers no tutorial button.
            Assert.DoesNotContain("TutorialBtn", host.Run("click PanelWinUI.NextToWin", "show"));
        }

        [Fact]
        public void OutsideTheTutorialTheHintPanelIsRemoved()
        {
            Play.InLevel();
            // Outside the tutorial the hint panel object is removed, so Engine.Objects holds
            // nothing by that name.
            Assert.DoesNotContain(Engine.Objects, o => o.name == "PanelTutorial");
        }
    }
}
