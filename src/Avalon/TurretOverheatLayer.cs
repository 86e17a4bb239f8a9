/*
 * Draws a skinned overlay model at the player's current knight. The two-argument constructor sets
 * the mesh name. LoadContent then loads the model, starts its animation and registers two action
 * clips. Each Update advances the animation by keyframe and rebuilds the object's own transform.
 * Draw does not use that transform: it places every bone at the current knight's rotation, facing,
 * scale and position, and takes the effect alpha from alphaValue, which starts at 0.
 */
using SkinnedModel;
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Avalon
{
    public class TurretOverheatLayer : GameObjectBase
    {
        public string meshName;
        public string name;
        public float alphaValue;
        public float collisionDmg;
        public float transAmt;
        public int gridRow;
        public int gridCol;
        public int multiplierChainsAmt;

        #region Functions

        /// <summary>
        /// This constructor leaves meshName empty, so meshName must be set before LoadContent.
        /// gridRow and gridCol stay 0 here but are -1 in the other constructor.
        /// </summary>
        public TurretOverheatLayer(Game game) : base(game)
        {
            initialise();
            transAmt = 30;
        }
        public TurretOverheatLayer(Game game, string mName, string n) : base(game)
        {
            initialise();
            meshName = mName;
            name = n;
            gridCol = -1;
            gridRow = -1;   
            transAmt = 30;
        }
        ~TurretOverheatLayer()
        {

        }
        public override void  initialise()
        {
            meshName = "";
            name = "";
            // A uniform scale of 1000, used by updateMatrix when building scAndTrans.
            scale = Matrix.CreateScale(1000, 1000, 1000);
            alphaValue = 0;
            updateMatrix();
            // Calls the GameComponent Initialize only after the fields above are set.
            Initialize();
        }

        public void LoadContent()
        {
            mesh = Game.Content.Load<Model>(meshName);
            // Look up our custom skinning information.
            SkinningData skinningData = mesh.Tag as SkinningData;
            // Throws if the model was built without SkinningData in its Tag, since the
            // AnimationPlayer is built from it.
            if (skinningData == null)
                throw new InvalidOperationException("This model does not contain a SkinningData tag.");
            animationPlayer = new AnimationPlayer(skinningData);
            AnimationClip animationA = skinningData.AnimationClips["Take 001"];
            animationPlayer.StartClip(animationA);
            // Frames 1 to 15 are BindPose and frames 16 to 31 are Attack. BindPose is selected as
            // the starting action.
            animationPlayer.actionClips.Add(new actionClip("BindPose", 1, 15));
            animationPlayer.actionClips.Add(new actionClip("Attack", 16, 31));
            animationPlayer.SetActionClip("BindPose");
        }
        public void updateMatrix()
        {
             // Applies scale, then Y rotation, then translation, in that order under XNA's
             // row-vector matrices.
             scAndTrans = scale * Matrix.CreateRotationY(orientAngle) * Matrix.CreateTranslation(position);        
        }
        public override void Draw(GameTime gameTime, Matrix camWorld)
        {
            // Render the skinned mesh.
            Matrix[] matrices = animationPlayer.GetSkinTransforms();
            // A new bone array is built each draw to hold the skin transforms moved into the
            // knight's frame.
            Matrix[] meshb = new Matrix[matrices.Length];
            Vector3 rotateTranslate = new Vector3(0, 50, 0);

            for (int i = 0; i < matrices.Length; i++)
            {
                // Each bone is rotated about X by kayRotation and about Y by orientAngle, then
                // scaled by scaleModel. It is then moved to the knight's position, raised 50 units
                // on Y.
                meshb[i] = matrices[i] * Matrix.CreateRotationX(Game1.pc.knights[(int)Game1.pc.currKnight].kayRotation)
                    * Matrix.CreateRotationY(Game1.pc.knights[(int)Game1.pc.currKnight].orientAngle) 
                    * Matrix.CreateScale(Game1.pc.knights[(int)Game1.pc.currKnight].scaleModel) 
                    * Matrix.CreateTranslation(Game1.pc.knights[(int)Game1.pc.currKnight].position + rotateTranslate);
            }

            foreach (ModelMesh mesh1 in mesh.Meshes)
            {
                // Every effect is cast to SkinnedEffect, so the model must use that effect or the
                // cast throws.
                foreach (Effect effect in mesh1.Effects)
                {
                    ((SkinnedEffect)effect).SetBoneTransforms(meshb);
                    ((SkinnedEffect)effect).View = Game1.cam.view;
                    ((SkinnedEffect)effect).Projection = Game1.cam.proj;
                    ((SkinnedEffect)effect).Alpha = alphaValue;
                }
                mesh1.Draw();
            }
        }

        public override void Update(GameTime gameTime)
        {
            // Update the animation.
            animationPlayer.UpdateByKeyframe(gameTime.ElapsedGameTime, true, Matrix.Identity);
            // Rebuilds scAndTrans after the animation step, so changes to position or orientAngle
            // take effect.
            updateMatrix();
            base.Update(gameTime);
        }
        #endregion
    }
}
