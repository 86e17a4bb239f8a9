/*
 * Drives a shielded enemy that spawns at one of four inset corners of the level, patrols the arena
 * edges in a fixed loop, and halts from time to time to fire at the player. Constructors copy
 * tuning values from Game1.currGameConstantsSetting and then call initialise, which picks the
 * corner, the first heading, random move and stop durations, and the bubble particle system. Each
 * Update first runs the spawn squash-stretch and invincibility timers. It then alternates a moving
 * phase counted down by movingTime with a stopped phase counted down by stoppingTime, during which
 * the shield is down and the enemy shoots. Draw renders the body and then the shield while bubShow
 * is set, and triggerCollision reads stopped, bubShow and the attack source to decide whether a
 * hit kills it or only plays a deflection sound.
 */
using System;
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Storage;

using SkinnedModel;

namespace Avalon
{
    /// <summary>
    /// Enemy subclass whose scoring, counters and player data are reached through the static Game1
    /// and EnemyManager members rather than passed in.
    /// </summary>
    public class Denial : Enemy
    {
        /// <summary>
        /// Length in seconds of each moving phase, drawn once in initialise; movingTime is the live
        /// countdown and is refilled from it when a stop ends.
        /// </summary>
        public double origMovingTime;
        public double movingTime;

        /// <summary>
        /// Same pattern for the stopped phase: origStoppingTime is the refill value, stoppingTime
        /// the live countdown.
        /// </summary>
        public double origStoppingTime;
        public double stoppingTime;

        /// <summary>
        /// True while the enemy is halted and firing; triggerCollision treats a stopped Denial as
        /// killable.
        /// </summary>
        public bool stopped = false;

        /// <summary>
        /// Spawn corners (X, then world Z) and matching yaw angles, indexed by positionIndex and
        /// filled in initialise from the inset level bounds.
        /// </summary>
        public Vector2[] denialsStartPos = new Vector2[4];
        public float[] denialStartOrient = new float[4];

        /// <summary>
        /// Level bounds shrunk by 10 units on each side; used for the spawn corners and as the
        /// walls where the patrol turns.
        /// </summary>
        public float tempLevelMinX;
        public float tempLevelMinY;
        public float tempLevelMaxX;
        public float tempLevelMaxY;

        /// <summary>
        /// -1 means initialise picks a corner at random; 0 to 3 selects a fixed corner. Values
        /// above 3 fail at the denialsStartPos lookup.
        /// </summary>
        public int positionIndex = -1;

        /// <summary>
        /// Current patrol heading as a one-letter code: R and L move along X, U lowers Z and D
        /// raises it.
        /// </summary>
        public string chargeDir = "";

        /// <summary>
        /// denialScale feeds the static scale matrix; denialAnimScale is the factor for the skinned
        /// mesh once the spawn squash-stretch has ended.
        /// </summary>
        public float denialScale = 1.0f;
        public float denialAnimScale = 1.6f;
        /// <summary>
        /// Milliseconds gathered since the last shot, compared against firingRateDenial while
        /// stopped.
        /// </summary>
        public float firingElapsedTime = 0.0f;

        /// <summary>
        /// Tuning values copied at construction, so a later change to
        /// Game1.currGameConstantsSetting does not reach instances that already exist.
        /// </summary>
        public float collisionDmgDenial;
        public float collisionDmgDenial2;
        public int multiplierChainsAmtDenial;
        public int scoreAmtDenial;
        public float moveTimeTweakDenial;
        public float stopTimeTweakDenial;
        public float firingRateDenial;

        /// <summary>
        /// Shield mesh drawn around the enemy while bubShow is true; bubShow false also lets any
        /// hit kill it.
        /// </summary>
        public Model bubMesh;
        public bool bubShow = true;

        /// <summary>
        /// Particle burst shown when the shield drops or returns; created once per instance and
        /// registered with Game.Components.
        /// </summary>
        private ParticleSystem denialBubbleOnOffParticle;

        /// <summary>
        /// The three constructors share the same setup and differ only in whether meshName and
        /// positionIndex are supplied.
        /// </summary>
        public Denial(Game game) : base(game)
        {
            scale = Matrix.CreateScale(denialScale);

            bubMesh = EnemyManager.meshDenialBub;

            tempLevelMinX = Level.min.X + 10;
            tempLevelMinY = Level.min.Y + 10;
            tempLevelMaxX = Level.max.X - 10;
            tempLevelMaxY = Level.max.Y - 10;

            // transAmtHalf is the slowed step used while the teleport knight's aura reaches this
            // enemy.
            transAmtHalf = Game1.currGameConstantsSetting.TransAmtDenial * 0.5f;
            transAmtFull = Game1.currGameConstantsSetting.TransAmtDenial;
            transAmt = Game1.currGameConstantsSetting.TransAmtDenial; // May be flexible, so this is a tweakable variable.

            collisionDmgDenial = Game1.currGameConstantsSetting.CollisionDmgDenial;
            collisionDmgDenial2 = Game1.currGameConstantsSetting.CollisionDmgDenial2;
            multiplierChainsAmtDenial = Game1.currGameConstantsSetting.MultiplierChainsAmtDenial;
            scoreAmtDenial = Game1.currGameConstantsSetting.ScoreAmtDenial;
            moveTimeTweakDenial = Game1.currGameConstantsSetting.MoveTimeTweakDenial;
            stopTimeTweakDenial = Game1.currGameConstantsSetting.StopTimeTweakDenial;
            firingRateDenial = Game1.currGameConstantsSetting.FiringRateDenial;

            // initialise has to run after the tuning copies, since it reads moveTimeTweakDenial
            // and stopTimeTweakDenial to build the phase durations.
            initialise();
            myGroup = ENEMY_GROUP.DENIAL;
        }

