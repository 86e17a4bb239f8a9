/*
 * A moving projectile used for both friendly and enemy shots, kept in a fixed array and reused
 * rather than recreated. Its state is filled in by the seven-argument constructor or by
 * ShotProjectileManager, which then calls initialise, updateMatrix and LoadContent. After that,
 * Update moves it along dir by a fixed step on each call and Draw renders the chosen model. A
 * friendly non-Lancelot shot also drives its own trail particle system, and isOutOfBound tests the
 * position against level bounds widened by fixed margins.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;

namespace Avalon
{
    public class ShotProjectile: GameObjectBase
    {

        /********** Variables and Constants **********/


        //the object which shot this bullet
        public GAME_OBJECT objectWhichTheBulletIsShotFrom;

        public Vector3 dir;
        public String meshName;
        public bool isFriendly;
        public bool isLancelotBullet;
        public bool toRemove;
        public int gridRow;
        public int gridCol;
        public bool isReflected;
        public float strength;
        public bool meInGame;
                            
        /// <summary>
        /// These three steps are copied from Game1.currGameConstantsSetting when the object is
        /// created. addOneProjectile refreshes all three on reuse, while the speed variant sets
        /// only transAmtShot.
        /// </summary>
        public float transAmtShot = Game1.currGameConstantsSetting.TransAmtShot;
        public float transAmtShotNormal = Game1.currGameConstantsSetting.TransAmtShot;
        public float transAmtShotHalf = Game1.currGameConstantsSetting.TransAmtShot / 2;
        
        /// <summary>
        /// The bounds are read from Level.max and Level.min once, at construction, so later changes
        /// to those statics are not seen. Level's Y values bound the Z coordinate in isOutOfBound.
        /// </summary>
        public float LevelMaxY = Level.max.Y + 450;
        public float LevelMaxX = Level.max.X + 500;
        public float LevelMinY = Level.min.Y - 50;
        public float LevelMinX = Level.min.X - 450;

        private ParticleSystem swordShotTrailParticle;

        /********** Functions **********/
        public ShotProjectile(Microsoft.Xna.Framework.Game game) : base(game)
        {
            //do nothing
        }
        /// <summary>
        /// Basic initialisation of general shot projectiles
        /// </summary>
        /// <param name="game">game object reference</param>
        /// <param name="sPos">staring bullet position</param>
        /// <param name="d">shot trajectory</param>
        /// <param name="mName">mesh name for bullet</param>
        /// <param name="oAngle">orientation angle of bullet</param>
        /// <param name="isFriend">whether bullet is friendly</param>
        /// <param name="isLancelot">whether the bullet is a lancelot bullet</param>
        public ShotProjectile(Microsoft.Xna.Framework.Game game, Vector3 sPos, Vector3 d, String mName, float oAngle, bool isFriend, bool isLancelot ) : base(game)
        {
            position = sPos;
            dir = d;
            // Normalizing gives dir a length of one, so transAmtShot alone sets the distance moved
            // per Update.
            dir.Normalize();
            meshName = mName;
            mesh = null;
            isFriendly = isFriend;
            isLancelotBullet = isLancelot;
            toRemove = false;
            isReflected = false;
            orientAngle = oAngle;
            // initialise runs after isFriendly and isLancelotBullet are set, because it uses them
            // to decide whether to create a trail.
            initialise();
            // The grid row is taken from Z and the grid column from X.
            gridRow = Game1.qt.getGridRowFromPos(this.position.Z);
            gridCol = Game1.qt.getGridColFromPos(this.position.X);
            strength = 1.0f;
            updateMatrix();
        }

        ~ShotProjectile()
        {
            //do nothing here
        }

        /// <summary>
        /// Bullet initialisation of variables
        /// </summary>
        public override void initialise()
        {
            //initialises particle systems
            if (isFriendly && !isLancelotBullet )
            {
                if (swordShotTrailParticle == null)     // a pooled shot keeps the trail it was given
                {
                    // Only friendly shots that are not Lancelot bullets get a trail. The trail is
                    // initialised and added to Game.Components, so the game's component loop
                    // updates it.
                    swordShotTrailParticle = new LancelotShotTrailParticle(this.Game, this.Game.Content);
                    swordShotTrailParticle.Initialize();
                    this.Game.Components.Add(swordShotTrailParticle);
                }
            }
            else
            {
                // Any other kind of shot drops a trail left from an earlier use of the same object
                // and unregisters it from Game.Components.
                this.Game.Components.Remove(swordShotTrailParticle);
                swordShotTrailParticle = null;
            }
            // Scale is set here and not in the one-argument constructor, so a reused shot has its
            // thousandfold scale only after initialise has run.
            scale = Matrix.CreateScale(1000f, 1000f, 1000f);
            base.Initialize();
        }


        /// <summary>
        /// Loads the shot projectile model used.
        /// </summary>
        public void LoadContent()
        {
            // Lancelot bullets use the preloaded Lancelot model whatever meshName holds. Other
            // names are matched exactly against the four preloaded paths, and any other name is
            // loaded through Game.Content.
            if (this.isLancelotBullet)
            {
                mesh = ShotProjectileManager.meshShotLancelot;
            }
            else
            {
                if (meshName.Equals("models\\projectile\\Denial_Projectile_3"))
                {
                    mesh = ShotProjectileManager.meshShotDenial;
                }
                else if (meshName.Equals("models\\projectile\\Reflective_Projectile"))
                {
                    mesh = ShotProjectileManager.meshShotReflect;
                }
                else if (meshName.Equals("models\\projectile\\Despair_Projectile_2"))
                {
                    mesh = ShotProjectileManager.meshShotDespair;
                }
                else if (meshName.Equals("models\\projectile\\Sword_Projectile"))
                {
                    mesh = ShotProjectileManager.meshShotProjectile;
                }
                else
                {
                    mesh = Game.Content.Load<Model>(meshName);
                }
            }
        }

        /// <summary>
        /// Updates transform matrix of the shot projectile.
        /// </summary>
        public void updateMatrix()
        {
                scAndTrans = scale * Matrix.CreateRotationY(orientAngle) * 
                    Matrix.CreateTranslation(position);
        }

        public bool isOutOfBound()
        {
            // A shot is in bounds only when X lies in [LevelMinX, LevelMaxX] and Z lies in
            // [LevelMinY, LevelMaxY], edges included. For example, with Level.min.X of 0 and
            // Level.max.X of 10000, X may range from −450 to 10500.
            if (LevelMinX <= this.position.X && this.position.X <= LevelMaxX
                    && LevelMinY <= this.position.Z && this.position.Z <= LevelMaxY)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Draws the shot projectile model.
        /// </summary>
        /// <param name="gameTime"></param>
        /// <param name="camWorld">camera world transformation matrix</param>
        public override void Draw(GameTime gameTime, Matrix camWorld)
        {
            if (this.meInGame)
            {
                Matrix[] transforms = new Matrix[mesh.Bones.Count];
                mesh.CopyAbsoluteBoneTransformsTo(transforms);

                // The trail's camera is refreshed on each draw, so its particles use the same view
                // and projection as the model.
                if (swordShotTrailParticle != null)
                {
                    swordShotTrailParticle.SetCamera(Game1.cam.view, Game1.cam.proj);
                }

                foreach (ModelMesh m in mesh.Meshes)
                {
                    foreach (BasicEffect p in m.Effects)
                    {
                        p.EnableDefaultLighting();
                        p.World = transforms[m.ParentBone.Index] * scAndTrans;
                        p.View = Game1.cam.view;
                        p.Projection = Game1.cam.proj;
                    }
                    m.Draw();
                }
            }
        }

        public override void Update(GameTime gameTime)
        {
            if (this.meInGame)
            {
                // A shot marked toRemove stops moving but, while meInGame, still emits trail
                // particles and calls base.Update.
                if (!this.toRemove)
                {
                    // The step is applied per call and is not scaled by elapsed time. With dir
                    // (1,0,0) and transAmtShot 40, X grows by 40 on each Update whatever the frame
                    // length.
                    position = position + dir * transAmtShot;

                    updateMatrix();
                }

                //update sword shot trail particle system
                if (swordShotTrailParticle != null)
                {
                    for (int i = 0; i < 1; i++)
                    {
                        // One particle per Update is added at a fixed offset from the shot, with
                        // velocity −dir × 1000, opposite to the direction of travel.
                        swordShotTrailParticle.AddParticle(position + new Vector3(-100, 0, 200), -dir*1000);
                    }

                }
                
                base.Update(gameTime);
            }
        }

    }
}
