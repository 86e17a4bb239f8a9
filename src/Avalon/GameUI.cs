/*
 * Draws and animates the in-game heads-up display: a backing panel, health, reserve-health and
 * mana bars, a crystal icon, four knight buttons, score, mana, special-move and multiplier text, a
 * countdown in normal mode and a panel in tutorial modes. Initialize takes the starting health
 * value, LoadContent loads textures and fixes positions and scale, Update derives per-frame state
 * from Game1.pc, and Draw renders that state. Update decides which knight images are visible,
 * shakes the layout when health changes while Game1.pc.isInvincibility is true, pulses a red
 * overlay below a health threshold and sets the bar widths. Draw only reads the fields Update
 * writes, apart from the countdown value it computes itself.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Avalon
{
    /// <summary>
    /// Hooked into the game's component updates through the GameComponent base, but drawing happens
    /// only when Draw(GameTime) is called explicitly, because the class is not a
    /// DrawableGameComponent.
    /// </summary>
    public class GameUI : Microsoft.Xna.Framework.GameComponent
    {
        public Cue cue;
        public Cue lowCue;

        /// <summary>
        /// Each "Position" field is where its sprite is drawn this frame, and its
        /// "OriginalPosition" partner is the rest spot it returns to. The shake in Update moves the
        /// first, and the reset copies the second back over it. The health and reserve bars share
        /// healthBarOriginalPosition.
        /// </summary>
        public Vector2 healthBarPosition;
        public Vector2 healthBarReducedPosition;
        public Vector2 healthBarOriginalPosition;
        public Vector2 manaBarPosition;
        public Vector2 manaBarOriginalPosition;
        public Vector2 crystalPosition;
        public Vector2 crystalOriginalPosition;
        public Vector2 backgroundPosition;
        public Vector2 greenPosition;
        public Vector2 greenOriginalPosition;
        public Vector2 yellowPosition;
        public Vector2 yellowOriginalPosition;
        public Vector2 redPosition;
        public Vector2 redOriginalPosition;
        public Vector2 bluePosition;
        public Vector2 blueOriginalPosition;
        public Vector2 greenPosition2;
        public Vector2 greenOriginalPosition2;
        public Vector2 yellowPosition2;
        public Vector2 yellowOriginalPosition2;
        public Vector2 redPosition2;
        public Vector2 redOriginalPosition2;
        public Vector2 bluePosition2;
        public Vector2 blueOriginalPosition2;

        /// <summary>
        /// The tutorial panel never shakes, so it has no rest-position partner, and it is drawn at
        /// tutorialScale rather than at the screen-derived scale.
        /// </summary>
        public Vector2 tutorialBarPosition;

        public float tutorialScale = 1.2f;

        /// <summary>
        /// All of these are source rectangles into their textures. A bar is shortened by narrowing
        /// its Width, which crops the texture from the right and leaves the left edge fixed.
        /// </summary>
        public Rectangle backgroundRectangle;
        public Rectangle backgroundRedRectangle;
        public Rectangle healthBarLengthRectangle;
        public Rectangle healthBarReducedLengthRectangle;
        public Rectangle manaBarLengthRectangle;
        public Rectangle crystalLengthRectangle;
        public Rectangle greenLengthRectangle;
        public Rectangle yellowLengthRectangle;
        public Rectangle redLengthRectangle;
        public Rectangle blueLengthRectangle;
        public Rectangle greenLengthRectangle2;
        public Rectangle yellowLengthRectangle2;
        public Rectangle redLengthRectangle2;
        public Rectangle blueLengthRectangle2;

        public Rectangle tutorialBarRectangle;

        public Texture2D backgroundTexture;
        public Texture2D backgroundRedTexture;
        public Texture2D healthBarTexture;
        public Texture2D healthBarReducedTexture;
        public Texture2D manaBarTexture;
        public Texture2D crystalTexture;
        public Texture2D greenTexture;
        public Texture2D yellowTexture;
        public Texture2D redTexture;
        public Texture2D blueTexture;
        public Texture2D greenTexture2;
        public Texture2D yellowTexture2;
        public Texture2D redTexture2;
        public Texture2D blueTexture2;

        public Texture2D tutorialBarTexture;

        /// <summary>
        /// Alternate "locked" images for the yellow, red and blue buttons. Draw chooses them in
        /// place of the plain textures depending on the game mode and multiplier.
        /// </summary>
        public Texture2D yellowTexture3;
        public Texture2D redTexture3;
        public Texture2D blueTexture3;

        /// <summary>
        /// Draw renders nothing while this is false. Update runs whatever its value is.
        /// </summary>
        public bool active = false;

        /// <summary>
        /// Screen-width factor set in LoadContent and applied to every HUD sprite except the
        /// tutorial panel.
        /// </summary>
        public float scale;        

        /// <summary>
        /// Shake state. uiRotateBool starts a shake, uiRotateTime counts it down from
        /// uiRotateTimeInit seconds, and uiRotateSign picks the direction of the next 2-pixel step.
        /// </summary>
        public float uiRotateCurr = 0;
        public float uiRotateMin = -0.04f;
        public float uiRotateMax = 0.04f;
        public float uiRotateInc = 0.02f;
        public float uiRotateTime;
        public float uiRotateTimeInit = 1.0f;
        public bool uiRotateBool = false;
        public string uiRotateSign = "+";

        /// <summary>
        /// Health values from the previous and current Update. A shake starts only on a frame where
        /// they differ.
        /// </summary>
        public float prevHp = 0;
        public float currHp = 0;

        /// <summary>
        /// Alpha of the red backing overlay. It stays at 0 while health is fine and bounces between
        /// uiRedMin and uiRedMax in uiRedInc steps while health is low.
        /// </summary>
        public float uiRedMin = 0.5f;
        public float uiRedMax = 1.0f;
        public float uiRedInc = 0.02f;
        public float uiRedCurr = 0;
        public string uiRedSign = "+";

        public String uiCurrKey = "A";
        public String uiPrevKey = "A";

        public int uiGreenDepth = -4;
        public int uiYellowDepth = -3;
        public int uiBlueDepth = -2;
        public int uiRedDepth = -1;



        /// <summary>
        /// Alpha values for the four unselected button images. Update sets the selected knight's
        /// value to 0 and the others to 1. uiBlueButtonCurr starts at 0, so the blue image stays
        /// invisible until the first Update.
        /// </summary>
        public float uiGreenButtonCurr = 1.0f;
        public float uiYellowButtonCurr = 1.0f;
        public float uiRedButtonCurr = 1.0f;
        public float uiBlueButtonCurr;

        /// <summary>
        /// Alpha values for the four selected button images, the complement of the set above. Only
        /// the current knight's selected image is opaque, so each button shows exactly one of its
        /// two images.
        /// </summary>
        public float uiBlueButtonCurr2 = 1.0f;
        public float uiGreenButtonCurr2 = 0f;
        public float uiYellowButtonCurr2 = 0f;
        public float uiRedButtonCurr2 = 0f;

        /// <summary>
        /// Whole seconds left, refreshed by Draw only in normal mode. The same value decides
        /// whether the countdown is drawn in red.
        /// </summary>
        public int intCountdownTimer;

        public GameUI(Game game)
            : base(game)
        {
        }

        ~GameUI()
        {

        }
        
        /// <summary>
        /// Reads Game1.pc.currHealth, so Game1.pc must exist before this component is initialized.
        /// </summary>
        public override void Initialize()
        {    
            // Starting both values equal stops the first Update from seeing a health change and
            // shaking the HUD straight away.
            prevHp = Game1.pc.currHealth;
            currHp = Game1.pc.currHealth;
            
            uiRotateTime = uiRotateTimeInit;

            // LoadContent assigns these same positions again, except that the crystal's X becomes
            // 145 instead of 155. Whichever of the two methods runs last decides the crystal's
            // rest spot.
            healthBarOriginalPosition = new Vector2(156f, 107f);
            manaBarOriginalPosition = new Vector2(156f, 133f);
            crystalOriginalPosition = new Vector2(155f, 160f);
            backgroundPosition = new Vector2(50f, 40f);
            greenOriginalPosition = new Vector2(81f, 105f);
            yellowOriginalPosition = new Vector2(75f,42f);
            redOriginalPosition = new Vector2(108f, 68f);
            blueOriginalPosition = new Vector2(43f, 77f);
            greenOriginalPosition2 = new Vector2(79f, 93f);
            yellowOriginalPosition2 = new Vector2(70f, 42f);
            redOriginalPosition2 = new Vector2(98f, 71f);
            blueOriginalPosition2 = new Vector2(43f, 70f);

            tutorialBarPosition = new Vector2(20f, 570f);


            base.Initialize();
        }

        /// <summary>
        /// Must run before Update or Draw: Update reads healthBarTexture.Width and
        /// manaBarTexture.Width, and Draw uses every texture loaded here. It also copies each rest
        /// position into its live position, so it repositions the HUD if called again.
        /// </summary>
        public void LoadContent()
        {
            healthBarOriginalPosition = new Vector2(156f, 107f);
            manaBarOriginalPosition = new Vector2(156f, 133f);
            crystalOriginalPosition = new Vector2(145f, 160f);
            backgroundPosition = new Vector2(50f, 40f);
            greenOriginalPosition = new Vector2(81f, 105f);
            yellowOriginalPosition = new Vector2(75f,42f);
            redOriginalPosition = new Vector2(108f, 68f);
            blueOriginalPosition = new Vector2(43f, 77f);
            greenOriginalPosition2 = new Vector2(79f, 93f);
            yellowOriginalPosition2 = new Vector2(70f, 42f);
            redOriginalPosition2 = new Vector2(98f, 71f);
            blueOriginalPosition2 = new Vector2(43f, 70f);

            tutorialBarPosition = new Vector2(20f, 570f);
            

            // Each source rectangle below starts at the full size of its texture. Update later
            // narrows the bar rectangles, and the others stay full size.
            backgroundTexture = Game.Content.Load<Texture2D>("UITextures\\Normal\\GUI_backing");
            backgroundRectangle = new Rectangle(0, 0, backgroundTexture.Width, backgroundTexture.Height);

            int centerX = Game.GraphicsDevice.PresentationParameters.BackBufferWidth / 2;
            int centerY = Game.GraphicsDevice.PresentationParameters.BackBufferHeight / 2;
            // Scale grows in proportion to back-buffer width, with 0.75 at a width of 1024. For
            // example, a 1280-pixel back buffer gives 1280 / 1024 * 0.75 = 0.9375.
            scale = Game.GraphicsDevice.PresentationParameters.BackBufferWidth / 1024f * 0.75f;

            backgroundRedTexture = Game.Content.Load<Texture2D>("UITextures\\Normal\\GUI_backing_red");
            backgroundRedRectangle = new Rectangle(0, 0, backgroundRedTexture.Width, backgroundRedTexture.Height);

            healthBarTexture = Game.Content.Load<Texture2D>("UITextures\\Normal\\Life_bar");
            healthBarPosition = healthBarOriginalPosition;
            healthBarLengthRectangle = new Rectangle(0, 0, healthBarTexture.Width, healthBarTexture.Height);

            healthBarReducedTexture = Game.Content.Load<Texture2D>("UITextures\\Normal\\Life_reserve_bar");
            healthBarReducedPosition = healthBarOriginalPosition;
            healthBarReducedLengthRectangle = new Rectangle(0, 0, healthBarReducedTexture.Width, healthBarReducedTexture.Height);

            manaBarTexture = Game.Content.Load<Texture2D>("UITextures\\Normal\\Mana_bar");
            manaBarPosition = manaBarOriginalPosition;
            manaBarLengthRectangle = new Rectangle(0, 0, manaBarTexture.Width, manaBarTexture.Height);
            // Zero width keeps the mana bar invisible until the first Update sizes it from the
            // current mana.
            manaBarLengthRectangle.Width = 0;

            crystalTexture = Game.Content.Load<Texture2D>("UITextures\\Normal\\Crystal_Icon");
            crystalPosition = crystalOriginalPosition;
            crystalLengthRectangle = new Rectangle(0, 0, crystalTexture.Width, crystalTexture.Height);

            greenTexture = Game.Content.Load<Texture2D>("UITextures\\Normal\\Kay_unselect");
            greenPosition = greenOriginalPosition;
            greenLengthRectangle = new Rectangle(0, 0, greenTexture.Width, greenTexture.Height);

            yellowTexture = Game.Content.Load<Texture2D>("UITextures\\Normal\\Merlin_unselect");
            yellowPosition = yellowOriginalPosition;
            yellowLengthRectangle = new Rectangle(0, 0, yellowTexture.Width, yellowTexture.Height);

            redTexture = Game.Content.Load<Texture2D>("UITextures\\Normal\\Guineve_unselect");
            redPosition = redOriginalPosition;
            redLengthRectangle = new Rectangle(0, 0, redTexture.Width, redTexture.Height);

            blueTexture = Game.Content.Load<Texture2D>("UITextures\\Normal\\Lancelot_unselect");
            bluePosition = blueOriginalPosition;
            blueLengthRectangle = new Rectangle(0, 0, blueTexture.Width, blueTexture.Height);

            greenTexture2 = Game.Content.Load<Texture2D>("UITextures\\Normal\\Kay_selected");
            greenPosition2 = greenOriginalPosition2;
            greenLengthRectangle2 = new Rectangle(0, 0, greenTexture2.Width, greenTexture2.Height);

            yellowTexture2 = Game.Content.Load<Texture2D>("UITextures\\Normal\\Merlin_selected");
            yellowPosition2 = yellowOriginalPosition2;
            yellowLengthRectangle2 = new Rectangle(0, 0, yellowTexture2.Width, yellowTexture2.Height);

            redTexture2 = Game.Content.Load<Texture2D>("UITextures\\Normal\\Guineve_selected");
            redPosition2 = redOriginalPosition2;
            redLengthRectangle2 = new Rectangle(0, 0, redTexture2.Width, redTexture2.Height);

            blueTexture2 = Game.Content.Load<Texture2D>("UITextures\\Normal\\Lancelot_selected");
            bluePosition2 = blueOriginalPosition2;
            blueLengthRectangle2 = new Rectangle(0, 0, blueTexture2.Width, blueTexture2.Height);

            // The locked images reuse the rectangles sized from the plain yellow, red and blue
            // textures. If a locked image differs in size from its plain one, it is cropped or
            // padded to those bounds.
            yellowTexture3 = Game.Content.Load<Texture2D>("UITextures\\Normal\\Merlin_locked");
            yellowPosition = yellowOriginalPosition;
            yellowLengthRectangle = new Rectangle(0, 0, yellowTexture.Width, yellowTexture.Height);

            redTexture3 = Game.Content.Load<Texture2D>("UITextures\\Normal\\Guineve_locked");
            redPosition = redOriginalPosition;
            redLengthRectangle = new Rectangle(0, 0, redTexture.Width, redTexture.Height);

            blueTexture3 = Game.Content.Load<Texture2D>("UITextures\\Normal\\Lancelot_locked");
            bluePosition = blueOriginalPosition;
            blueLengthRectangle = new Rectangle(0, 0, blueTexture.Width, blueTexture.Height);

            // The tutorial panel's source rectangle keeps its full texture size, and no code here
            // changes it.
            tutorialBarTexture = Game.Content.Load<Texture2D>("UITextures\\vinebox_01");
            tutorialBarRectangle = new Rectangle(0, 0, tutorialBarTexture.Width, tutorialBarTexture.Height);

            // Looks up the cue named "lowtime" from AudioManager and stores it in lowCue.
            lowCue = AudioManager.GetCue("lowtime");
        }

        /// <summary>
        /// Builds its text from Game1.pc and Game1.enemyMgr at the moment of the call, so the
        /// values are as fresh as the last change to those objects. Sprite positions, alphas and
        /// bar widths come from the most recent Update.
        /// </summary>
        public void Draw(GameTime gameTime)
        {           
            string score = string.Format("Score {0}", Game1.pc.currScore);
            string highScore = string.Format("High Score: {0}", Game1.pc.currHighScore);
            string mana = string.Format("{0}", Game1.pc.currMana);
            string specialMoves = string.Format("{0}", Game1.pc.specialMoves);
            string multiplier = string.Format("x{0}", Game1.pc.multiplier);

            string nextMul = string.Format("Next: {0}", Game1.pc.multiplierLimit - Game1.pc.multiplierChains);
            string mulLimit = string.Format("MultiplierLimit: {0}", Game1.pc.multiplierLimit);

            string killCtr = string.Format("KillCounter: {0}", Game1.pc.killCounter);
            string enemyCount = string.Format("Enemy Counter: {0}", Game1.enemyMgr.inGameEnemiesCount);

            string intCountdown = "";

            // The countdown is computed only in normal mode, and the Time label and digits are
            // drawn only in that mode.
            if (Game1.gametype == _GAMETYPE_.GAME_MODE_NORMAL)
            {
                // The cast to int drops the fraction, so a timer at 12.9 shows as 12.
                intCountdownTimer = (int)Game1.countdownTimer;

                // A negative timer is clamped so the display stops at 0 and never shows a minus
                // sign.
                if (intCountdownTimer <= 0)
                {
                    intCountdownTimer = 0;
                }

                intCountdown = String.Format("{0}", intCountdownTimer);
            }

            if (active == true)
            {
                // SpriteBatch.Begin() with no arguments draws sprites in call order, so each later
                // Draw call paints over earlier ones at every shared pixel. The order of the calls
                // below is the layering.
                Game1.spriteBatch.Begin();
                Game1.spriteBatch.Draw(backgroundTexture, backgroundPosition, backgroundRectangle, Color.White, 0f, Vector2.Zero, scale, SpriteEffects.None, 0);

                // The red overlay shares the backing's position and scale, and its alpha is
                // uiRedCurr, so at 0 it adds nothing and it shows only while the low-health pulse
                // runs.
                Game1.spriteBatch.Draw(backgroundRedTexture, backgroundPosition, backgroundRedRectangle, new Color(Color.White, uiRedCurr), 0f, Vector2.Zero, scale, SpriteEffects.None, 0);

                // The score text is placed at a fixed pixel spot, unaffected by scale or the
                // shake.
                Game1.spriteBatch.DrawString(Game1.spriteFontImpact, score, new Vector2(180, 75), Color.Orange);

                // The reserve bar is drawn first so the current-health bar covers its left part.
                // Only the section between current health and the reserve width shows through.
                Game1.spriteBatch.Draw(healthBarReducedTexture, healthBarReducedPosition, healthBarReducedLengthRectangle, Color.White, 0f, Vector2.Zero, scale, SpriteEffects.None, 0);
                Game1.spriteBatch.Draw(healthBarTexture, healthBarPosition, healthBarLengthRectangle, Color.White, 0f, Vector2.Zero, scale, SpriteEffects.None, 0);
                Game1.spriteBatch.Draw(manaBarTexture, manaBarPosition, manaBarLengthRectangle, Color.White, 0f, Vector2.Zero, scale, SpriteEffects.None, 0);
                Game1.spriteBatch.Draw(crystalTexture, crystalPosition, crystalLengthRectangle, Color.White, 0f, Vector2.Zero, scale, SpriteEffects.None, 0);

                // Unselected green image, faded by uiGreenButtonCurr. It is drawn in every mode,
                // unlike the yellow, red and blue images below, which depend on the mode.
                Game1.spriteBatch.Draw(greenTexture, greenPosition, greenLengthRectangle, new Color(Color.White,uiGreenButtonCurr), 0f, Vector2.Zero, scale, SpriteEffects.None, 0);
                // In normal mode the yellow, red and blue buttons always use their locked images.
                if (Game1.gametype == _GAMETYPE_.GAME_MODE_NORMAL)
                {
                    Game1.spriteBatch.Draw(yellowTexture3, yellowPosition, yellowLengthRectangle, new Color(Color.White, uiYellowButtonCurr), 0f, Vector2.Zero, scale, SpriteEffects.None, 0);
                    Game1.spriteBatch.Draw(redTexture3, redPosition, redLengthRectangle, new Color(Color.White, uiRedButtonCurr), 0f, Vector2.Zero, scale, SpriteEffects.None, 0);
                    Game1.spriteBatch.Draw(blueTexture3, bluePosition, blueLengthRectangle, new Color(Color.White, uiBlueButtonCurr), 0f, Vector2.Zero, scale, SpriteEffects.None, 0);
                }
                else if (Game1.gametype == _GAMETYPE_.GAME_MODE_MIDDLE)
                {
                    // In middle mode the multiplier unlocks buttons one at a time. Below 5, all
                    // three show as locked.
                    if (Game1.pc.multiplier < 5)
                    {
                        Game1.spriteBatch.Draw(yellowTexture3, yellowPosition, yellowLengthRectangle, new Color(Color.White, uiYellowButtonCurr), 0f, Vector2.Zero, scale, SpriteEffects.None, 0);
                        Game1.spriteBatch.Draw(redTexture3, redPosition, redLengthRectangle, new Color(Color.White, uiRedButtonCurr), 0f, Vector2.Zero, scale, SpriteEffects.None, 0);
                        Game1.spriteBatch.Draw(blueTexture3, bluePosition, blueLengthRectangle, new Color(Color.White, uiBlueButtonCurr), 0f, Vector2.Zero, scale, SpriteEffects.None, 0);
                    }
                    else if (Game1.pc.multiplier < 10)
                    {
                        // A multiplier from 5 to 9 shows blue unlocked, with yellow and red still
                        // locked.
                        Game1.spriteBatch.Draw(yellowTexture3, yellowPosition, yellowLengthRectangle, new Color(Color.White, uiYellowButtonCurr), 0f, Vector2.Zero, scale, SpriteEffects.None, 0);
                        Game1.spriteBatch.Draw(redTexture3, redPosition, redLengthRectangle, new Color(Color.White, uiRedButtonCurr), 0f, Vector2.Zero, scale, SpriteEffects.None, 0);
                        Game1.spriteBatch.Draw(blueTexture, bluePosition, blueLengthRectangle, new Color(Color.White, uiBlueButtonCurr), 0f, Vector2.Zero, scale, SpriteEffects.None, 0);
                    }
                    else if (Game1.pc.multiplier < 15)
                    {
                        // A multiplier from 10 to 14 shows red and blue unlocked, with yellow
                        // still locked.
                        Game1.spriteBatch.Draw(yellowTexture3, yellowPosition, yellowLengthRectangle, new Color(Color.White, uiYellowButtonCurr), 0f, Vector2.Zero, scale, SpriteEffects.None, 0);
                        Game1.spriteBatch.Draw(redTexture, redPosition, redLengthRectangle, new Color(Color.White, uiRedButtonCurr), 0f, Vector2.Zero, scale, SpriteEffects.None, 0);
                        Game1.spriteBatch.Draw(blueTexture, bluePosition, blueLengthRectangle, new Color(Color.White, uiBlueButtonCurr), 0f, Vector2.Zero, scale, SpriteEffects.None, 0);
                    }
                    else                    {
                        // A multiplier of 15 or more shows all three unlocked.
                        Game1.spriteBatch.Draw(yellowTexture, yellowPosition, yellowLengthRectangle, new Color(Color.White, uiYellowButtonCurr), 0f, Vector2.Zero, scale, SpriteEffects.None, 0);
                        Game1.spriteBatch.Draw(redTexture, redPosition, redLengthRectangle, new Color(Color.White, uiRedButtonCurr), 0f, Vector2.Zero, scale, SpriteEffects.None, 0);
                        Game1.spriteBatch.Draw(blueTexture, bluePosition, blueLengthRectangle, new Color(Color.White, uiBlueButtonCurr), 0f, Vector2.Zero, scale, SpriteEffects.None, 0);
                    }
                }
                else
                {
                    // Any other mode, including the tutorial modes, shows all three buttons
                    // unlocked.
                    Game1.spriteBatch.Draw(yellowTexture, yellowPosition, yellowLengthRectangle, new Color(Color.White, uiYellowButtonCurr), 0f, Vector2.Zero, scale, SpriteEffects.None, 0);
                    Game1.spriteBatch.Draw(redTexture, redPosition, redLengthRectangle, new Color(Color.White, uiRedButtonCurr), 0f, Vector2.Zero, scale, SpriteEffects.None, 0);
                    Game1.spriteBatch.Draw(blueTexture, bluePosition, blueLengthRectangle, new Color(Color.White, uiBlueButtonCurr), 0f, Vector2.Zero, scale, SpriteEffects.None, 0);
                }
                
                // The selected images are drawn after the unselected ones, so the opaque selected
                // image sits on top wherever the two overlap.
                Game1.spriteBatch.Draw(greenTexture2, greenPosition2, greenLengthRectangle2, new Color(Color.White, uiGreenButtonCurr2), 0f, Vector2.Zero, scale, SpriteEffects.None, 0);
                Game1.spriteBatch.Draw(yellowTexture2, yellowPosition2, yellowLengthRectangle2, new Color(Color.White, uiYellowButtonCurr2), 0f, Vector2.Zero, scale, SpriteEffects.None, 0);
                Game1.spriteBatch.Draw(redTexture2, redPosition2, redLengthRectangle2, new Color(Color.White, uiRedButtonCurr2), 0f, Vector2.Zero, scale, SpriteEffects.None, 0);
                Game1.spriteBatch.Draw(blueTexture2, bluePosition2, blueLengthRectangle2, new Color(Color.White, uiBlueButtonCurr2), 0f, Vector2.Zero, scale, SpriteEffects.None, 0);

                if (Game1.gametype == _GAMETYPE_.GAME_MODE_NORMAL)
                {
                    Game1.spriteBatch.DrawString(Game1.spriteFontImpact, "Time", new Vector2(900, 25), Color.White);
                    // At 30 seconds or less the countdown turns red. For example, a timer at 30.7
                    // truncates to 30 and is already red.
                    if (intCountdownTimer <= 30)
                    {
                        Game1.spriteBatch.DrawString(Game1.spriteFontImpact, intCountdown, new Vector2(900, 50), Color.Red);
                    }
                    else
                    {
                        Game1.spriteBatch.DrawString(Game1.spriteFontImpact, intCountdown, new Vector2(900, 50), Color.White);
                    }
                }

                Game1.spriteBatch.DrawString(Game1.spriteFontBauhaus93, mana, new Vector2(175, 160), Color.White);
                Game1.spriteBatch.DrawString(Game1.spriteFontImpact, specialMoves, new Vector2(400, 140), Color.LightSkyBlue);

                // Multipliers of 10 or more get two digits, so the text starts 5 pixels further
                // left.
                if (Game1.pc.multiplier >= 10)
                {
                    Game1.spriteBatch.DrawString(Game1.spriteFontBauhaus93, multiplier, new Vector2(385, 75), Color.Yellow);
                }
                else
                {
                    Game1.spriteBatch.DrawString(Game1.spriteFontBauhaus93, multiplier, new Vector2(390, 75), Color.Yellow);
                }
               
                // The tutorial panel is drawn last, over everything else, and only in the sixteen
                // tutorial modes. Every other mode falls through the switch and draws nothing
                // here.
                switch (Game1.gametype)
                {
                    case _GAMETYPE_.TUTORIAL_MODE_1:
                    case _GAMETYPE_.TUTORIAL_MODE_2:
                    case _GAMETYPE_.TUTORIAL_MODE_3:
                    case _GAMETYPE_.TUTORIAL_MODE_4:
                    case _GAMETYPE_.TUTORIAL_MODE_5:
                    case _GAMETYPE_.TUTORIAL_MODE_6:
                    case _GAMETYPE_.TUTORIAL_MODE_7:
                    case _GAMETYPE_.TUTORIAL_MODE_8:
                    case _GAMETYPE_.TUTORIAL_MODE_9:
                    case _GAMETYPE_.TUTORIAL_MODE_10:
                    case _GAMETYPE_.TUTORIAL_MODE_11:
                    case _GAMETYPE_.TUTORIAL_MODE_12:
                    case _GAMETYPE_.TUTORIAL_MODE_13:
                    case _GAMETYPE_.TUTORIAL_MODE_14:
                    case _GAMETYPE_.TUTORIAL_MODE_15:
                    case _GAMETYPE_.TUTORIAL_MODE_16:
                        Game1.spriteBatch.Draw(tutorialBarTexture, tutorialBarPosition, tutorialBarRectangle, Color.White, 0f, Vector2.Zero, tutorialScale, SpriteEffects.None, 0);
                        break;
                }


                Game1.spriteBatch.End();
            
                // SpriteBatch changes device render states during drawing, so this call runs right
                // after End, before any 3D drawing that follows.
                Game1.resetRenderstateFor3D();
            }


        }

        /// <summary>
        /// Runs once per frame. It copies the knight selection into alphas, runs the shake and the
        /// red pulse, and then sizes the bars for Draw.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            // Each knight maps to one button colour: DEFENCE is green, FLAME red, TELEPORT yellow
            // and TURRET blue. Its unselected alpha goes to 0 and its selected alpha to 1. Any
            // other value leaves the alphas from the last matching frame.
            switch (Game1.pc.currKnight)
            {
                case KNIGHT.DEFENCE:
                    uiCurrKey = "A";
                    uiGreenButtonCurr = 0;
                    uiYellowButtonCurr = 1;
                    uiRedButtonCurr = 1;
                    uiBlueButtonCurr = 1;

                    uiGreenButtonCurr2 = 1;
                    uiYellowButtonCurr2 = 0;
                    uiRedButtonCurr2 = 0;
                    uiBlueButtonCurr2 = 0;
                    break;
                case KNIGHT.FLAME:
                    uiCurrKey = "B";
                    uiGreenButtonCurr = 1;
                    uiYellowButtonCurr = 1;
                    uiRedButtonCurr = 0;
                    uiBlueButtonCurr = 1;

                    uiGreenButtonCurr2 = 0;
                    uiYellowButtonCurr2 = 0;
                    uiRedButtonCurr2 = 1;
                    uiBlueButtonCurr2 = 0;
                    break;
                case KNIGHT.TELEPORT:
                    uiCurrKey = "Y";
                    uiGreenButtonCurr = 1;
                    uiYellowButtonCurr = 0;
                    uiRedButtonCurr = 1;
                    uiBlueButtonCurr = 1;

                    uiGreenButtonCurr2 = 0;
                    uiYellowButtonCurr2 = 1;
                    uiRedButtonCurr2 = 0;
                    uiBlueButtonCurr2 = 0;
                    break;
                case KNIGHT.TURRET:
                    uiCurrKey = "X";
                    uiGreenButtonCurr = 1;
                    uiYellowButtonCurr = 1;
                    uiRedButtonCurr = 1;
                    uiBlueButtonCurr = 0;

                    uiGreenButtonCurr2 = 0;
                    uiYellowButtonCurr2 = 0;
                    uiRedButtonCurr2 = 0;
                    uiBlueButtonCurr2 = 1;
                    break;
            }

            currHp = Game1.pc.currHealth;
            // A shake starts only when health changed since the last frame, no shake is already
            // running and Game1.pc.isInvincibility is true. A change while it is false does not
            // shake the HUD.
            if (currHp != prevHp && uiRotateBool == false && Game1.pc.isInvincibility == true)
            {
                uiRotateBool = true;
            }
            // Stored every frame, so a later shake needs a new change, not a difference left over
            // from an earlier frame.
            prevHp = currHp;

            // While shaking, the live positions are moved step by step rather than recomputed from
            // their rest spots, so they stay offset from the rest layout until the reset below.
            if (uiRotateBool == true)
            {
                // Steps alternate each frame: (+2, -2) and then (-2, +2). The HUD flips between
                // its rest spot and a point 2 pixels right and 2 up. The sign is not reset when a
                // shake ends, so the next shake may begin with the opposite step.
                if (uiRotateSign.Equals("+") == true)
                {
                    healthBarPosition.X = healthBarPosition.X + 2;
                    healthBarReducedPosition.X = healthBarReducedPosition.X + 2;
                    manaBarPosition.X = manaBarPosition.X + 2;
                    backgroundPosition.X = backgroundPosition.X + 2;
                    crystalPosition.X = crystalPosition.X + 2;
                    greenPosition.X = greenPosition.X + 2;
                    yellowPosition.X = yellowPosition.X + 2;
                    redPosition.X = redPosition.X + 2;
                    bluePosition.X = bluePosition.X + 2;
                    greenPosition2.X = greenPosition2.X + 2;
                    yellowPosition2.X = yellowPosition2.X + 2;
                    redPosition2.X = redPosition2.X + 2;
                    bluePosition2.X = bluePosition2.X + 2;
                    healthBarPosition.Y = healthBarPosition.Y - 2;
                    healthBarReducedPosition.Y = healthBarReducedPosition.Y - 2;
                    manaBarPosition.Y = manaBarPosition.Y - 2;
                    backgroundPosition.Y = backgroundPosition.Y - 2;
                    crystalPosition.Y = crystalPosition.Y - 2;
                    greenPosition.Y = greenPosition.Y - 2;
                    yellowPosition.Y = yellowPosition.Y - 2;
                    redPosition.Y = redPosition.Y - 2;
                    bluePosition.Y = bluePosition.Y - 2;
                    greenPosition2.Y = greenPosition2.Y - 2;
                    yellowPosition2.Y = yellowPosition2.Y - 2;
                    redPosition2.Y = redPosition2.Y - 2;
                    bluePosition2.Y = bluePosition2.Y - 2;
                    uiRotateSign = "-";
                }
                else
                {
                    healthBarPosition.X = healthBarPosition.X - 2;
                    healthBarReducedPosition.X = healthBarReducedPosition.X - 2;
                    manaBarPosition.X = manaBarPosition.X - 2;
                    backgroundPosition.X = backgroundPosition.X - 2;
                    crystalPosition.X = crystalPosition.X - 2;
                    greenPosition.X = greenPosition.X - 2;
                    yellowPosition.X = yellowPosition.X - 2;
                    redPosition.X = redPosition.X - 2;
                    bluePosition.X = bluePosition.X - 2;
                    greenPosition2.X = greenPosition2.X - 2;
                    yellowPosition2.X = yellowPosition2.X - 2;
                    redPosition2.X = redPosition2.X - 2;
                    bluePosition2.X = bluePosition2.X - 2;
                    healthBarPosition.Y = healthBarPosition.Y + 2;
                    healthBarReducedPosition.Y = healthBarReducedPosition.Y + 2;
                    manaBarPosition.Y = manaBarPosition.Y + 2;
                    backgroundPosition.Y = backgroundPosition.Y + 2;
                    crystalPosition.Y = crystalPosition.Y + 2;
                    greenPosition.Y = greenPosition.Y + 2;
                    yellowPosition.Y = yellowPosition.Y + 2;
                    redPosition.Y = redPosition.Y + 2;
                    bluePosition.Y = bluePosition.Y + 2;
                    greenPosition2.Y = greenPosition2.Y + 2;
                    yellowPosition2.Y = yellowPosition2.Y + 2;
                    redPosition2.Y = redPosition2.Y + 2;
                    bluePosition2.Y = bluePosition2.Y + 2;
                    uiRotateSign = "+";
                }
                // The timer counts game time, not frames, so a 1-second shake lasts about 60
                // frames at 60 fps and fewer at lower frame rates.
                uiRotateTime = uiRotateTime - (float)gameTime.ElapsedGameTime.TotalSeconds;
                // When time runs out, the shake stops and every shaken sprite snaps back to its
                // rest position, whatever step it was on. The timer is refilled for the next
                // shake.
                if (uiRotateTime <= 0)
                {
                    uiRotateTime = uiRotateTimeInit;
                    uiRotateBool = false;
                    healthBarPosition = healthBarOriginalPosition;
                    healthBarReducedPosition = healthBarOriginalPosition;
                    manaBarPosition = manaBarOriginalPosition;
                    // The backing's rest spot is written as a literal here and in the else branch
                    // below, rather than read from a field. If its position in LoadContent
                    // changes, both literals must change with it.
                    backgroundPosition = new Vector2(50f, 40f);
                    crystalPosition = crystalOriginalPosition;
                    greenPosition = greenOriginalPosition;
                    yellowPosition = yellowOriginalPosition;
                    redPosition = redOriginalPosition;
                    bluePosition = blueOriginalPosition;
                    greenPosition2 = greenOriginalPosition2;
                    yellowPosition2 = yellowOriginalPosition2;
                    redPosition2 = redOriginalPosition2;
                    bluePosition2 = blueOriginalPosition2;
                }
            }
            else
            {
                // With no shake running, every shaken sprite is pinned to its rest position each
                // frame.
                healthBarPosition = healthBarOriginalPosition;
                healthBarReducedPosition = healthBarOriginalPosition;
                manaBarPosition = manaBarOriginalPosition;
                backgroundPosition = new Vector2(50f, 40f);
                crystalPosition = crystalOriginalPosition;

                greenPosition = greenOriginalPosition;
                yellowPosition = yellowOriginalPosition;
                redPosition = redOriginalPosition;
                bluePosition = blueOriginalPosition;

                greenPosition2 = greenOriginalPosition2;
                yellowPosition2 = yellowOriginalPosition2;
                redPosition2 = redOriginalPosition2;
                bluePosition2 = blueOriginalPosition2;
            }

            // The pulse runs only while health is strictly below lowHealthWarningLevel. Health
            // exactly at that level counts as fine.
            if (Game1.pc.currHealth < Game1.pc.lowHealthWarningLevel)
            {
                if (uiRedSign.Equals("+") == true)
                {
                    // Rising from 0 by 0.02 takes about 50 frames to reach 1.0. The value is
                    // clamped there, and the fall to 0.5 then takes about 25 frames.
                    uiRedCurr = uiRedCurr + uiRedInc;
                    if (uiRedCurr >= uiRedMax)
                    {
                        uiRedCurr = uiRedMax;
                        uiRedSign = "-";
                    }
                }
                else
                {
                    // If low health returns while the sign is still "-", uiRedCurr drops from 0 to
                    // -0.02, which is at most uiRedMin. It clamps to 0.5 and flips to "+", so the
                    // overlay appears at half strength at once.
                    uiRedCurr = uiRedCurr - uiRedInc;
                    if (uiRedCurr <= uiRedMin)
                    {
                        uiRedCurr = uiRedMin;
                        uiRedSign = "+";
                    }
                }
            }
            else
            {
                // The alpha goes to 0 but the sign is kept, which is the case described above.
                uiRedCurr = 0f;
            }
            // The visible width is currHealth / maxHealth of the texture width. For example,
            // health 40 of 100 with a 200-pixel texture leaves 80 pixels visible. A zero maxHealth
            // is not handled here.
            healthBarLengthRectangle.Width = (int)(Game1.pc.currHealth / Game1.pc.maxHealth * healthBarTexture.Width);
            // The reserve bar is sized against healthBarTexture's width, not its own texture's, so
            // both bars use the same pixel scale.
            healthBarReducedLengthRectangle.Width = (int)(Game1.pc.reducedMaxHealth / Game1.pc.maxHealth * healthBarTexture.Width);
            // Both operands are cast to float so the division is not rounded down to an integer.
            // With mana 3, manaForSpecialCount 4 and a 160-pixel texture, the width is 120. Mana
            // above manaForSpecialCount makes the rectangle wider than the texture.
            manaBarLengthRectangle.Width = (int)((float)Game1.pc.currMana / ((float)Game1.pc.manaForSpecialCount) * manaBarTexture.Width);

            // uiPrevKey always equals uiCurrKey after this, so a comparison of the two within this
            // method would never show a change.
            uiPrevKey = uiCurrKey;
            base.Update(gameTime);
        }
    }
}
