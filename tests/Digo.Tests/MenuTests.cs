/*
 * Checks the main menu: its buttons, the language flags and label, and the options panel with its
 * sound and reset controls. Each test starts a new game, clicks through the host, then reads the
 * printed screen and the values saved in PlayerPrefs. The chosen language shows in the sprite
 * names the images carry.
 */
using UnityEngine;
using Xunit;

namespace Digo.Tests
{
    // The main menu (MainController, PanelOptionsUI) as a player uses it
    public class MenuTests
    {
        [Fact]
        public void TheMenuShowsItsButtonsAndLabelWithOptionsHidden()
        {
            // A fresh menu shows the change-language button but not the flags, and the options
            // panel is shut.
            string screen = Play.NewGame().Run("show");
            Assert.Contains("image PlayBtn: SpriteRus", screen);
            Assert.Contains("image OptionBtn", screen);
            Assert.Contains("image ChangeLngBtn", screen);
            Assert.DoesNotContain("image LngEngBtn", screen);
            Assert.DoesNotContain("Настройки", screen);
        }

        [Fact]
        public void TheLanguageLabelFollowsTheSavedLanguageAtStart()
        {
            Play.NewGame();
            // The language is saved first, then a new host starts from it, so the label and
            // sprites come up in English.
            DigoLife.SetLanguage(GameLanguages.English);
            string screen = new Example.Host().Run("show");
            Assert.Contains("text LngNameText: english", screen);
            Assert.Contains("image PlayBtn: SpriteEng", screen);
        }

        [Fact]
        public void TheFlagsSwitchTheLanguageBothWaysAndItIsSaved()
        {
            Example.Host host = Play.NewGame();
            // Showing the flags replaces the change-language button with both flags.
            string flags = host.Run("click MainController.ShowLanguageFlags", "show");
            Assert.Contains("image LngRusBtn", flags);
            Assert.Contains("image LngEngBtn", flags);
            Assert.DoesNotContain("image ChangeLngBtn", flags);

            // SetLanguage 2 picks English, which is saved as Language 1. The options panel opened
            // next is in English.
            string english = host.Run("click MainController.SetLanguage 2", "click MainController.ShowOptions", "show");
            Assert.Contains("image SoundBtn: SpriteOnEng", english);
            Assert.Contains("text TitleText: Options", english);
            Assert.Contains("text DescResetText: reset the game progress and restart", english);
            Assert.Equal(1, PlayerPrefs.GetInt("Language", -1));

            // SetLanguage 1 goes back to Russian and hides the flags again.
            string russian = host.Run("click MainController.HideOptions", "click MainController.SetLanguage 1", "show");
            Assert.Contains("text LngNameText: русский", russian);
            Assert.Contains("image PlayBtn: SpriteRus", russian);
            Assert.Contains("image ChangeLngBtn", russian);
            Assert.DoesNotContain("image LngEngBtn", russian);
        }

        [Fact]
        public void OptionsOpenOverTheMenuAndCloseByButtonOrBack()
        {
            Example.Host host = Play.NewGame();
            // Options cover the menu, hiding the Play button and the language label.
            string options = host.Run("click MainController.ShowOptions", "show");
            Assert.Contains("text TitleText: Настройки", options);
            Assert.Contains("image Img", options);
            Assert.DoesNotContain("image PlayBtn", options);
            Assert.DoesNotContain("LngNameText", options);

            Assert.Contains("image PlayBtn", host.Run("click MainController.HideOptions", "show"));
            // "back" closes the options without ending the game.
            string back = host.Run("click MainController.ShowOptions", "back", "show");
            Assert.Contains("image OptionBtn", back);
            Assert.DoesNotContain("Настройки", back);
            Assert.False(host.Ended);
        }

        [Fact]
        public void TheSoundButtonMutesTheGameAndBack()
        {
            Example.Host host = Play.NewGame();
            // Turning sound off shows on the button, mutes the sound and is saved as 0. Toggling
            // again saves 1.
            string off = host.Run("click MainController.ShowOptions", "click PanelOptionsUI.ToggleSound", "show");
            Assert.Contains("image SoundBtn: SpriteOffRus", off);
            Assert.Contains("sound muted", off);
            Assert.Equal(0, PlayerPrefs.GetInt("Sound", -1));

            string on = host.Run("click PanelOptionsUI.ToggleSound", "show");
            Assert.Contains("image SoundBtn: SpriteOnRus", on);
            Assert.DoesNotContain("sound muted", on);
            Assert.Equal(1, PlayerPrefs.GetInt("Sound", -1));
        }

        [Fact]
        public void ResetNeedsAllThreeChecks()
        {
            Example.Host host = Play.NewGame(5);
            // With only two of the three checks set, the reset button stays off and a reset leaves
            // level 5 as it is.
            host.Run("click MainController.ShowOptions", "click PanelOptionsUI.SetCheck1On", "click PanelOptionsUI.SetCheck2On");
            Assert.Contains("image ResetBtn: SpriteOffRus", host.Run("click PanelOptionsUI.ResetGame", "show"));
            Assert.Equal(5, DigoLife.UserState.LevelNumber);

            Assert.Contains("image ResetBtn: SpriteOnRus", host.Run("click PanelOptionsUI.SetCheck3On", "show"));
            // Each check click toggles: a second click on check 2 turns the button off, and a
            // third turns it on again.
            Assert.Contains("image ResetBtn: SpriteOffRus", host.Run("click PanelOptionsUI.SetCheck2On", "show"));
            Assert.Contains("image ResetBtn: SpriteOnRus", host.Run("click PanelOptionsUI.SetCheck2On", "show"));
        }

        [Fact]
        public void ResetStartsANewGameThatTheMapShows()
        {
            Example.Host host = Play.NewGame(5);
            DigoLife.UserState.IsTutorialCompleted = true;
            DigoLife.UserState.LiveDied();
            // A reset with all three checks set puts the saved level back to 0.
            host.Run("click MainController.ShowOptions", "click PanelOptionsUI.SetCheck1On", "click PanelOptionsUI.SetCheck2On",
                "click PanelOptionsUI.SetCheck3On", "click PanelOptionsUI.ResetGame");
            Assert.Equal(0, PlayerPrefs.GetInt("LevelNumber", -1));

            // The new game has five lives again and the tutorial button, and it draws no point for
            // level 1.
            string map = host.Run("back", "click MainController.GoToMap", "show");
            Assert.Contains("scene Map", map);
            Assert.Contains("text TimeTxt: 5", map);
            Assert.Contains("image TutorialBtn", map);
            Assert.DoesNotContain("image PointLevel1", map);
        }

        [Fact]
        public void BackWithNoPanelQuits()
        {
            Example.Host host = Play.NewGame();
            // "back" with no panel open ends the host.
            host.Run("back");
            Assert.True(host.Ended);
        }
    }
}
