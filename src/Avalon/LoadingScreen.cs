/*
 * Shows a full-window loading image while it prepares the mode picked on the menu and then hands
 * off to it. The selection string passed in decides which setup branch runs on the first Update
 * after the background loads; that branch rewrites or clears the string so it runs only once. A
 * twelve-second countdown runs alongside, and when it reaches zero the screen starts game music
 * and input for the difficulty modes and exits. All the work goes through static state on Game1,
 * so this screen relies on Game1's managers and content already existing.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using Avalon;

namespace Avalon
{
    class LoadingScreen : MenuScreen
    {
        /// <summary>
        /// Seconds left before the screen exits; Update subtracts each frame's elapsed time, so at
        /// 60 frames per second it exits after about 720 updates.
        /// </summary>
        public float timeToNextScreen = 12f;
        /// <summary>
        /// Menu selection that drives Update; a string that matches no branch leaves only the
        /// countdown and exit.
        /// </summary>
        public string currMenuSelect = "";

        /// <summary>
        /// With no selection the string stays empty, so the screen only shows the image and exits
        /// when the timer runs out.
        /// </summary>
        public LoadingScreen() 
        {
           ScreenState = ScreenState.Active;
        }

        public LoadingScreen(string menuSelect)
        {
            ScreenState = ScreenState.Active;
            currMenuSelect = menuSelect;
        }

        public override void LoadContent()
        {
            ContentManager content = ScreenManager.Game.Content;
            // Update checks this texture before any setup, so no mode is prepared until
            // LoadContent has run.
            BackgroundTexture = content.Load<Texture2D>("LoadingScreen/LoadScreen");     
            base.LoadContent();
        }

        ~LoadingScreen()
        {
        }

        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;

            spriteBatch.Begin();
            if (BackgroundTexture != null)
            {
                // The image is stretched to the whole window size taken from Game1, whatever the
                // texture's own size.
                spriteBatch.Draw(BackgroundTexture,
                            new Rectangle(0, 0, Game1.w_width, Game1.w_height),
                            Color.White);
            }
            spriteBatch.End();
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            // Decrease the remaining time
            timeToNextScreen -= (float)gameTime.ElapsedGameTime.TotalSeconds;

            // Setup branches run in the same Update before the countdown check below, so setup
            // always happens before any exit.
            if (BackgroundTexture != null && ("Story".Equals(currMenuSelect)))
            {
                // Clearing the selection makes this run once and matches no unload name later, so
                // on timeout the screen just exits.
                currMenuSelect = "";
                // The story object is created only if it does not exist yet; its content is then
                // loaded and it is reset.
                if (Game1.smo == null)
                {
                    Game1.createSMO(Game1.game);
                }
                
                Game1.smo.myLoadContent();
                Game1.gametype = _GAMETYPE_.STORY_MODE;
                Game1.smo.storyModeReset();
            }
            else if (BackgroundTexture != null && ("Gallery".Equals(currMenuSelect)))
            {
                currMenuSelect = "";
                if (Game1.gmo == null)
                {
                    Game1.createGMO(Game1.game);
                }
                
                Game1.gmo.myLoadContent();
                // Unlike the story branch, this one hides the loading screen at once, before the
                // timer expires.
                ScreenState = ScreenState.Hidden;
                Game1.gametype = _GAMETYPE_.GALLERY_MODE;
                Game1.gmo.galleryModeReset();
            }
            else if (BackgroundTexture != null && ("EasyMode".Equals(currMenuSelect)))
            {
                // The "Unload" suffix keeps this branch from running again and tells the timeout
                // block which mode to start.
                currMenuSelect = "EasyModeUnload";
                Game1.gametype = _GAMETYPE_.GAME_MODE_NORMAL;
                Game1.enemyMgr.initialize();
                // Both mode objects are created if needed because their unlock status is read just
                // below.
                if (Game1.gmo == null)
                {
                    Game1.createGMO(Game1.game);
                }
                
                if(Game1.smo == null )
                {
                    Game1.createSMO(Game1.game);
                }
                
                Game1.gmo.LoadUnlockStatus();
                Game1.smo.LoadUnlockStatus();
                
                Game1.titleScreenOn = false;
                // Easy mode sets countdownTimer to 500 here and again on timeout; the other modes
                // leave it unchanged.
                Game1.countdownTimer = 500f;
                // Unloading the title content manager releases every asset loaded through it, so
                // nothing from it can be used after this point.
                Game1.titleCM.Unload();
                Game1.pc.startDrawingAllParticles();
            }
            else if (BackgroundTexture != null && ("NormalMode".Equals(currMenuSelect)))
            {
                currMenuSelect = "NormalModeUnload";
                Game1.gametype = _GAMETYPE_.GAME_MODE_MIDDLE;
                Game1.enemyMgr.initialize();
                if (Game1.gmo == null)
                {
                    Game1.createGMO(Game1.game);
                }
                
                if(Game1.smo == null )
                {
                    Game1.createSMO(Game1.game);
                }
                
                Game1.gmo.LoadUnlockStatus();
                Game1.smo.LoadUnlockStatus();
                
                Game1.titleScreenOn = false;
                Game1.titleCM.Unload();
                Game1.pc.startDrawingAllParticles();
            }
            else if (BackgroundTexture != null && ("HardMode".Equals(currMenuSelect)))
            {
                currMenuSelect = "HardModeUnload";
                Game1.gametype = _GAMETYPE_.GAME_MODE_HARD;
                Game1.enemyMgr.initialize();
                if (Game1.gmo == null)
                {
                    Game1.createGMO(Game1.game);
                }
                
                if(Game1.smo == null )
                {
                    Game1.createSMO(Game1.game);
                }
                
                Game1.gmo.LoadUnlockStatus();
                Game1.smo.LoadUnlockStatus();
                
                Game1.titleScreenOn = false;
                Game1.titleCM.Unload();
                Game1.pc.startDrawingAllParticles(); 
            }

            // Transit to next screen if time is up.
            if (timeToNextScreen <= 0)
            {
                // Each difficulty stops the ambient music at once and starts the "beatloop" cue as
                // the game music.
                if ("EasyModeUnload".Equals(currMenuSelect))
                {
                    Game1.mainGameActive = true;
                    Game1.ambientMusic.Stop(AudioStopOptions.Immediate);
                    Game1.gameMusicLoop = AudioManager.GetCue("beatloop");
                    Game1.gameMusicLoop.Play();
                    Game1.gameMusicStarted = true;
                    Game1.pc.isAButtonEnabled = true;
                    Game1.pc.isBButtonEnabled = false;
                    Game1.pc.isXButtonEnabled = false;
                    Game1.pc.isYButtonEnabled = false;
                    Game1.countdownTimer = 500f;
                    Game1.gametype = _GAMETYPE_.GAME_MODE_NORMAL;                   
                }
                else if ("NormalModeUnload".Equals(currMenuSelect))
                {
                    Game1.mainGameActive = true;
                    Game1.ambientMusic.Stop(AudioStopOptions.Immediate);
                    Game1.gameMusicLoop = AudioManager.GetCue("beatloop");
                    Game1.gameMusicLoop.Play();
                    Game1.gameMusicStarted = true;
                    Game1.pc.isAButtonEnabled = true;
                    Game1.pc.isBButtonEnabled = false;
                    Game1.pc.isXButtonEnabled = false;
                    Game1.pc.isYButtonEnabled = false;
                    Game1.gametype = _GAMETYPE_.GAME_MODE_MIDDLE;
                }
                else if ("HardModeUnload".Equals(currMenuSelect))
                {
                    // The hard branch leaves the controller's button flags as they were, unlike
                    // the easy and normal branches.
                    Game1.mainGameActive = true;
                    Game1.ambientMusic.Stop(AudioStopOptions.Immediate);
                    Game1.gameMusicLoop = AudioManager.GetCue("beatloop");
                    Game1.gameMusicLoop.Play();
                    Game1.gameMusicStarted = true;
                    Game1.gametype = _GAMETYPE_.GAME_MODE_HARD;
                }
        
                // ExitScreen runs whatever the selection, so Story, Gallery or an empty selection
                // also close once the twelve seconds are up.
                ExitScreen();

            }


            
        }
        /// <summary>
        /// Empty overrides mean that choosing an entry or cancelling has no effect on this screen.
        /// </summary>
        protected override void OnSelectEntry(int entryIndex)
        {
       
            

        }


        protected override void OnCancel()
        {

        }
       
    }
}
