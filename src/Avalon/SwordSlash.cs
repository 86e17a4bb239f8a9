/*
 * Represents a sword slash as a game object that holds a mesh, a grid cell, a multiplier chain
 * amount and an animation state. initialise reads scale, timing and collision settings from
 * Game1's current game constants and builds the world matrix, which Update rebuilds each frame
 * from position and orientAngle. Draw renders the mesh only when the debug flag from those
 * constants is set and the animation has started. triggerCollision feeds the chain amount into
 * Game1.pc's multiplier.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Net;

namespace Avalon
{
    public class SwordSlash : GameObjectBase
    {
        public String meshName, name;
        public float collisionDmg;
        public int gridRow, gridCol, multiplierChainsAmt;
        /// <summary>
        /// Draw renders nothing until this is true; the named constructor sets it to false.
        /// </summary>
        public bool isAnimationStarted { get; set; }
        //Support animation to turn on and off the sword slash
        public float animationAlphaValue = 1.0f;
        public int totalAnimationTime, currentAnimationTime;

        public static float transAmt = 30f;
        public Vector3 dir = new Vector3(1.0f, 0.0f, 0.0f);

        /*
         * Debug sword collisions!! You might be wondering, "How come the sword collisions
         * do not look right???", that is because the sword collision sphere
         * is within the body.
         * 
         * Therefore, enable DrawSwordCollisionAreaForDebugging in the game
         * constants to draw the sword collision mesh.
         */
        public bool drawSwordCollisionAreaForDebugging;
        public float swordCollisionAreaCenterCoeffecient;
        public float swordCollisionDistance;

        public SwordSlash(Game game) :
            base(game)
        {
            initialise();
        }

        public SwordSlash(Game game, String mName, String n) :
            base(game)
        {
            // initialise clears meshName and name, so the names must be assigned after it, as done
            // here.
            initialise();
            this.meshName = mName;
            this.name = n;
            // Both grid indices start at -1 and the chain amount at 1.
            this.gridCol = -1;
            this.gridRow = -1;
            this.multiplierChainsAmt = 1;
            this.isAnimationStarted = false;
        }

        ~SwordSlash()
        {
        }

        public override void initialise()
        {
            this.meshName = "";
            this.name = "";
            this.scale = Matrix.CreateScale(1000.0f, 1000.0f, 1000.0f);
            // Constants are copied into fields at creation, so later changes to
            // Game1.currGameConstantsSetting do not reach an existing slash.
            this.totalAnimationTime = Game1.currGameConstantsSetting.SwordSlahsTotalAnimationTime;

            this.drawSwordCollisionAreaForDebugging = Game1.currGameConstantsSetting.DrawSwordCollisionAreaForDebugging;
            this.swordCollisionAreaCenterCoeffecient = Game1.currGameConstantsSetting.SwordCollisionAreaCenterCoeffecient;
            this.swordCollisionDistance = Game1.currGameConstantsSetting.SwordCollisionDistance;

            updateMatrix();
            base.Initialize();
        }

        public void LoadContent()
        {
            // Draw reads mesh, so this must run after meshName is set and before the slash is
            // drawn.
            this.mesh = Game.Content.Load<Model>(meshName);
        }

        public void updateMatrix()
        {
            // With XNA's row-vector order the mesh is scaled, then turned about Y by orientAngle,
            // then moved to position.
            this.scAndTrans = scale * Matrix.CreateRotationY(this.orientAngle) * Matrix.CreateTranslation(this.position);
        }

        public override void Draw(GameTime gameTime, Matrix camWorld)
        {
            if (drawSwordCollisionAreaForDebugging == false)
            {
                return;
            }

            // The blend state is set before the animation check and stays on the device for later
            // draws.
            Game1.device.BlendState = BlendState.AlphaBlend;

            if (isAnimationStarted)
            {
                Matrix[] transforms = new Matrix[mesh.Bones.Count];
                mesh.CopyAbsoluteBoneTransformsTo(transforms);

                foreach (ModelMesh modelMesh in mesh.Meshes)
                {
                    foreach (Effect effect in modelMesh.Effects)
                    {
                        // The cast throws if a mesh part uses an effect other than BasicEffect.
                        BasicEffect be = (BasicEffect)effect;
                        be.EnableDefaultLighting();
                        be.PreferPerPixelLighting = true;
			
                        // Each part's bone transform is applied before the slash's own scale,
                        // rotation and translation.
                        be.World = transforms[modelMesh.ParentBone.Index] * scAndTrans;
                        be.View = Game1.cam.view;
                        be.Projection = Game1.cam.proj;
                    }
	
                    modelMesh.Draw();
                }
            }
        }
        
        public override void Update(GameTime gameTime)
        {
            // Rebuilding first puts any change to position or angle made before this frame into
            // the matrix Draw uses.
            updateMatrix();
            base.Update(gameTime);
        }

        public virtual void triggerCollision(bool playerHit, bool weakness)
        {
            // The multiplier update runs first, and a player hit then sets the multiplier to 1,
            // overriding that update.
            Game1.pc.updateMultiplier(multiplierChainsAmt, position);
            if (playerHit)
            {
                Game1.pc.multiplier = 1;
            }
        }
    }
}
