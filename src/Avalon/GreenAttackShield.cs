/*
 * Shows a shield model for a limited time. While active is true and the main game runs, Update
 * counts existTime down and then clears active and Game1.pc.usingSpecial. The asset name comes
 * from the constructor, LoadContent loads it, and animationSetup must follow for a skinned model.
 * Draw renders either a static mesh through scAndTrans or a skinned mesh tilted by the defence
 * knight's rotation and raised 500 units.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Storage;


using SkinnedModel;

namespace Avalon
{
    public class GreenAttackShield : GameObjectBase
    {
        /// <summary>
        /// Used only on the skinned draw path; the static path relies on the scale matrix inside
        /// scAndTrans.
        /// </summary>
        public float attShieldScale = 2.0f;

        public string name;

        /// <summary>
        /// Seconds left while active; reaching zero deactivates the shield.
        /// </summary>
        public float existTime;
        public bool active;

        public float attShieldCollideDist;

        public Cue cue;

        //constructor
        public GreenAttackShield(Game game)
            : base(game)
        {
            initialise();
        }

        public GreenAttackShield(Game game, string name)
            : base(game)
        {
            // initialise resets name to an empty string, so the given name has to be assigned
            // after it.
            initialise();
            this.name = name;
        }

        ~GreenAttackShield()
        {
        }

        public override void initialise()
        {
            name = "";
            // Starts at the player's position at construction time; nothing in this class moves it
            // afterwards.
            position = Game1.pc.position;
            active = false;
            attShieldCollideDist = Game1.currGameConstantsSetting.AttShieldCollideDist;
            updateMatrix();
        }

        /// <summary>
        /// Uses name as the content asset path, so name must be set before this call.
        /// </summary>
        public void LoadContent()
        {
            mesh = Game.Content.Load<Model>(name);
        }

        public void updateMatrix()
        {
            // The order is scale, then yaw, then translation, so the shield turns about its own
            // origin before it is placed.
            scAndTrans = scale * Matrix.CreateRotationY(orientAngle) * Matrix.CreateTranslation(position);
        }

        public override void Draw(GameTime gameTime, Matrix camWorld)
        {
            // Switches the shared device to alpha blending and leaves it set after drawing.
            Game1.device.BlendState = BlendState.AlphaBlend;

            // Absolute bone transforms are rebuilt on every draw for the static path.
            Matrix[] transforms = new Matrix[mesh.Bones.Count];


            mesh.CopyAbsoluteBoneTransformsTo(transforms);

            if(!isAnimatedMesh)
            {
                foreach (ModelMesh mesh in mesh.Meshes)
                {
                    foreach (BasicEffect effect in mesh.Effects)
                    {
                        effect.EnableDefaultLighting();
                        effect.PreferPerPixelLighting = true;

                        effect.World = transforms[mesh.ParentBone.Index] * scAndTrans;
                        effect.View = Game1.cam.view;
                        effect.Projection = Game1.cam.proj;
                    }
                    mesh.Draw();
                }
            }
            else
            {
                Matrix[] bones = animationPlayer.GetSkinTransforms();

                Matrix[] myBones = new Matrix[bones.Length];



                for (int i = 0; i < bones.Length; i++)
                {
                    // For each bone: scale by attShieldScale, tilt about X by the defence knight's
                    // kayRotationAttInit, yaw, move to position, then raise by 500 on Y.
                    myBones[i] =  bones[i] * Matrix.CreateScale(attShieldScale) *  Matrix.CreateRotationX(Game1.pc.knights[(int)KNIGHT.DEFENCE].kayRotationAttInit) * Matrix.CreateRotationY(orientAngle) * Matrix.CreateTranslation(position) * Matrix.CreateTranslation(new Vector3(0, 500, 0));
                }

                foreach (ModelMesh mesh in mesh.Meshes)
                {
                    foreach (Effect effect in mesh.Effects)
                    {

                        ((SkinnedEffect)effect).SetBoneTransforms(myBones);
                        ((SkinnedEffect)effect).View = Game1.cam.view;
                        ((SkinnedEffect)effect).Projection = Game1.cam.proj;
                    }
                    mesh.Draw();
                }
            }
        }

        public override void Update(GameTime gameTime)
        {
            // While the main game is inactive, existTime holds and only a playing cue is paused.
            if (Game1.mainGameActive)
            {
                if (active)
                {
                    existTime -= (float)gameTime.ElapsedGameTime.TotalSeconds;
                    updateMatrix();

                    // When the time runs out, the player's special ends as well.
                    if (existTime <= 0)
                    {
                        Game1.pc.usingSpecial = false;
                        active = false;
                    }

                    if (isAnimatedMesh)
                    {
                        // The animation advances only while the shield is active.
                        animationPlayer.UpdateByKeyframe(gameTime.ElapsedGameTime, true, Matrix.Identity);
                    }
                    base.Update(gameTime);
                }
            }
            else
            {
                //PAUSE ALL CUE
                if (cue != null)
                    if (cue.IsPlaying)
                        cue.Pause();
            }
        }

        /// <summary>
        /// Requires a SkinningData tag. It splits Take 001 into BindPose (1-97), Init (98-203) and
        /// Attack (204-435) and starts on Attack.
        /// </summary>
        public void animationSetup()
        {
            if (isAnimatedMesh)
            {

                SkinningData skinningData = mesh.Tag as SkinningData;
                if (skinningData == null)
                    throw new InvalidOperationException
                        ("This model does not contain a SkinningData tag.");

                // Create an animation player, and start decoding an animation clip.
                animationPlayer = new AnimationPlayer(skinningData);

                SkinnedModel.AnimationClip clip = skinningData.AnimationClips["Take 001"];

                animationPlayer.StartClip(clip);

                animationPlayer.actionClips.Add(new actionClip("BindPose", 1, 97));
                animationPlayer.actionClips.Add(new actionClip("Init", 98, 203));
                animationPlayer.actionClips.Add(new actionClip("Attack", 204, 435));


                animationPlayer.SetActionClip("Attack");
            }
        }
    }
}
