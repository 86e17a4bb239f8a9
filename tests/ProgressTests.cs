/*
 * Drives the whole game through Host inside Host.Run: each test starts it, feeds keys, frames or
 * gamepad states, then asserts on the top screen and on Game1's static state. Purchase state lives
 * in the static Guide.IsTrialMode and signed-in gamer, so each test that changes it puts the trial
 * back in a finally block.
 */
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Xml.Linq;
using Avalon;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace AvalonLegend.Tests
{
    public class ProgressTests
    {
        /// <summary>
        /// Save folder under the test binary's directory, wiped by the save test before and after
        /// it runs.
        /// </summary>
        static readonly string saves = Path.Combine(AppContext.BaseDirectory, "SavedGames", "AvalonLegend");

        // Bought and signed in to LIVE, or back to the trial with nobody signed in.
        static void Paid(bool paid)
        {
            Guide.IsTrialMode = !paid;
            Gamer.SignedInGamers[PlayerIndex.One] = paid ? new SignedInGamer { IsSignedInToLive = true } : null;
        }

        // Before Host.Start: disposing the last game would shut OpenAL down for good; keep it for the next game.
        [Fact]
        public void LostGameAsksNameRanksItSavesItAndLoadsItBack()
        {
            Host.Run(() =>
            {
                // Removed first so a save left by an earlier run cannot be loaded at start and
                // change the expected name or ranking.
                if (Directory.Exists(saves))
                    Directory.Delete(saves, true);
                try
                {
                    Host.StartToTitle();
                    Paid(true);
                    Host.TitleToEasy();
                    Game1.pc.numRageKilled = 1; // unlocks the Rage gallery image
                    Host.Frames(1);
                    // One frame is enough for the kill count to unlock gallery image 11 and raise
                    // the notification.
                    Assert.True(Game1.displayNotiMessage && Game1.currGameSetting.isImageUnlocked[11]);
                    Game1.pc.currScore = 4200;
                    // Zero health ends the game; within 80 frames the game over screen is on top
                    // with the on-screen keyboard open for a name.
                    Game1.pc.currHealth = 0;
                    Host.Frames(80);
                    Assert.IsType<GameOverScreen>(Host.Top);
                    Assert.True(Game1.onScreenKeboardManager.isShowing());
                    // These keys read back lower case with Space as a space, so A, L, Space, B
                    // give "al b".
                    foreach (Keys key in new[] { Keys.A, Keys.L, Keys.Space, Keys.B })
                        Host.Press(key);
                    Assert.Equal("al b", Game1.onScreenKeboardManager.getText());
                    Host.Press(Keys.Enter);
                    // The ranking joins name and score with µ and closes the entry with ¶; with no
                    // earlier save, the new entry leads the string.
                    Assert.StartsWith("al bµ4200¶", Game1.currGameSetting.ScoreRanking);
                    // The second Enter returns to the title and leaves the save file that is read
                    // next.
                    Host.Press(Keys.Enter);
                    Assert.IsType<TitleScreen>(Host.Top);
                    // Kept to check later that the trial run leaves the file's text unchanged.
                    string file = Path.Combine(saves, "SaveDataFile1.xml"), saved = File.ReadAllText(file);

                    // in trial neither the load at start nor the game over save runs
                    Paid(false);
                    // Restarting in trial leaves PlayerName empty, showing that no load ran.
                    Host.StartToTitle();
                    Assert.Equal("", Game1.currGameSetting.PlayerName);
                    // A game over screen pushed directly and confirmed in trial must not rewrite
                    // the save.
                    Game1.screenManager.AddScreen(new GameOverScreen());
                    Host.Frames(2);
                    Host.Press(Keys.Enter);
                    Assert.Equal(saved, File.ReadAllText(file));

                    Paid(true);
                    // Restarting paid loads the file back: name, ranking and the unlocked gallery
                    // image, the last read through Game1.gmo.
                    Host.StartToTitle();
                    Assert.Equal("al b", Game1.currGameSetting.PlayerName);
                    Assert.StartsWith("al bµ4200¶", Game1.currGameSetting.ScoreRanking);
                    Assert.True(Game1.gmo.isImageUnlocked[11]);
                }
                finally
                {
                    // Runs even when an assert fails, so later tests start in trial with nothing
                    // saved.
                    Paid(false);
                    if (Directory.Exists(saves))
                        Directory.Delete(saves, true);
                }
            });
        }

        [Fact]
        public void BoughtGamePlaysNormal()
        {
            Host.Run(() =>
            {
                Host.StartToTitle();
                // Switched off only after the title is reached, so the difficulty menu offers more
                // than Easy.
                Guide.IsTrialMode = false;
                try
                {
                    Host.Press(Keys.Enter);
                    Host.Press(Keys.Down);      // past Easy, which is all the trial offers
                    Host.Press(Keys.Enter);
                    Host.Frames(130, 100);
                    // One Down from Easy selects the middle mode.
                    Assert.Equal(Avalon._GAMETYPE_.GAME_MODE_MIDDLE, Game1.gametype);
                    Assert.True(Game1.mainGameActive);
                }
                finally
                {
                    Guide.IsTrialMode = true;
                }
            });
        }

        [Fact]
        public void StoryAndGalleryOpenFromTitleAndLeaveToIt()
        {
            Host.Run(() =>
            {
                Host.StartToTitle();
                Guide.IsTrialMode = false;
                try
                {
                    // Two Downs from the title's first item select story.
                    Host.Press(Keys.Down);
                    Host.Press(Keys.Down);
                    Host.Press(Keys.Enter);
                    Host.Frames(2);
                    Assert.Equal(Avalon._GAMETYPE_.STORY_MODE, Game1.gametype);
                    // Start is planted in the story object's previous gamepad state; one frame
                    // later the title is back on top.
                    Game1.smo.prevGPS = new GamePadState(Vector2.Zero, Vector2.Zero, 0, 0, Buttons.Start);
                    Host.Frames(1);
                    Assert.IsType<TitleScreen>(Host.Top);

                    // Three Downs from there, then Enter, open the gallery.
                    for (int i = 0; i < 3; i++)
                        Host.Press(Keys.Down);
                    Host.Press(Keys.Enter);
                    Host.Frames(2);
                    Assert.Equal(Avalon._GAMETYPE_.GALLERY_MODE, Game1.gametype);
                    // B in the gallery's previous gamepad state likewise leads back to the title.
                    Game1.gmo.prevGPS = new GamePadState(Vector2.Zero, Vector2.Zero, 0, 0, Buttons.B);
                    Host.Frames(1);
                    Assert.IsType<TitleScreen>(Host.Top);
                }
                finally
                {
                    Guide.IsTrialMode = true;
                }
            });
        }

        [Fact]
        public void ConstantsComeFromGameConstantsXml()
        {
            Host.Run(() =>
            {
                // Read before Host.Start so expected values come straight from the file, not from
                // what the game parsed.
                XElement file = XDocument.Load(Game1.gameConstantsFilePath).Root;
                Host.Start();
                Assert.Equal(int.Parse(file.Element("StartingSpecials").Value), Game1.pc.specialMoves);
                // God mode counts as on only when the string is exactly Y.
                Assert.Equal(file.Element("GodModeString").Value == "Y", Game1.pc.godMode);
                // Invariant culture keeps the decimal point reading the same under any system
                // locale.
                Assert.Equal(float.Parse(file.Element("DefShieldHealthAmt").Value, CultureInfo.InvariantCulture), PlayerChar.defShield.defShieldHealthAmt);
            });
        }

        [Fact]
        public void BanksGiveTheMusicAndEventCues()
        {
            Host.Run(() =>
            {
                Host.Start();
                foreach (string name in Host.Game.soundPool)
                    Assert.NotNull(AudioManager.GetCue(name));
                // Beyond resolving, these cues must actually start playing.
                foreach (string name in new[] { "ambient", "pause", "achiUnlock", "Died", "challengefail" })
                {
                    var cue = AudioManager.GetCue(name);
                    cue.Play();
                    Assert.True(cue.IsPlaying);
                }
            });
        }
    }
}
