/*
 * Runs one charging enemy type. It spawns near a random corner of the level and stays invulnerable
 * while it faces the player, then cycles between turning toward the player, charging in a straight
 * line until it meets the level bounds, and pausing. Update moves it through these phases using
 * the shared flags enemySpawnInvincible, stopped and vulnerable, and it chooses the animation
 * clip. Draw renders the static or skinned mesh with a spawn squash-and-stretch scale and places
 * the barrier particles that Update emits while charging. triggerCollision damages the player on
 * contact and, once the enemy is vulnerable or a special is in use, scores the kill and removes
 * the enemy from the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using SkinnedModel;

namespace Avalon
{
    /// <summary>
    /// A charger that is only killable in the window after a charge ends, unless the player's
    /// special is active or a weakness hit first makes it vulnerable.
    /// </summary>
    public class Rage : Enemy
    {
        /// <summary>
        /// dirRage is normalized at the start of each moving update; it is refreshed while turning
        /// but not during a charge, so a charge keeps a straight line to the point the player held
        /// when alignment was reached.
        /// </summary>
        public Vector3 targetPos = new Vector3();
        public Vector3 dirRage = new Vector3();
        /// <summary>
        /// Spawn coordinates on the level's X and Z axes; the height is fixed at 50 wherever they
        /// are turned into a position.
        /// </summary>
        public float positionIndexX;
        public float positionIndexY;
        /// <summary>
        /// Set true when a pause ends and set false again when the next charge step begins, so the
        /// killable window is the turning phase after a stop.
        /// </summary>
        public bool vulnerable;
        /// <summary>
        /// Set when a charge is clamped at any level edge; while true, Update only counts down
        /// stoppingTime.
        /// </summary>
        public bool stopped;

        /// <summary>
        /// Radians turned per Update call, not scaled by elapsed time, so turning half a circle
        /// (about 3.14 rad) takes roughly 628 calls.
        /// </summary>
        public float turningAngleInc = 0.005f; 
        /// <summary>
        /// Seconds left in the current pause; it is reset to stopTimeTweakRage each time a pause
        /// ends.
        /// </summary>
        public float stoppingTime;

        /// <summary>
        /// RageScale sizes the static mesh; RageAnimScale is the skinned-mesh scale once the spawn
        /// squash effect has finished.
        /// </summary>
        public float RageScale = 1200;
        public float RageAnimScale = 1.6f;
        public int RagePrevFrame;
        
        /// <summary>
        /// The first value is taken from the player's current health and the second from
        /// reducedMaxHealth on each contact.
        /// </summary>
        public int collisionDmgRage;
        public int collisionDmgRage2;

		public int multiplierChainsAmtRage;
		public int scoreAmtRage;

        /// <summary>
        /// Pause length in seconds, read from the current game constants during construction.
        /// </summary>
        public float stopTimeTweakRage;

        /// <summary>
        /// Created once per instance in initialise and registered as a game component; Draw
        /// positions it and Update feeds it during charges.
        /// </summary>
        private ParticleSystem rageChargingBarrierParticle;

        /// <summary>
        /// Uses a random spawn chosen by initialise; the damage and score values are set first and
        /// do not depend on initialise.
        /// </summary>
        public Rage(Game game): base(game)
        {
            stopTimeTweakRage = Game1.currGameConstantsSetting.RageStoppingTime;

            // transAmt is the distance moved per charging update, with no time scaling;
            // transAmtHalf is 125 and transAmtFull is 250.
            transAmt = 250;
            transAmtHalf = transAmt * 0.5f;
            transAmtFull = transAmt;
            
            collisionDmgRage = 20;
            collisionDmgRage2 = 10;
			multiplierChainsAmtRage = 1;
			scoreAmtRage = 1000;

            initialise();
            myGroup = ENEMY_GROUP.RAGE;
        }

		/// <summary>
		/// Same as the first constructor, but meshName is assigned after initialise, so it
		/// overrides anything initialise or the base set.
		/// </summary>
		public Rage(Game game, string eName): base(game)
        {
            stopTimeTweakRage = Game1.currGameConstantsSetting.RageStoppingTime;

            transAmt = 250;
            transAmtHalf = transAmt * 0.5f;
            transAmtFull = transAmt;
            
			collisionDmgRage = 20;
            collisionDmgRage2 = 10;
			multiplierChainsAmtRage = 1;
			scoreAmtRage = 1000;
            
            initialise();
			meshName = eName;
            myGroup = ENEMY_GROUP.RAGE;
        }

        /// <summary>
        /// Places the enemy at a given spot, with pos.X on X, pos.Y on Z and a height of 50, and
        /// aims dirRage at the player right away. It does not call initialise, so vulnerable,
        /// stopped and the spawn effect fields keep whatever values they had.
        /// </summary>
        public Rage(Game game, string eName, Vector2 pos): base(game)
        {
            stopTimeTweakRage = Game1.currGameConstantsSetting.RageStoppingTime;

            transAmt = 250;
            transAmtHalf = transAmt * 0.5f;
            transAmtFull = transAmt;
            
			collisionDmgRage = 20;
            collisionDmgRage2 = 10;
			multiplierChainsAmtRage = 1;
			scoreAmtRage = 1000;

            scale = Matrix.CreateScale(RageScale, RageScale, RageScale);
            isDead = false;
            meshName = eName;
            myGroup = ENEMY_GROUP.RAGE;

            positionIndexX = pos.X;
            positionIndexY = pos.Y;
            position = new Vector3(positionIndexX, (50), positionIndexY);

            stoppingTime = stopTimeTweakRage;

            targetPos = Game1.pc.getPlayerPosition();
            dirRage = targetPos - position;

            this.updateMatrix();
           
            base.Initialize();
        }

		~Rage()
        { }

        /// <summary>
        /// Resets the enemy to a fresh spawn state and can be called again on the same instance;
        /// the null check below makes repeat calls reuse one particle system.
        /// </summary>
        public override void initialise()
        {
            scale = Matrix.CreateScale(RageScale, RageScale, RageScale);
            isDead = false;
            vulnerable = false;
            stopped = false;

            // While this flag is set, triggerCollision ignores hits and Update only counts down
            // the timer and faces the player.
            enemySpawnInvincible = true;
            enemySpawnInvincibilityTime = Game1.currGameConstantsSetting.EnemySpawnInvincibilityTime;

            // enemySpawnScale is the amplitude of the spawn sine wave and
            // enemySpawnSquashStretchTime its duration in seconds; Draw turns these into a
            // per-frame scale.
            enemySpawnScale = 1.5f;
            enemySpawnSquashStretchTime = 1.5f;
            enemySpawnSquashStretchCurrtime = 0;
            enemySpawnSquashStretchOn = true;

            // Without this guard, each re-run would add another particle component to the game.
            if (rageChargingBarrierParticle == null)
            {
                rageChargingBarrierParticle = new RageChargingBarrierParticle(this.Game, this.Game.Content);
                rageChargingBarrierParticle.Initialize();
                this.Game.Components.Add(rageChargingBarrierParticle);
            }
            rageChargingBarrierParticle.toDraw = true;

            //Determining which corner a goonman will spawn at
            const int neg = -1;
            const int pos = 1;
            signedNumArray[0] = neg;
            signedNumArray[1] = pos;

            // One random sign is used for both axes, so the spawn falls in the positive-positive
            // or negative-negative quadrant of the level.
            signedNum = signedNumArray[Game1.random.Next(2)];
            // Each coordinate is uniform in [0, max) times the sign; for example, max.X 2000, a
            // draw of 0.5 and a sign of +1 give 1000.
            positionIndexX = (float)((Level.max.X) * Game1.random.NextDouble() * signedNum);
            positionIndexY = (float)((Level.max.Y) * Game1.random.NextDouble() * signedNum);

            // The control signs point back toward the origin so the next step pulls the spawn
            // inward.
            if (signedNum >= 0)
            {
                controlSignX = -1;
                controlSignY = -1;
            }
            else
            {
                controlSignX = 1;
                controlSignY = 1;
            }

            // Moves each coordinate 250 units inward: 1000 becomes 750 for a positive sign, and
            // -1000 becomes -750 for a negative sign.
            positionIndexX = positionIndexX + (controlSignX) * (250);

            positionIndexY = positionIndexY + (controlSignY) * (250);
            position = new Vector3(positionIndexX,50,positionIndexY);
            stoppingTime = stopTimeTweakRage;

            this.updateMatrix();
            base.Initialize();
        }

        /// <summary>
        /// Scratch table holding the two signs that initialise picks from; it is filled on every
        /// call.
        /// </summary>
        private int[] signedNumArray = new int[2];
        int controlSignX = 1;
        int controlSignY = 1;
        int signedNum = 1;

        /// <summary>
        /// Draws nothing unless meInGame is set; it chooses the BasicEffect path or the
        /// SkinnedEffect path by isAnimatedMesh.
        /// </summary>
        public override void Draw(GameTime gameTime, Matrix camWorld)
        {
            if (this.meInGame == true)
            {
                // The particle view includes a translation to the enemy's position, so the offsets
                // Update passes to AddParticle are drawn relative to the enemy.
                rageChargingBarrierParticle.SetCamera(Matrix.CreateTranslation(position) * Game1.cam.view, Game1.cam.proj);

                if (isAnimatedMesh == false)
                {
                    foreach (ModelMesh myMesh in mesh.Meshes)
                    {
                        foreach (BasicEffect currentEffect in myMesh.Effects)
                        {
                            currentEffect.EnableDefaultLighting();
                            currentEffect.PreferPerPixelLighting = true;

                            if (enemySpawnSquashStretchOn == true)
                            {
                                // One full sine cycle over the spawn time (pi/(T/2) is 2pi/T);
                                // with amplitude 1.5 and T 1.5 s, t = 0.375 s gives 1.5*1+1 = 2.5.
                                float temp = enemySpawnScale * (float)Math.Sin((((float)Math.PI / (enemySpawnSquashStretchTime / 2)) * enemySpawnSquashStretchCurrtime)) + 1f;

                                // Remaps values below 1 from [1-s, 1] to [1/s, 1] so the mesh
                                // never inverts; with s 1.5, a = (1-1/1.5)/1.5 ≈ 0.222 and the
                                // minimum -0.5 becomes 0.222*(-0.5)+0.778 ≈ 0.667, while 1 stays
                                // 1.
                                if (temp < 1)
                                {// if scaling is less than 1, we change the range to be from a negative value to value between 0 and 1 multiplying the scale in the range 0-1
                                    //a - a * x1 + 1 * x2 = x2 --- requiri that b==1 to fit in my equation, so we x2 from y axis to x axis
                                    float a = ((1 - 1 / enemySpawnScale) / (enemySpawnScale));
                                    temp = ((a) * temp + (1 - a));

                                }
                                // The squash scale sits between the bone transform and scAndTrans,
                                // so it scales the mesh in its local space before scale and
                                // translation are applied.
                                currentEffect.World = transforms[myMesh.ParentBone.Index] * Matrix.CreateScale(temp) * scAndTrans;
                            }
                            else
                                currentEffect.World = transforms[myMesh.ParentBone.Index] * scAndTrans;

                            currentEffect.View = Game1.cam.view;
                            currentEffect.Projection = Game1.cam.proj;
                        }

                        myMesh.Draw();
                    }
                }
                else
                {
                    //animation
                    float temp = 1;
                    // Uses the same squash formula as the static path; once the effect ends, the
                    // fixed RageAnimScale is used instead.
                    if (enemySpawnSquashStretchOn == true)
                    {
                        temp = enemySpawnScale * (float)Math.Sin((((float)Math.PI / (enemySpawnSquashStretchTime / 2)) * enemySpawnSquashStretchCurrtime)) + 1f;

                        if (temp < 1)
                        {// if scaling is less than 1, we change the range to be from a negative value to value between 0 and 1 multiplying the scale in the range 0-1
                            float a = ((1 - 1 / enemySpawnScale) / (enemySpawnScale));
                            temp = ((a) * temp + (1 - a));
                        }
                    }
                    else
                        temp = RageAnimScale;

                    // Each bone is rotated about Y by orientAngle, then scaled, then moved to
                    // position, so facing and placement come only from orientAngle and position.
                    for (int bInd = 0; bInd < myBones.Length; bInd++)
                        myTranslation[bInd] = myBones[bInd] * Matrix.CreateRotationY(orientAngle) * Matrix.CreateScale(temp) * Matrix.CreateTranslation(position);

                    foreach (ModelMesh myMesh in mesh.Meshes)
                    {
                        foreach (Effect currentEffect in myMesh.Effects)
                        {
                            ((SkinnedEffect)currentEffect).SetBoneTransforms(myTranslation);
                            ((SkinnedEffect)currentEffect).View = Game1.cam.view;
                            ((SkinnedEffect)currentEffect).Projection = Game1.cam.proj;
                        }
                        myMesh.Draw();
                    }
                }
            }
        }
        
        /// <summary>
        /// Each call runs one phase: spawn invincibility, pause, turn, or one charge step. It then
        /// refreshes the world matrix and the animation.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            if (this.meInGame == true)
            {
                // Searching is the default clip; only a charge step switches it to Running.
                string clipName = "Searching";
                if (enemySpawnSquashStretchOn == true)
                {
                    // Advances the spawn effect timer until it passes the effect time, then turns
                    // the effect off; Draw reads both values.
                    if (enemySpawnSquashStretchCurrtime <= enemySpawnSquashStretchTime)
                        enemySpawnSquashStretchCurrtime = enemySpawnSquashStretchCurrtime + (float)gameTime.ElapsedGameTime.TotalSeconds;
                    else
                        enemySpawnSquashStretchOn = false;
                }

                //Rage will face the player for the duration of its invincibility, the orientation will not change
                if (enemySpawnInvincible == true)
                {
                    // When the countdown goes below zero, invincibility ends and the enemy snaps
                    // to face the player once.
                    if (enemySpawnInvincibilityTime < 0)
                    {
                        enemySpawnInvincible = false;

                        Vector3 toPlayer = Game1.pc.getPlayerPosition() - position;
                        Vector2 toPlayerXZ = new Vector2(toPlayer.X, toPlayer.Z);
                        toPlayerXZ.Normalize();
                        // The Vector2 Y component holds world Z, so this measures the angle from
                        // world -Z. Acos gives 0 to pi, and a positive X mirrors it to 2pi minus
                        // that value. A player straight along +X gives acos(0) = pi/2, which
                        // becomes 3pi/2.
                        float dot = Vector2.Dot(toPlayerXZ, -1 * Vector2.UnitY);
                        orientAngle = (float)Math.Acos(dot);
                        if (toPlayerXZ.X > 0)
                        {
                            orientAngle = (float)(2 * Math.PI - orientAngle);
                        }
                    }
                    else
                        enemySpawnInvincibilityTime -= (float)gameTime.ElapsedGameTime.TotalSeconds;
                }
                else
                {
                    //There are three major steps to rages updation:
                    //   
                    //   Firstly Rage will rotate (turningAngleInc)radians each update towards the vector obtained after subtracting 
                    //the rage's position vector from the player's position vector
                    
                    //Secondly rage will move transAmt irrespective of any change in orientation, changing its position

                    //Thirdly once this motion has been done, all angles are calculated and converted to a resultant angle between 0-360 degrees
                    //            cos(theta) = (direction vector of rage) dot (-1*UnitZ)
                    //and after this the direction is found by the universal approach for an object at origin facing -UnitZ with the angle theta
                    if (stopped == true)
                    {
                        // Pause phase: counts down, then sets vulnerable and aims at the player's
                        // current position so the next updates start turning.
                        if (stoppingTime > 0)
                        {
                            stoppingTime -= (float)gameTime.ElapsedGameTime.TotalSeconds;
                        }
                        else
                        {
                            stopped = false;
                            stoppingTime = stopTimeTweakRage;
                            vulnerable = true;
                            targetPos = Game1.pc.getPlayerPosition();
                            dirRage = targetPos - position;
                        }
                    }
                    else
                    {
                        // Converts dirRage to an angle on the same 0-to-2pi scale used for
                        // orientAngle, then either charges (when aligned) or turns one step.
                        dirRage.Normalize();
                        Vector2 dirV2 = new Vector2(dirRage.X, dirRage.Z);
                        dirV2.Normalize();

                        //Now we continuously rotate while keeping track of the angle between the <XZ parts of dirRage and UnitZ
                        float dot = Vector2.Dot(dirV2, -1 * Vector2.UnitY);
                        // A rotation about Y by this angle takes forward -Z to (-sin, 0, -cos),
                        // the same form the particle loop below uses.
                        float tempAngle = (float)Math.Acos(dot);
                        if (dirV2.X > 0)
                        {
                            tempAngle = (float)(2 * Math.PI - tempAngle);
                        }

                        // Aligned within one turn step, so this update is a charge step. dirRage
                        // is not refreshed here, so tempAngle stays equal to orientAngle on later
                        // updates and the charge continues until a bound stops it.
                        if (Math.Abs(tempAngle - orientAngle) <= turningAngleInc)
                        {/* Orientation angle has also been set to the tempAngle, so that the 
                          * for loop in the next frame doesn't have to iterate over any difference in the tempAngle
                          * and the orientAngle
                          **/

                            vulnerable = false;
                            orientAngle = tempAngle;
                            // Moves 250 units along the normalized direction each update,
                            // regardless of frame time.
                            position = position + dirRage * transAmt;

                            // Each axis is clamped to the level rectangle, where Level.min.Y and
                            // Level.max.Y bound world Z; any clamp ends the charge.
                            if (position.X < Level.min.X)
                            {
                                position.X = Level.min.X;
                                //Stops rage
                                stopped = true;
                            }
                            if (position.X > Level.max.X)
                            {
                                position.X = Level.max.X;
                                //Stops rage
                                stopped = true;
                            }
                            if (position.Z < Level.min.Y)
                            {
                                position.Z = Level.min.Y;
                                //Stops rage
                                stopped = true;
                            }
                            if (position.Z > Level.max.Y)
                            {
                                position.Z = Level.max.Y;
                                //Stops rage
                                stopped = true;
                            }

                            float tempAngle2 = orientAngle;
                            float fwdAngle = 0;
                            float height = 0;
                            Vector3 tempVec = Vector3.Zero;
                            tempAngle2 = orientAngle;
                            // Emits 20 directions across the front half-circle, from
                            // orientAngle-pi/2 in steps of pi/20. The inner loop adds each one
                            // twice, giving 40 motionless particles per charge step on a ring of
                            // radius 500 at height 300.
                            for (int Ind = 0; Ind < 20; Ind++)
                            {
                                fwdAngle = tempAngle2 - ((float)Math.PI / 2) + Ind * ((float)Math.PI / 20);
                                for (int Ind2 = 0; Ind2 < 2; Ind2++)
                                {
                                    height = -(500) + Ind2 * (100);
                                    height = 0;
                                    tempVec.X = (float)(-Math.Sin(fwdAngle));
                                    tempVec.Z = (float)(-Math.Cos(fwdAngle));
                                    tempVec.Y = height;

                                    // The height component is 0 after the assignments above, so
                                    // all particles sit on a flat ring offset only by UnitY*300.
                                    rageChargingBarrierParticle.AddParticle(Vector3.UnitY * 300 + tempVec * 500, tempVec * 0);
                                }

                            }
                            clipName = "Running";
                        }
                        else
                        {
                            // Turns by one increment in the shorter direction around the circle,
                            // wrapping at 0 and 2pi. For example, with orientAngle 0.1 and target
                            // 6.0 the gap 5.9 is at least pi, so the angle decreases to 0.095 and
                            // later wraps below 0 to near 2pi.
                            float rotAngle = orientAngle;
                            if (tempAngle > orientAngle)
                            {
                                if (tempAngle - orientAngle >= Math.PI)
                                {
                                    rotAngle = rotAngle - turningAngleInc;
                                    if (rotAngle < 0)
                                    {
                                        rotAngle = (float)(2 * Math.PI - Math.Abs(rotAngle));
                                    }
                                }
                                else
                                {
                                    rotAngle = rotAngle + turningAngleInc;
                                }
                            }
                            else
                            {
                                if (orientAngle - tempAngle >= Math.PI)
                                {
                                    rotAngle = rotAngle + turningAngleInc;
                                    if (rotAngle >= 2 * Math.PI)
                                    {
                                        rotAngle = (float)(rotAngle - 2 * Math.PI);
                                    }
                                }
                                else
                                {
                                    rotAngle = rotAngle - turningAngleInc;
                                }
                            }

                            // Retargets on every turning update, so the enemy tracks the moving
                            // player until it becomes aligned.
                            orientAngle = rotAngle;
                            targetPos = Game1.pc.getPlayerPosition();
                            dirRage = targetPos - position;
                        }
                    }
                }
                // Rebuilds the world matrix from the position and orientAngle just updated; this
                // runs in every phase, including invincibility.
                this.updateMatrix();

                if (isAnimatedMesh == true)
                {
                    // Switches only when the clip changes, so the clip is not restarted on every
                    // frame.
                    if (animationPlayer.currentActionClip.identifier != clipName)
                    {
                        animationPlayer.SetActionClip(clipName);
                    }
                    animationPlayer.UpdateByKeyframe(gameTime.ElapsedGameTime, true, Matrix.Identity);
                }
            }
        }

        
        /// <summary>
        /// Hits are ignored during spawn invincibility and after death. Player contact always costs
        /// health, even when the hit does not kill.
        /// </summary>
        public override void triggerCollision(bool playerHit, bool weakness, int killedByWhat)
        {
            if (enemySpawnInvincible == false && isDead == false)
            {
                // In normal mode, weakness hits count as ordinary hits: they neither make the
                // enemy vulnerable nor count toward the weakness statistics.
                if (Game1.gametype == _GAMETYPE_.GAME_MODE_NORMAL)
                {
                    weakness = false;
                }
                // Subtracts 20 from current health and 10 from reducedMaxHealth with the default
                // values, and reports the hit to the combo manager.
                if (playerHit == true)
                {
                    Game1.gamePadVib.setVibration(Game1.controllingPlayer, 0.0f, 0.5f, Game1.pc.chargeAttackVibrationDuration);
                    
                    cue = AudioManager.GetCue("Hit");
                    cue.Play();
                    
                    Game1.pc.currHealth = Game1.pc.currHealth - collisionDmgRage;
                    Game1.pc.reducedMaxHealth = Game1.pc.reducedMaxHealth - collisionDmgRage2;
                    Game1.comboMgr.HitByEnemy();
                }
                // A weakness hit on an invulnerable enemy only opens the vulnerable window; the
                // return skips scoring, so a later hit is needed to kill it.
                if (vulnerable == false)
                {
                    if (weakness == true)
                    {
                        vulnerable = true;
                        return;
                    }
                }
                
                //Putting in the score activity
                if (vulnerable == true || Game1.pc.usingSpecial)
                {
                    // Both score calls read the combo score before NewEnemyKilled runs below, and
                    // the multiplier result decides what dropItem does.
                    bool multiUpdate = Game1.pc.updateMultiplier(multiplierChainsAmtRage, position);
                    Game1.pc.updateScore(scoreAmtRage + Game1.comboMgr.GetCurrentComboScore(), weakness);

                    dropItem(position, multiUpdate);

                    createExplosion(weakness);
                    
                    // The enemy and kill counters are updated only on the transition to dead, so a
                    // repeated call cannot decrement them twice.
                    if (isDead == false)
                    {
                        Game1.pc.killCounter += 1;
                        Game1.enemyMgr.inGameEnemiesCount -= 1;
                        Game1.enemyMgr.rageInGame = Game1.enemyMgr.rageInGame - 1;
                    }

                    isDead = true;

                    killCounterUpdate(killedByWhat, weakness);
                    Game1.gResourceMgr.addOneScoreKill(this.position, scoreAmtRage + Game1.comboMgr.GetCurrentComboScore(), weakness);
                    Game1.comboMgr.NewEnemyKilled();

                    // Clearing meInGame stops Update and Draw from doing anything for this
                    // instance, and it is also removed from the shared enemy list.
                    meInGame = false;
                    EnemyManager.enemyList.Remove(this);
                }
            }
        }

        /// <summary>
        /// Only acts for animated meshes and throws if the model lacks skinning data. It must run
        /// before Update on an animated mesh, which uses animationPlayer and these clip names.
        /// </summary>
        public void animationSetup()
        {
            if (isAnimatedMesh == true)
            {
                SkinningData skinningData = mesh.Tag as SkinningData;

                if (skinningData == null)
                    throw new InvalidOperationException
                        ("This model does not contain a SkinningData tag.");

                animationPlayer = new AnimationPlayer(skinningData);
                AnimationClip myClip = skinningData.AnimationClips["Take 001"];
                animationPlayer.StartClip(myClip);
                // The action clips are keyframe ranges within the single Take 001 clip; Update
                // switches between Running and Searching by identifier.
                animationPlayer.actionClips.Add(new actionClip("BindPose", 1, 545));
                animationPlayer.actionClips.Add(new actionClip("Running", 546, 1727));
                animationPlayer.actionClips.Add(new actionClip("Searching", 1738, 3863));
                animationPlayer.SetActionClip("Searching");
            }
        }
        /// <summary>
        /// Every call adds to both the player totals and the saved game totals. Weakness kills add
        /// a second counter, and the switch adds one more counter per attack type.
        /// </summary>
        private void killCounterUpdate(int killedByWhat, bool weakness)
        {
            Game1.pc.numRageKilled++;
            Game1.currGameSetting.numRageKilled++;

            if (weakness == true)
            {
                Game1.pc.numRageKilledByWeakness++;
                Game1.currGameSetting.numRageKilledByWeakness++;
            }

            // killedByWhat is compared as an int against ATTACKED_BY_TYPE values, with each case
            // updating the matching pair of counters.
            switch (killedByWhat)
            {
                case (int)ATTACKED_BY_TYPE.SWORD:
                    Game1.pc.numRageKilledBySword++;
                    Game1.currGameSetting.numRageKilledBySword++;
                    break;
                case (int)ATTACKED_BY_TYPE.SWORD_SHOT:
                    Game1.pc.numRageKilledBySwordShot++;
                    Game1.currGameSetting.numRageKilledBySwordShot++;
                    break;
                case (int)ATTACKED_BY_TYPE.KAY_ATTACK_MODE:
                    Game1.pc.numRageKilledByKayKnightAttackMode++;
                    Game1.currGameSetting.numRageKilledByKayKnightAttackMode++;
                    break;
                case (int)ATTACKED_BY_TYPE.KAY_ATTACK_MODE_SPECIAL:
                    Game1.pc.numRageKilledByKayKnightAttackModeSpecial++;
                    Game1.currGameSetting.numRageKilledByKayKnightAttackModeSpecial++;
                    break;
                case (int)ATTACKED_BY_TYPE.KAY_DEFENSE_MODE:
                    Game1.pc.numRageKilledByKayKnightDefenseMode++;
                    Game1.currGameSetting.numRageKilledByKayKnightDefenseMode++;
                    break;
                case (int)ATTACKED_BY_TYPE.KAY_DEFENSE_MODE_SPECIAL:
                    Game1.pc.numRageKilledByKayKnightDefenseModeSpecial++;
                    Game1.currGameSetting.numRageKilledByKayKnightDefenseModeSpecial++;
                    break;
                case (int)ATTACKED_BY_TYPE.LANCELOT_ATTACK_MODE:
                    Game1.pc.numRageKilledByLancelotKnightAttackMode++;
                    Game1.currGameSetting.numRageKilledByLancelotKnightAttackMode++;
                    break;
                case (int)ATTACKED_BY_TYPE.LANCELOT_ATTACK_MODE_SPECIAL:
                    Game1.pc.numRageKilledByLancelotKnightAttackModeSpecial++;
                    Game1.currGameSetting.numRageKilledByLancelotKnightAttackModeSpecial++;
                    break;
                case (int)ATTACKED_BY_TYPE.LANCELOT_DEFENSE_MODE:
                    Game1.pc.numRageKilledByLancelotKnightDefenseMode++;
                    Game1.currGameSetting.numRageKilledByLancelotKnightDefenseMode++;
                    break;
                case (int)ATTACKED_BY_TYPE.LANCELOT_DEFENSE_MODE_SPECIAL:
                    Game1.pc.numRageKilledByLancelotKnightDefenseModeSpecial++;
                    Game1.currGameSetting.numRageKilledByLancelotKnightDefenseModeSpecial++;
                    break;
                case (int)ATTACKED_BY_TYPE.MERLIN_ATTACK_MODE:
                    Game1.pc.numRageKilledByMerlinKnightAttackMode++;
                    Game1.currGameSetting.numRageKilledByMerlinKnightAttackMode++;
                    break;
                case (int)ATTACKED_BY_TYPE.MERLIN_ATTACK_MODE_SPECIAL:
                    Game1.pc.numRageKilledByMerlinKnightAttackModeSpecial++;
                    Game1.currGameSetting.numRageKilledByMerlinKnightAttackModeSpecial++;
                    break;
                case (int)ATTACKED_BY_TYPE.MERLIN_DEFENSE_MODE:
                    Game1.pc.numRageKilledByMerlinKnightDefenseMode++;
                    Game1.currGameSetting.numRageKilledByMerlinKnightDefenseMode++;
                    break;
                case (int)ATTACKED_BY_TYPE.MERLIN_DEFENSE_MODE_SPECIAL:
                    Game1.pc.numRageKilledByMerlinKnightDefenseModeSpecial++;
                    Game1.currGameSetting.numRageKilledByMerlinKnightDefenseModeSpecial++;
                    break;
                case (int)ATTACKED_BY_TYPE.GUINEVERE_ATTACK_MODE:
                    Game1.pc.numRageKilledByGuinevereKnightAttackMode++;
                    Game1.currGameSetting.numRageKilledByGuinevereKnightAttackMode++;
                    break;
                case (int)ATTACKED_BY_TYPE.GUINEVERE_ATTACK_MODE_SPECIAL:
                    Game1.pc.numRageKilledByGuinevereKnightAttackModeSpecial++;
                    Game1.currGameSetting.numRageKilledByGuinevereKnightAttackModeSpecial++;
                    break;
                case (int)ATTACKED_BY_TYPE.GUINEVERE_DEFENSE_MODE:
                    Game1.pc.numRageKilledByGuinevereKnightDefenseMode++;
                    Game1.currGameSetting.numRageKilledByGuinevereKnightDefenseMode++;
                    break;
                case (int)ATTACKED_BY_TYPE.GUINEVERE_DEFENSE_MODE_SPECIAL:
                    Game1.pc.numRageKilledByGuinevereKnightDefenseModeSpecial++;
                    Game1.currGameSetting.numRageKilledByGuinevereKnightDefenseModeSpecial++;
                    break;
                // An unrecognized attack type still counts toward the totals above but toward no
                // per-type counter.
                default:
                    break;
            }
        }
    }
}