        public Denial(Game game, string eName)
            : base(game)
        {
            scale = Matrix.CreateScale(denialScale);

            bubMesh = EnemyManager.meshDenialBub;

            tempLevelMinX = Level.min.X + 10;
            tempLevelMinY = Level.min.Y + 10;
            tempLevelMaxX = Level.max.X - 10;
            tempLevelMaxY = Level.max.Y - 10;

            transAmtHalf = Game1.currGameConstantsSetting.TransAmtDenial * 0.5f;
            transAmtFull = Game1.currGameConstantsSetting.TransAmtDenial;
            transAmt = Game1.currGameConstantsSetting.TransAmtDenial; // May be flexible, so this is a tweakable variable.

            collisionDmgDenial = Game1.currGameConstantsSetting.CollisionDmgDenial;
            collisionDmgDenial2 = Game1.currGameConstantsSetting.CollisionDmgDenial2;
            multiplierChainsAmtDenial = Game1.currGameConstantsSetting.MultiplierChainsAmtDenial;
            scoreAmtDenial = Game1.currGameConstantsSetting.ScoreAmtDenial;
            moveTimeTweakDenial = Game1.currGameConstantsSetting.MoveTimeTweakDenial;
            stopTimeTweakDenial = Game1.currGameConstantsSetting.StopTimeTweakDenial;
            firingRateDenial = Game1.currGameConstantsSetting.FiringRateDenial;

            initialise();
            // meshName is assigned after initialise, so initialise itself does not see the
            // supplied name.
            meshName = eName;
            myGroup = ENEMY_GROUP.DENIAL;
        }

        public Denial(Game game, string eName, int posIndex)
            : base(game)
        {
            scale = Matrix.CreateScale(denialScale);

            bubMesh = EnemyManager.meshDenialBub;

            tempLevelMinX = Level.min.X + 10;
            tempLevelMinY = Level.min.Y + 10;
            tempLevelMaxX = Level.max.X - 10;
            tempLevelMaxY = Level.max.Y - 10;

            transAmtHalf = Game1.currGameConstantsSetting.TransAmtDenial * 0.5f;
            transAmtFull = Game1.currGameConstantsSetting.TransAmtDenial;
            transAmt = Game1.currGameConstantsSetting.TransAmtDenial; // May be flexible, so this is a tweakable variable.

            collisionDmgDenial = Game1.currGameConstantsSetting.CollisionDmgDenial;
            collisionDmgDenial2 = Game1.currGameConstantsSetting.CollisionDmgDenial2;
            multiplierChainsAmtDenial = Game1.currGameConstantsSetting.MultiplierChainsAmtDenial;
            scoreAmtDenial = Game1.currGameConstantsSetting.ScoreAmtDenial;
            moveTimeTweakDenial = Game1.currGameConstantsSetting.MoveTimeTweakDenial;
            stopTimeTweakDenial = Game1.currGameConstantsSetting.StopTimeTweakDenial;
            firingRateDenial = Game1.currGameConstantsSetting.FiringRateDenial;

            // Set before initialise so the random corner pick there is skipped.
            positionIndex = posIndex;

            initialise();
            meshName = eName;
            myGroup = ENEMY_GROUP.DENIAL;
        }

        ~Denial()
        {

        }

