using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;

namespace Avalon
{
    /// <summary>
    /// Keeps a fixed pool of NUM_SHOTS preallocated projectiles. Each add reuses the next slot in
    /// turn rather than creating a new object.
    /// </summary>
    public class ShotProjectileManager : GameComponent
    {

        /// <summary>
        /// Index of the next pool slot. It is static, so all managers share it.
        /// </summary>
        public static int preShotsCounter = 0;
        public const int NUM_SHOTS = 300;
        /// <summary>
        /// Static: constructing another manager replaces this pool and the loaded models.
        /// </summary>
        public static ShotProjectile[] preShotsList = null;
        public List<ShotProjectile> shotProjList;
        public List<Enemy> tEnList;
        
        public static Model meshShotLancelot;
        public static Model meshShotDenial;
        public static Model meshShotReflect;
        public static Model meshShotDespair;
        public static Model meshShotProjectile;
                
        public ShotProjectileManager(Game game)
            : base(game)
        {
            // Initialise data structures            
            shotProjList = new List<ShotProjectile>();
            tEnList = new List<Enemy>();

            //preload the 5 different models of bullets to avoid lag-ness
            meshShotLancelot = Game.Content.Load<Model>("models\\projectile\\Lancelot_Projectile_2");
            meshShotDenial = Game.Content.Load<Model>("models\\projectile\\Denial_Projectile_3");
            meshShotReflect = Game.Content.Load<Model>("models\\projectile\\Reflective_Projectile");
            meshShotDespair = Game.Content.Load<Model>("models\\projectile\\Despair_Projectile_2");
            meshShotProjectile = Game.Content.Load<Model>("models\\projectile\\Sword_Projectile");
                        
            // Must be allocated before the loop, because the parameterless add writes into it at
            // preShotsCounter.
            preShotsList = new ShotProjectile[NUM_SHOTS];

            for (int i = 0; i < NUM_SHOTS; i++)
            {
                this.addOneProjectileWithSpeedAndObject();
            }

            // The loop leaves the counter at 300. Resetting it makes the first shot use slot 0
            // instead of indexing past the end.
            preShotsCounter = 0;
            
            // Initialise Data Members
            Initialize();
        }

        ~ShotProjectileManager()
        {
        }


        /// <summary>
        /// Adds a bullet into the bullet manager.
        /// </summary>
        public void addOneProjectile(Vector3 sPos, Vector3 dir, String mName, float oAngle, bool isFriend, bool isLancelot)
        {
            // After 300 adds the counter wraps, so the oldest slot is reused whatever state its
            // projectile is in.
            ShotProjectile toAdd = preShotsList[preShotsCounter];
            toAdd.meInGame = true;
            toAdd.position = sPos;
            toAdd.dir = dir;
            // A zero-length dir gives NaN components here.
            toAdd.dir.Normalize();
            toAdd.meshName = mName;
            // Cleared so that LoadContent reloads from meshName. ContentManager caches by asset
            // name, so repeat loads return the same model.
            toAdd.mesh = null;
            toAdd.isFriendly = isFriend;
            toAdd.isLancelotBullet = isLancelot;
            toAdd.toRemove = false;
            toAdd.isReflected = false;
            toAdd.orientAngle = oAngle;
            toAdd.transAmtShot = Game1.currGameConstantsSetting.TransAmtShot;
            toAdd.transAmtShotNormal = Game1.currGameConstantsSetting.TransAmtShot;
            // Half the configured speed, e.g. 20 gives 10.
            toAdd.transAmtShotHalf = Game1.currGameConstantsSetting.TransAmtShot / 2;
            toAdd.initialise();
            preShotsCounter++;
            if (preShotsCounter >= ShotProjectileManager.NUM_SHOTS) preShotsCounter = 0;
            // Row comes from Z and column from X. Both are recomputed each Update.
            toAdd.gridRow = Game1.qt.getGridRowFromPos(toAdd.position.Z);
            toAdd.gridCol = Game1.qt.getGridColFromPos(toAdd.position.X);
            toAdd.strength = 1.0f;
            // Runs after position and orientAngle are set, so the first draw uses the new
            // transform.
            toAdd.updateMatrix();

            toAdd.LoadContent();

            // The source tag is chosen only from friendliness: friendly shots count as sword
            // projectiles and all others as general enemy shots.
            if (isFriend)
            {
                toAdd.objectWhichTheBulletIsShotFrom = GAME_OBJECT.SWORD_PROJECTILE;
            }
            else
            {
                toAdd.objectWhichTheBulletIsShotFrom = GAME_OBJECT.ENEMY_GENERAL;
            }

            
            shotProjList.Add(toAdd);

        }

