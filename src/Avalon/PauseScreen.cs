/*
 * Shows a pause menu with one resume entry over a full-screen pause background. Selecting resume
 * and pressing cancel both run OnCancel, which sets Game1.mainGameActive back to true before the
 * screen exits.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Avalon
{
    /// <summary>
    /// Shown over the game while it is paused; resume (or cancel) goes back to the game.
    /// </summary>
    class PauseScreen : MenuScreen
    {
        MenuEntry resumeGameMenuEntry;

        public PauseScreen()
        {
            resumeGameMenuEntry = new MenuEntry();
            // Wires the entry to MenuScreen's EventHandler overload of OnCancel, which calls the
            // override below.
            resumeGameMenuEntry.Selected += OnCancel;
            MenuEntries.Add(resumeGameMenuEntry);
        }

        public override void LoadContent()
        {
            ContentManager content = ScreenManager.Game.Content;
            BackgroundTexture = content.Load<Texture2D>("Pause/pause_screen");
            resumeGameMenuEntry.Texture = content.Load<Texture2D>("Pause/resume_game");
            base.LoadContent();
        }

        protected override void OnCancel()
        {
            Game1.mainGameActive = true;
            ExitScreen();
        }
    }
}
