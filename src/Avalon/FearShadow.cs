/*
 * Keeps a trail of up to numShadows skinned copies of the Fear model that slide from startingPoint
 * toward endingPoint, each with its own animation player. Fear calls setProperty when it moves,
 * then setEscapeStatus and Update each frame. LoadContent must have run first, since it builds the
 * players that Update and Draw use. Update brings one more copy into play per call and moves the
 * copies of the current round along the trail, hiding any that have covered the whole distance. A
 * copy is drawn only while its alpha entry is nonzero, and triggerCollision hurts the player only
 * when such a copy is close while the owner is escaping.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using SkinnedModel;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;

namespace Avalon
{
    public class FearShadow : GameObjectBase
    {
		public string meshName;
		public string name;
		AnimationPlayer fearAnimation;

        /// <summary>
        /// Number of trail copies. initialise() fills the alpha lists with exactly five entries, so
        /// this must not be more than five.
        /// </summary>
        public static int numShadows = 5;
        public float collisionDmg;
        public Vector3 startingPoint;
        public Vector3 endingPoint;
        public Vector3 shadowDirection;
        /// <summary>
        /// Trail length from startingPoint to endingPoint. A copy that has moved at least this far
        /// from the start is hidden.
        /// </summary>
        float distance;
        public Cue cue;
        public int collisionDmgFear;
        public int collisionDmgFear2;
        public float FearAnimScale = 1.52f;
        public bool amIEscaping;

        /// <summary>
        /// Distance each copy moves per Update call; initialise() replaces it with a game constant.
        /// </summary>
        public float transAmt = 30.00f;
        public int shadowFrequency = 70;
        public int currentTimerToDrawShadow = 70;
        List<Model> shadows = new List<Model>();
        List<AnimationPlayer> shadowsAnimation = new List<AnimationPlayer>();
        
		public int gridRow;
		public int gridCol;

        public List<Vector3> shadowPositions = new List<Vector3>();
        /// <summary>
        /// Nonzero entries mark visible copies. A copy takes its value from shadowAlphaReferences
        /// when it is placed and is set to zero when it reaches the end.
        /// </summary>
        List<float> shadowAlphas = new List<float>();
        List<float> shadowAlphaReferences = new List<float>();

        public int multiplierChainsAmt;

        // for keeping track of what to be drawn
        public int nextShadowToDraw = 0;

        public FearShadow(Game game)
            : base(game)
        {
            initialise();
        }

        public FearShadow(Game game, string mName, string n)
            : base(game)
        {
            initialise();
            meshName = mName;
            name = n;
			gridCol = -1;
			gridRow = -1;
        }

        ~FearShadow()
        {
        }

        /// <summary>
        /// Rebuilds the position and alpha lists with five entries each and reads speed, spacing
        /// and damage from the game constants. It clears meshName and name, so the named
        /// constructor sets them after calling it.
        /// </summary>
        public override void initialise()
        {
            meshName = "";
            name = "";
            scale = Matrix.CreateScale(1000, 1000, 1000);
            transAmt = Game1.currGameConstantsSetting.TeleportDefenceShadowTransAmt;
            shadowFrequency = Game1.currGameConstantsSetting.TeleportDefenceTimeDiffBetweenShadowsInmsecond;
            collisionDmgFear = Game1.currGameConstantsSetting.CollisionDmgAnger;
            collisionDmgFear2 = Game1.currGameConstantsSetting.CollisionDmgAnger2;

            currentTimerToDrawShadow = 0;
            
            startingPoint = Vector3.Zero;
            endingPoint = Vector3.Zero;
            shadowPositions = null;
            shadowPositions = new List<Vector3>();
            shadowAlphas = null;
            shadowAlphas = new List<float>();
            shadowAlphaReferences = null;
            shadowAlphaReferences = new List<float>();

            for (int i = 0; i < numShadows; i++)
            {
                shadowPositions.Add(Vector3.Zero);
            }

            shadowAlphaReferences.Add(1.0f);
            shadowAlphaReferences.Add(0.9f);
            shadowAlphaReferences.Add(0.7f);
            shadowAlphaReferences.Add(0.5f);
            shadowAlphaReferences.Add(0.3f);
            shadowAlphas.Add(0.0f);
            shadowAlphas.Add(0.0f);
            shadowAlphas.Add(0.0f);
            shadowAlphas.Add(0.0f);
            shadowAlphas.Add(0.0f);
            updateMatrix();
            base.Initialize();
        }

        /// <summary>
        /// Throws if the shared model has no SkinningData. Each copy gets its own AnimationPlayer
        /// on EnemyManager.meshFear, so the copies animate on their own even though shadows holds
        /// the same model five times.
        /// </summary>
        public void LoadContent()
        {

            mesh = EnemyManager.meshFear;
            SkinningData skinningData = mesh.Tag as SkinningData;
            if (skinningData == null)
                throw new InvalidOperationException("This model does not contain a SkinningData tag.");

            fearAnimation = new AnimationPlayer(skinningData);


            AnimationClip clip = skinningData.AnimationClips["Take 001"];


            fearAnimation.StartClip(clip);


            fearAnimation.actionClips.Add(new actionClip("Fly", 201, 799));

            fearAnimation.SetActionClip("Fly");

            for (int i = 0; i < numShadows; i++)
            {
                shadows.Add(EnemyManager.meshFear);
                SkinningData tSkinningData = mesh.Tag as SkinningData;
                if (tSkinningData == null)
                    throw new InvalidOperationException("This model does not contain a SkinningData tag.");

                AnimationPlayer tAnimation = new AnimationPlayer(tSkinningData);


                AnimationClip tClip = tSkinningData.AnimationClips["Take 001"];


                tAnimation.StartClip(tClip);


                tAnimation.actionClips.Add(new actionClip("Fly", 201, 799));

                tAnimation.SetActionClip("Fly");
                shadowsAnimation.Add(tAnimation); 
           }
        }


        public void updateMatrix()
        {
            scAndTrans = scale * Matrix.CreateRotationY(orientAngle) * Matrix.CreateTranslation(position);
        }

        public override void Draw(GameTime gameTime, Matrix camWorld)
        {
			
            {


                for (int i = 0; i < numShadows; i++)
                {
                    // Hidden copies are skipped.
                    if (shadowAlphas[i] == 0.0f)
                        continue;
                    Matrix[] bones = shadowsAnimation[i].GetSkinTransforms();

                    Matrix[] myTranslation = new Matrix[bones.Length];


                    for (int k = 0; k < bones.Length; k++)
                    {
                        // Every copy faces the player's orientation minus about π/2 instead of the
                        // owner's heading, and is raised 500 units as the Fear is.
                        myTranslation[k] = bones[k] * Matrix.CreateRotationY(Game1.pc.orientAngle - 1.57f) * Matrix.CreateScale(FearAnimScale) * Matrix.CreateTranslation(shadowPositions[i]) *Matrix.CreateTranslation(new Vector3(0, 500, 0));
                    }

                    
                    // All copies share one model, so the bone transforms are set just before each
                    // copy's mesh.Draw call.
                    foreach (ModelMesh mesh1 in mesh.Meshes)
                    {
                        foreach (Effect effect in mesh1.Effects)
                        {
                         
                            
                            ((SkinnedEffect)effect).SetBoneTransforms(myTranslation);

                            ((SkinnedEffect)effect).View = Game1.cam.view;
                            ((SkinnedEffect)effect).Projection = Game1.cam.proj;
                        }
                        mesh1.Draw();
                    }
                   
                }
            }
        }

        public void setProperty(Vector3 startingPosition, Vector3 endingPosition)
        {
            startingPoint = startingPosition;
            endingPoint = endingPosition;
            distance = (startingPoint - endingPoint).Length();
            shadowDirection = endingPoint - startingPoint;
            // A zero direction, as when start equals end at LoadContent, is left as it is, since
            // normalising it would divide by zero.
            if (shadowDirection != Vector3.Zero)
                shadowDirection.Normalize();
        }

        public void setEscapeStatus(bool escaping)
        {
            amIEscaping = escaping;
        }

        public override void Update(GameTime gameTime)
        {

            // Places one more copy per call at startingPoint, with its reference alpha, until all
            // five are in play.
            if (nextShadowToDraw < numShadows)
            {
                shadowAlphas[nextShadowToDraw] = shadowAlphaReferences[nextShadowToDraw];
                shadowPositions[nextShadowToDraw] = startingPoint;
                nextShadowToDraw++;
            }

            for (int i = 0; i < nextShadowToDraw; i ++)
            {
                Vector3 temp = Vector3.Zero;
                // Each copy of the current round, including the one just placed, moves transAmt
                // along the direction and is then clamped to the level bounds.
                temp = shadowPositions[i] + shadowDirection * transAmt;
              
                

                // check if outside max level position
              
                if (temp.X > Level.max.X)
                {
                    temp.X = Level.max.X;
                }

                if (temp.Z > Level.max.Y)
                {
                    temp.Z = Level.max.Y;
                }
                if (temp.X < Level.min.X)
                {
                    temp.X = Level.min.X;
                }

                if (temp.Z < Level.min.Y)
                {
                    temp.Z = Level.min.Y;
                }
                shadowPositions[i] = temp;

                // A copy that has covered the trail length from startingPoint is hidden but keeps
                // moving.
                if ((shadowPositions[i] - startingPoint).Length() >= distance)
                {
                    shadowAlphas[i] = 0.0f;
                }

                // After the fifth copy is placed and moved, the round starts over from that copy's
                // position. For example, calls 1 to 5 place copies 0 to 4, and call 6 places copy
                // 0 again where copy 4 ended. Until their turn comes again, copies from the last
                // round stay still but are drawn if visible.
                if (i == numShadows-1)
                {
                    nextShadowToDraw = 0;
                    startingPoint = shadowPositions[i];

                }
            }


            fearAnimation.UpdateByKeyframe(gameTime.ElapsedGameTime, true, Matrix.Identity);
            foreach (AnimationPlayer animationPlayer in shadowsAnimation)
            {
                animationPlayer.UpdateByKeyframe(gameTime.ElapsedGameTime, true, Matrix.Identity);
                
            }

            updateMatrix();
            base.Update(gameTime);
        }

        public void triggerCollision()
        {

            float maxRadius = 800;

            for (int i = 0; i < numShadows; i++)
            {
                // Hurts the player only while the owner is escaping and a visible copy is within
                // 400 units, half of 800. The first such copy deals damage, sets the player
                // invincible and returns, so one call hurts at most once.
                if (shadowAlphas[i] != 0.0f && (shadowPositions[i] - Game1.pc.position).Length() <= maxRadius * 0.5f && amIEscaping)
                {
                    Game1.gamePadVib.setVibration(Game1.controllingPlayer, 0.0f, 0.5f,
                        Game1.pc.chargeAttackVibrationDuration);
                    cue = AudioManager.GetCue("Hit");
                    cue.Play();

                    Game1.pc.currHealth -= collisionDmgFear;

                    Game1.pc.reducedMaxHealth -= collisionDmgFear2;
                    Game1.pc.isInvincibility = true;
                    Game1.pc.currentInvinceTime = 0;

                    
                    Game1.gamePadVib.setVibration(Game1.controllingPlayer, 0.0f, 0.5f,
                        Game1.pc.chargeAttackVibrationDuration);

                    Game1.comboMgr.HitByEnemy();
                    return;
                }
            }

            
        }
    }
}
