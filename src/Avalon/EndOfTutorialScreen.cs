using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Avalon
{
    /// <summary>
    /// Shown when a tutorial ends: select goes back to the tutorial menu, cancel to the title.
    /// </summary>
    class EndOfTutorialScreen : MenuScreen
    {
        MenuEntry selectTutorialEntry;

        public EndOfTutorialScreen()
        {
            selectTutorialEntry = new MenuEntry();
            selectTutorialEntry.Selected += SelectTutorialEntrySelected;
            MenuEntries.Add(selectTutorialEntry);
        }

        public override void LoadContent()
        {
            BackgroundTexture = ScreenManager.Game.Content.Load<Texture2D>("Tutorial/EndOfTutorial");
            base.LoadContent();
        }

        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            string message = "The tutorial has ended. Press A to choose a tutorial, B to return to the title.";
            Vector2 size = Game1.spriteFont.MeasureString(message);

            base.Draw(gameTime);
            spriteBatch.Begin();
            // Text is centred horizontally; its top edge sits at half the window height.
            spriteBatch.DrawString(Game1.spriteFont, message, new Vector2((Game1.w_width - size.X) / 2, Game1.w_height / 2), Color.White);
            spriteBatch.End();
        }

        // Back to the tutorial menu, as the title's Tutorial entry opens it.
        void SelectTutorialEntrySelected(object sender, EventArgs e)
        {
            // The title screen goes on hidden, with its tutorial screen pushed active on top, so
            // backing out of the tutorial menu reveals the title.
            TitleScreen titleScreen = new TitleScreen();
            ExitScreen();
            ScreenManager.AddScreen(titleScreen);
            titleScreen.ScreenState = ScreenState.Hidden;
            titleScreen.tutScreen.ScreenState = ScreenState.Active;
            ScreenManager.AddScreen(titleScreen.tutScreen);
        }

        // Back to the title, as the tutorial menu's back entry does.
        protected override void OnCancel()
        {
            if (!Game1.ambientMusic.IsPlaying)
            {
                Game1.ambientMusic.Play();
            }
            // Leaving the tutorial game types stops EnemyManager's tutorial spawning, which runs
            // for any game type it does not otherwise handle.
            Game1.gametype = _GAMETYPE_.GAME_MODE_HARD;
            ExitScreen();
            ScreenManager.AddScreen(new TitleScreen());
        }
    }
}
