/*
 * Pause menu for the town with three entries. Resume hands control back by setting
 * Game1.mainGameActive and closing the menu. Save and exit sets Game1.SaveGameRequested before
 * ending the game, and exit ends the game without setting that flag.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Avalon
{
    class TownPauseScreen : MenuScreen
    {
        MenuEntry resumeGameMenuEntry;
        MenuEntry saveAndExitMenuEntry;
        MenuEntry exitMenuEntry;




        public TownPauseScreen()
        {
            resumeGameMenuEntry = new MenuEntry();
            saveAndExitMenuEntry= new MenuEntry();
            exitMenuEntry = new MenuEntry();

            resumeGameMenuEntry.Selected += ResumeGameMenuEntrySelected;
            saveAndExitMenuEntry.Selected += SaveAndExitMenuEntrySelected;
            // Bound to the OnCancel method group rather than to a handler in this class.
            exitMenuEntry.Selected += OnCancel;


            MenuEntries.Add(resumeGameMenuEntry);
            MenuEntries.Add(saveAndExitMenuEntry);
            MenuEntries.Add(exitMenuEntry);
        }


        public override void LoadContent()
        {
            ContentManager content = ScreenManager.Game.Content;
            BackgroundTexture = content.Load<Texture2D>("Town/town_pause_screen");
            resumeGameMenuEntry.Texture = content.Load<Texture2D>("Town/resume_game");
            saveAndExitMenuEntry.Texture = content.Load<Texture2D>("Town/save_and_exit");
            exitMenuEntry.Texture = content.Load<Texture2D>("Town/exit");
            base.LoadContent();
        }

        ~TownPauseScreen()
        {
        }

        void ResumeGameMenuEntrySelected(object sender, EventArgs e)
        {
            Game1.mainGameActive = true;
            ExitScreen();

        }

        void SaveAndExitMenuEntrySelected(object sender, EventArgs e)
        {
            // Only raises the flag; the save itself is left to code that reads
            // Game1.SaveGameRequested, and the game exits right after.
            Game1.SaveGameRequested = true;
            ScreenManager.Game.Exit();
        }



        /// <summary>
        /// Cancelling from the pause menu ends the game rather than resuming it.
        /// </summary>
        protected override void OnCancel()
        {
            ScreenManager.Game.Exit();
        }


    }
}
