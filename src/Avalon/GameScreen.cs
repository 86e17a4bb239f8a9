using Microsoft.Xna.Framework;

namespace Avalon
{
    /// <summary>
    /// A layer of the game (menu, splash, loading screen) kept by the ScreenManager.
    /// </summary>
    public abstract class GameScreen
    {
        /// <summary>
        /// Set on each Update. While it is true, IsActive is false whatever the ScreenState.
        /// </summary>
        bool otherScreenHasFocus;

        public ScreenManager ScreenManager { get; internal set; }

        public ScreenState ScreenState { get; set; }

        /// <summary>
        /// True when the screen is shown and has the input focus.
        /// </summary>
        public bool IsActive
        {
            get { return !otherScreenHasFocus && ScreenState == ScreenState.Active; }
        }

        public virtual void LoadContent() { }

        public virtual void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            this.otherScreenHasFocus = otherScreenHasFocus;
        }

        public virtual void HandleInput(InputState input) { }

        public virtual void Draw(GameTime gameTime) { }

        /// <summary>
        /// Removes the screen from the ScreenManager at once.
        /// </summary>
        public void ExitScreen()
        {
            // No transition runs; the screen leaves the list at once.
            ScreenManager.screens.Remove(this);
        }
    }
}
