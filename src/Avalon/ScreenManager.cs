/*
 * Keeps an ordered list of screens, bottom first, and creates the shared SpriteBatch when content
 * loads. Each Update reads input once, then walks a snapshot of the list from the top down. It
 * tells each screen whether a screen above has focus or covers it, and gives input only to the
 * topmost screen. Draw paints the non-hidden screens from the bottom up, so upper screens overlay
 * lower ones.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Avalon
{
    /// <summary>
    /// Keeps the stack of screens: updates all of them, hands input to the top one
    /// and draws the ones that are not hidden from the bottom up.
    /// </summary>
    public class ScreenManager : DrawableGameComponent
    {
        internal List<GameScreen> screens = new List<GameScreen>();
        List<GameScreen> screensToUpdate = new List<GameScreen>();
        List<GameScreen> screensAdded = new List<GameScreen>();
        InputState input = new InputState();
        SpriteBatch spriteBatch;
        bool isInitialized;

        public Game gameCurrent;

        public SpriteBatch SpriteBatch
        {
            get { return spriteBatch; }
        }

        public ScreenManager(Game game)
            : base(game)
        {
            gameCurrent = game;
        }

        protected override void LoadContent()
        {
            spriteBatch = new SpriteBatch(GraphicsDevice);
            isInitialized = true;

            foreach (GameScreen screen in screens)
            {
                screen.LoadContent();
            }
        }

        public override void Update(GameTime gameTime)
        {
            input.Update();

            screensToUpdate.Clear();
            // The walk runs over a copy, so screens that add screens during their own update don't
            // change the list being walked.
            screensToUpdate.AddRange(screens);

            bool otherScreenHasFocus = false;
            bool coveredByOtherScreen = false;

            // Top screen first; only it gets input, and not in the frame it was added.
            for (int i = screensToUpdate.Count - 1; i >= 0; i--)
            {
                GameScreen screen = screensToUpdate[i];

                screen.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

                // A screen added since the last Update skips input in its first Update, so the
                // press that opened it isn't handled by it too.
                if (!otherScreenHasFocus && !screensAdded.Contains(screen))
                {
                    screen.HandleInput(input);
                }

                otherScreenHasFocus = true;
                // After the top screen, every screen below is told another has focus, and each is
                // also covered once any non-hidden screen lies above it.
                if (screen.ScreenState != ScreenState.Hidden)
                {
                    coveredByOtherScreen = true;
                }
            }

            // Cleared after the walk, so screens added during this Update get input from the next
            // one.
            screensAdded.Clear();
        }

        public override void Draw(GameTime gameTime)
        {
            foreach (GameScreen screen in screens)
            {
                if (screen.ScreenState != ScreenState.Hidden)
                {
                    screen.Draw(gameTime);
                }
            }
        }

        public void AddScreen(GameScreen screen)
        {
            screen.ScreenManager = this;

            // Before LoadContent has run, a screen's loading waits for LoadContent's own loop over
            // the screens.
            if (isInitialized)
            {
                screen.LoadContent();
            }

            screens.Add(screen);
            screensAdded.Add(screen);
        }
    }
}