        /// <summary>
        /// Resets the instance for a fresh spawn and can be run again on an existing object.
        /// Because positionIndex keeps its value after the first random pick, a re-initialised
        /// Denial returns to the same corner.
        /// </summary>
        public override void initialise()
        {
            tempLevelMinX = Level.min.X + 10;
            tempLevelMinY = Level.min.Y + 10;
            tempLevelMaxX = Level.max.X - 10;
            tempLevelMaxY = Level.max.Y - 10;

            isDead = false;
            stopped = false;

            bubShow = true;

            // Spawn window: invincible for the configured time and squash-stretched for 1.5
            // seconds with amplitude 1.5; Update counts both down and Draw reads them.
            enemySpawnInvincible = true;
            enemySpawnInvincibilityTime = Game1.currGameConstantsSetting.EnemySpawnInvincibilityTime;
            enemySpawnScale = 1.5f;
            enemySpawnSquashStretchTime = 1.5f;
            enemySpawnSquashStretchCurrtime = 0.0f;
            enemySpawnSquashStretchOn = true;

            // Corners sit 250 units further inside the inset bounds. Example: Level.min.X = 0
            // gives tempLevelMinX = 10 and a corner X of 260.
            int distBetweenLevelBoundary = 250;

            denialsStartPos[0] = new Vector2(tempLevelMinX + distBetweenLevelBoundary, tempLevelMinY + distBetweenLevelBoundary);
            denialsStartPos[1] = new Vector2(tempLevelMinX + distBetweenLevelBoundary, tempLevelMaxY - distBetweenLevelBoundary);
            denialsStartPos[2] = new Vector2(tempLevelMaxX - distBetweenLevelBoundary, tempLevelMinY + distBetweenLevelBoundary);
            denialsStartPos[3] = new Vector2(tempLevelMaxX - distBetweenLevelBoundary, tempLevelMaxY - distBetweenLevelBoundary);

            // Each yaw matches the first heading set below for that corner (0 heads D, 1 R, 2 L, 3
            // U), and these are the same angles Update assigns when the patrol turns onto those
            // headings.
            denialStartOrient[0] = -MathHelper.ToRadians(90);
            denialStartOrient[1] = MathHelper.ToRadians(0);
            denialStartOrient[2] = MathHelper.ToRadians(180);
            denialStartOrient[3] = MathHelper.ToRadians(90);

            // The null check keeps repeated initialise calls from adding a second particle
            // component to the game.
            if (denialBubbleOnOffParticle == null)
            {
                denialBubbleOnOffParticle = new DenialBubbleOnOffParticle(Game, Game.Content);
                denialBubbleOnOffParticle.Initialize();
                Game.Components.Add(denialBubbleOnOffParticle);
            }
            // Particle drawing is switched back on at every initialise.
            denialBubbleOnOffParticle.toDraw = true;

            if (positionIndex < 0)
            {
                positionIndex = Game1.random.Next(4);
            }

            // Height is fixed at 50; the corner's second component becomes world Z.
            position = new Vector3(denialsStartPos[positionIndex].X, 50, denialsStartPos[positionIndex].Y);
            orientAngle = denialStartOrient[positionIndex];

            // The moving phase lasts between moveTimeTweakDenial and moveTimeTweakDenial + 15
            // seconds; NextDouble() = 0.4 with a tweak of 3 gives 9 seconds.
            origMovingTime = Game1.random.NextDouble() * 15 + moveTimeTweakDenial;
            movingTime = origMovingTime;

            // The stop phase lasts 2 + stopTimeTweakDenial seconds plus up to one more second.
            origStoppingTime = Game1.random.NextDouble() + 2 + stopTimeTweakDenial;
            stoppingTime = origStoppingTime;

            // Corner 0 (min X, min Z) heads D, corner 1 (min X, max Z) heads R, corner 3 (max X,
            // max Z) heads U and corner 2 (max X, min Z) heads L. Each start runs parallel to an
            // edge, 250 units inside it, until it reaches the far wall and joins the D, R, U, L
            // loop.
            switch(positionIndex)
            {
                case 0:
                    chargeDir = "D";
                    break;
                case 1:
                    chargeDir = "R";
                    break;
                case 2:
                    chargeDir = "L";
                    break;
                case 3:
                    chargeDir = "U";
                    break;
            }

            updateMatrix();
            base.Initialize();
        }