        /// <summary>
        /// Adds another type of bullet, involves other attributes (for skills)
        /// </summary>
        /// <param name="sPos">starting position</param>
        /// <param name="dir">trajectory</param>
        /// <param name="mName">mesh name for bullet</param>
        /// <param name="oAngle">orientation angle of bullet</param>
        /// <param name="isFriend">whether bullet is friendly</param>
        /// <param name="speed">speed of bullet</param>
        /// <param name="objectFrom">which enemy/character is it shot from</param>
        /// <param name="isLancelot">whether bullet is a lance bullet</param>
        public void addOneProjectileWithSpeedAndObject(Vector3 sPos, Vector3 dir, String mName, float oAngle, bool isFriend, float speed, GAME_OBJECT objectFrom, bool isLancelot)
        {
            ShotProjectile toAdd = preShotsList[preShotsCounter];

            toAdd.meInGame = true;

            toAdd.position = sPos;
            toAdd.dir = dir;
            toAdd.dir.Normalize();
            toAdd.meshName = mName;
            toAdd.mesh = null;
            toAdd.isFriendly = isFriend;
            toAdd.isLancelotBullet = isLancelot;
            toAdd.toRemove = false;
            toAdd.isReflected = false;
            toAdd.orientAngle = oAngle;
            // Unlike addOneProjectile, only transAmtShot is set here. transAmtShotNormal and
            // transAmtShotHalf keep whatever the slot held before.
            toAdd.transAmtShot = speed;
            toAdd.objectWhichTheBulletIsShotFrom = objectFrom;
            toAdd.initialise();

            preShotsCounter++;
            if (preShotsCounter >= ShotProjectileManager.NUM_SHOTS) preShotsCounter = 0;
            toAdd.gridRow = Game1.qt.getGridRowFromPos(toAdd.position.Z);
            toAdd.gridCol = Game1.qt.getGridColFromPos(toAdd.position.X);
            toAdd.strength = 1.0f;
            toAdd.updateMatrix();

            toAdd.LoadContent();

            shotProjList.Add(toAdd);
        }

        /// <summary>
        /// For startup of game, adds initial projectile list
        /// </summary>
        public void addOneProjectileWithSpeedAndObject()
        {
            // Writes at preShotsCounter without wrapping, so it may only run while the counter is
            // below NUM_SHOTS, as in the constructor loop.
            ShotProjectile toAdd = new ShotProjectile(this.Game);

            toAdd.position = new Vector3(0, 0, 0);
            toAdd.updateMatrix();

            preShotsList[preShotsCounter] = toAdd;

            preShotsCounter++;
        }

        public void addOneLancelotShotTrailParticle()
        {
            
        }
        /// <summary>
        /// Allows the game component to perform any initialization it needs to before 
        /// starting to run.  This is where it can query for any required services and 
        /// load content.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();
        }

        /// <summary>
        /// Updates every shot projectile in the manager and refreshes its grid cell.
        /// </summary>
        /// <param name="gameTime">delta time elapsed since last update call</param>        
        public override void Update(GameTime gameTime)
        {
            // The list must not change during this foreach, so a shot's Update cannot add or
            // remove shots.
            foreach (ShotProjectile shot in shotProjList)
            {
                shot.Update(gameTime);
                shot.gridRow = Game1.qt.getGridRowFromPos(shot.position.Z);
                shot.gridCol = Game1.qt.getGridColFromPos(shot.position.X);
            }

            base.Update(gameTime);
        }

        /// <summary>
        /// Draws every shot projectile in the manager.
        /// </summary>
        /// <param name="gameTime">delta time elapsed since last update call</param>        
        public void Draw(GameTime gameTime)
        {
            foreach (ShotProjectile shot in shotProjList)
            {
                // Identity is passed as camWorld. The view and projection come from the shared
                // camera.
                shot.Draw(gameTime,Matrix.Identity);
            }
        }
    }
}
