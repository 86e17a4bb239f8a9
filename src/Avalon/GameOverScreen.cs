/*
 * Shows the final score and a ten-place high score table, lets a new high scorer type a name, and
 * returns to the title screen. LoadContent parses the saved ranking string into parallel name and
 * score arrays. If the score beats the lowest rank, it opens the on screen keyboard. While that
 * keyboard is up, waitPlayerInput makes Update, Draw and the menu handler return early. Once it
 * closes, Update inserts the entry, sorts the table, rebuilds the saved string and flags a save,
 * all a single time. Choosing the menu entry starts any flagged save, resets player and camera
 * state and replaces this screen with a new TitleScreen.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;

namespace Avalon
{
    /// <summary>
    /// Called when the player fails.
    /// </summary>
    class GameOverScreen : MenuScreen
    {
        MenuEntry goToTitleMenuEntry;

        string currentHighScore;
        string currentScore;

        /// <summary>
        /// Table length: LoadContent reads exactly this many ranks from the saved string, and the
        /// lowest rank sits at index numRanks - 1.
        /// </summary>
        private const int numRanks = 10;

        /// <summary>
        /// Parallel per-rank arrays with index 0 as the top score. RankedScores holds each entry as
        /// saved (name, separator, score), and RankedNames and RankedScoresInt hold the parsed
        /// parts.
        /// </summary>
        private string[] RankedScores = new string[numRanks];
        private string[] RankedNames = new string[numRanks];
        private int[] RankedScoresInt = new int[numRanks];

        /// <summary>
        /// Guards the ranking rebuild in Update so it runs once for this screen, after the keyboard
        /// has closed.
        /// </summary>
        private bool ComputeOnce = true;

        /// <summary>
        /// True from the moment LoadContent opens the keyboard until Update sees it closed. While
        /// it is set, the table is not drawn or updated and the menu entry does nothing.
        /// </summary>
        public bool waitPlayerInput = false;

        /// <summary>
        /// Constructor.
        /// </summary>
        public GameOverScreen()
        {
            goToTitleMenuEntry = new MenuEntry();
            goToTitleMenuEntry.Selected += GoToTitleMenuEntrySelected;

            MenuEntries.Add(goToTitleMenuEntry);
        }

        /// <summary>
        /// Loads graphics content for this screen from the shared ContentManager,
        /// reads the stored score ranking and asks for the player's name when
        /// the current score makes the ranking.
        /// </summary>
        public override void LoadContent()
        {
            ContentManager content = ScreenManager.Game.Content;
            BackgroundTexture = content.Load<Texture2D>("GameOver/Avalon_Score");
            goToTitleMenuEntry.Texture = content.Load<Texture2D>("GameOver/GameOver_PressA");

            // Ranks are separated by '¶', names from scores by 'µ'
            char[] delimiterRanks = { '¶' };
            char[] delimiterName = { 'µ' };

            // A null ranking means none has been stored yet, so the else branch seeds ten
            // Anonymous entries with score 0.
            if (Game1.currGameSetting.ScoreRanking != null)
            {
                // Split replaces the array with one entry per rank, and each entry is then split
                // into its name and its score text.
                RankedScores = Game1.currGameSetting.ScoreRanking.Split(delimiterRanks);

                for (int i = 0; i < numRanks; i++)
                {
                    string[] NameScore = new string[2];
                    NameScore = RankedScores[i].Split(delimiterName);
                    RankedNames[i] = NameScore[0]; ;
                    // The score part has to be integer text, as Update writes it back, or
                    // Int32.Parse throws.
                    RankedScoresInt[i] = Int32.Parse(NameScore[1]);
                }
            }
            else
            {
                // With every seeded score at 0, any positive final score beats the lowest rank and
                // triggers name entry.
                for (int i = 0; i < numRanks; i++)
                {
                    RankedNames[i] = "Anonymous";
                    RankedScoresInt[i] = 0;
                }
            }

            // The score is kept as text for drawing, and the comparisons parse it back to an int.
            currentScore = String.Format("{0}", Game1.currGameSetting.Score);

            // The comparison is strictly greater, so a score equal to the tenth rank does not
            // enter the table. Checking waitPlayerInput keeps a repeated LoadContent from
            // reopening the keyboard. The keyboard starts out holding the last player name.
            if (Int32.Parse(currentScore) > RankedScoresInt[numRanks - 1] && waitPlayerInput == false)
            {
                Game1.onScreenKeboardManager.show(true);
                Game1.onScreenKeboardManager.setText(Game1.currGameSetting.PlayerName);
                waitPlayerInput = true;
            }

            base.LoadContent();
            
        }

        ~GameOverScreen()
        {
        }

        #region Update and Draw


        /// <summary>
        /// Updates the screen. Once the on screen keyboard is closed, the score
        /// ranking is recomputed a single time and a save is requested.
        /// </summary>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);



            // Polled every frame. The first frame the keyboard is hidden releases the screen, and
            // this also happens when no keyboard was opened at all.
            if (Game1.onScreenKeboardManager.isShowing() == false)
            {
                waitPlayerInput = false;
            }

            if (waitPlayerInput)
            {
                // Do not follow up as the on screen keyboard is used
                return;
            }


            // The new score takes the place of the lowest rank, and the sort below then moves it
            // up to its position.
            if (ComputeOnce)
            {
                // Was it a highscore?
                if (Int32.Parse(currentScore) > RankedScoresInt[numRanks - 1])
                {
                    // the name may not hold the separators of the saved ranking ('µ' after a name, '¶' between ranks)
                    RankedNames[numRanks - 1] = Game1.onScreenKeboardManager.getText().Replace(Convert.ToChar(181).ToString(), "").Replace(Convert.ToChar(182).ToString(), "");
                    // Example: with the tenth rank at 100 and a score of 150, slot 9 becomes the
                    // typed name with 150 before sorting.
                    RankedScoresInt[numRanks - 1] = Int32.Parse(currentScore);

                    // The remembered player name keeps the raw keyboard text; only the ranked copy
                    // has the separators removed.
                    Game1.currGameSetting.PlayerName = Game1.onScreenKeboardManager.getText();
                }

                // Now Re-rank scores
                Int32 i;
                string tempName;
                int tempRank;

                // Sorts both arrays together into descending score order. For each i, any later j
                // with a strictly higher score is swapped into i. Example: 50, 80, 90 becomes 80,
                // 50, 90 and then 90, 50, 80 at i = 0, and 90, 80, 50 at i = 1. A swap needs a
                // strictly higher score, so equal scores never trade places directly.
                for (i = 0; i < numRanks; i++)
                {
                    tempName = RankedNames[i];
                    tempRank = RankedScoresInt[i];

                    for (int j = i; j < numRanks; j++)
                    {
                        if (RankedScoresInt[j] > RankedScoresInt[i])
                        {
                            tempName = RankedNames[i];
                            tempRank = RankedScoresInt[i];

                            RankedNames[i] = RankedNames[j];
                            RankedScoresInt[i] = RankedScoresInt[j];

                            RankedNames[j] = tempName;
                            RankedScoresInt[j] = tempRank;
                        }
                    }
                }


                // Rebuilds each entry in the same name, separator, score layout that LoadContent
                // splits, so the stored string reads back at the next game over.
                char delimiterName = Convert.ToChar(181);
                for (i = 0; i < numRanks; i++)
                {
                    RankedScores[i] = RankedNames[i].ToString() + delimiterName.ToString() + RankedScoresInt[i].ToString();
                }


                // Ranks are separated by '¶'
                char delimiterRanks = Convert.ToChar(182);
                // Joining the ten entries puts nine rank separators between them and none at the
                // ends, which matches the Split in LoadContent.
                Game1.currGameSetting.ScoreRanking = String.Join(delimiterRanks.ToString(), RankedScores);

                // Save the score ranking to permanent memory
                Game1.SaveGameRequested = true;

                // Cleared last, so the rebuild and the save request happen together exactly once.
                ComputeOnce = false;
            }

        }

        /// <summary>
        /// Draws the current score and the score ranking.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            // Don't draw anything if the user is currently using the virtual keyboard
            if (waitPlayerInput)
            {
                // Do not follow up as the on screen keyboard is used
                return;
            }

            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
            Vector2 entryPosition = new Vector2(viewport.Width / 2, ScreenManager.GraphicsDevice.Viewport.Height / 2);
            // Menu entries start at half the viewport width and 600 pixels down, below the table.
            entryPosition = new Vector2(viewport.Width / 2, 600);

            spriteBatch.Begin();
            if (BackgroundTexture != null)
            {
                // The background is stretched to Game1's window size rather than the viewport.
                spriteBatch.Draw(BackgroundTexture, new Rectangle(0, 0, Game1.w_width, Game1.w_height), Color.White);
            }


            // Draw current score
            Vector2 position = new Vector2(ScreenManager.GraphicsDevice.Viewport.Width / 2 + 60, 110);
            Color tmpColor = Color.White;
            spriteBatch.DrawString(Game1.spriteFontImpact, currentScore, position, Color.White, 0, new Vector2(0,0), 1, SpriteEffects.None, 0);



            // Display high score Ranking
            for (int i = 0; i < numRanks; i++)
            {
                // Each line reads rank number, name and score. Lines are 30 pixels apart starting
                // at y = 240, so rank 10 lands at y = 510.
                string tmpString = (i + 1) + ". " + RankedNames[i] + " " + RankedScoresInt[i].ToString();
                // The highlight compares text, so every rank whose score equals the current score
                // turns yellow. A final score of 0 highlights none.
                tmpColor = Color.White;

                // Highlight the ranking this player reached
                if (RankedScoresInt[i].ToString() == currentScore && currentScore!="0")
                    tmpColor = Color.Yellow;
                
                spriteBatch.DrawString(Game1.spriteFontImpact, tmpString, new Vector2(ScreenManager.GraphicsDevice.Viewport.Width / 2 - 100, 240 + i*30), tmpColor, 0, new Vector2(0, 0), 1, SpriteEffects.None, 0);
            }


            // Draw each menu entry in turn.
            for (int i = 0; i < MenuEntries.Count; i++)
            {
                MenuEntry menuEntry = MenuEntries[i];

                // An entry is drawn as selected only while this screen is active.
                bool isSelected = IsActive && (i == selectedEntry);

                menuEntry.Draw(this, entryPosition, isSelected, gameTime, false);

                entryPosition.Y += menuEntry.GetHeight(this);
            }

            spriteBatch.End();
            

        }

        /// <summary>
        /// Does nothing until the on screen keyboard has closed, so the player cannot leave during
        /// name entry.
        /// </summary>
        public void GoToTitleMenuEntrySelected(object sender, EventArgs e)
        {
            if (waitPlayerInput)
            {
                // Do not follow up as the on screen keyboard is used
                return;
            }
            try
            {
                // A flagged save copies the current settings into Game1.saveData and clears the
                // flag. It then opens the storage device selector only when the Guide is hidden,
                // the game is not a trial and the controlling player is signed in to Live.
                // Game1.GetDeviceToSave receives the selector's result. The flag is cleared
                // whether or not the selector opens.
                if (Game1.SaveGameRequested)
                {
                    Game1.saveData = Game1.currGameSetting;
                    Game1.SaveGameRequested = false;

                    if (!Guide.IsVisible && 
                        !Guide.IsTrialMode && 
                        Gamer.SignedInGamers[Game1.controllingPlayer] != null && 
                        Gamer.SignedInGamers[Game1.controllingPlayer].IsSignedInToLive)
                    {
                        Game1.DeviceResponded = false;
                        Game1.storageDevice = null;
                        Game1.stateobj = "GetDevice for Player One";
                        Guide.BeginShowStorageDeviceSelector(Game1.controllingPlayer, Game1.GetDeviceToSave, Game1.stateobj);
                    }

                }

            }
            catch
            {
                // An exception from the save steps shows a two-button message box for the
                // controlling player. The code after the catch still runs, so the return to the
                // title goes ahead.
                PlayerIndex lpi = Game1.controllingPlayer;
                string title = "Game Save Error";
                string text = "The game cannot be saved!";
                string[] buttons = { "Continue", "Exit" };

                Guide.BeginShowMessageBox(lpi, title, text, buttons, 0, MessageBoxIcon.None, MessageCallback, null);
            }

            // Resets the run: both mode flags go off, the player returns to 0 on X and Z with its
            // matrix rebuilt, and the camera goes back to default zoom.
            Game1.mainGameActive = false;
            Game1.townModeActive = false;
            Game1.pc.position.X = 0;
            Game1.pc.position.Z = 0;
            Game1.pc.updateMatrix();
            Game1.cam.setDefaultZoom();

            // The view is rebuilt from the camera's current position, target and up vector. The
            // projection is reset here and replaced below.
            Game1.cam.view = Matrix.CreateLookAt(Game1.cam.pos, Game1.cam.lookAt, Game1.cam.up);
            Game1.cam.proj = Matrix.Identity;
            Game1.cam.world = Matrix.Identity;

            Viewport viewPort = ScreenManager.gameCurrent.GraphicsDevice.Viewport;
            float aspectRatio = (float)viewPort.Width / (float)viewPort.Height;
            // Uses a 45 degree field of view with near and far planes at 10 and 30000. For a 1280
            // by 720 viewport the aspect ratio is about 1.78.
            Game1.cam.proj = Matrix.CreatePerspectiveFieldOfView(MathHelper.ToRadians(45), aspectRatio, 10.0f, 30000.0f);


            // Enemies are cleared and the title content manager is unloaded before the new
            // TitleScreen is added, so its LoadContent loads its textures again from
            // Game1.titleCM.
            ExitScreen();
            EnemyManager.enemyList.Clear();
            Game1.titleCM.Unload();
            
            Game1.screenManager.AddScreen(new TitleScreen());
            
            // Trial players are shown the Marketplace after the title screen is queued, when
            // Game1.marketOK allows it.
            if (Guide.IsTrialMode && Game1.marketOK)
            {
                Guide.ShowMarketplace(Game1.controllingPlayer);
            }
        }

        /// <summary>
        /// Cancelling on this screen exits the game rather than going back.
        /// </summary>
        protected override void OnCancel()
        {
            ScreenManager.Game.Exit();
        }


        /// <summary>
        /// Completes the asynchronous message box started by the save error handler; the chosen
        /// button is not read.
        /// </summary>
        public void MessageCallback(IAsyncResult result)
        {
            Guide.EndShowMessageBox(result);
        }
        #endregion
    }
}
