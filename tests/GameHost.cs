using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Avalon;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AvalonLegend.Tests
{
    /// <summary>Game1 as Program starts it, stepped frame by frame with a chosen frame time.</summary>
    public class TestGame : Game1
    {
        double total;

        public void Frame(double ms)
        {
            total += ms;
            GameTime gt = new GameTime(TimeSpan.FromMilliseconds(total), TimeSpan.FromMilliseconds(ms));
            Update(gt);
            Draw(gt);
        }
    }

    /// <summary>Starts a fresh game for a test, steps it, and presses keys as the keyboard would.</summary>
    public static class Host
    {
        static TestGame game;
        // the list of keys down that the SDL platform fills from key events
        static List<Keys> keys
        {
            get { return (List<Keys>)typeof(Keyboard).GetField("_keys", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null); }
        }

        public static TestGame Game { get { return game; } }

        public static TestGame Start()
        {
            if (game != null)
            {
                // MonoGame shuts OpenAL down with the game and would not start it again for the next one
                typeof(Microsoft.Xna.Framework.Audio.SoundEffect).GetField("_systemState", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, 0);
                game.Dispose();
            }
            // the managers' pools count on from where the last game left them
            GameResourceManager.preHeartsCounter = GameResourceManager.preCrystalsCounter = ShotProjectileManager.preShotsCounter = 0;
            game = new TestGame();
            game.RunOneFrame();
            keys.Clear();
            return game;
        }

        public static void Frames(int n, double ms = 1000.0 / 60)
        {
            for (int i = 0; i < n; i++)
                game.Frame(ms);
        }

        public static void Hold(Keys key, int frames)
        {
            keys.Add(key);
            Frames(frames);
            keys.Remove(key);
            Frames(1);
        }

        public static void Press(Keys key)
        {
            Hold(key, 1);
        }

        public static List<GameScreen> Screens { get { return Game1.screenManager.screens; } }

        public static GameScreen Top { get { return Screens.Last(); } }

        /// <summary>From the start: the 3 s splash, Enter on the press-start screen, the title.</summary>
        public static GameScreen StartToTitle()
        {
            Start();
            Frames(200);
            Press(Keys.Enter);
            return Top;
        }
    }
}
