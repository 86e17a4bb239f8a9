/*
 * Draws a half-transparent red band over every part of the viewport outside its TitleSafeArea,
 * using a 1x1 white texture stretched and tinted into four rectangles. The side bands run the full
 * height, while the top and bottom bands only span the safe width, so the corners are not painted
 * twice.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Avalon
{
    public class SafeAreaOverlay : Microsoft.Xna.Framework.DrawableGameComponent
    {
        SpriteBatch spriteBatch;

        Texture2D dummyTexture;

        public SafeAreaOverlay(Game game) : base(game)
        {
            DrawOrder = 1000; // Make sure this component gets drawn last, so it appears on top of the rest of the game.
        }

        protected override void LoadContent()
        {
            spriteBatch = new SpriteBatch(GraphicsDevice);

            dummyTexture = new Texture2D(GraphicsDevice, 1, 1);
            dummyTexture.SetData(new[] { Color.White });
        }

        public override void Draw(GameTime gameTime)
        {
            Viewport vp = GraphicsDevice.Viewport;

            var safeArea = vp.TitleSafeArea;

            var screenRight = vp.X + vp.Width;
            var screenBottom = vp.Y + vp.Height;

            // Example: a 1280x720 viewport at 0,0 with a safe area of 64,36,1152,648 gives side
            // bands at x 0..64 and 1216..1280, and top and bottom bands 36 high between x 64 and
            // 1216.
            var safeLeft = new Rectangle(vp.X, vp.Y, safeArea.X - vp.X, vp.Height);
            var safeRight = new Rectangle(safeArea.Right, vp.Y, screenRight - safeArea.Right, vp.Height);
            var safeTop = new Rectangle(safeArea.Left, vp.Y, safeArea.Width, safeArea.Top - vp.Y);
            var safeBottom = new Rectangle(safeArea.Left, safeArea.Bottom, safeArea.Width, screenBottom - safeArea.Bottom);
            var safeColor = new Color(Color.Red, 0.5f);

            spriteBatch.Begin();
            spriteBatch.Draw(dummyTexture, safeLeft, safeColor);
            spriteBatch.Draw(dummyTexture, safeRight, safeColor);
            spriteBatch.Draw(dummyTexture, safeTop, safeColor);
            spriteBatch.Draw(dummyTexture, safeBottom, safeColor);
            spriteBatch.End();
        }
    }
}
