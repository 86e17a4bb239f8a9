using Microsoft.Xna.Framework.Graphics;

namespace Avalon {
    /// <summary>
    /// The credits page: the game controls page with the credits picture.
    /// </summary>
    class CreditScreen : GameControlScreen {
        public override void LoadContent() {
            // Only the background picture differs from the controls page.
            BackgroundTexture = ScreenManager.Game.Content.Load<Texture2D>("Title\\Credit Screen");
        }
    }
}
