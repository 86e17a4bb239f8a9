/*
 * Waits on a background for a new press of Start or Enter. If a load was requested, it then resets
 * Game1's save data and asks for a storage device so saved settings can be loaded, and finally
 * replaces itself with the title screen. An exception in that step falls back to fresh settings
 * with no storage device, and the title screen still opens afterwards.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Avalon {
    /// <summary>
    /// Waits for Start or Enter, prepares the player's saved settings and opens the title menu.
    /// </summary>
    class PressStartScreen : MenuScreen {
        public PressStartScreen() :
            base() {
        }

        public override void LoadContent() {
            BackgroundTexture = ScreenManager.Game.Content.Load<Texture2D>("StartScreen/Press Start Screen");
            base.LoadContent();
        }

        public override void HandleInput(InputState input) {
            // Any other input is ignored, including MenuScreen's up, down, select and cancel
            // handling, because base.HandleInput is never called.
            if (!input.IsNewButtonPress(Buttons.Start) && !input.IsNewKeyPress(Keys.Enter))
                return;

            // Same as TutorialSelectionScreen.tutorialModeCommonMethod: load through the storage device
            // when signed in and not in trial, otherwise play on fresh settings.
            try {
                if (Game1.LoadGameRequested) {
                    Game1.saveData = new SaveData();
                    Game1.currGameSetting = Game1.saveData;
                    Game1.LoadGameRequested = false;

                    // Storage is requested only when the guide is hidden, the game is not a trial
                    // and the controlling player is signed in to Live; otherwise play goes on with
                    // the fresh SaveData.
                    if (!Guide.IsVisible && !Guide.IsTrialMode && Gamer.SignedInGamers[Game1.controllingPlayer] != null && Gamer.SignedInGamers[Game1.controllingPlayer].IsSignedInToLive) {
                        Game1.DeviceResponded = false;
                        Game1.storageDevice = null;
                        Game1.stateobj = "Get Device for Player";
                        // Game1.GetDeviceToLoad is the callback for the chosen device, and
                        // DeviceResponded and storageDevice are reset just before so it begins
                        // from no device.
                        Guide.BeginShowStorageDeviceSelector(Game1.controllingPlayer, new AsyncCallback(Game1.GetDeviceToLoad), Game1.stateobj);
                    }
                }
            }
            catch {
                Game1.storageDevice = null;
                Game1.saveData = new SaveData();
                Game1.currGameSetting = Game1.saveData;
            }

            ExitScreen();
            ScreenManager.AddScreen(new TitleScreen());
        }
    }
}
