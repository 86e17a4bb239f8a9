/*
 * Splash screen that shows a full-window image for a fixed time and then replaces itself with a
 * PressStartScreen. Update subtracts elapsed seconds from timeToNextScreen. When the value reaches
 * zero, the screen exits, disposes its background and adds the next screen.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;

namespace Avalon{
    class StartScreen : MenuScreen{
        public float timeToNextScreen = 3.0f;
        public StartScreen() : 
                base() {
                    //do nothing                 
                }

        public override void LoadContent() {
            ContentManager content = ScreenManager.Game.Content;
            BackgroundTexture = content.Load<Texture2D>("StartScreen/Start Screen");
            base.LoadContent();
        }

        ~StartScreen() {
        }

        public override void Draw(GameTime gameTime) {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;

            spriteBatch.Begin();
            
            // Draw background
            if (BackgroundTexture != null) {
                // The null check keeps Draw from failing if it runs before LoadContent has set the
                // background.
                spriteBatch.Draw(BackgroundTexture,
                    new Rectangle(0, 0,
                                  Game1.w_width,
                                  Game1.w_height),
                    Color.White);
            }
            spriteBatch.End();
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen) {
	        base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
	        // Starting from 3.0 at 60 updates a second, the countdown reaches zero after about 180
	        // updates.
	        timeToNextScreen -= (float)gameTime.ElapsedGameTime.TotalSeconds;
	        if (timeToNextScreen <= 0) {
		        ExitScreen();
		        BackgroundTexture.Dispose();
		        ScreenManager.AddScreen(new PressStartScreen());
	        }
        }

        /// <summary>
        /// Selecting a menu entry does nothing here, so only the timer moves this screen on.
        /// </summary>
        protected override void OnSelectEntry(int entryIndex) {/*empty*/}

    }

}
