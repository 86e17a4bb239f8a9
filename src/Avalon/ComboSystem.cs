/*
 * Tracks a kill combo and draws its count above the player. NewEnemyKilled raises the count and
 * restarts a millisecond timer. Update advances that timer. Once it reaches the limit from
 * Game1.currGameConstantsSetting, the combo ends, the expiry cue plays once, and the text shrinks
 * until hidden. HitByEnemy ends the combo at once by pinning the timer at its limit. Draw shows
 * the text only while the displayed count is above 1.
 */
using System;
using System.Security.Cryptography;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;

namespace Avalon
{
    public class ComboSystem : DrawableGameComponent
    {
        private int comboHitNum;
        private int comboHitCurrentTimer;
        private int constComboHitTimeLength;

        private bool startScaling;
        private float scalingFactor;

        /// <summary>
        /// This is the count shown on screen. It outlives the comboHitNum reset, so the number
        /// stays visible while it shrinks, and it is cleared when the shrink ends.
        /// </summary>
        private int comboHitNumToDraw;

        private Vector2 positionToDrawOnScreen;
        private Vector2 offSetPosition;

        /// <summary>
        /// Lets the expiry cue sound once per expiry. It is cleared when the cue plays and set
        /// again while the timer runs.
        /// </summary>
        bool playSound = true;
        public ComboSystem(Game game) : base(game)
        {
            initialise();
        }

        ~ComboSystem()
        {

        }

        public void initialise()
        {
            offSetPosition = new Vector2(120, 80);

            positionToDrawOnScreen = new Vector2(0, 0);
            comboHitNum = 0;
            comboHitNumToDraw = 0;
            comboHitCurrentTimer = 0;
            constComboHitTimeLength = Game1.currGameConstantsSetting.ConstComboHitTimeLength;
            startScaling = false;
            scalingFactor = 0.7f;
        }

        public override void Update(GameTime gameTime)
        {
            // Nothing is updated while the game over animation plays.
            if (Game1.pc.playGameOverAnimation)
            {
                return;
            }

            // Adds the milliseconds part of the frame time until the limit is reached.
            if (comboHitCurrentTimer < constComboHitTimeLength)
            {
                comboHitCurrentTimer += gameTime.ElapsedGameTime.Milliseconds;
                startScaling = false;
                scalingFactor = 0.7f;
                playSound = true;
            }
            else
            {
                if (playSound)
                {
                    Cue cue = AudioManager.GetCue("counterexpire");
                    cue.Play();
                    playSound = false;
                }

                comboHitNum = 0; //No longer tracking current score.
                // Pinned at the limit, so later updates stay in this branch until NewEnemyKilled
                // resets it.
                comboHitCurrentTimer = constComboHitTimeLength;
                startScaling = true;
            }

            Vector3 offSetUp = new Vector3(0.0f, 0.0f, Game1.currGameConstantsSetting.ScoreOffset);
            // Projects the player position, raised by ScoreOffset on Z, into screen pixels.
            Vector3 screenPos = Game1.graphics.GraphicsDevice.Viewport.Project(Vector3.Zero, Game1.cam.proj,
            Game1.cam.view, Matrix.CreateTranslation(Game1.pc.position + offSetUp));

            positionToDrawOnScreen.X = screenPos.X;
            positionToDrawOnScreen.Y = screenPos.Y;

            if (startScaling)
            {
                // Starting from 0.7 and falling 0.002 per update, the scale drops below 0.6 after
                // about 50 updates. The text is then hidden and the scale reset.
                scalingFactor -= 0.002f;
                if (scalingFactor < 0.6f)
                {
                    scalingFactor = 0.7f;
                    startScaling = false;
                    comboHitNumToDraw = 0;
                }
            }
        }

        public override void Draw(GameTime gameTime)
        {
            if (Game1.device != null && comboHitNumToDraw > 1)
            {
                SpriteBatch spriteBatch = Game1.spriteBatch;

                String scoreToDraw =  comboHitNumToDraw + " combo!";
                spriteBatch.Begin();
                // The silver copy is drawn first with its origin one pixel smaller, so it sits one
                // scaled pixel right and down, behind the gold copy.
                spriteBatch.DrawString(Game1.spriteFontImpact, scoreToDraw,
                    positionToDrawOnScreen, Color.Silver, 0,
                    offSetPosition - new Vector2(1,1),
                    scalingFactor, SpriteEffects.None, 0);
                spriteBatch.DrawString(Game1.spriteFontImpact, scoreToDraw,
                    positionToDrawOnScreen, Color.Gold, 0,
                    offSetPosition,
                    scalingFactor, SpriteEffects.None, 0);
                spriteBatch.End();
            }
        }

        public void NewEnemyKilled()
        {
            comboHitNum++;
            comboHitNumToDraw = comboHitNum;
            comboHitCurrentTimer = 0;
            startScaling = false;
            scalingFactor = 0.7f;
        }

        public void HitByEnemy()
        {
            startScaling = true;
            comboHitNum = 0;
            // With the timer at its limit, the next Update takes the expiry branch and plays the
            // cue if it has not already played.
            comboHitCurrentTimer = constComboHitTimeLength;
            Game1.titleMgr.HitByEnemy();
        }

        // Return combo score
        public int GetCurrentComboScore()
        {
            // The score is hits minus one, floored at 0: 1 kill scores 0 and 4 kills score 3.
            int comboScore = (comboHitNum-1);
            if (comboScore < 0)
            {
                comboScore = 0;
            }
            return comboScore;
        }

        // Return combo number
        public int GetCurrentComboNum()
        {
            return comboHitNum;
        }
    }
}
