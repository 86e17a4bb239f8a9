using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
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
        /// <summary>
        /// Total game time; each Frame adds its ms, so TotalGameTime grows while ElapsedGameTime is
        /// the step alone.
        /// </summary>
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
        // every game stays referenced: a finalized game frees its GL objects from the finalizer thread
        static readonly List<TestGame> games = new List<TestGame>();
        static readonly BlockingCollection<Action> work = new BlockingCollection<Action>();
        static Thread thread;

        /// <summary>Runs a test on the one thread that every game lives on (MonoGame's UI thread).</summary>
        public static void Run(Action test)
        {
            // The worker is started once and then serves every test; as a background thread it
            // does not keep the process alive.
            if (thread == null)
            {
                thread = new Thread(() => { foreach (Action a in work.GetConsumingEnumerable()) a(); });
                thread.IsBackground = true;
                thread.Start();
            }
            Exception error = null;
            using (ManualResetEventSlim done = new ManualResetEventSlim())
            {
                // The failure is caught on the worker so that done is always set and Wait cannot
                // hang; it is rethrown below on the test's thread with its stack trace kept.
                work.Add(() => { try { test(); } catch (Exception e) { error = e; } done.Set(); });
                done.Wait();
            }
            if (error != null)
                ExceptionDispatchInfo.Capture(error).Throw();
        }
        // the list of keys down that the SDL platform fills from key events
        static List<Keys> keys
        {
            get { return (List<Keys>)typeof(Keyboard).GetField("_keys", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null); }
        }

        public static TestGame Game { get { return game; } }

        public static TestGame Start()
        {
            // the last game is left as it is: disposing it would shut OpenAL down for the rest of the process
            // the managers' pools count on from where the last game left them
            GameResourceManager.preHeartsCounter = GameResourceManager.preCrystalsCounter = ShotProjectileManager.preShotsCounter = 0;
            game = new TestGame();
            games.Add(game);
            // RunOneFrame initializes the game and loads its content before running the first
            // frame.
            game.RunOneFrame();
            // Keys left down by an earlier test must not carry into the new game.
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
            // One frame with the key up, so a following Press is seen as a fresh press.
            Frames(1);
        }

        public static void Press(Keys key)
        {
            Hold(key, 1);
        }

        public static List<GameScreen> Screens { get { return Game1.screenManager.screens; } }

        /// <summary>
        /// Last throws when no screen is open, as during play.
        /// </summary>
        public static GameScreen Top { get { return Screens.Last(); } }

        /// <summary>From the start: the 3 s splash, Enter on the press-start screen, the title.</summary>
        public static GameScreen StartToTitle()
        {
            Start();
            // 200 frames at 1/60 s is about 3.3 s, just past the 3 s splash.
            Frames(200);
            Press(Keys.Enter);
            return Top;
        }

        /// <summary>From the title: Play, Easy, then the loading screen's 12 s until play starts.</summary>
        public static void TitleToEasy()
        {
            Press(Keys.Enter);
            Press(Keys.Enter);
            // 130 frames of 100 ms is 13 s, past the 12 s load.
            Frames(130, 100);
        }
    }
}