        /// <summary>
        /// Draws only while meInGame. The body is drawn first through BasicEffect for a static mesh
        /// or SkinnedEffect for an animated one, then the shield.
        /// </summary>
        public override void Draw(GameTime gameTime, Matrix camWorld)
        {
            if (meInGame)
            {
                // The particle view is translated to this enemy's position, so the offsets added
                // in addParticles are relative to the Denial.
                denialBubbleOnOffParticle.SetCamera(Matrix.CreateTranslation(position) * Game1.cam.view, Game1.cam.proj);

                if (!isAnimatedMesh)
                {
                    foreach (ModelMesh modelMesh in mesh.Meshes)
                    {
                        foreach (Effect currentEffect in modelMesh.Effects)
                        {
                            BasicEffect effect = (BasicEffect)currentEffect;
                            effect.EnableDefaultLighting();
                            effect.PreferPerPixelLighting = true;

                            if (enemySpawnSquashStretchOn)
                            {
                                // Squash-stretch factor = s·sin(2πt/T) + 1, with s =
                                // enemySpawnScale and T = enemySpawnSquashStretchTime, one full
                                // sine cycle over the spawn window. With s = 1.5 and T = 1.5, t =
                                // 0.375 gives 2.5.
                                float factor = enemySpawnScale * (float)Math.Sin(2.0f / enemySpawnSquashStretchTime * MathHelper.Pi * enemySpawnSquashStretchCurrtime) + 1.0f;

                                if (1.0f > factor)
                                {
                                    // Below 1 the value is remapped so the low point is 1/s
                                    // instead of 1 − s. With s = 1.5, minSquish ≈ 0.222, and a raw
                                    // −0.5 becomes 0.222·(−0.5) + 0.778 ≈ 0.667, so the mesh
                                    // shrinks but never reaches zero or flips. A raw 1 still maps
                                    // to 1, keeping the curve continuous.
                                    float minSquish = (1.0f - (1.0f / enemySpawnScale)) / enemySpawnScale;

                                    factor = minSquish * factor + (1.0f - minSquish);
                                }

                                // The squash scale is applied in the mesh's local space, before
                                // scAndTrans places it in the world.
                                effect.World = transforms[modelMesh.ParentBone.Index] * Matrix.CreateScale(factor) * scAndTrans;
                            }
                            else
                            {
                                effect.World = transforms[modelMesh.ParentBone.Index] * scAndTrans;
                            }

                            effect.View = Game1.cam.view;
                            effect.Projection = Game1.cam.proj;
                        }
                        modelMesh.Draw();
                    }
                }
                else
                {
                    // The skinned path uses the same curve, but once the spawn effect ends it uses
                    // denialAnimScale (1.6) rather than 1.
                    float factor = 1.0f;

                    if (enemySpawnSquashStretchOn)
                    {
                        factor = enemySpawnScale * (float)Math.Sin(2.0f / enemySpawnSquashStretchTime * MathHelper.Pi * enemySpawnSquashStretchCurrtime) + 1.0f;

                        if (1.0f > factor)
                        {
                            float minSquish = ( 1.0f - ( 1.0f / enemySpawnScale ) ) / enemySpawnScale;

                            factor = minSquish * factor + ( 1.0f - minSquish );
                        }
                    }
                    else
                    {
                        factor = denialAnimScale;
                    }

                    for (int i = 0; i < myBones.Length; i++)
                    {
                        // Each palette entry combines the bone with yaw, scale and position, so
                        // the SkinnedEffect needs no separate world matrix.
                        myTranslation[i] = myBones[i] * Matrix.CreateRotationY(orientAngle) * Matrix.CreateScale(factor) * Matrix.CreateTranslation(position);
                    }

                    foreach (ModelMesh modelMesh in mesh.Meshes)
                    {
                        foreach (Effect currentEffect in modelMesh.Effects)
                        {
                            ((SkinnedEffect)currentEffect).SetBoneTransforms(myTranslation);
                            ((SkinnedEffect)currentEffect).View = Game1.cam.view;
                            ((SkinnedEffect)currentEffect).Projection = Game1.cam.proj;
                        }
                        modelMesh.Draw();
                    }
                }

                #region drawBubble

                // The shield overwrites the shared transforms array with bubMesh's bones, so it
                // has to come after the body draw above, which reads that array for the static
                // mesh.
                if (bubShow)
                {
                    bubMesh.CopyAbsoluteBoneTransformsTo(transforms);

                    foreach (ModelMesh modelMesh in bubMesh.Meshes)
                    {
                        foreach (Effect currentEffect in modelMesh.Effects)
                        {
                            BasicEffect effect = (BasicEffect)currentEffect;
                            effect.EnableDefaultLighting();
                            effect.PreferPerPixelLighting = true;

                            effect.View = Game1.cam.view;
                            effect.Projection = Game1.cam.proj;

                            // A translucent shield marks the spawn-invincibility window.
                            if (enemySpawnInvincible)
                            {
                                effect.Alpha = 0.4f;
                            }
                            else
                            {
                                effect.Alpha = 1.0f;
                            }

                            // The shield is scaled by 2000 and placed at position without the
                            // enemy's rotation.
                            effect.World = transforms[modelMesh.ParentBone.Index] * Matrix.CreateScale(2000.0f) * Matrix.CreateTranslation(position);

                            effect.View = Game1.cam.view;
                            effect.Projection = Game1.cam.proj;
                        }
                        modelMesh.Draw();
                    }
                }
                #endregion
            }
        }

        /// <summary>
        /// Emits 50 particles at points from Game1.pc.RandomPointOnCircle(300, false), raised 200
        /// units, each with upward velocity 300 (5 × 60). The positions are local to the Denial
        /// because of the translated view set in Draw.
        /// </summary>
        public void addParticles()
        {
            for (int i = 0; i < 50; i++)
            {
                denialBubbleOnOffParticle.AddParticle(Game1.pc.RandomPointOnCircle(300.0f, false) + Vector3.UnitY * (200.0f), Vector3.UnitY * 5 * 60);
            }
        }

