/*
 * Shows a vertical menu of sixteen tutorial entries and one return entry over a stretched
 * background, with a one-line description of the highlighted tutorial. The constructor attaches
 * each entry to its own Selected handler and preselects the entry that matches the tutorial
 * recorded in Game1.gametype. Each tutorial handler records its game type, adjusts shared player
 * or enemy state in Game1, sets which controller inputs the player may use, and then calls one
 * shared start routine. That routine resets save data, starts the game, and closes both this
 * screen and the title screen. The tScreen field must point at the title screen before any entry
 * is selected, because both starting a tutorial and going back act on it.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;

using Microsoft.Xna.Framework.GamerServices;

namespace Avalon
{
    class TutorialSelectionScreen : MenuScreen
    {
        /// <summary>
        /// Title screen this menu was opened over. The constructor leaves it null, so whoever
        /// creates this screen must assign it before any selection; otherwise the start routine and
        /// the back handler throw a NullReferenceException.
        /// </summary>
        public Avalon.TitleScreen tScreen;

        /// <summary>
        /// One entry per tutorial. The order in which they are added to MenuEntries gives them
        /// indices 0 to 15, and both the constructor's preselection switch and the description
        /// switch in Draw depend on those indices.
        /// </summary>
        public MenuEntry tutorialEntry1;
        public MenuEntry tutorialEntry2;
        public MenuEntry tutorialEntry3;
        public MenuEntry tutorialEntry4;
        public MenuEntry tutorialEntry5;
        public MenuEntry tutorialEntry6;
        public MenuEntry tutorialEntry7;
        public MenuEntry tutorialEntry8;
        public MenuEntry tutorialEntry9;
        public MenuEntry tutorialEntry10;
        public MenuEntry tutorialEntry11;
        public MenuEntry tutorialEntry12;
        public MenuEntry tutorialEntry13;
        public MenuEntry tutorialEntry14;
        public MenuEntry tutorialEntry15;
        public MenuEntry tutorialEntry16;
        /// <summary>
        /// Added last, so it takes index 16. Draw has no description for it, and Back/B is routed
        /// to the same handler.
        /// </summary>
        public MenuEntry backToTitleScreenEntry;

        /// <summary>
        /// Starting value for tutorial 1, copied from totalEnemyKilledBySword of the current game
        /// setting when that tutorial is picked. It is static, so it outlives this screen, which
        /// exits during the selection.
        /// </summary>
        public static int tut1KillCounter;

        /// <summary>
        /// Constructor.
        /// </summary>
        public TutorialSelectionScreen()
        {
            // Entries are created before handlers are attached and before they are added to the
            // menu, because both of those steps dereference them.
            tutorialEntry1 = new MenuEntry();
            tutorialEntry2 = new MenuEntry();
            tutorialEntry3 = new MenuEntry();
            tutorialEntry4 = new MenuEntry();
            tutorialEntry5 = new MenuEntry();
            tutorialEntry6 = new MenuEntry();
            tutorialEntry7 = new MenuEntry();
            tutorialEntry8 = new MenuEntry();
            tutorialEntry9 = new MenuEntry();
            tutorialEntry10 = new MenuEntry();
            tutorialEntry11 = new MenuEntry();
            tutorialEntry12 = new MenuEntry();
            tutorialEntry13 = new MenuEntry();
            tutorialEntry14 = new MenuEntry();
            tutorialEntry15 = new MenuEntry();
            tutorialEntry16 = new MenuEntry();
            backToTitleScreenEntry = new MenuEntry();

            tScreen = null;

            // Hook up menu event handlers.
            tutorialEntry1.Selected += tutorialEntry1Selected;
            tutorialEntry2.Selected += tutorialEntry2Selected;
            tutorialEntry3.Selected += tutorialEntry3Selected;
            tutorialEntry4.Selected += tutorialEntry4Selected;
            tutorialEntry5.Selected += tutorialEntry5Selected;
            tutorialEntry6.Selected += tutorialEntry6Selected;
            tutorialEntry7.Selected += tutorialEntry7Selected;
            tutorialEntry8.Selected += tutorialEntry8Selected;
            tutorialEntry9.Selected += tutorialEntry9Selected;
            tutorialEntry10.Selected += tutorialEntry10Selected;
            tutorialEntry11.Selected += tutorialEntry11Selected;
            tutorialEntry12.Selected += tutorialEntry12Selected;
            tutorialEntry13.Selected += tutorialEntry13Selected;
            tutorialEntry14.Selected += tutorialEntry14Selected;
            tutorialEntry15.Selected += tutorialEntry15Selected;
            tutorialEntry16.Selected += tutorialEntry16Selected;
            backToTitleScreenEntry.Selected += backToTitleScreenEntrySelected;


            // Add entries to the menu.
            MenuEntries.Add(tutorialEntry1);
            MenuEntries.Add(tutorialEntry2);
            MenuEntries.Add(tutorialEntry3);
            MenuEntries.Add(tutorialEntry4);
            MenuEntries.Add(tutorialEntry5);
            MenuEntries.Add(tutorialEntry6);
            MenuEntries.Add(tutorialEntry7);
            MenuEntries.Add(tutorialEntry8);
            MenuEntries.Add(tutorialEntry9);
            MenuEntries.Add(tutorialEntry10);
            MenuEntries.Add(tutorialEntry11);
            MenuEntries.Add(tutorialEntry12);
            MenuEntries.Add(tutorialEntry13);
            MenuEntries.Add(tutorialEntry14);
            MenuEntries.Add(tutorialEntry15);
            MenuEntries.Add(tutorialEntry16);
            // The return entry goes in after all sixteen tutorials, which keeps the tutorial
            // indices at 0 to 15.
            MenuEntries.Add(backToTitleScreenEntry);

            //do gametype checking to see what game mode the user last played. set "selectedEntry" based on that Game1.gametype value.
            switch (Game1.gametype)
            {
                // Maps TUTORIAL_MODE_n to index n - 1, so coming back after tutorial 5 highlights
                // entry 4.
                case _GAMETYPE_.TUTORIAL_MODE_1: selectedEntry = 0; break;
                case _GAMETYPE_.TUTORIAL_MODE_2: selectedEntry = 1; break;
                case _GAMETYPE_.TUTORIAL_MODE_3: selectedEntry = 2; break;
                case _GAMETYPE_.TUTORIAL_MODE_4: selectedEntry = 3; break;
                case _GAMETYPE_.TUTORIAL_MODE_5: selectedEntry = 4; break;
                case _GAMETYPE_.TUTORIAL_MODE_6: selectedEntry = 5; break;
                case _GAMETYPE_.TUTORIAL_MODE_7: selectedEntry = 6; break;
                case _GAMETYPE_.TUTORIAL_MODE_8: selectedEntry = 7; break;
                case _GAMETYPE_.TUTORIAL_MODE_9: selectedEntry = 8; break;
                case _GAMETYPE_.TUTORIAL_MODE_10: selectedEntry = 9; break;
                case _GAMETYPE_.TUTORIAL_MODE_11: selectedEntry = 10; break;
                case _GAMETYPE_.TUTORIAL_MODE_12: selectedEntry = 11; break;
                case _GAMETYPE_.TUTORIAL_MODE_13: selectedEntry = 12; break;
                case _GAMETYPE_.TUTORIAL_MODE_14: selectedEntry = 13; break;
                case _GAMETYPE_.TUTORIAL_MODE_15: selectedEntry = 14; break;
                case _GAMETYPE_.TUTORIAL_MODE_16: selectedEntry = 15; break;
                // Any other game type highlights the first tutorial, including GAME_MODE_HARD,
                // which the back handler sets.
                default: selectedEntry = 0; break;
            }
        }

        ~TutorialSelectionScreen()
        {
            
        }

        /// <summary>
        /// Load graphics content for the screen.
        /// </summary>
        public override void LoadContent()
        {
            // Every texture here comes from Game1.titleCM, the same content manager the start
            // routine unloads when a tutorial begins, so these textures are released together with
            // the title content.
            BackgroundTexture = Game1.titleCM.Load<Texture2D>("tutorial/TutorialScreenBackGround");

            // Each entry draws its label as an image, so every entry needs an asset path, the
            // return entry included.
            tutorialEntry1.Texture = Game1.titleCM.Load<Texture2D>("Tutorial/Tutorial1");
            tutorialEntry2.Texture = Game1.titleCM.Load<Texture2D>("Tutorial/Tutorial2");
            tutorialEntry3.Texture = Game1.titleCM.Load<Texture2D>("Tutorial/Tutorial3");
            tutorialEntry4.Texture = Game1.titleCM.Load<Texture2D>("Tutorial/Tutorial4");
            tutorialEntry5.Texture = Game1.titleCM.Load<Texture2D>("Tutorial/Tutorial5");
            tutorialEntry6.Texture = Game1.titleCM.Load<Texture2D>("Tutorial/Tutorial6");
            tutorialEntry7.Texture = Game1.titleCM.Load<Texture2D>("Tutorial/Tutorial7");
            tutorialEntry8.Texture = Game1.titleCM.Load<Texture2D>("Tutorial/Tutorial8");
            tutorialEntry9.Texture = Game1.titleCM.Load<Texture2D>("Tutorial/Tutorial9");
            tutorialEntry10.Texture = Game1.titleCM.Load<Texture2D>("Tutorial/Tutorial10");
            tutorialEntry11.Texture = Game1.titleCM.Load<Texture2D>("Tutorial/Tutorial11");
            tutorialEntry12.Texture = Game1.titleCM.Load<Texture2D>("Tutorial/Tutorial12");
            tutorialEntry13.Texture = Game1.titleCM.Load<Texture2D>("Tutorial/Tutorial13");
            tutorialEntry14.Texture = Game1.titleCM.Load<Texture2D>("Tutorial/Tutorial14");
            tutorialEntry15.Texture = Game1.titleCM.Load<Texture2D>("Tutorial/Tutorial15");
            tutorialEntry16.Texture = Game1.titleCM.Load<Texture2D>("Tutorial/Tutorial16");
            backToTitleScreenEntry.Texture = Game1.titleCM.Load<Texture2D>("Tutorial/backToTitle");
            base.LoadContent();
        }

        /// <summary>
        /// Draws the tutorial menu screen. (Heavily modified from to base method to draw background image.)
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            // Draw each menu entry in turn.
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;

            Vector2 position = new Vector2(ScreenManager.GraphicsDevice.Viewport.Width / 2, ScreenManager.GraphicsDevice.Viewport.Height / 2);

            // Entries start at the horizontal centre of the viewport, 120 pixels from the top, and
            // stack downward.
            position = new Vector2((float)ScreenManager.GraphicsDevice.Viewport.Width / 2, 120);

            spriteBatch.Begin();

            if (BackgroundTexture != null)
            {
                // The background is stretched to the window size taken from Game1.w_width and
                // Game1.w_height, not to the viewport size.
                spriteBatch.Draw(BackgroundTexture, new Rectangle(0, 0, Game1.w_width, Game1.w_height), Color.White);
            }

            for (int i = 0; i < MenuEntries.Count; i++)
            {
                MenuEntry menuEntry = MenuEntries[i];

                // The highlight shows only while this screen is active, so no entry looks selected
                // while another screen is on top.
                bool isSelected = IsActive && (i == selectedEntry);

                menuEntry.Draw(this, position, isSelected, gameTime, false);

                // Each entry moves the draw position down by its own height. For example,
                // seventeen entries 30 pixels tall would span y = 120 to y = 630.
                position.Y += menuEntry.GetHeight(this);
            }

            // The description text is anchored 115 pixels from the left edge and 85 pixels above
            // the bottom of the viewport.
            Vector2 displayInfoPosition = new Vector2(115, Game1.graphics.GraphicsDevice.Viewport.Height - 85);
            Vector2 titlePos = new Vector2(85, Game1.graphics.GraphicsDevice.Viewport.Height - 81);
            Vector2 actualTutorialsCompleteAtb = new Vector2(85, Game1.graphics.GraphicsDevice.Viewport.Height - 88);
            Vector2 carrotPos = new Vector2(85, Game1.graphics.GraphicsDevice.Viewport.Height - 66);

            float fontScale = 1.0f;
            // selectedEntry chooses the description: indices 0 to 15 map to tutorials 1 to 16. The
            // return entry at index 16 falls to the default case, so no text is drawn for it.
            switch (selectedEntry)
            {
                case 0:
                    spriteBatch.DrawString(Game1.spriteFont, "Basic Tutorial: Learn how to wield Arthur's Sword, Excalibur.", displayInfoPosition, Color.White, 0, Vector2.Zero, fontScale, SpriteEffects.None, 0);
                    break;

                case 1:
                    spriteBatch.DrawString(Game1.spriteFont, "Basic Tutorial: Learn how to use an Enchanted Sword Shot.", displayInfoPosition, Color.White, 0, Vector2.Zero, fontScale, SpriteEffects.None, 0);
                    break;

                case 2:
                    spriteBatch.DrawString(Game1.spriteFont, "Basic Tutorial: Learn the basics of Defence Mode.", displayInfoPosition, Color.White, 0, Vector2.Zero, fontScale, SpriteEffects.None, 0);
                    break;

                case 3:
                    spriteBatch.DrawString(Game1.spriteFont, "Basic Tutorial: Learn how to Heal in Defence Mode.", displayInfoPosition, Color.White, 0, Vector2.Zero, fontScale, SpriteEffects.None, 0);
                    break;

                case 4:
                    spriteBatch.DrawString(Game1.spriteFont, "Basic Tutorial: Learn the wonders of Attack Mode.", displayInfoPosition, Color.White, 0, Vector2.Zero, fontScale, SpriteEffects.None, 0);
                    break;

                case 5:
                    spriteBatch.DrawString(Game1.spriteFont, "Basic Tutorial: Learn about Crystals and Mana.", displayInfoPosition, Color.White, 0, Vector2.Zero, fontScale, SpriteEffects.None, 0);
                    break;

                case 6:
                    spriteBatch.DrawString(Game1.spriteFont, "Basic Tutorial: Learn about Multipliers and Hearts", displayInfoPosition, Color.White, 0, Vector2.Zero, fontScale, SpriteEffects.None, 0);
                    break;

                case 7:
                    spriteBatch.DrawString(Game1.spriteFont, "Basic Tutorial: Learn how to unleash Defence Specials.", displayInfoPosition, Color.White, 0, Vector2.Zero, fontScale, SpriteEffects.None, 0);
                    break;

                case 8:
                    spriteBatch.DrawString(Game1.spriteFont, "Basic Tutorial: Learn how to unleash Attack Specials. || Ready for Easy Mode.", displayInfoPosition, Color.White, 0, Vector2.Zero, fontScale, SpriteEffects.None, 0);
                    break;

                case 9:
                    spriteBatch.DrawString(Game1.spriteFont, "Advanced Tutorial: Learn about Enemy Weaknesses.", displayInfoPosition, Color.White, 0, Vector2.Zero, fontScale, SpriteEffects.None, 0);
                    break;

                case 10:
                    spriteBatch.DrawString(Game1.spriteFont, "Advanced Tutorial: Learn how to use Lancelot Defence.", displayInfoPosition, Color.White, 0, Vector2.Zero, fontScale, SpriteEffects.None, 0);
                    break;

                case 11:
                    spriteBatch.DrawString(Game1.spriteFont, "Advanced Tutorial: Learn how to use Lancelot Attack.", displayInfoPosition, Color.White, 0, Vector2.Zero, fontScale, SpriteEffects.None, 0);
                    break;

                case 12:
                    spriteBatch.DrawString(Game1.spriteFont, "Advanced Tutorial: Learn how to use Guinevere Defence.", displayInfoPosition, Color.White, 0, Vector2.Zero, fontScale, SpriteEffects.None, 0);
                    break;

                case 13:
                    spriteBatch.DrawString(Game1.spriteFont, "Advanced Tutorial: Learn how to use Guinevere Attack.", displayInfoPosition, Color.White, 0, Vector2.Zero, fontScale, SpriteEffects.None, 0);
                    break;

                case 14:
                    spriteBatch.DrawString(Game1.spriteFont, "Advanced Tutorial: Learn how to use Merlin Defence.", displayInfoPosition, Color.White, 0, Vector2.Zero, fontScale, SpriteEffects.None, 0);
                    break;

                case 15:
                    spriteBatch.DrawString(Game1.spriteFont, "Advanced Tutorial: Learn how to use Merlin Attack. || Time to move on to Normal.", displayInfoPosition, Color.White, 0, Vector2.Zero, fontScale, SpriteEffects.None, 0);
                    break;
                default: break;
            }

            // Every path through the switch reaches this End, so it always pairs with the Begin
            // above.
            spriteBatch.End();
        }
        
        /// <summary>
        /// Event handler for when the Back/B button is pressed.
        /// </summary>
        protected override void OnCancel()
        {
            // Back/B does exactly what choosing the return entry does: resume music, reset the
            // game type, reactivate the title screen and exit.
            backToTitleScreenEntrySelected(this, EventArgs.Empty);
        }



        //counterpart of the "Start" method in game
        private void tutorialModeCommonMethod()
        {
            // An exception thrown by the save handling or the Guide calls lands in the catch
            // below. That catch resets storage and save data, so the tutorial still starts.
            try
            {
                // Save data is touched only when a load request is pending; otherwise the current
                // save and game setting are kept.
                if (Game1.LoadGameRequested)
                {
                    Game1.saveData = new SaveData();
                    Game1.currGameSetting = Game1.saveData;
                    // Clearing the request here means a later selection skips this whole block,
                    // including the storage prompt.
                    Game1.LoadGameRequested = false;

                    // The storage selector opens only when the Guide is closed, the game is not in
                    // trial mode, and the controlling player is signed in to Live.
                    if (!Guide.IsVisible && !Guide.IsTrialMode && Gamer.SignedInGamers[Game1.controllingPlayer] != null && Gamer.SignedInGamers[Game1.controllingPlayer].IsSignedInToLive)
                    {
                        //request the selector again. 
                        Game1.DeviceResponded = false;
                        // The device and the response flag are cleared before the asynchronous
                        // selector opens, so values from an earlier selection are not left in
                        // place while it is pending; the result arrives through
                        // Game1.GetDeviceToLoad.
                        Game1.storageDevice = null;
                        Game1.stateobj = "Get Device for Player";
                        Guide.BeginShowStorageDeviceSelector(Game1.controllingPlayer, new AsyncCallback(Game1.GetDeviceToLoad), Game1.stateobj);
                        // Returning here skips everything below. Music keeps playing, the game is
                        // not activated, and neither screen exits while the selector is open. The
                        // calling handler still runs its remaining lines after this call.
                        return;
                    }

                    // On the path without the selector, a fresh SaveData ends up as the current
                    // game setting.
                    Game1.saveData = new SaveData();
                    Game1.currGameSetting = Game1.saveData;
                }
            }
            catch
            {
                // Fallback after a failure: no storage device and default save data. Execution
                // then continues below and starts the tutorial.
                Game1.storageDevice = null;
                Game1.saveData = new SaveData();
                Game1.currGameSetting = Game1.saveData;
            }

            // Music is paused rather than stopped; the back handler calls Play on it when it is
            // not playing.
            Game1.ambientMusic.Pause();

            Game1.mainGameActive = true;
            // Every tutorial runs with godMode on, whichever entry was chosen.
            Game1.pc.godMode = true;
            Game1.pc.startDrawingAllParticles();

            // gmo and smo are built only the first time they are needed, and later tutorials reuse
            // them.
            if (Game1.gmo == null)
            {
                Game1.createGMO(Game1.game);
            }
            if (Game1.smo == null)
            {
                Game1.createSMO(Game1.game);
            }
            // The title flag is cleared only if Start is not held on the controlling pad at this
            // moment.
            if (!GamePad.GetState(Game1.controllingPlayer).IsButtonDown(Buttons.Start))
                Game1.titleScreenOn = false;
            // The title screen is told to exit first, then this screen, and both happen before the
            // content unload.
            tScreen.ExitScreen();

            ExitScreen();

            // Unloading titleCM releases this screen's background and entry textures, which is why
            // it comes after both screens have been told to exit.
            Game1.titleCM.Unload();
        }

        //mode 1 tutorial
        private void tutorialEntry1Selected(object sender, EventArgs e)
        {
            // Every tutorial handler follows one pattern: set Game1.gametype, adjust Game1.pc or
            // Game1.enemyMgr, set the eight input flags, then call the start routine. Because that
            // routine can return early to show the storage selector, these settings are already in
            // place whether or not the game starts at once.
            System.Console.WriteLine("tutorial 1 selected");

            Game1.gametype = _GAMETYPE_.TUTORIAL_MODE_1;

            Game1.pc.isAButtonEnabled = false;
            Game1.pc.isBButtonEnabled = false;
            Game1.pc.isXButtonEnabled = false;
            Game1.pc.isYButtonEnabled = false;
            Game1.pc.isLeftShoulderButtonEnabled = false;
            // Tutorial 1 allows only the left trigger. All face buttons, both shoulders and the
            // right trigger are off.
            Game1.pc.isLeftTriggerEnabled = true;
            Game1.pc.isRightShoulderButtonEnabled = false;
            Game1.pc.isRightTriggerEnabled = false;

            tutorialModeCommonMethod();

            // This read comes after the start routine, so it sees the SaveData that routine
            // installed when a load was pending or an exception occurred.
            if (Game1.currGameSetting != null)
            {
                tut1KillCounter = Game1.currGameSetting.totalEnemyKilledBySword;                
            }
            else
            {
                // With no game setting the baseline is zero.
                tut1KillCounter = 0;
            }
            

        }

        //mode 2 tutorial
        private void tutorialEntry2Selected(object sender, EventArgs e)
        {
            System.Console.WriteLine("tutorial 2 selected");

            Game1.gametype = _GAMETYPE_.TUTORIAL_MODE_2;

            Game1.pc.isAButtonEnabled = false;
            Game1.pc.isBButtonEnabled = false;
            Game1.pc.isXButtonEnabled = false;
            Game1.pc.isYButtonEnabled = false;
            Game1.pc.isLeftShoulderButtonEnabled = false;
            // Same input set as tutorial 1: left trigger only.
            Game1.pc.isLeftTriggerEnabled = true;
            Game1.pc.isRightShoulderButtonEnabled = false;
            Game1.pc.isRightTriggerEnabled = false;

            tutorialModeCommonMethod();
        }

        //mode 3 tutorial
        private void tutorialEntry3Selected(object sender, EventArgs e)
        {
            System.Console.WriteLine("tutorial 3 selected");

            Game1.gametype = _GAMETYPE_.TUTORIAL_MODE_3;

            Game1.pc.isAButtonEnabled = false;
            Game1.pc.isBButtonEnabled = false;
            Game1.pc.isXButtonEnabled = false;
            Game1.pc.isYButtonEnabled = false;
            Game1.pc.isLeftShoulderButtonEnabled = false;
            // Tutorial 3 turns every input off, the left trigger included.
            Game1.pc.isLeftTriggerEnabled = false;
            Game1.pc.isRightShoulderButtonEnabled = false;
            Game1.pc.isRightTriggerEnabled = false;

            tutorialModeCommonMethod();
        }

        //mode 4 tutorial
        private void tutorialEntry4Selected(object sender, EventArgs e)
        {
            System.Console.WriteLine("tutorial 4 selected");

            Game1.gametype = _GAMETYPE_.TUTORIAL_MODE_4;

            // Health starts at half the maximum, for example 50 of 100, and reducedMaxHealth is
            // set to the full maximum.
            Game1.pc.currHealth = Game1.pc.maxHealth / 2.0f;
            Game1.pc.reducedMaxHealth = Game1.pc.maxHealth;

            Game1.pc.isAButtonEnabled = false;
            Game1.pc.isBButtonEnabled = false;
            Game1.pc.isXButtonEnabled = false;
            Game1.pc.isYButtonEnabled = false;
            Game1.pc.isLeftShoulderButtonEnabled = false;
            Game1.pc.isLeftTriggerEnabled = true;
            Game1.pc.isRightShoulderButtonEnabled = false;
            Game1.pc.isRightTriggerEnabled = false;

            tutorialModeCommonMethod();
        }

        //mode 5 tutorial
        private void tutorialEntry5Selected(object sender, EventArgs e)
        {
            System.Console.WriteLine("tutorial 5 selected");

            Game1.gametype = _GAMETYPE_.TUTORIAL_MODE_5;

            Game1.pc.isAButtonEnabled = false;
            Game1.pc.isBButtonEnabled = false;
            Game1.pc.isXButtonEnabled = false;
            Game1.pc.isYButtonEnabled = false;
            // Tutorial 5 adds both shoulder buttons to the left trigger.
            Game1.pc.isLeftShoulderButtonEnabled = true;
            Game1.pc.isLeftTriggerEnabled = true;
            Game1.pc.isRightShoulderButtonEnabled = true;
            Game1.pc.isRightTriggerEnabled = false;

            tutorialModeCommonMethod();

        }

        //mode 6 tutorial
        private void tutorialEntry6Selected(object sender, EventArgs e)
        {
            System.Console.WriteLine("tutorial 6 selected");

            Game1.gametype = _GAMETYPE_.TUTORIAL_MODE_6;

            // Mana starts at 90 with no special moves stored, before the same inputs as tutorial 5
            // are set.
            Game1.pc.currMana = 90;
            Game1.pc.specialMoves = 0;

            Game1.pc.isAButtonEnabled = false;
            Game1.pc.isBButtonEnabled = false;
            Game1.pc.isXButtonEnabled = false;
            Game1.pc.isYButtonEnabled = false;
            Game1.pc.isLeftShoulderButtonEnabled = true;
            Game1.pc.isLeftTriggerEnabled = true;
            Game1.pc.isRightShoulderButtonEnabled = true;
            Game1.pc.isRightTriggerEnabled = false;

            tutorialModeCommonMethod();
        }

        //mode 7 tutorial
        private void tutorialEntry7Selected(object sender, EventArgs e)
        {
            System.Console.WriteLine("tutorial 7 selected");

            Game1.gametype = _GAMETYPE_.TUTORIAL_MODE_7;
            // Halves the spawn interval from its current value, not from a fixed base; for example
            // 4.0 becomes 2.0. Whatever value earlier code left there therefore shapes the result.
            Game1.enemyMgr.timeToSingleSpawn = Game1.enemyMgr.timeToSingleSpawn / 2.0f;

            Game1.pc.isAButtonEnabled = false;
            Game1.pc.isBButtonEnabled = false;
            Game1.pc.isXButtonEnabled = false;
            Game1.pc.isYButtonEnabled = false;
            Game1.pc.isLeftShoulderButtonEnabled = true;
            Game1.pc.isLeftTriggerEnabled = true;
            Game1.pc.isRightShoulderButtonEnabled = true;
            Game1.pc.isRightTriggerEnabled = false;

            tutorialModeCommonMethod();
        }

        //mode 8 tutorial
        private void tutorialEntry8Selected(object sender, EventArgs e)
        {
            System.Console.WriteLine("tutorial 8 selected");

            Game1.gametype = _GAMETYPE_.TUTORIAL_MODE_8;
            // Health is set 5 below the low-health warning level, for example 25 when that level
            // is 30, and reducedMaxHealth is set to the full maximum.
            Game1.pc.currHealth = Game1.pc.lowHealthWarningLevel - 5.0f;
            Game1.pc.reducedMaxHealth = Game1.pc.maxHealth;

            Game1.pc.isAButtonEnabled = false;
            Game1.pc.isBButtonEnabled = false;
            Game1.pc.isXButtonEnabled = false;
            Game1.pc.isYButtonEnabled = false;
            Game1.pc.isLeftShoulderButtonEnabled = true;
            Game1.pc.isLeftTriggerEnabled = true;
            Game1.pc.isRightShoulderButtonEnabled = true;
            // Tutorial 8 is the first to enable the right trigger, together with both shoulders
            // and the left trigger.
            Game1.pc.isRightTriggerEnabled = true;

            tutorialModeCommonMethod();
        }

        //mode 9 tutorial
        private void tutorialEntry9Selected(object sender, EventArgs e)
        {
            System.Console.WriteLine("tutorial 9 selected");

            Game1.gametype = _GAMETYPE_.TUTORIAL_MODE_9;
            // Scales the current interval by 1.5, for example 4.0 becomes 6.0, so single spawns
            // come less often; as in tutorial 7, it scales whatever value is current.
            Game1.enemyMgr.timeToSingleSpawn = Game1.enemyMgr.timeToSingleSpawn * 1.5f;

            Game1.pc.isAButtonEnabled = false;
            Game1.pc.isBButtonEnabled = false;
            Game1.pc.isXButtonEnabled = false;
            Game1.pc.isYButtonEnabled = false;
            Game1.pc.isLeftShoulderButtonEnabled = true;
            Game1.pc.isLeftTriggerEnabled = true;
            Game1.pc.isRightShoulderButtonEnabled = true;
            Game1.pc.isRightTriggerEnabled = true;


            tutorialModeCommonMethod();
        }

        //mode 10 tutorial
        private void tutorialEntry10Selected(object sender, EventArgs e)
        {
            System.Console.WriteLine("tutorial 10 selected");

            // Halves the current spawn interval by the same rule as tutorial 7.
            Game1.enemyMgr.timeToSingleSpawn = Game1.enemyMgr.timeToSingleSpawn / 2.0f;
            Game1.gametype = _GAMETYPE_.TUTORIAL_MODE_10;

            Game1.pc.isAButtonEnabled = false;
            Game1.pc.isBButtonEnabled = false;
            Game1.pc.isXButtonEnabled = false;
            Game1.pc.isYButtonEnabled = false;
            Game1.pc.isLeftShoulderButtonEnabled = true;
            Game1.pc.isLeftTriggerEnabled = true;
            Game1.pc.isRightShoulderButtonEnabled = true;
            Game1.pc.isRightTriggerEnabled = true;


            tutorialModeCommonMethod();
        }



        //mode 11 tutorial
        private void tutorialEntry11Selected(object sender, EventArgs e)
        {
            System.Console.WriteLine("tutorial 11 selected");

            Game1.gametype = _GAMETYPE_.TUTORIAL_MODE_11;

            // From tutorial 11 on, face buttons are used: here A and X with the right shoulder and
            // right trigger, while the left shoulder and left trigger are off.
            Game1.pc.isAButtonEnabled = true;
            Game1.pc.isBButtonEnabled = false;
            Game1.pc.isXButtonEnabled = true;
            Game1.pc.isYButtonEnabled = false;
            Game1.pc.isLeftShoulderButtonEnabled = false;
            Game1.pc.isLeftTriggerEnabled = false;
            Game1.pc.isRightShoulderButtonEnabled = true;
            Game1.pc.isRightTriggerEnabled = true;


            tutorialModeCommonMethod();

        }

        //mode 12 tutorial
        private void tutorialEntry12Selected(object sender, EventArgs e)
        {
            System.Console.WriteLine("tutorial 12 selected");
            
            Game1.gametype = _GAMETYPE_.TUTORIAL_MODE_12;

            // Same inputs as tutorial 11 plus the left shoulder.
            Game1.pc.isAButtonEnabled = true;
            Game1.pc.isBButtonEnabled = false;
            Game1.pc.isXButtonEnabled = true;
            Game1.pc.isYButtonEnabled = false;
            Game1.pc.isLeftShoulderButtonEnabled = true;
            Game1.pc.isLeftTriggerEnabled = false;
            Game1.pc.isRightShoulderButtonEnabled = true;
            Game1.pc.isRightTriggerEnabled = true;

            tutorialModeCommonMethod();


        }



        //mode 13 tutorial
        private void tutorialEntry13Selected(object sender, EventArgs e)
        {
            System.Console.WriteLine("tutorial 13 selected");

            Game1.gametype = _GAMETYPE_.TUTORIAL_MODE_13;


            // A and B take the place of A and X, and the left shoulder and left trigger stay off.
            Game1.pc.isAButtonEnabled = true;
            Game1.pc.isBButtonEnabled = true;
            Game1.pc.isXButtonEnabled = false;
            Game1.pc.isYButtonEnabled = false;
            Game1.pc.isLeftShoulderButtonEnabled = false;
            Game1.pc.isLeftTriggerEnabled = false;
            Game1.pc.isRightShoulderButtonEnabled = true;
            Game1.pc.isRightTriggerEnabled = true;


            tutorialModeCommonMethod();

        }



        //mode 14 tutorial
        private void tutorialEntry14Selected(object sender, EventArgs e)
        {
            System.Console.WriteLine("tutorial 14 selected");

            Game1.gametype = _GAMETYPE_.TUTORIAL_MODE_14;

            // Same inputs as tutorial 13 plus the left shoulder.
            Game1.pc.isAButtonEnabled = true;
            Game1.pc.isBButtonEnabled = true;
            Game1.pc.isXButtonEnabled = false;
            Game1.pc.isYButtonEnabled = false;
            Game1.pc.isLeftShoulderButtonEnabled = true;
            Game1.pc.isLeftTriggerEnabled = false;
            Game1.pc.isRightShoulderButtonEnabled = true;
            Game1.pc.isRightTriggerEnabled = true;


            tutorialModeCommonMethod();

        }



        //mode 15 tutorial
        private void tutorialEntry15Selected(object sender, EventArgs e)
        {
            System.Console.WriteLine("tutorial 15 selected");

            Game1.gametype = _GAMETYPE_.TUTORIAL_MODE_15;


            // A and Y with the right shoulder and right trigger; everything on the left is off.
            Game1.pc.isAButtonEnabled = true;
            Game1.pc.isBButtonEnabled = false;
            Game1.pc.isXButtonEnabled = false;
            Game1.pc.isYButtonEnabled = true;
            Game1.pc.isLeftShoulderButtonEnabled = false;
            Game1.pc.isLeftTriggerEnabled = false;
            Game1.pc.isRightShoulderButtonEnabled = true;
            Game1.pc.isRightTriggerEnabled = true;


            tutorialModeCommonMethod();

        }



        //mode 16 tutorial
        private void tutorialEntry16Selected(object sender, EventArgs e)
        {
            System.Console.WriteLine("tutorial 16 selected");

            Game1.gametype = _GAMETYPE_.TUTORIAL_MODE_16;


            // Tutorial 16 enables A, Y and all four shoulder and trigger inputs; B and X stay off.
            Game1.pc.isAButtonEnabled = true;
            Game1.pc.isBButtonEnabled = false;
            Game1.pc.isXButtonEnabled = false;
            Game1.pc.isYButtonEnabled = true;
            Game1.pc.isLeftShoulderButtonEnabled = true;
            Game1.pc.isLeftTriggerEnabled = true;
            Game1.pc.isRightShoulderButtonEnabled = true;
            Game1.pc.isRightTriggerEnabled = true;


            tutorialModeCommonMethod();

        }
        
        

        private void backToTitleScreenEntrySelected(object sender, EventArgs e)
        {
            System.Console.WriteLine("back to title screen selected");

            // Ambient music is restarted only if it is not already playing, since starting a
            // tutorial pauses it.
            if (!Game1.ambientMusic.IsPlaying)
            {
                Game1.ambientMusic.Play();
            }
            // GAME_MODE_HARD matches none of the tutorial cases, so the next time this screen is
            // built it highlights the first tutorial.
            Game1.gametype = _GAMETYPE_.GAME_MODE_HARD; //just set the mode in the option screen to the default mode.
            // Visibility is handed back to the title screen explicitly before this screen exits.
            // tScreen must already be set, or this line throws.
            this.ScreenState = Avalon.ScreenState.Hidden;
            tScreen.ScreenState = Avalon.ScreenState.Active;
            ExitScreen();
        }



    }
}
