using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Avalon
{
    /// <summary>
    /// One entry of a MenuScreen, drawn as its texture.
    /// </summary>
    public class MenuEntry
    {
        public Texture2D Texture { get; set; }

        public event EventHandler Selected;

        internal void OnSelectEntry()
        {
            if (Selected != null)
                Selected(this, EventArgs.Empty);
        }

        /// <summary>
        /// Draws the texture centred on position.X, inside the caller's SpriteBatch.Begin/End.
        /// The selected entry is tinted, a locked one greyed out.
        /// </summary>
        public void Draw(MenuScreen screen, Vector2 position, bool isSelected, GameTime gameTime, bool locked)
        {
            if (Texture == null)
                return;

            // Locked wins over selected, so a locked entry stays grey even when the cursor is on
            // it.
            Color color = locked ? Color.DimGray : (isSelected ? Color.Yellow : Color.White);
            // The origin is half the texture's width at its top edge, so position.X is the entry's
            // centre and position.Y its top.
            screen.ScreenManager.SpriteBatch.Draw(Texture, position, null, color, 0, new Vector2(Texture.Width / 2, 0), 1.0f, SpriteEffects.None, 0);
        }

        public int GetHeight(MenuScreen screen)
        {
            // An entry without a texture draws nothing but still takes 40 pixels, so the entries
            // below keep their spacing.
            return Texture != null ? Texture.Height : 40;
        }
    }
}