        /// <summary>
        /// Per-frame logic, skipped entirely while meInGame is false. The spawn squash-stretch
        /// timer advances on its own; patrol, stopping and firing only run once
        /// enemySpawnInvincible has cleared.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            if (meInGame)
            {
                if (enemySpawnSquashStretchOn)
                {
                    if (enemySpawnSquashStretchCurrtime > enemySpawnSquashStretchTime)
                    {
                        enemySpawnSquashStretchOn = false;
                    }
                    else
                    {
                        enemySpawnSquashStretchCurrtime += (float)gameTime.ElapsedGameTime.TotalSeconds;
                    }
                }

                // Invincibility is counted down in seconds; the frame on which it clears is also
                // spent without moving or firing.
                if (enemySpawnInvincible)
                {
                    if (enemySpawnInvincibilityTime < 0)
                    {
                        enemySpawnInvincible = false;
                    }
                    else
                    {
                        enemySpawnInvincibilityTime -= (float)gameTime.ElapsedGameTime.TotalSeconds;
                    }
                }
                else
                {

                    // While moving, speed and shield follow the teleport knight: if it is in
                    // attack mode and closer than teleportSpeedCuttingAuraCurrent, the step is
                    // halved and the shield drops, which also lets triggerCollision kill the
                    // Denial.
                    if (!stopped)
                    {
                        if (Game1.pc.currKnight == KNIGHT.TELEPORT && Game1.pc.inAttackMode)
                        {
                            Vector3 distVec = Game1.pc.knights[(int)Game1.pc.currKnight].position - position;

                            float dist = distVec.Length();

                            if (dist < Game1.pc.knights[(int)KNIGHT.TELEPORT].teleportSpeedCuttingAuraCurrent) // Temp
                            {
                                transAmt = transAmtHalf;

                                bubShow = false;
                            }
                            else
                            {
                                bubShow = true;

                                transAmt = Game1.currGameConstantsSetting.TransAmtDenial;
                            }
                        }
                        else
                        {
                            bubShow = true;

                            transAmt = Game1.currGameConstantsSetting.TransAmtDenial;
                        }
                    }

                    // Moving time is used up, so the Denial enters or stays in the stopped phase.
                    // These lines run on every stopped Update, so particles are emitted each frame
                    // of the stop, not only once.
                    if (movingTime <= 0)
                    {
                        stopped = true;
                        bubShow = false;
                        addParticles();

                        // With the teleport knight attacking, the Denial only shoots while that
                        // knight is within the aura distance; outside it the Denial plays Idle and
                        // the firing timer does not advance.
                        if (Game1.pc.currKnight == KNIGHT.TELEPORT && Game1.pc.inAttackMode)
                        {
                            Vector3 distVec = Game1.pc.knights[(int)Game1.pc.currKnight].position - position;

                            float dist = distVec.Length();

                            if (dist > Game1.pc.knights[(int)KNIGHT.TELEPORT].teleportSpeedCuttingAuraCurrent) // Temp
                            {
                                animationPlayer.SetActionClip("Idle");
                            }
                            else
                            {
                                // ElapsedGameTime.Milliseconds is the millisecond part of the
                                // frame time, so firingRateDenial is in milliseconds; a shot fires
                                // on the first frame the total exceeds it, and the total then
                                // resets to 0.
                                firingElapsedTime += gameTime.ElapsedGameTime.Milliseconds;

                                if (firingRateDenial < firingElapsedTime)
                                {
                                    animationPlayer.SetActionClip("Shooting");
                                    Vector3 projDir = Game1.pc.getPlayerPosition() - position;
                                    projDir.Y = 0.0f;
                                    projDir.Normalize();
                                    // Yaw toward the player in the XZ plane: acos of the dot with
                                    // −Z gives 0 to π, and the sign flips when the player lies
                                    // toward +X. Example: projDir = (1, 0, 0) gives π/2, negated
                                    // to −π/2.
                                    float orientation = (float)Math.Acos(Vector3.Dot(projDir, -Vector3.UnitZ));
                                    if (projDir.X > 0)
                                        orientation *= -1;
                                    Game1.shotProjMgr.addOneProjectile(position, projDir, "models\\projectile\\Denial_Projectile_3", orientation, false, false);

                                    firingElapsedTime = 0;
                                }
                            }
                        }
                        else
                        {
                            firingElapsedTime += gameTime.ElapsedGameTime.Milliseconds;

                            if (firingRateDenial < firingElapsedTime)
                            {
                                animationPlayer.SetActionClip("Shooting");
                                Vector3 projDir = Game1.pc.getPlayerPosition() - position;
                                projDir.Y = 0.0f;
                                projDir.Normalize();
                                float orientation = (float)Math.Acos(Vector3.Dot(projDir, -Vector3.UnitZ));
                                if (projDir.X > 0)
                                    orientation *= -1;
                                Game1.shotProjMgr.addOneProjectile(position, projDir, "models\\projectile\\Denial_Projectile_3", orientation, false, false);

                                firingElapsedTime = 0;
                            }
                        }

                        // When the stop runs out, the shield and mesh are restored, both
                        // countdowns are refilled from their originals and Walking resumes; the
                        // patrol continues on the next Update.
                        if (stoppingTime <= 0)
                        {
                            bubShow = true;
                            addParticles();
                            mesh = EnemyManager.meshDenial;
                            movingTime = origMovingTime;
                            stoppingTime = origStoppingTime;
                            stopped = false;
                            animationPlayer.SetActionClip("Walking");

                        }
                        else
                        {
                            stoppingTime -= gameTime.ElapsedGameTime.TotalSeconds;
                        }
                    }
                    else
                    {
                        // Moving branch. The step is a fixed transAmt per Update, not scaled by
                        // frame time. Within 100 units of the wall ahead, the enemy snaps onto it,
                        // turns to the next heading in the loop D, R, U, L and sets the matching
                        // yaw; movingTime only drops on frames that actually step.
                        stopped = false;

                        if (chargeDir.Equals("R"))
                        {
                            // Example: tempLevelMaxX = 990 and position.X = 900 give a gap of 90,
                            // so X snaps to 990 and the heading becomes U.
                            if (Math.Abs(position.X - (tempLevelMaxX)) <= 100)
                            {
                                position.X = tempLevelMaxX;
                                chargeDir = "U";
                                orientAngle = MathHelper.ToRadians(90);
                            }
                            else
                            {
                                position.X += transAmt;
                                movingTime -= gameTime.ElapsedGameTime.TotalSeconds;
                            }
                        }
                        else if (chargeDir.Equals("L"))
                        {
                            if (Math.Abs(position.X - (tempLevelMinX)) <= 100)
                            {
                                position.X = tempLevelMinX;
                                chargeDir = "D";
                                orientAngle = -MathHelper.ToRadians(90);
                            }
                            else
                            {
                                position.X -= transAmt;
                                movingTime -= gameTime.ElapsedGameTime.TotalSeconds;
                            }
                        }
                        else if (chargeDir.Equals("U"))
                        {
                            if (Math.Abs(position.Z - (tempLevelMinY)) <= 100)
                            {
                                position.Z = tempLevelMinY;
                                chargeDir = "L";
                                orientAngle = MathHelper.ToRadians(180);
                            }
                            else
                            {
                                position.Z -= transAmt;
                                movingTime -= gameTime.ElapsedGameTime.TotalSeconds;
                            }
                        }
                        else if (chargeDir.Equals("D"))
                        {
                            if (Math.Abs(position.Z - (tempLevelMaxY)) <= 100)
                            {
                                position.Z = tempLevelMaxY;
                                chargeDir = "R";
                                orientAngle = MathHelper.ToRadians(0);
                            }
                            else
                            {
                                position.Z += transAmt;
                                movingTime -= gameTime.ElapsedGameTime.TotalSeconds;
                            }
                        }
                    }
                }

                updateMatrix();

                if (isAnimatedMesh)
                {
                    // The animation advances every in-game frame, including during spawn
                    // invincibility.
                    animationPlayer.UpdateByKeyframe(gameTime.ElapsedGameTime, true, Matrix.Identity);
                }
            }
        }

