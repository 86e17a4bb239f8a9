/*
 * Runs the title menu, whose seven main entries and three difficulty entries share one MenuEntries
 * list at indices 0 to 6 and 7 to 9. HandleInput keeps the cursor inside the current range with
 * wrap-around, and choosing entry 0 moves it into the difficulty range. Draw shows that range only
 * while the cursor is in it. In trial mode, the cursor skips entries 2 and 3, and entries 2, 3, 8
 * and 9 are drawn with the last Draw argument set to true. Choosing a mode queues a LoadingScreen
 * with a mode name and exits this screen.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Avalon
{
    /// <summary>
    /// The title menu screen with its difficulty sub menu.
    /// </summary>
    class TitleScreen : MenuScreen
    {
        /// <summary>
        /// Created once in the constructor and reused each time the tutorial entry is chosen.
        /// </summary>
        public TutorialSelectionScreen tutScreen;
        #region Initialization

        MenuEntry playGameEntry;
        MenuEntry galleryModeEntry;
        MenuEntry storyModeEntry;
        MenuEntry SelectTutorialEntry;
        MenuEntry gameControlEntry;
        MenuEntry creditsEntry;
        MenuEntry quitGameEntry;

        MenuEntry playStartEasyMenuEntry;
        MenuEntry playStartNormalMenuEntry;
        MenuEntry playStartHardMenuEntry;

        /// <summary>
        /// Drawn beside the menu while a difficulty entry is selected.
        /// </summary>
        public Texture2D subMenuArrowTexture;

        /// <summary>
        /// True while the cursor is in the difficulty range 7 to 9. Choosing entry 0 sets it, and B
        /// or cancel clears it.
        /// </summary>
        bool atSubMenu;

        /// <summary>
        /// Constructor fills in the menu contents.
        /// </summary>
        public TitleScreen()
        {
            // Starts hidden and keeps a reference back to this screen through tScreen.
            tutScreen = new TutorialSelectionScreen();
            tutScreen.ScreenState = ScreenState.Hidden;

            tutScreen.tScreen = this;

            playGameEntry = new MenuEntry();
            SelectTutorialEntry = new MenuEntry();
            storyModeEntry = new MenuEntry();
            galleryModeEntry = new MenuEntry();
            gameControlEntry = new MenuEntry();
            creditsEntry = new MenuEntry();
            quitGameEntry = new MenuEntry();

            playStartEasyMenuEntry = new MenuEntry();
            playStartNormalMenuEntry = new MenuEntry();
            playStartHardMenuEntry = new MenuEntry();

            playGameEntry.Selected += PlayGameEntrySelected;
            SelectTutorialEntry.Selected += tutorialSelectionMenuEntrySelected;
            storyModeEntry.Selected += storyModeEntrySelected;
            galleryModeEntry.Selected += galleryModeEntrySelected;
            gameControlEntry.Selected += gameControlEntrySelected;
            creditsEntry.Selected += creditMenuEntrySelected;
            quitGameEntry.Selected += quitGameEntrySelected;

            playStartEasyMenuEntry.Selected += PlayStartEasyMenuEntrySelected;
            playStartNormalMenuEntry.Selected += PlayStartNormalMenuEntrySelected;
            playStartHardMenuEntry.Selected += PlayStartHardMenuEntrySelected;

            // The order of these Add calls fixes the indices that HandleInput and Draw hard-code:
            // 0 play, 1 tutorial, 2 story, 3 gallery, 4 controls, 5 credits, 6 quit, and 7 to 9
            // easy, normal and hard. Reordering the calls means changing those numbers too.
            MenuEntries.Add(playGameEntry);
            MenuEntries.Add(SelectTutorialEntry);
            MenuEntries.Add(storyModeEntry);
            MenuEntries.Add(galleryModeEntry);
            MenuEntries.Add(gameControlEntry);
            MenuEntries.Add(creditsEntry);
            MenuEntries.Add(quitGameEntry);
            MenuEntries.Add(playStartEasyMenuEntry);
            MenuEntries.Add(playStartNormalMenuEntry);
            MenuEntries.Add(playStartHardMenuEntry);
        }


        /// <summary>
        /// Loads graphics content for this screen from the title content manager.
        /// </summary>
        public override void LoadContent()
        {
            // Textures come from Game1.titleCM, which GameOverScreen unloads before queuing a new
            // TitleScreen, so each title screen loads them afresh.
            BackgroundTexture = Game1.titleCM.Load<Texture2D>("Title/Avalon_final");
            playGameEntry.Texture = Game1.titleCM.Load<Texture2D>("Title/Play Game");
            playStartEasyMenuEntry.Texture = Game1.titleCM.Load<Texture2D>("Title/Easy Mode");
            playStartNormalMenuEntry.Texture = Game1.titleCM.Load<Texture2D>("Title/Normal Mode");
            playStartHardMenuEntry.Texture = Game1.titleCM.Load<Texture2D>("Title/Hard Mode");
            SelectTutorialEntry.Texture = Game1.titleCM.Load<Texture2D>("Title/Tutorial");
            storyModeEntry.Texture = Game1.titleCM.Load<Texture2D>("Title/Story");
            galleryModeEntry.Texture = Game1.titleCM.Load<Texture2D>("Title/Gallery");
            gameControlEntry.Texture = Game1.titleCM.Load<Texture2D>("Title/Game Controls");
            creditsEntry.Texture = Game1.titleCM.Load<Texture2D>("Title/Credits R");
            quitGameEntry.Texture = Game1.titleCM.Load<Texture2D>("Title/Quit R");

            subMenuArrowTexture = Game1.titleCM.Load<Texture2D>("Title/SubMenuArrow");

            base.LoadContent();
            
        }

        ~TitleScreen()
        {
        }

        #endregion

        #region Update and Draw

        /// <summary>
        /// When either flag is set, Draw calls Game1.removeSMO or Game1.removeGMO after its sprite
        /// batch ends and then clears the flag, so each request runs once.
        /// </summary>
        public bool removeSMO=false;
        public bool removeGMO = false;

        /// <summary>
        /// Draws the title menu, the difficulty sub menu when it is open,
        /// and a description of the selected entry.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;

            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
            Vector2 position = new Vector2(viewport.Width / 2, ScreenManager.GraphicsDevice.Viewport.Height / 2);
            // The main menu column starts at (300, 350), and the sub menu column sits 200 pixels
            // to its right.
            position = new Vector2(300, 350);

            spriteBatch.Begin();
            if (BackgroundTexture != null)
            {
                spriteBatch.Draw(BackgroundTexture, new Rectangle(0, 0, Game1.w_width, Game1.w_height), Color.White);
            }

            // The arrow shows only while a difficulty entry is selected, drawn at (350, 337) and
            // scaled to 0.7.
            if (subMenuArrowTexture != null && selectedEntry>=7)
                spriteBatch.Draw(subMenuArrowTexture, new Vector2(position.X + 50, position.Y - 13), new Rectangle(0, 0, Game1.w_width, Game1.w_height), Color.White, 0f, Vector2.Zero, 0.7f, SpriteEffects.None, 0f);

            // Draw each menu entry in turn; the sub menu sits to the right of the main menu.
            Vector2 subMenuPosition = new Vector2(position.X + 200, position.Y);
            for (int i = 0; i < MenuEntries.Count; i++)
            {
                MenuEntry menuEntry = MenuEntries[i];

                bool isSelected = IsActive && (i == selectedEntry);

                // Entries 7 to 9 are drawn only while the cursor is in that range. Otherwise the
                // loop skips them, and only entries 0 to 6 advance the main column.
                if (i >= 7 && selectedEntry >= 7)
                {
                    // In trial mode the Normal and Hard entries get true as the last Draw
                    // argument, the same treatment Story and Gallery get below.
                    if (i == 8 || i == 9)
                    {
                        if (Guide.IsTrialMode)
                        {
                            menuEntry.Draw(this, subMenuPosition, isSelected, gameTime, true);
                        }
                        else
                            menuEntry.Draw(this, subMenuPosition, isSelected, gameTime, false);
                    }
                    else
                        menuEntry.Draw(this, subMenuPosition, isSelected, gameTime, false);

                    subMenuPosition.Y += menuEntry.GetHeight(this);
                }
                else if (i < 7)
                {
                    if (i == 2 || i == 3)
                    {
                        if (Guide.IsTrialMode)
                        {
                            menuEntry.Draw(this, position, isSelected, gameTime, true);
                        }
                        else
                            menuEntry.Draw(this, position, isSelected, gameTime, false);
                    }
                    else
                        menuEntry.Draw(this, position, isSelected, gameTime, false);
                    // Each entry moves the next one down by its own height, so entry heights set
                    // the spacing.
                    position.Y += menuEntry.GetHeight(this);

                }
            }


            // The help line sits 105 pixels in and 80 pixels above the bottom of the viewport, and
            // its text follows the selected index.
            Vector2 textMessageField = new Vector2(105, Game1.graphics.GraphicsDevice.Viewport.Height - 80);

            float fs = 1.0f;


            switch (selectedEntry)
            { 
                case 0: spriteBatch.DrawString(Game1.spriteFont, "Attachment Style: Press A to select a game mode.", textMessageField, Color.White, 0, Vector2.Zero, fs, SpriteEffects.None, 0); break;
                case 1: spriteBatch.DrawString(Game1.spriteFont, "Separation Anxiety: Learn the Basics of Avalon Legend.", textMessageField, Color.White, 0, Vector2.Zero, fs, SpriteEffects.None, 0); break;
                case 2: spriteBatch.DrawString(Game1.spriteFont, "Journal: Follow Arthur\'s Journey.", textMessageField, Color.White, 0, Vector2.Zero, fs, SpriteEffects.None, 0); break;
                case 3: spriteBatch.DrawString(Game1.spriteFont, "Gallery: View Arthur\'s sketches.", textMessageField, Color.White, 0, Vector2.Zero, fs, SpriteEffects.None, 0); break;
                case 4: spriteBatch.DrawString(Game1.spriteFont, "Game Controls.", textMessageField, Color.White, 0, Vector2.Zero, fs, SpriteEffects.None, 0); break;
                case 5: spriteBatch.DrawString(Game1.spriteFont, "Credits.", textMessageField, Color.White, 0, Vector2.Zero, fs, SpriteEffects.None, 0); break;
                case 6: spriteBatch.DrawString(Game1.spriteFont, "Quit the game...", textMessageField, Color.White, 0, Vector2.Zero, fs, SpriteEffects.None, 0); break;
                case 7: spriteBatch.DrawString(Game1.spriteFont, "Anxious-Preoccupied: For Starting players of Avalon Legend. (Press B to return to Main Menu).", textMessageField, Color.White, 0, Vector2.Zero, fs, SpriteEffects.None, 0); break;
                case 8: spriteBatch.DrawString(Game1.spriteFont, "Dismissive-Avoidant: For Intermediate Players ready to progress in Avalon Legend. (Press B to return to Main Menu.)", textMessageField, Color.White, 0, Vector2.Zero, fs, SpriteEffects.None, 0); break;
                case 9: spriteBatch.DrawString(Game1.spriteFont, "Secure: For Expert Players looking for a Challenge. (Press B to return to Main Menu.)", textMessageField, Color.White, 0, Vector2.Zero, fs, SpriteEffects.None, 0); break;

            }

            spriteBatch.End();


            if (removeGMO==true)
            {
                Game1.removeGMO();
                removeGMO = false;
            }
            if (removeSMO == true)
            {
                Game1.removeSMO();
                removeSMO = false;
            }
        }


        /// <summary>
        /// Handles all cursor movement here, with two ranges. In the difficulty range, up and down
        /// wrap within 7 to 9. In trial mode they do nothing there, so the cursor stays on Easy,
        /// where it entered. B on the controlling player's gamepad, or a cancel, returns the cursor
        /// to entry 0 of the main range.
        /// </summary>
        public override void HandleInput(InputState input)
        {
            if (atSubMenu)
            {
                if (!Guide.IsTrialMode)
                {
                    // Example: up from 7 gives 6, which is below the range and wraps to
                    // menuEntries.Count - 1, which is 9. Down from 9 gives 10, which wraps to 7.
                    if (input.MenuUp)
                    {
                        selectedEntry--;
                        if (selectedEntry < 7)
                        {
                            selectedEntry = menuEntries.Count - 1;
                        }
                    }
                    if (input.MenuDown)
                    {
                        selectedEntry++;
                        if (selectedEntry >= menuEntries.Count)
                        {
                            selectedEntry = 7;
                        }
                    }
                }

                if (GamePad.GetState(Game1.controllingPlayer).Buttons.B == ButtonState.Pressed || input.MenuCancel)
                {
                    selectedEntry = 0;
                    atSubMenu = false;
                }
            }
            else
            {
                if (!Guide.IsTrialMode)
                {
                    // Main range outside trial mode: up from 0 wraps to 6, and down from 6 wraps
                    // to 0.
                    if (input.MenuUp)
                    {
                        selectedEntry--;
                        if (selectedEntry < 0)
                        {
                            selectedEntry = 6;
                        }
                    }
                    if (input.MenuDown)
                    {
                        selectedEntry++;
                        if (selectedEntry >= 7)
                        {
                            selectedEntry = 0;
                        }
                    }
                }
                else
                {
                    // Trial mode jumps over Story and Gallery. Up from 4 lands on 3 and moves on
                    // to 1, and down from 1 lands on 2 and moves on to 4.
                    if (input.MenuUp)
                    {
                        selectedEntry--;
                        if (selectedEntry < 0)
                        {
                            selectedEntry = 6;
                        }

                        else if (selectedEntry == 3)
                        {
                            selectedEntry = 1;
                        }
                    }
                    if (input.MenuDown)
                    {
                        selectedEntry++;
                        if (selectedEntry >= 7)
                        {
                            selectedEntry = 0;
                        }

                        else if (selectedEntry == 2)
                        {
                            selectedEntry = 4;
                        }
                    }

                }

            }

            // Select on entry 0 opens the difficulty range at Easy rather than firing that entry's
            // Selected handler. Any other index, including 7 to 9, goes through OnSelectEntry.
            if (input.MenuSelect)
            {
                if (selectedEntry == 0)
                {
                    selectedEntry = 7;
                    atSubMenu = true;
                }
                else
                {
                    OnSelectEntry(selectedEntry);
                }
            }
        }

        /// <summary>
        /// Left empty because entry 0 is handled in HandleInput and is never passed to
        /// OnSelectEntry.
        /// </summary>
        protected void PlayGameEntrySelected(object sender, EventArgs e)
        {
        }

        protected void PlayStartEasyMenuEntrySelected(object sender, EventArgs e)
        {
            // Queues a LoadingScreen given this mode name and then removes the title screen.
            // Normal and Hard below differ only in the name.
            ScreenManager.AddScreen(new LoadingScreen("EasyMode"));
            ExitScreen();
        }

        protected void PlayStartNormalMenuEntrySelected(object sender, EventArgs e)
        {
            ScreenManager.AddScreen(new LoadingScreen("NormalMode"));
            ExitScreen();
        }

        protected void PlayStartHardMenuEntrySelected(object sender, EventArgs e)
        {
            ScreenManager.AddScreen(new LoadingScreen("HardMode"));
            ExitScreen();
        }

        protected void storyModeEntrySelected(object sender, EventArgs e)
        {
            // The screen is hidden first and then replaced by a LoadingScreen given Story; the
            // gallery handler follows the same steps with Gallery.
            ScreenState = ScreenState.Hidden;
            this.ScreenManager.AddScreen(new LoadingScreen("Story"));
            ExitScreen();
        }

        protected void galleryModeEntrySelected(object sender, EventArgs e)
        {
            ScreenState = ScreenState.Hidden;
           this.ScreenManager.AddScreen(new LoadingScreen("Gallery"));
           ExitScreen();
        }

        protected void tutorialSelectionMenuEntrySelected(object sender, EventArgs e)
        {
            System.Console.WriteLine("tutorial selection screen select");
            // The stored tutorial screen is reused rather than rebuilt, and the title screen is
            // only hidden, not exited.
            tutScreen.ScreenState = ScreenState.Active;
            this.ScreenState = ScreenState.Hidden;
            Game1.screenManager.AddScreen(tutScreen);
        }

        protected void gameControlEntrySelected(object sender, EventArgs e)
        {
            // Controls and credits are added on top without hiding or exiting this screen.
            Game1.screenManager.AddScreen(new GameControlScreen());
        }

        protected void creditMenuEntrySelected(object sender, EventArgs e)
        {
            Game1.screenManager.AddScreen(new CreditScreen());
        }
        protected void quitGameEntrySelected(object sender, EventArgs e)
        {
            // In trial mode, when Game1.marketOK is set, the Marketplace is shown for the
            // controlling player before the game exits. OnCancel below does the same.
            if (Guide.IsTrialMode && Game1.marketOK)
            {
                Guide.ShowMarketplace(Game1.controllingPlayer);
            }

            ScreenManager.Game.Exit();
        }

        protected override void OnCancel()
        {
            if (Guide.IsTrialMode && Game1.marketOK)
            {
                Guide.ShowMarketplace(Game1.controllingPlayer);
            }

            ScreenManager.Game.Exit();
        }

        #endregion
    }
}
