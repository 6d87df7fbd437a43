/*
 * Checks that a new game opens on the Main scene with Russian text and the Russian play button.
 */
using Xunit;

namespace Digo.Tests
{
    public class StartTests
    {
        [Fact]
        public void TheGameStartsAtTheMainMenu()
        {
            string screen = Play.NewGame().Run("show");
            Assert.Contains("scene Main", screen);
            Assert.Contains("text LngNameText: русский", screen);
            Assert.Contains("image PlayBtn: SpriteRus", screen);
        }
    }
}