        /// <summary>
        /// Resolves contact with the player (playerHit true) or with a player attack, whose source
        /// is given by killedByWhat. Nothing happens while spawn-invincible or already dead. A
        /// player touch always costs health, and whether the Denial also dies depends on its shield
        /// state.
        /// </summary>
        public override void triggerCollision(bool playerHit, bool weakness, int killedByWhat)
        {
            if (!enemySpawnInvincible && !isDead)
            {
                if (playerHit)//hit by player, triggerCollision affects player only
                {
                    // In normal mode a collision with the player never counts as a weakness kill.
                    if (Game1.gametype == _GAMETYPE_.GAME_MODE_NORMAL)
                    {
                        weakness = false;
                    }

                    Game1.gamePadVib.setVibration(Game1.controllingPlayer, 0.0f, 0.5f, Game1.pc.chargeAttackVibrationDuration);
                    cue = AudioManager.GetCue("Hit");
                    cue.Play();

                    // Damage lowers both current health and the reduced maximum, each by its own
                    // tuned amount.
                    Game1.pc.currHealth -= collisionDmgDenial;
                    Game1.pc.reducedMaxHealth -= collisionDmgDenial2;

                    Game1.comboMgr.HitByEnemy();
                }

                // The shield blocks the kill unless the Denial is stopped, the player is using a
                // special, the source is Merlin's defense mode, or the shield is already down.
                // Example: a sword shot against a walking Denial with its bubble up only plays the
                // Invincible cue.
                if (stopped || Game1.pc.usingSpecial || killedByWhat == (int)ATTACKED_BY_TYPE.MERLIN_DEFENSE_MODE || !bubShow)
                {
                    bool multiplied = false;
                    // Multiplier, score, item drop, combo credit and the score popup are given
                    // only for kills by attacks, not when the player runs into it.
                    if (!playerHit)
                    {
                        multiplied = Game1.pc.updateMultiplier(multiplierChainsAmtDenial, position);
                        Game1.pc.updateScore(scoreAmtDenial + Game1.comboMgr.GetCurrentComboScore(), weakness);

                        dropItem(position, multiplied);

                        Game1.comboMgr.NewEnemyKilled();
                    }

                    createExplosion(weakness);

                    // The counters drop once per kill, and isDead then makes the outer check
                    // ignore any later call.
                    if (!isDead)
                    {
                        Game1.pc.killCounter++;
                        Game1.enemyMgr.inGameEnemiesCount--;
                        Game1.enemyMgr.denialInGame--;
                    }
                    isDead = true;

                    killCounterUpdate(killedByWhat, weakness);

                    if (!playerHit)
                    {
                        Game1.gResourceMgr.addOneScoreKill(position, scoreAmtDenial + Game1.comboMgr.GetCurrentComboScore(), weakness);
                    }

                    // With meInGame false, Update and Draw do nothing from now on; the instance is
                    // also taken out of EnemyManager.enemyList.
                    meInGame = false;
                    EnemyManager.enemyList.Remove(this);
                }
                else                             //invincible fraction
                {
                    // The stored cue is checked so repeated blocked hits do not stack the
                    // Invincible sound while it is still playing.
                    if (cue == null || !cue.IsPlaying)
                    {
                        cue = AudioManager.GetCue("Invincible");
                        cue.Play();
                    }
                }
            }
        }

