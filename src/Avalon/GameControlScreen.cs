/*
 * Shows a full-window control screen that closes when its single menu entry is selected. The
 * constructor adds one bare MenuEntry and wires its Selected event to ExitScreen. LoadContent must
 * run before Draw, since Draw uses BackgroundTexture without a null check.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Avalon {
    class GameControlScreen : MenuScreen {
        private MenuEntry selected; 
        public GameControlScreen() :
            base() {
                selected = new MenuEntry();
                selected.Selected += selectedEntrySelected;
                MenuEntries.Add(selected);
        }

        ~GameControlScreen() {
            /* do nothing */
        }

        public override void LoadContent() {
            BackgroundTexture = ScreenManager.Game.Content.Load<Texture2D>("Title\\Game Control Screen");
        }

        public override void Draw(GameTime gameTime) {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;

            spriteBatch.Begin();
            // The texture is stretched to Game1.w_width by Game1.w_height, and base.Draw is not
            // called, so this method draws only the background.
            spriteBatch.Draw(BackgroundTexture,
                new Rectangle(0, 0,
                              Game1.w_width,
                              Game1.w_height),
                Color.White);
            spriteBatch.End();


        }

        /// <summary>
        /// Left empty so that cancel input does nothing on this screen.
        /// </summary>
        protected override void OnCancel() { 
        }

        protected void selectedEntrySelected(object sender, EventArgs e) {
            ExitScreen();
        }
    } 
}
