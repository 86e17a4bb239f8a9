/*
 * Checks the launch order: splash screen on top at start, the press-start screen after 200 frames,
 * then Enter brings the title with game settings present.
 */
using Avalon;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace AvalonLegend.Tests
{
    public class StartTests
    {
        [Fact]
        public void SplashThenPressStartThenTitle()
        {
            Host.Run(() =>
            {
                Host.Start();
                Assert.IsType<StartScreen>(Host.Top);
                Host.Frames(200);
                Assert.IsType<PressStartScreen>(Host.Top);
                Host.Press(Keys.Enter);
                Assert.IsType<TitleScreen>(Host.Top);
                Assert.NotNull(Game1.currGameSetting);
            });
        }
    }
}