        //used for invincible fraction
        public void reflectBullet(ShotProjectile sp)
        {
            // Turns a projectile that hit the shield back at the player: its direction and yaw are
            // recomputed from the player position with the same XZ-plane math as firing, it gets
            // the Denial projectile mesh, its content is reloaded and it becomes hostile.
            cue = AudioManager.GetCue("Invincible");
            cue.Play();

            Vector3 projDir = Game1.pc.getPlayerPosition() - position;
            projDir.Y = 0.0f;
            projDir.Normalize();
            float orientation = (float)Math.Acos(Vector3.Dot(projDir, -Vector3.UnitZ));
            if (projDir.X > 0)
                orientation *= -1;
            sp.dir = projDir;
            sp.orientAngle = orientation;

            sp.meshName = "models\\projectile\\Denial_Projectile_3";
            sp.LoadContent();
            sp.isFriendly = false;

            cue = AudioManager.GetCue("Invincible");
            cue.Play();
        }

        /// <summary>
        /// Builds the animation player from the SkinningData in mesh.Tag and throws
        /// InvalidOperationException if the tag is missing or of another type. It starts clip "Take
        /// 001", registers the named action clips that Update switches between by name, and begins
        /// with Walking. Does nothing for a static mesh.
        /// </summary>
        public void animationSetup()
        {
            if (isAnimatedMesh)
            {
                SkinningData skinningData = mesh.Tag as SkinningData;
                if (skinningData == null)
                    throw new InvalidOperationException("This model does not contain a SkinningData tag.");
                animationPlayer = new AnimationPlayer(skinningData);
                AnimationClip clip = skinningData.AnimationClips["Take 001"];
                animationPlayer.StartClip(clip);

                animationPlayer.actionClips.Add(new actionClip("BindPose", 1, 642));
                animationPlayer.actionClips.Add(new actionClip("Walking", 643, 2253));
                animationPlayer.actionClips.Add(new actionClip("Idle", 2254, 3863));
                animationPlayer.actionClips.Add(new actionClip("Shooting", 3864, 5151));

                animationPlayer.SetActionClip("Walking");
            }
        }

