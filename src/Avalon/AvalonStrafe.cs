/*
 * Moves the strafe object along dir for a set time. initialise reads the duration and step sizes
 * from the current constants, and LoadContent loads the mesh named in the constructor. Update
 * moves the object while isAnimationStarted is set, then rebuilds its world matrix every frame.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Avalon
{
    // Arthur's dash on the charged sword release
    public class AvalonStrafe : GameObjectBase
    {
        public String meshName, name;
        /// <summary>
        /// Set true from outside to start a strafe; Update clears it when totalAnimationTime is
        /// reached.
        /// </summary>
        public bool isAnimationStarted { get; set; }
        /// <summary>
        /// Both are in milliseconds, since Update adds ElapsedGameTime.Milliseconds.
        /// </summary>
        public int totalAnimationTime, currentAnimationTime;
        public float transAmt, initialTransAmt;
        /// <summary>
        /// Direction of travel, +X until changed.
        /// </summary>
        public Vector3 dir = new Vector3(1.0f, 0.0f, 0.0f);

        public AvalonStrafe(Game game, String mName, String n) :
            base(game)
        {
            // initialise does not read meshName or name, so calling it before they are set does
            // not affect them.
            initialise();
            this.meshName = mName;
            this.name = n;
            this.isAnimationStarted = false;
        }

        public override void initialise()
        {
            this.scale = Matrix.CreateScale(1000.0f, 1000.0f, 1000.0f);
            this.totalAnimationTime = Game1.currGameConstantsSetting.StrafeTotalAnimationTime;
            this.transAmt = Game1.currGameConstantsSetting.StrafeTransAmt;
            this.initialTransAmt = Game1.currGameConstantsSetting.StrafeInitialTransAmt;
            updateMatrix();
            base.Initialize();
        }

        public void LoadContent()
        {
            this.mesh = Game.Content.Load<Model>(meshName);
        }

        public void updateMatrix()
        {
            this.scAndTrans = scale * Matrix.CreateRotationY(this.orientAngle) * Matrix.CreateTranslation(this.position);
        }

        // runs the strafe from initialTransAmt down to transAmt for totalAnimationTime ms, then ends it
        public override void Update(GameTime gameTime)
        {
            if (isAnimationStarted)
            {
                // The step uses the time before this frame is added, so the first frame moves the
                // full initialTransAmt. Example: with initialTransAmt 40, transAmt 10 and
                // totalAnimationTime 200, the step at 100 ms elapsed is 25.
                position += dir * MathHelper.Lerp(initialTransAmt, transAmt, (float)currentAnimationTime / totalAnimationTime);
                currentAnimationTime += gameTime.ElapsedGameTime.Milliseconds;
                if (currentAnimationTime >= totalAnimationTime)
                {
                    isAnimationStarted = false;
                    // Resetting to 0 lets the next strafe start again from initialTransAmt.
                    currentAnimationTime = 0;
                }
            }
            updateMatrix();
            base.Update(gameTime);
        }
    }
}
