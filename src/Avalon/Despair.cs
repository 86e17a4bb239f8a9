/*
 * Drives an enemy that hovers at a random point of the level, turns to face the player, fires
 * projectiles at a fixed interval, and repeatedly vanishes and reappears elsewhere. The
 * constructors copy tuning values from Game1.currGameConstantsSetting. initialise picks a spawn
 * point and owns the smoke particle system. Update runs a cycle steered by teleported and
 * enemySpawnInvincible: visible and shooting, then a Disappear phase while invincible, then hidden
 * at (9999, 0, 9999) while vanishTimeDespair counts down, then a respawn. The clip names Update
 * switches between are the ones animationSetup registers. triggerCollision ends the cycle by
 * updating score, player health, combo and kill statistics, and it removes the enemy from
 * EnemyManager.enemyList.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Storage;
using SkinnedModel;


namespace Avalon
{
    /// <summary>
    /// Draw and Update both return at once unless meInGame is set.
    /// </summary>
    public class Despair : Enemy
    {
        /// <summary>
        /// Spawn coordinates on the ground plane: X becomes position.X and Y becomes position.Z.
        /// </summary>
        public float positionIndexX;
        public float positionIndexY;

        /// <summary>
        /// Milliseconds since the last shot. It is compared against firingRateDespair and reset to
        /// zero after every shot, including the one fired on vanishing.
        /// </summary>
        public float firingElapsedTime;
        /// <summary>
        /// True while the enemy is gone or on its way out. It is set when the enemy vanishes and
        /// cleared when vanishTimeDespair runs out and the enemy respawns.
        /// </summary>
        public bool teleported;
        /// <summary>
        /// One-shot request. The next visible Update consumes it, fires a projectile and vanishes
        /// at once, with no distance check.
        /// </summary>
        public bool needToShootBulletBeforeVanishing;

        /// <summary>
        /// Added to Game.Components when created; initialise reuses an existing one, so
        /// reinitialising does not stack components.
        /// </summary>
        private ParticleSystem despairTeleportSmokeParticles;
        /// <summary>
        /// Only used as the emission point for smoke bursts; it is copied from position just before
        /// each particle is added.
        /// </summary>
        private Vector3 prevPosition;

        /// <summary>
        /// Applied when triggerCollision gets playerHit: the first value is taken from currHealth,
        /// the second from reducedMaxHealth.
        /// </summary>
        public int collisionDmgDespair;
        public int collisionDmgDespair2;

        public int multiplierChainsAmtDespair;
        public int scoreAmtDespair;

        /// <summary>
        /// Seconds the enemy stays visible and shooting before it vanishes on its own. Update
        /// counts it down and reloads it from the constants on each vanish.
        /// </summary>
        public float teleportTimeDespair;
        /// <summary>
        /// Seconds spent hidden before respawning, reloaded from the constants after each respawn.
        /// </summary>
        public float vanishTimeDespair;
        /// <summary>
        /// Vanish-on-approach radius. If the current knight is closer than this while the player is
        /// in attack mode, the enemy shoots once and vanishes immediately.
        /// </summary>
        public float distDisappearDespair;

        /// <summary>
        /// Interval between regular shots in milliseconds, because firingElapsedTime accumulates
        /// ElapsedGameTime.Milliseconds.
        /// </summary>
        public float firingRateDespair;
        
        /// <summary>
        /// Uniform scale for the scale matrix; the skinned path in Draw uses despairAnimScale
        /// instead.
        /// </summary>
        public float despairScale = 1000.0f;
        public float despairAnimScale = 1.2f;

        /// <summary>
        /// Set once a Disappear or Appear clip gets within five keyframes of its end. While it is
        /// true, Update stops advancing the animation, so the last pose is held.
        /// </summary>
        public bool vanishAnimEnd;

        /// <summary>
        /// Height offset added to the base height of 50 at spawn; a respawn after teleporting sets
        /// Y to 50 without it.
        /// </summary>
        public float despairOnAir = 2;

        public int currFrame;
        public int prevFrame;

        /// <summary>
        /// initialise fills this with -1 and 1, so indexing it with Random.Next(2) picks a sign
        /// with equal odds.
        /// </summary>
        private int[] signedNumArray = new int[2];
        private int signedNum = 1;

        /// <summary>
        /// Set opposite to the chosen sign, so adding 250 times it pulls the spawn point toward the
        /// origin.
        /// </summary>
        private int controlSignX = 1;
        private int controlSignY = 1;

        //constructor
        public Despair(Game game)
            : base(game)
        {
            // Tuning values are copied into each instance; Update later reloads the timers from
            // the same settings object after each use.
            collisionDmgDespair = Game1.currGameConstantsSetting.CollisionDmgDespair;
            collisionDmgDespair2 = Game1.currGameConstantsSetting.CollisionDmgDespair2;
            multiplierChainsAmtDespair = Game1.currGameConstantsSetting.MultiplierChainsAmtDespair;
            scoreAmtDespair = Game1.currGameConstantsSetting.ScoreAmtDespair;
            teleportTimeDespair = Game1.currGameConstantsSetting.TeleportTimeDespair;
            vanishTimeDespair = Game1.currGameConstantsSetting.VanishTimeDespair;
            distDisappearDespair = Game1.currGameConstantsSetting.DistDisappearDespair;
            firingRateDespair = Game1.currGameConstantsSetting.FiringRateDespair;


            // Picks a random spawn point and starts the spawn invincibility and squash-and-stretch
            // state.
            initialise();
            myGroup = ENEMY_GROUP.DESPAIR;
        }

        /// <summary>
        /// Same as the one-argument constructor, but also records the mesh name.
        /// </summary>
        public Despair(Game game, string eName)
            : base(game)
        {
            collisionDmgDespair = Game1.currGameConstantsSetting.CollisionDmgDespair;
            collisionDmgDespair2 = Game1.currGameConstantsSetting.CollisionDmgDespair2;
            multiplierChainsAmtDespair = Game1.currGameConstantsSetting.MultiplierChainsAmtDespair;
            scoreAmtDespair = Game1.currGameConstantsSetting.ScoreAmtDespair;
            teleportTimeDespair = Game1.currGameConstantsSetting.TeleportTimeDespair;
            vanishTimeDespair = Game1.currGameConstantsSetting.VanishTimeDespair;
            distDisappearDespair = Game1.currGameConstantsSetting.DistDisappearDespair;
            firingRateDespair = Game1.currGameConstantsSetting.FiringRateDespair;

            initialise();
            meshName = eName;
            myGroup = ENEMY_GROUP.DESPAIR;
        }

        /// <summary>
        /// Places the enemy at a given ground position instead of a random one. It does not call
        /// initialise, so the spawn invincibility, squash-and-stretch and sign fields set there are
        /// not set by this path.
        /// </summary>
        public Despair(Game game, string eName, Vector2 pos)
            : base(game)
        {

            scale = Matrix.CreateScale(despairScale, despairScale, despairScale);

            isDead = false;
            meshName = eName;
            myGroup = ENEMY_GROUP.DESPAIR;

            positionIndexX = pos.X;
            positionIndexY = pos.Y;

            currFrame = 0;
            prevFrame = 0;

            collisionDmgDespair = Game1.currGameConstantsSetting.CollisionDmgDespair;
            collisionDmgDespair2 = Game1.currGameConstantsSetting.CollisionDmgDespair2;
            multiplierChainsAmtDespair = Game1.currGameConstantsSetting.MultiplierChainsAmtDespair;
            scoreAmtDespair = Game1.currGameConstantsSetting.ScoreAmtDespair;
            teleportTimeDespair = Game1.currGameConstantsSetting.TeleportTimeDespair;
            vanishTimeDespair = Game1.currGameConstantsSetting.VanishTimeDespair;
            distDisappearDespair = Game1.currGameConstantsSetting.DistDisappearDespair;
            firingRateDespair = Game1.currGameConstantsSetting.FiringRateDespair;

            // Height is 50 plus despairOnAir, which is 52 with the default.
            position = new Vector3(positionIndexX, 50 + despairOnAir, positionIndexY);

            prevPosition = position;

            // Unlike initialise, this always creates a new smoke system.
            despairTeleportSmokeParticles = new DespairTeleportSmokeParticle(Game, Game.Content);
            despairTeleportSmokeParticles.Initialize();
            Game.Components.Add(despairTeleportSmokeParticles);

            updateMatrix();

            base.Initialize();
        }

        ~Despair()
        {
        }

        /// <summary>
        /// Resets the enemy for a fresh spawn. It restarts spawn invincibility and
        /// squash-and-stretch, clears the teleport flags and picks a random spawn point.
        /// </summary>
        public override void initialise()
        {
            scale = Matrix.CreateScale(despairScale, despairScale, despairScale);

            isDead = false;
   
            // The enemy starts invincible. When this timer runs out, Update switches to the Idle
            // clip because teleported is false.
            enemySpawnInvincible = true;
            enemySpawnInvincibilityTime = Game1.currGameConstantsSetting.EnemySpawnInvincibilityTime;
            enemySpawnScale = 1.5f;
            enemySpawnSquashStretchTime = 1.5f;
            enemySpawnSquashStretchCurrtime = 0.0f;
            enemySpawnSquashStretchOn = true;

            teleported = false;
            needToShootBulletBeforeVanishing = false;

            vanishAnimEnd = false;

            signedNumArray[0] = -1;
            signedNumArray[1] = 1;
            // One sign serves both axes, so the spawn lands in either the (+,+) or the (-,-)
            // quadrant of the level.
            signedNum = signedNumArray[Game1.random.Next(2)];

            // Example: with Level.max.X = 1000, NextDouble 0.6 and sign +1, the value is 600, and
            // the control sign of -1 then moves it to 350. A draw below 0.25 with the same numbers
            // crosses the origin, so 100 becomes -150.
            positionIndexX = (float)(Level.max.X * Game1.random.NextDouble() * signedNum);
            positionIndexY = (float)(Level.max.Y * Game1.random.NextDouble() * signedNum);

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

            //POSITION CONTROL
            positionIndexX += controlSignX * 250;
            positionIndexY += controlSignY * 250;

            position = new Vector3(positionIndexX, 50 + despairOnAir, positionIndexY);

            prevPosition = position;

            // Created only on the first call, so repeated initialise calls share one particle
            // system.
            if (despairTeleportSmokeParticles == null)
            {
                despairTeleportSmokeParticles = new DespairTeleportSmokeParticle(Game, Game.Content);
                despairTeleportSmokeParticles.Initialize();
                Game.Components.Add(despairTeleportSmokeParticles);

            }

            despairTeleportSmokeParticles.toDraw = true;

            // The frame counters restart so that the wrap check in Update does not compare against
            // a keyframe from a previous spawn.
            currFrame = 0;
            prevFrame = 0;

            updateMatrix();

            base.Initialize();
        }

        //draw
        public override void Draw(GameTime gameTime, Matrix camWorld)
        {
            // Nothing is drawn while the enemy is out of the game, and the smoke camera is not
            // updated either.
            if (meInGame)
            {
                // The smoke system is a separate game component; it receives this frame's camera
                // matrices here.
                despairTeleportSmokeParticles.SetCamera(Game1.cam.view, Game1.cam.proj);


                // Static path: each mesh's world is its bone transform, then an optional spawn
                // pulse scale, then scAndTrans.
                if (!isAnimatedMesh)
                {
                    foreach (ModelMesh mesh in mesh.Meshes)
                    {
                        foreach (BasicEffect effect in mesh.Effects)
                        {
                            effect.EnableDefaultLighting();
                            effect.PreferPerPixelLighting = true;

                            #region computing spawn scale

                            if (enemySpawnSquashStretchOn)
                            {
                                // The spawn pulse covers one full sine period over
                                // enemySpawnSquashStretchTime. With scale 1.5 and time 1.5, t =
                                // 0.375 gives 1.5 * 1 + 1 = 2.5.
                                float tempScale =
                                    enemySpawnScale * (float)System.Math.Sin((2.0f / enemySpawnSquashStretchTime) * MathHelper.Pi * enemySpawnSquashStretchCurrtime) + 1;

                                // Below 1, the raw value would dip to 1 - enemySpawnScale, which
                                // is -0.5 here, and go negative. It is remapped linearly so that 1
                                // stays fixed and the minimum becomes 1 / enemySpawnScale.
                                if (1 > tempScale)
                                {
                                    // With enemySpawnScale 1.5, limit = (1 - 0.667) / 1.5 = 0.222,
                                    // and -0.5 maps to 0.222 * -0.5 + 0.778 = 0.667.
                                    float limit = (1 - 1 / enemySpawnScale) / enemySpawnScale;

                                    tempScale = limit * tempScale + (1 - limit);
                                }

                                effect.World = transforms[mesh.ParentBone.Index] * Matrix.CreateScale(tempScale) * (scAndTrans);
                            }
                            else
                            {
                                effect.World = transforms[mesh.ParentBone.Index] * scAndTrans;
                            }
                            #endregion

                            effect.View = Game1.cam.view;
                            effect.Projection = Game1.cam.proj;
                        }
                        mesh.Draw();
                    }
                }
                else
                {


                    // Skinned path: the same pulse scale is computed once per draw and baked into
                    // every bone matrix instead of an effect World.
                    float tempScale = 1.0f;

                    #region computing spawn scale

                    if (enemySpawnSquashStretchOn)
                    {
                        tempScale =
                            enemySpawnScale * (float)System.Math.Sin((2.0f / enemySpawnSquashStretchTime) * MathHelper.Pi * enemySpawnSquashStretchCurrtime) + 1;

                        if (1 > tempScale)
                        {
                            float limit = (1 - 1 / enemySpawnScale) / enemySpawnScale;

                            tempScale = limit * tempScale + (1 - limit);
                        }
                    }

                    #endregion

                    for (int i = 0; i < myBones.Length; i++)
                    {
                        // Order: bone pose, then yaw toward the player, then the pulse, then
                        // despairAnimScale, then translation to position. despairScale and
                        // scAndTrans play no part here.
                        myTranslation[i] = myBones[i] * Matrix.CreateRotationY(orientAngle) *  Matrix.CreateScale(tempScale) * Matrix.CreateScale(despairAnimScale) * Matrix.CreateTranslation(position);
                    }

                    foreach (ModelMesh mesh in mesh.Meshes)
                    {
                        // Effects are cast to SkinnedEffect, so a model drawn on this path must
                        // use that effect.
                        foreach (Effect effect in mesh.Effects)
                        {
                            ((SkinnedEffect)effect).SetBoneTransforms(myTranslation);
                            ((SkinnedEffect)effect).View = Game1.cam.view;
                            ((SkinnedEffect)effect).Projection = Game1.cam.proj;
                        }
                        mesh.Draw();
                    }
                }
                
            }
        }

        /// <summary>
        /// Advances the spawn pulse, then runs either the invincibility countdown or the behaviour
        /// cycle, and finally rebuilds the transform and steps the animation.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            if (meInGame)
            {

                if (enemySpawnSquashStretchOn)
                {
                    // Stops the pulse after one full period, so Draw falls back to the plain world
                    // matrix.
                    if (enemySpawnSquashStretchCurrtime > enemySpawnSquashStretchTime)
                    {
                        enemySpawnSquashStretchOn = false;
                    }
                    else
                    {
                        enemySpawnSquashStretchCurrtime += (float)gameTime.ElapsedGameTime.TotalSeconds;
                    }
                }

                if(enemySpawnInvincible)
                {
                    // Invincibility also covers the Disappear phase. When it ends, a teleported
                    // enemy finishes vanishing and an appearing one switches to Idle.
                    if (enemySpawnInvincibilityTime < 0)
                    {
                        enemySpawnInvincible = false;

                        // This is the delayed vanish after teleportTimeDespair ran out. Disappear
                        // played while the enemy was invincible; now smoke is emitted and the
                        // enemy is moved out of play.
                        if (teleported)
                        {
                            // Fifty particles at one point with zero velocity form a single burst.
                            for (int c = 0; c < 50; c++)
                            {
                                prevPosition = position;
                                despairTeleportSmokeParticles.AddParticle(prevPosition, new Vector3(0, 0, 0));
                            }

                            if (meInGame)
                                position = new Vector3(9999, 0, 9999);
                        }
                        else
                        {
                            // The appearance is over, so the animation may advance again and the
                            // enemy idles.
                            vanishAnimEnd = false;

                            animationPlayer.SetActionClip("Idle");

                        }
                    }
                    else
                    {
                        enemySpawnInvincibilityTime -= (float)gameTime.ElapsedGameTime.TotalSeconds;
                    }
                }
                else
                {
                    #region PLOT CODE

                    if (teleported)
                    {
                        // Hidden phase: counting down to reappearing.
                        vanishTimeDespair -= (float)gameTime.ElapsedGameTime.TotalSeconds;

                        if (vanishTimeDespair <= 0)
                        {
                            //CUE
                            cue = AudioManager.GetCue("Teleport");
                            cue.Play();

                            animationPlayer.SetActionClip("Appear");

                            teleported = false;
                            vanishTimeDespair = Game1.currGameConstantsSetting.VanishTimeDespair;

                            enemySpawnInvincible = true;
                            // A negative time makes the next Update leave invincibility at once
                            // and take the Idle branch, since teleported is now false.
                            enemySpawnInvincibilityTime = -0.1f;

                            //RESPAWN
                            signedNum = signedNumArray[Game1.random.Next(2)];

                            if (signedNum >= 0)
                            {
                                controlSignX = -1;
                            }
                            else
                            {
                                controlSignX = 1;
                            }


                            // Each axis draws its own sign here, unlike initialise, so any of the
                            // four quadrants can be chosen; each coordinate is still pulled 250
                            // toward the origin.
                            positionIndexX = (float)(Level.max.X * Game1.random.NextDouble() * signedNum) + controlSignX * 250;

                            position.X = positionIndexX;

                            // The respawn height is 50, without despairOnAir.
                            position.Y = 50;


                            signedNum = signedNumArray[Game1.random.Next(2)];

                            if (signedNum >= 0)
                            {
                                controlSignY = -1;
                            }
                            else
                            {
                                controlSignY = 1;
                            }


                            positionIndexY = (float)(Level.max.Y * Game1.random.NextDouble() * signedNum) + controlSignY * 250;

                            position.Z = positionIndexY;

            
                            //TELEPORT EFFECTS
                            for (int c = 0; c < 50; c++)
                            {
                                prevPosition = position;


                                despairTeleportSmokeParticles.AddParticle(prevPosition, new Vector3(0, 0, 0));

                            }

                        }
                    }
                    else
                    {
                        // Visible phase: shootTest chooses between an immediate shoot-and-vanish
                        // and normal tracking and firing.
                        bool shootTest = false;

                        if (needToShootBulletBeforeVanishing)
                        {
                            shootTest = true;

                            needToShootBulletBeforeVanishing = false;
                        }
                        else
                        {

                            // The approach check is skipped entirely while the player's current
                            // knight is the TELEPORT one.
                            if (Game1.pc.currKnight != KNIGHT.TELEPORT)
                            {
                                if ((position - Game1.pc.knights[(int)(Game1.pc.currKnight)].position).Length() < distDisappearDespair && Game1.pc.inAttackMode)
                                {
                                    shootTest = true;
                                }
                            }
                        }

                        if (shootTest)
                        {
                            //CUE
                            cue = AudioManager.GetCue("enemyShoot");
                            cue.Play();

                            animationPlayer.SetActionClip("Disappear");

                            // Aims on the ground plane only, because Y is dropped before
                            // normalising.
                            Vector3 projDir = Game1.pc.getPlayerPosition() - position;
                            projDir.Y = 0;
                            projDir.Normalize();


                            // Measures the angle from the -Z axis. acos gives 0 to pi, so the
                            // angle is negated when X is positive. Example: projDir (1, 0, 0)
                            // gives acos(0) = pi/2, which becomes -pi/2.
                            float rotationAngle = (float)Math.Acos(Vector3.Dot(projDir, (-1) * Vector3.UnitZ));

                            if (projDir.X > 0)
                            {
                                rotationAngle = -1 * rotationAngle;
                            }


                            Game1.shotProjMgr.addOneProjectile(position, projDir, "models\\projectile\\Despair_Projectile_2", rotationAngle, false, false);

                            firingElapsedTime = 0;

                            teleportTimeDespair = Game1.currGameConstantsSetting.TeleportTimeDespair;
                            teleported = true;


                            //TELEPORT EFFECTS
                            for (int c = 0; c < 50; c++)
                            {
                                prevPosition = position;


                                despairTeleportSmokeParticles.AddParticle(prevPosition, new Vector3(0, 0, 0));

                            }

                            // The immediate vanish skips the invincible Disappear phase.
                            // teleported is set without enemySpawnInvincible, so the next Update
                            // starts the hidden countdown directly.
                            position = new Vector3(9999, 0, 9999);
                        }
                        else
                        {
                            // This timer runs only while the enemy is visible and has not vanished
                            // on approach.
                            teleportTimeDespair -= (float)gameTime.ElapsedGameTime.TotalSeconds;

                            Vector3 toPlayer = Game1.pc.getPlayerPosition() - position;

                            Vector2 toPlayerXZ = new Vector2(toPlayer.X, toPlayer.Z);

                            toPlayerXZ.Normalize();

                            // Vector2 Y holds world Z, so this is the cosine against -Z. acos
                            // covers 0 to pi, and X > 0 maps the result to 2 pi minus it, giving a
                            // full turn. For example, (1, 0) gives pi/2, which becomes 3 pi/2.
                            float cosTheta = Vector2.Dot(toPlayerXZ, (-1) * Vector2.UnitY);

                            orientAngle = (float)Math.Acos(cosTheta);
                            if (toPlayerXZ.X > 0)
                            {
                                orientAngle = (float)((2 * Math.PI) - orientAngle);
                            }


                            if (teleportTimeDespair > 0)
                            {
                                //SHOOT
                                firingElapsedTime += gameTime.ElapsedGameTime.Milliseconds;

                                // firingElapsedTime adds only the milliseconds component of the
                                // frame time, which matches the millisecond unit of
                                // firingRateDespair.
                                if (firingRateDespair < firingElapsedTime)
                                {
                                    // Regular shot while visible: the enemy stays in place and the
                                    // shot timer restarts.
                                    animationPlayer.SetActionClip("Attack");

                                    Vector3 projDir = Game1.pc.getPlayerPosition() - position;
                                    projDir.Y = 0;
                                    projDir.Normalize();


                                    float rotationAngle = (float)Math.Acos(Vector3.Dot(projDir, (-1) * Vector3.UnitZ));

                                    if (projDir.X > 0)
                                    {
                                        rotationAngle = -1 * rotationAngle;
                                    }

                                    Game1.shotProjMgr.addOneProjectile(position, projDir, "models\\projectile\\Despair_Projectile_2", rotationAngle, false, false);

                                    firingElapsedTime = 0;

                                }
                            }
                            else
                            {
                                // Natural timeout: Disappear plays while the enemy is invincible
                                // for EnemySpawnInvincibilityTime, and the invincibility branch
                                // then moves it out of view.
                                animationPlayer.SetActionClip("Disappear");

                                teleportTimeDespair = Game1.currGameConstantsSetting.TeleportTimeDespair;
                                teleported = true;
                                enemySpawnInvincible = true;
                                enemySpawnInvincibilityTime = Game1.currGameConstantsSetting.EnemySpawnInvincibilityTime;
                            }
                        }
                    }

                    #endregion
                }

                #region Update Matrix
                updateMatrix();

                TimeSpan elapsedProper;
                if (isAnimatedMesh)
                {
                    // Appear and Disappear play at real speed; every other clip advances by twice
                    // the frame time per Update.
                    if (animationPlayer.currentActionClip.identifier.Equals("Disappear") ||
                        animationPlayer.currentActionClip.identifier.Equals("Appear"))
                    {
                        elapsedProper = gameTime.ElapsedGameTime;
                    }
                    else
                    {
                        elapsedProper = gameTime.ElapsedGameTime + gameTime.ElapsedGameTime;
                    }


                    if (!vanishAnimEnd)
                    {
                        animationPlayer.UpdateByKeyframe((elapsedProper), true, Matrix.Identity);

                        if (animationPlayer.currentActionClip.identifier.Equals("Disappear") || animationPlayer.currentActionClip.identifier.Equals("Appear"))
                        {
                            // Freezes a few keyframes before the end so the clip does not wrap
                            // back to its start. For example, Disappear ends at 400, so keyframe
                            // 396 or later stops it.
                            if (animationPlayer.currentKeyframe + 5 > animationPlayer.currentActionClip.end)
                            {
                                vanishAnimEnd = true;
                            }
                        }

                        // A keyframe lower than the previous frame's means the clip wrapped, so
                        // the model falls back to BindPose.
                        if (animationPlayer.currentKeyframe < prevFrame)
                        {
                            animationPlayer.SetActionClip("BindPose");
                        }

                        prevFrame = animationPlayer.currentKeyframe;
                    }
                }
                #endregion

            }
        }

        #region COLLISION FUNCTIONS

        /// <summary>
        /// Ignored while the enemy is spawn-invincible, which includes the Disappear phase, or
        /// already dead. With playerHit, the player takes both damage values, gets score and
        /// vibration, and the combo manager records the hit. The drops, explosion, kill counts and
        /// score popup happen on every accepted call.
        /// </summary>
        public override void triggerCollision(bool playerHit, bool weakness, int killedByWhat)
        {
            if (!enemySpawnInvincible && !isDead)
            {
                // Normal mode never counts weakness kills, so the scoring and statistics below see
                // false.
                if (Game1.gametype == _GAMETYPE_.GAME_MODE_NORMAL)
                    weakness = false;

                // Runs first so that its result decides whether dropItem spawns a heart.
                bool dropHeart = Game1.pc.updateMultiplier(multiplierChainsAmtDespair, position);

                if (playerHit)
                {


                    Game1.gamePadVib.setVibration(Game1.controllingPlayer, 0.0f, 0.5f, Game1.pc.chargeAttackVibrationDuration);
                    //CUE
                    cue = AudioManager.GetCue("Hit");
                    cue.Play();

                    Game1.pc.updateScore(scoreAmtDespair + Game1.comboMgr.GetCurrentComboScore(), weakness);
                    Game1.pc.currHealth -= collisionDmgDespair;
                    Game1.pc.reducedMaxHealth -= collisionDmgDespair2;

                    Game1.comboMgr.HitByEnemy();
                }

                dropItem(position, dropHeart);
                createExplosion(weakness);

                if (!isDead)
                {
                    Game1.pc.killCounter++;

                    // Keeps the manager's live counts in step; the isDead guard above limits this
                    // to once per enemy.
                    Game1.enemyMgr.inGameEnemiesCount--;
                    Game1.enemyMgr.despairInGame--;
                }

                isDead = true;

                killCounterUpdate(killedByWhat, weakness);

                Game1.comboMgr.NewEnemyKilled();
                
                Game1.gResourceMgr.addOneScoreKill(position, scoreAmtDespair + Game1.comboMgr.GetCurrentComboScore(), weakness);
                // With meInGame false, Draw and Update do nothing for this instance from now on.
                meInGame = false;
                EnemyManager.enemyList.Remove(this);

            }
        }
        #endregion


        #region EXTRA FUNCTIONS

        /// <summary>
        /// Requires a skinned model whose Tag is SkinningData and throws InvalidOperationException
        /// otherwise. It splits Take 001 into contiguous named keyframe ranges (1-80, 81-240,
        /// 241-400, 401-560, 561-803), and these names must match the ones Update passes to
        /// SetActionClip.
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

                SkinnedModel.AnimationClip defaultClip = skinningData.AnimationClips["Take 001"];

                animationPlayer.StartClip(defaultClip);



                animationPlayer.actionClips.Add(new actionClip("BindPose", 1, 80));
                animationPlayer.actionClips.Add(new actionClip("Attack", 81, 240));
                animationPlayer.actionClips.Add(new actionClip("Disappear", 241, 400));
                animationPlayer.actionClips.Add(new actionClip("Appear", 401, 560));
                animationPlayer.actionClips.Add(new actionClip("Idle", 561, 803));

                animationPlayer.SetActionClip("BindPose");
            }
            
        }

        

        #endregion


        /// <summary>
        /// Every kill raises both the player's total and currGameSetting's total, plus the weakness
        /// pair when weakness is set, plus one pair for the attack type. An unlisted killedByWhat
        /// updates only the first pairs.
        /// </summary>
        private void killCounterUpdate(int killedByWhat, bool weakness)
        {
            Game1.pc.numDespairKilled++;
            Game1.currGameSetting.numDespairKilled++;

            if (weakness)
            {
                Game1.pc.numDespairKilledByWeakness++;
                Game1.currGameSetting.numDespairKilledByWeakness++;
            }

            switch (killedByWhat)
            {
                case (int)ATTACKED_BY_TYPE.SWORD:
                    Game1.pc.numDespairKilledBySword++;
                    Game1.currGameSetting.numDespairKilledBySword++;

                    break;
                case (int)ATTACKED_BY_TYPE.SWORD_SHOT:
                    Game1.pc.numDespairKilledBySwordShot++;
                    Game1.currGameSetting.numDespairKilledBySwordShot++;

                    break;

                case (int)ATTACKED_BY_TYPE.KAY_ATTACK_MODE:
                    Game1.pc.numDespairKilledByKayKnightAttackMode++;
                    Game1.currGameSetting.numDespairKilledByKayKnightAttackMode++;
                    break;

                case (int)ATTACKED_BY_TYPE.KAY_ATTACK_MODE_SPECIAL:
                    Game1.pc.numDespairKilledByKayKnightAttackModeSpecial++;
                    Game1.currGameSetting.numDespairKilledByKayKnightAttackModeSpecial++;
                    break;

                case (int)ATTACKED_BY_TYPE.KAY_DEFENSE_MODE:
                    Game1.pc.numDespairKilledByKayKnightDefenseMode++;
                    Game1.currGameSetting.numDespairKilledByKayKnightDefenseMode++;
                    break;

                case (int)ATTACKED_BY_TYPE.KAY_DEFENSE_MODE_SPECIAL:
                    Game1.pc.numDespairKilledByKayKnightDefenseModeSpecial++;
                    Game1.currGameSetting.numDespairKilledByKayKnightDefenseModeSpecial++;
                    break;

                case (int)ATTACKED_BY_TYPE.LANCELOT_ATTACK_MODE:
                    Game1.pc.numDespairKilledByLancelotKnightAttackMode++;
                    Game1.currGameSetting.numDespairKilledByLancelotKnightAttackMode++;
                    break;

                case (int)ATTACKED_BY_TYPE.LANCELOT_ATTACK_MODE_SPECIAL:
                    Game1.pc.numDespairKilledByLancelotKnightAttackModeSpecial++;
                    Game1.currGameSetting.numDespairKilledByLancelotKnightAttackModeSpecial++;
                    break;

                case (int)ATTACKED_BY_TYPE.LANCELOT_DEFENSE_MODE:
                    Game1.pc.numDespairKilledByLancelotKnightDefenseMode++;
                    Game1.currGameSetting.numDespairKilledByLancelotKnightDefenseMode++;
                    break;

                case (int)ATTACKED_BY_TYPE.LANCELOT_DEFENSE_MODE_SPECIAL:
                    Game1.pc.numDespairKilledByLancelotKnightDefenseModeSpecial++;
                    Game1.currGameSetting.numDespairKilledByLancelotKnightDefenseModeSpecial++;
                    break;

                case (int)ATTACKED_BY_TYPE.MERLIN_ATTACK_MODE:
                    Game1.pc.numDespairKilledByMerlinKnightAttackMode++;
                    Game1.currGameSetting.numDespairKilledByMerlinKnightAttackMode++;
                    break;

                case (int)ATTACKED_BY_TYPE.MERLIN_ATTACK_MODE_SPECIAL:
                    Game1.pc.numDespairKilledByMerlinKnightAttackModeSpecial++;
                    Game1.currGameSetting.numDespairKilledByMerlinKnightAttackModeSpecial++;
                    break;

                case (int)ATTACKED_BY_TYPE.MERLIN_DEFENSE_MODE:
                    Game1.pc.numDespairKilledByMerlinKnightDefenseMode++;
                    Game1.currGameSetting.numDespairKilledByMerlinKnightDefenseMode++;
                    break;

                case (int)ATTACKED_BY_TYPE.MERLIN_DEFENSE_MODE_SPECIAL:
                    Game1.pc.numDespairKilledByMerlinKnightDefenseModeSpecial++;
                    Game1.currGameSetting.numDespairKilledByMerlinKnightDefenseModeSpecial++;
                    break;

                case (int)ATTACKED_BY_TYPE.GUINEVERE_ATTACK_MODE:
                    Game1.pc.numDespairKilledByGuinevereKnightAttackMode++;
                    Game1.currGameSetting.numDespairKilledByGuinevereKnightAttackMode++;
                    break;

                case (int)ATTACKED_BY_TYPE.GUINEVERE_ATTACK_MODE_SPECIAL:
                    Game1.pc.numDespairKilledByGuinevereKnightAttackModeSpecial++;
                    Game1.currGameSetting.numDespairKilledByGuinevereKnightAttackModeSpecial++;
                    break;

                case (int)ATTACKED_BY_TYPE.GUINEVERE_DEFENSE_MODE:
                    Game1.pc.numDespairKilledByGuinevereKnightDefenseMode++;
                    Game1.currGameSetting.numDespairKilledByGuinevereKnightDefenseMode++;
                    break;

                case (int)ATTACKED_BY_TYPE.GUINEVERE_DEFENSE_MODE_SPECIAL:
                    Game1.pc.numDespairKilledByGuinevereKnightDefenseModeSpecial++;
                    Game1.currGameSetting.numDespairKilledByGuinevereKnightDefenseModeSpecial++;
                    break;

            }
        }
    }
}
