/*
 * Counts frames per second. Draw increments frameCounter on each call. Once more than one second
 * of game time has built up, Update copies that count into frameRate and clears it. LoadContent
 * must run before Draw, because Draw uses the sprite batch that LoadContent creates from
 * Game1.device.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Storage;

namespace Avalon
{
    public class FrameRateCounter : Microsoft.Xna.Framework.GameComponent
    {
        SpriteBatch spriteBatch;
        SpriteFont spriteFont;

        int frameRate = 0;
        int frameCounter = 0;
        TimeSpan elapsedTime = TimeSpan.Zero;

        public FrameRateCounter(Microsoft.Xna.Framework.Game game)
            :base(game)
        {
            
        }

        public void LoadContent()
        {
            spriteBatch = new SpriteBatch(Game1.device);
            spriteFont = Game1.spriteFont;

        }

        public override void Update(GameTime gameTime)
        {
            elapsedTime += gameTime.ElapsedGameTime;

            // The test is strictly greater, so exactly one second of accumulated time does not
            // close the window yet.
            if (elapsedTime > TimeSpan.FromSeconds(1))
            {
                // Subtracting one second instead of zeroing keeps the overshoot: after 1.02 s and
                // 60 Draw calls, frameRate becomes 60 and the next window starts at 0.02 s.
                elapsedTime -= TimeSpan.FromSeconds(1);
                frameRate = frameCounter;
                frameCounter = 0;
            }
        }

        public void Draw(GameTime gameTime)
        {
            frameCounter++;

            string fps1 = string.Format("fps: {0}", frameRate);
            string fps2 = string.Format("tempFPS1: {0}", Game1.tempFPS1);
            string fps3 = string.Format("tempFPS2: {0}  {1}  {2}", Game1.tempFPS2,Game1.enemyMgr.inGameEnemiesCount,EnemyManager.enemyList.Count);
            string fps4 = string.Format("tempFPS3: {0}", Game1.tempFPS3);

            spriteBatch.Begin();

            spriteBatch.End();

            Game1.resetRenderstateFor3D();
        }
    }
}
