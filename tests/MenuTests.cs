/*
 * Drives the title menu, its sub-screens, the pause screen and two tutorials only through key
 * presses sent by Host. Sel reads the private selectedEntry of the top screen by reflection, so
 * the tests see the highlighted entry without touching the menus' code. Guide.IsTrialMode is
 * static and outlives each game, so the test that clears it sets it back in a finally block.
 * Requests to quit are checked through Game's private _shouldExit field, which is set by Exit
 * while the test thread goes on running frames.
 */
using System.Reflection;
using Avalon;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace AvalonLegend.Tests
{
    public class MenuTests
    {
        // the title's selection, which its Draw turns into the description line
        static int Sel()
        {
            // Only works while the top screen is a MenuScreen; any other top screen makes the
            // reflection call fail.
            return (int)typeof(MenuScreen).GetField("selectedEntry", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Host.Top);
        }

        /// <summary>
        /// Each key is pressed for one frame and released for one. Only the selection after the
        /// last key is returned.
        /// </summary>
        static int Moves(params Keys[] keys)
        {
            foreach (Keys k in keys)
                Host.Press(k);
            return Sel();
        }

        [Fact]
        public void TitleMenuWrapsSkipsLockedAndOpensDifficulties()
        {
            Host.Run(() =>
            {
                Host.StartToTitle();
                // From entry 0, Up wraps round to the last entry, 6, and Down wraps back to 0.
                Assert.Equal(6, Moves(Keys.Up));
                Assert.Equal(0, Moves(Keys.Down));
                Assert.Equal(4, Moves(Keys.Down, Keys.Down));   // Story and Gallery are locked in trial
                Assert.Equal(1, Moves(Keys.Up));
                Assert.Equal(7, Moves(Keys.Up, Keys.Enter));    // Play opens the difficulties
                Assert.Equal(7, Moves(Keys.Down, Keys.Up));     // only Easy in trial
                // Escape leaves the difficulties, and the title's selection is expected back at 0.
                Assert.Equal(0, Moves(Keys.Escape));
                // Full mode unlocks Story and Gallery, so two Downs from 0 now stop at 2.
                Guide.IsTrialMode = false;
                try
                {
                    Assert.Equal(2, Moves(Keys.Down, Keys.Down));
                    // Entry 0 opens the difficulties. In full mode they run from 7 to 9, so Up
                    // from 7 wraps to 9 and Down from 9 wraps back to 7.
                    Assert.Equal(9, Moves(Keys.Up, Keys.Up, Keys.Enter, Keys.Up));
                    Assert.Equal(7, Moves(Keys.Down));
                }
                finally
                {
                    // Later tests in the same process expect trial mode again.
                    Guide.IsTrialMode = true;
                }
                // Escape back to the title, then Up wraps to entry 6, whose Enter is expected to
                // ask the game to exit.
                Moves(Keys.Escape, Keys.Up, Keys.Enter);
                Assert.True((bool)typeof(Game).GetField("_shouldExit", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Host.Game));
            });
        }

        [Fact]
        public void GameControlsAndCreditsOpenOverTitleAndClose()
        {
            Host.Run(() =>
            {
                Host.StartToTitle();
                // In trial, two Downs from 0 skip the locked entries and land on 4, the game
                // controls.
                Moves(Keys.Down, Keys.Down, Keys.Enter);
                Assert.IsType<GameControlScreen>(Host.Top);
                // Closing the controls is expected to leave the title's selection where it was, so
                // one Down reaches entry 5, the credits.
                Host.Press(Keys.Enter);
                Assert.Equal(4, Sel());
                Moves(Keys.Down, Keys.Enter);
                Assert.IsType<CreditScreen>(Host.Top);
                Host.Press(Keys.Enter);
                Assert.IsType<TitleScreen>(Host.Top);
            });
        }

        [Fact]
        public void StartPausesEasyPlayAndEnterResumes()
        {
            Host.Run(() =>
            {
                Host.StartToTitle();
                Host.TitleToEasy();
                Assert.True(Game1.mainGameActive);
                // Stores a previous pad state with Start down. The single frame that follows is
                // expected to open the pause screen.
                Game1.prevGPS = new GamePadState(Vector2.Zero, Vector2.Zero, 0, 0, Buttons.Start);
                Host.Frames(1);
                Assert.IsType<PauseScreen>(Host.Top);
                float timer = Game1.countdownTimer;
                // One second of paused frames must leave the countdown exactly where it was.
                Host.Frames(10, 100);
                Assert.False(Game1.mainGameActive);
                Assert.Equal(timer, Game1.countdownTimer);
                // Enter resumes, and the next second of frames must lower the countdown.
                Host.Press(Keys.Enter);
                Assert.True(Game1.mainGameActive);
                Host.Frames(10, 100);
                Assert.True(Game1.countdownTimer < timer);
            });
        }

        [Fact]
        public void TutorialsCountTheirObjectiveAndEnd()
        {
            Host.Run(() =>
            {
                Host.StartToTitle();
                // Entry 1 opens the tutorial selection.
                Moves(Keys.Down, Keys.Enter);
                Assert.IsType<TutorialSelectionScreen>(Host.Top);
                Host.Press(Keys.Escape);            // Back returns to the title, the game goes on
                Assert.IsType<TitleScreen>(Host.Top);
                Assert.False((bool)typeof(Game).GetField("_shouldExit", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Host.Game));
                Host.Press(Keys.Enter);
                Assert.IsType<TutorialSelectionScreen>(Host.Top);
                Host.Press(Keys.Enter);
                Assert.Equal(Avalon._GAMETYPE_.TUTORIAL_MODE_1, Game1.gametype);
                // The first tutorial's objective is ten sword kills.
                int left = 10;
                // The screen list is empty while a tutorial is played, so the loop stops once a
                // screen appears again. It stops after at most 300 rounds, each a two-frame Q
                // hold, a release frame and 0.3 s more.
                for (int i = 0; i < 300 && Host.Screens.Count == 0; i++)
                {
                    // Kills since the tutorial began, counted from tut1KillCounter. The value is
                    // taken before each round's slash, so it trails the real count by up to one
                    // round.
                    left = 10 - (Game1.pc.totalEnemyKilledBySword - TutorialSelectionScreen.tut1KillCounter);
                    Host.Hold(Keys.Q, 2);       // slash the demons that come
                    Host.Frames(3, 100);
                }
                Assert.InRange(left, 0, 3);     // the last kill is counted a frame before the check that ends the tutorial
                Assert.IsType<EndOfTutorialScreen>(Host.Top);
                Host.Press(Keys.Enter);
                Assert.IsType<TutorialSelectionScreen>(Host.Top);
                // Three Downs from the first tutorial select index 3, the fourth.
                Assert.Equal(3, Moves(Keys.Down, Keys.Down, Keys.Down));
                Host.Press(Keys.Enter);
                Assert.Equal(Avalon._GAMETYPE_.TUTORIAL_MODE_4, Game1.gametype);
                // Five seconds of 100 ms frames in defence mode, so the timer should read about 5.
                Host.Frames(50, 100);
                Assert.InRange(Game1.pc.currContinuousTimeInDefenceMode, 4.5f, 5.5f);
                Host.Press(Keys.E);                 // attack mode: the defence time starts again
                Host.Frames(20, 100);
                Assert.Equal(0, Game1.pc.currContinuousTimeInDefenceMode);
                // E again returns to defence mode, and the next 31 s are expected to complete the
                // tutorial.
                Host.Press(Keys.E);
                Host.Frames(310, 100);
                Assert.IsType<EndOfTutorialScreen>(Host.Top);
                // Escape on the end screen is expected to return to the title.
                Host.Press(Keys.Escape);
                Assert.IsType<TitleScreen>(Host.Top);
            });
        }
    }
}