        /// <summary>
        /// Records a Denial kill both in the player's totals (Game1.pc) and in
        /// Game1.currGameSetting, with an extra count for weakness kills and one per attack source.
        /// Sources not listed in the switch only add to the overall and weakness totals.
        /// </summary>
        private void killCounterUpdate(int killedByWhat, bool weakness)
        {

            Game1.pc.numDenialKilled++;
            Game1.currGameSetting.numDenialKilled++;

            if (weakness)
            {
                Game1.pc.numDenialKilledByWeakness++;
                Game1.currGameSetting.numDenialKilledByWeakness++;
            }

            switch (killedByWhat)
            {
                case (int)ATTACKED_BY_TYPE.SWORD: //sword
                    Game1.pc.numDenialKilledBySword++;
                    Game1.currGameSetting.numDenialKilledBySword++;
                    break;
                case (int)ATTACKED_BY_TYPE.SWORD_SHOT: //swordShot
                    Game1.pc.numDenialKilledBySwordShot++;
                    Game1.currGameSetting.numDenialKilledBySwordShot++;
                    break;
                case (int)ATTACKED_BY_TYPE.KAY_ATTACK_MODE: //kayAtk
                    Game1.pc.numDenialKilledByKayKnightAttackMode++;
                    Game1.currGameSetting.numDenialKilledByKayKnightAttackMode++;
                    break;
                case (int)ATTACKED_BY_TYPE.KAY_ATTACK_MODE_SPECIAL: //kayAtkSpec
                    Game1.pc.numDenialKilledByKayKnightAttackModeSpecial++;
                    Game1.currGameSetting.numDenialKilledByKayKnightAttackModeSpecial++;
                    break;
                case (int)ATTACKED_BY_TYPE.KAY_DEFENSE_MODE: //kayDef
                    Game1.pc.numDenialKilledByKayKnightDefenseMode++;
                    Game1.currGameSetting.numDenialKilledByKayKnightDefenseMode++;
                    break;
                case (int)ATTACKED_BY_TYPE.KAY_DEFENSE_MODE_SPECIAL: //kayDefSpec
                    Game1.pc.numDenialKilledByKayKnightDefenseModeSpecial++;
                    Game1.currGameSetting.numDenialKilledByKayKnightDefenseModeSpecial++;
                    break;
                case (int)ATTACKED_BY_TYPE.LANCELOT_ATTACK_MODE: //lanceAtk
                    Game1.pc.numDenialKilledByLancelotKnightAttackMode++;
                    Game1.currGameSetting.numDenialKilledByLancelotKnightAttackMode++;
                    break;
                case (int)ATTACKED_BY_TYPE.LANCELOT_ATTACK_MODE_SPECIAL: //lanceAtkSpec
                    Game1.pc.numDenialKilledByLancelotKnightAttackModeSpecial++;
                    Game1.currGameSetting.numDenialKilledByLancelotKnightAttackModeSpecial++;
                    break;
                case (int)ATTACKED_BY_TYPE.LANCELOT_DEFENSE_MODE: //lanceDef
                    Game1.pc.numDenialKilledByLancelotKnightDefenseMode++;
                    Game1.currGameSetting.numDenialKilledByLancelotKnightDefenseMode++;
                    break;
                case (int)ATTACKED_BY_TYPE.LANCELOT_DEFENSE_MODE_SPECIAL: //lanceDefSpec
                    Game1.pc.numDenialKilledByLancelotKnightDefenseModeSpecial++;
                    Game1.currGameSetting.numDenialKilledByLancelotKnightDefenseModeSpecial++;
                    break;
                case (int)ATTACKED_BY_TYPE.MERLIN_ATTACK_MODE: //mageAtk
                    Game1.pc.numDenialKilledByMerlinKnightAttackMode++;
                    Game1.currGameSetting.numDenialKilledByMerlinKnightAttackMode++;
                    break;
                case (int)ATTACKED_BY_TYPE.MERLIN_ATTACK_MODE_SPECIAL: //mageAtkSpec
                    Game1.pc.numDenialKilledByMerlinKnightAttackModeSpecial++;
                    Game1.currGameSetting.numDenialKilledByMerlinKnightAttackModeSpecial++;
                    break;
                case (int)ATTACKED_BY_TYPE.MERLIN_DEFENSE_MODE: //mageDef
                    Game1.pc.numDenialKilledByMerlinKnightDefenseMode++;
                    Game1.currGameSetting.numDenialKilledByMerlinKnightDefenseMode++;
                    break;
                case (int)ATTACKED_BY_TYPE.MERLIN_DEFENSE_MODE_SPECIAL: //mageDefSpec
                    Game1.pc.numDenialKilledByMerlinKnightDefenseModeSpecial++;
                    Game1.currGameSetting.numDenialKilledByMerlinKnightDefenseModeSpecial++;
                    break;
                case (int)ATTACKED_BY_TYPE.GUINEVERE_ATTACK_MODE: //warAtk
                    Game1.pc.numDenialKilledByGuinevereKnightAttackMode++;
                    Game1.currGameSetting.numDenialKilledByGuinevereKnightAttackMode++;
                    break;
                case (int)ATTACKED_BY_TYPE.GUINEVERE_ATTACK_MODE_SPECIAL: //warAtkSpec
                    Game1.pc.numDenialKilledByGuinevereKnightAttackModeSpecial++;
                    Game1.currGameSetting.numDenialKilledByGuinevereKnightAttackModeSpecial++;
                    break;
                case (int)ATTACKED_BY_TYPE.GUINEVERE_DEFENSE_MODE: //warDef
                    Game1.pc.numDenialKilledByGuinevereKnightDefenseMode++;
                    Game1.currGameSetting.numDenialKilledByGuinevereKnightDefenseMode++;
                    break;
                case (int)ATTACKED_BY_TYPE.GUINEVERE_DEFENSE_MODE_SPECIAL: //warDefSpec
                    Game1.pc.numDenialKilledByGuinevereKnightDefenseModeSpecial++;
                    Game1.currGameSetting.numDenialKilledByGuinevereKnightDefenseModeSpecial++;
                    break;
                default:
                    break;
            }
        }

    }
}
