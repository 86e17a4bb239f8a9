/*
 * Holds a list of menu entries and a selected index, and moves the index with wrapping on up and
 * down input. Select goes to the entry's Selected event and cancel goes to OnCancel, which
 * subclasses can override. Drawing stacks the entries downward from the screen centre, each one
 * offset by the height of the entry above it.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Avalon
{
    /// <summary>
    /// A screen with a list of entries: up and down move the selection,
    /// select raises the selected entry's Selected event, cancel calls OnCancel.
    /// </summary>
    public abstract class MenuScreen : GameScreen
    {
        protected List<MenuEntry> menuEntries = new List<MenuEntry>();
        protected int selectedEntry = 0;

        protected IList<MenuEntry> MenuEntries
        {
            get { return menuEntries; }
        }

        protected Texture2D BackgroundTexture { get; set; }

        public override void HandleInput(InputState input)
        {
            if (input.MenuUp)
            {
                // Wraps around: with three entries, moving up from entry 0 goes to entry 2, and
                // moving down from entry 2 goes back to 0.
                selectedEntry--;
                if (selectedEntry < 0)
                    selectedEntry = menuEntries.Count - 1;
            }

            if (input.MenuDown)
            {
                selectedEntry++;
                if (selectedEntry >= menuEntries.Count)
                    selectedEntry = 0;
            }

            // Select is checked before cancel, so a frame with both presses only selects.
            if (input.MenuSelect)
            {
                OnSelectEntry(selectedEntry);
            }
            else if (input.MenuCancel)
            {
                OnCancel();
            }
        }

        protected virtual void OnSelectEntry(int entryIndex)
        {
            menuEntries[entryIndex].OnSelectEntry();
        }

        protected virtual void OnCancel()
        {
            ExitScreen();
        }

        /// <summary>
        /// Has the EventHandler signature, so a MenuEntry's Selected event can be wired straight to
        /// cancelling, as PauseScreen does.
        /// </summary>
        protected void OnCancel(object sender, EventArgs e)
        {
            OnCancel();
        }

        /// <summary>
        /// Draws the background over the whole screen and the entries stacked from the centre.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            Vector2 position = new Vector2(ScreenManager.GraphicsDevice.Viewport.Width / 2, ScreenManager.GraphicsDevice.Viewport.Height / 2);

            spriteBatch.Begin();
            if (BackgroundTexture != null)
            {
                // The background is stretched to Game1.w_width by w_height, not to the viewport
                // size used for the entries' position.
                spriteBatch.Draw(BackgroundTexture, new Rectangle(0, 0, Game1.w_width, Game1.w_height), Color.White);
            }

            for (int i = 0; i < menuEntries.Count; i++)
            {
                MenuEntry menuEntry = menuEntries[i];
                // Only an active screen highlights its selected entry, and entries are never drawn
                // locked here.
                menuEntry.Draw(this, position, IsActive && (i == selectedEntry), gameTime, false);
                position.Y += menuEntry.GetHeight(this);
            }
            spriteBatch.End();
        }
    }
}
