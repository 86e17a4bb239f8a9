#region File Description
//-----------------------------------------------------------------------------
// ScoreKill.cs
//
// displays the score when enemy is killed
//-----------------------------------------------------------------------------
#endregion

#region Using Statements
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
#endregion

namespace Avalon
{
    public class ScoreKill : Microsoft.Xna.Framework.GameComponent
    {
        public int score;
        public bool anyWeakness;

        public Vector2 scorePosition;
        public Vector3 scoreOrigPosition;
        /// <summary>
        /// World offset along Z, taken from the game constants and added to the kill position
        /// before projection.
        /// </summary>
        public Vector3 scoreOffset = new Vector3(0.0f, 0.0f, Game1.currGameConstantsSetting.ScoreOffset);
        /// <summary>
        /// Seconds left to display, reduced by Update on every frame.
        /// </summary>
        public float scoreExistTime = 5.0f;

        // constructor
        public ScoreKill(Game game)
            : base(game)
        {
        }

        public ScoreKill(Game game, Vector3 pos, int score, bool weakness)
            : base(game)
        {
            this.score = score;
            this.anyWeakness = weakness;

            // A weakness kill doubles the displayed score; for example, 100 becomes 200.
            if (weakness == true)
            {
                this.score = score * 2;
            }

            updateScorePosition(pos);
        }

        // Destructor
        ~ScoreKill()
        {
        }


        // draws score to screen
        public void Draw(GameTime gameTime)
        {
            // create string
            string scoreToDisplay = string.Format("{0}", score);
            
            // Uses its own Begin/End pair, then resets the render state, because SpriteBatch
            // changes device states that 3D drawing relies on.
            Game1.spriteBatch.Begin();

            if (anyWeakness == true)
            {
                Game1.spriteBatch.DrawString(Game1.spriteFont, scoreToDisplay, scorePosition, Color.Yellow, 0.0f,
                                             new Vector2(0, 0), 0.7f, SpriteEffects.None, 0.0f);
            }
            else
            {
                Game1.spriteBatch.DrawString(Game1.spriteFont, scoreToDisplay, scorePosition, Color.White, 0.0f,
                                             new Vector2(0, 0), 0.7f, SpriteEffects.None, 0.0f);
            }

            Game1.spriteBatch.End();

            Game1.resetRenderstateFor3D();
        }

        public override void Update(GameTime gameTime)
        {
            scoreExistTime -= (float)gameTime.ElapsedGameTime.TotalSeconds;

            // Projecting the origin through a translation to the offset point gives its screen
            // position. Doing this on every Update keeps the label on the point as the camera
            // moves.
            Vector3 newScorePos = (Game1.graphics.GraphicsDevice.Viewport.Project
                (Vector3.Zero, Game1.cam.proj, Game1.cam.view, Matrix.CreateTranslation(scoreOrigPosition + scoreOffset)));
            
            scorePosition.X = newScorePos.X;
            scorePosition.Y = newScorePos.Y;

            base.Update(gameTime);
        }

        // update position
        public void updateScorePosition(Vector3 pos)
        {
            // Projects once at construction, so the position is valid before the first Update.
            scoreOrigPosition = pos;

            Vector3 newScorePos = (Game1.graphics.GraphicsDevice.Viewport.Project
                (Vector3.Zero, Game1.cam.proj, Game1.cam.view, Matrix.CreateTranslation(scoreOrigPosition + scoreOffset)));

            scorePosition.X = newScorePos.X;
            scorePosition.Y = newScorePos.Y;
        }
    }
}
