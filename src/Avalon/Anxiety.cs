/*
 * Drives one Anxiety enemy: it charges in a straight line, reflects off the level edges a set
 * number of times, then halts, waits, and charges again toward the player a little faster, up to a
 * cap. Constructors copy tuning values from Game1.currGameConstantsSetting and call initialise,
 * which resets state flags, creates the two particle systems once and fills the twenty spawn
 * points. Per frame, Update advances the spawn timers and the movement state machine, and Draw
 * renders either a lit static mesh or a skinned mesh, scaled by a squash-and-stretch pulse while
 * spawning. triggerCollision and splitAnxiety both take the enemy out of play by clearing meInGame
 * and removing it from EnemyManager.enemyList. splitAnxiety also pulls two instances from the
 * EnemyManager pre-made pool and sends them off in mirrored directions.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using SkinnedModel;

namespace Avalon
{
    /// <summary>
    /// Contains all the data on individual Anxiety enemy, namely its location
    /// and any status effects on it.
    /// </summary>
    public class Anxiety : Enemy
    {
        /// <summary>
        /// The code and algorithm for assigning Anxiety objects into the xna level is quite messy.
        /// 
        /// The idea is that we need to make sure that the Anxiety (or possibly any new enemy) has to be
        /// placed entirely into the actual xna grid accurately from spawn. If not properly implemented,
        /// the Anxiety bounces against the level and ends up in unused xna grid cells.
        /// </summary>
        public int positionIndex;
        /// <summary>
        /// Twenty spawn points, filled by initialise; the eName constructor picks one with
        /// Random.Next(20), which returns 0 to 19 and so always indexes inside this array.
        /// </summary>
        public Vector3 [] anxietyStartPos = new Vector3[20];
        /// <summary>
        /// Keep the 2D spawn point passed to the Vector2 constructor; its Y becomes the world Z
        /// coordinate.
        /// </summary>
        public float positionIndexX;
        public float positionIndexY;

        /// <summary>
        /// origNumBounces is the number of wall reflections allowed per charge, and numBounces
        /// counts them down in Update; the charge stops once it reaches zero or less, and it is
        /// reset from origNumBounces when the next charge starts.
        /// </summary>
        public int origNumBounces;
        public int numBounces;

        /// <summary>
        /// Seconds to stay halted after running out of bounces; stoppingTime counts down in Update
        /// and is reset from origStoppingTime on recharge.
        /// </summary>
        public double origStoppingTime;
        public double stoppingTime;
        public bool stopped;

        /// <summary>
        /// Cached level bounds; the level's 2D Y axis is compared against world position.Z, and the
        /// +0/-0 terms add no margin.
        /// </summary>
        public float tempLevelMinX;
        public float tempLevelMinY;
        public float tempLevelMaxX;
        public float tempLevelMaxY;

        public float xDiff;
        public float zDiff;

        /// <summary>
        /// While true, the next frame found outside the bounds moves on without reflecting and
        /// clears the flag, so an enemy that has just turned or recharged gets a step to leave the
        /// wall instead of flipping back.
        /// </summary>
        public bool bounce;
        /// <summary>
        /// Set on the two pieces made by splitAnxiety so they cannot split again; initialise clears
        /// it when a pooled instance is reused.
        /// </summary>
        public bool split;

        /// <summary>
        /// Unit travel direction, scaled by transAmt each moving frame.
        /// </summary>
        public Vector3 chargeDir = new Vector3();

        /// <summary>
        /// each Anxiety object has a set size
        /// </summary>
        public float anxietyScale = 50;
        /// <summary>
        /// Scale for the skinned mesh once the spawn pulse is over; reScale changes it, and the
        /// static mesh path in Draw does not read it.
        /// </summary>
        public float anxietyAnimScale = 1.2f;

        // LOADED VARIABLES
        public float transAmtAnxietyInc;
        /// <summary>
        /// transAmtAnxietyInc is added to transAmt at each recharge, and the result is held at
        /// transAmtAnxietyCap.
        /// </summary>
        public float transAmtAnxietyCap;
        /// <summary>
        /// On a player hit, collisionDmgAnxiety comes off current health and collisionDmgAnxiety2
        /// comes off reduced max health.
        /// </summary>
        public int collisionDmgAnxiety;
        public int collisionDmgAnxiety2;
        /// <summary>
        /// Chain amount passed to updateMultiplier when the enemy is killed by an attack.
        /// </summary>
        public int multiplierChainsAmtAnxiety;
        /// <summary>
        /// Base kill score; the current combo score is added on top in triggerCollision.
        /// </summary>
        public int scoreAmtAnxiety;
        /// <summary>
        /// Seeds origNumBounces in the constructors and in splitAnxiety.
        /// </summary>
        public int bounceTweakAnxiety;
        /// <summary>
        /// Seeds origStoppingTime, which widens it from float to double.
        /// </summary>
        public float stopTimeTweakAnxiety;

        /// <summary>
        /// Created once per instance in initialise and registered in Game.Components; Draw sets
        /// their camera and Update and splitAnxiety add particles.
        /// </summary>
        public ParticleSystem anxietySplitParticles;
        public ParticleSystem anxietyMotionTrailParticles;

        /// <summary>
        /// detailed loading and initialisation
        /// </summary>
        /// <param name="game"></param>
        public Anxiety(Game game) : base( game )
        {
            // This constructor sets no scale, position, bounce count or stop time, and does not
            // call base.Initialize; splitAnxiety fills in the bounce count, stop time, position
            // and mesh when it takes an instance from the pool.
            tempLevelMinX = Level.min.X + 0;
            tempLevelMinY = Level.min.Y + 0;
            tempLevelMaxX = Level.max.X - 0;
            tempLevelMaxY = Level.max.Y - 0;

            // transAmt is the live per-frame step and starts at full speed; each recharge raises
            // it.
            transAmtHalf = Game1.currGameConstantsSetting.TransAmtAnxiety * 0.5f;
            transAmtFull = Game1.currGameConstantsSetting.TransAmtAnxiety;
            transAmt = Game1.currGameConstantsSetting.TransAmtAnxiety;
            transAmtAnxietyInc = Game1.currGameConstantsSetting.TransAmtAnxietyInc;
            transAmtAnxietyCap = Game1.currGameConstantsSetting.TransAmtAnxietyCap;
            collisionDmgAnxiety = Game1.currGameConstantsSetting.CollisionDmgAnxiety;
            collisionDmgAnxiety2 = Game1.currGameConstantsSetting.CollisionDmgAnxiety2;
            multiplierChainsAmtAnxiety = Game1.currGameConstantsSetting.MultiplierChainsAmtAnxiety;
            scoreAmtAnxiety = Game1.currGameConstantsSetting.ScoreAmtAnxiety;
            bounceTweakAnxiety = Game1.currGameConstantsSetting.BounceTweakAnxiety;
            stopTimeTweakAnxiety = Game1.currGameConstantsSetting.StopTimeTweakAnxiety;
            // Called after the constants are copied, because initialise also reads the spawn
            // invincibility time from the same settings object.
            initialise();
            myGroup = ENEMY_GROUP.ANXIETY;
        }

        /// <summary>
        /// Anxiety constructor for loading in the Anxiety model mesh and initialising
        /// </summary>
        public Anxiety( Game game, string eName ) : base( game )
        {
            // Uniform scale matrix from anxietyScale (50).
            scale = Matrix.CreateScale(anxietyScale);
            tempLevelMinX = Level.min.X + 0;
            tempLevelMinY = Level.min.Y + 0;
            tempLevelMaxX = Level.max.X - 0;
            tempLevelMaxY = Level.max.Y - 0;

            transAmtHalf = Game1.currGameConstantsSetting.TransAmtAnxiety * 0.5f;
            transAmtFull = Game1.currGameConstantsSetting.TransAmtAnxiety;
            transAmt = Game1.currGameConstantsSetting.TransAmtAnxiety;
            transAmtAnxietyInc = Game1.currGameConstantsSetting.TransAmtAnxietyInc;
            transAmtAnxietyCap = Game1.currGameConstantsSetting.TransAmtAnxietyCap;
            collisionDmgAnxiety = Game1.currGameConstantsSetting.CollisionDmgAnxiety;
            collisionDmgAnxiety2 = Game1.currGameConstantsSetting.CollisionDmgAnxiety2;
            multiplierChainsAmtAnxiety = Game1.currGameConstantsSetting.MultiplierChainsAmtAnxiety;
            scoreAmtAnxiety = Game1.currGameConstantsSetting.ScoreAmtAnxiety;
            bounceTweakAnxiety = Game1.currGameConstantsSetting.BounceTweakAnxiety;
            stopTimeTweakAnxiety = Game1.currGameConstantsSetting.StopTimeTweakAnxiety;
            // Must run before the spawn point lookup below, since initialise is what fills
            // anxietyStartPos.
            initialise();

            meshName = eName;
            myGroup = ENEMY_GROUP.ANXIETY;

            positionIndex = Game1.random.Next( 20 );
            // Height is pinned to 50, the same Y that every spawn point already holds.
            position = new Vector3(anxietyStartPos[positionIndex].X, 50, anxietyStartPos[positionIndex].Z);

            // Bounce budget and halt time both start from the loaded tuning values.
            origNumBounces = bounceTweakAnxiety;
            numBounces = origNumBounces;

            origStoppingTime = stopTimeTweakAnxiety;
            stoppingTime = origStoppingTime;

            updateMatrix();

            base.Initialize();
        }

        /// <summary>
        /// Places the enemy at a given 2D point; initialise is not called here, so the particle
        /// systems, spawn points and spawn flags stay unset until initialise runs, and Draw and
        /// Update both use the particle systems.
        /// </summary>
        public Anxiety(Game game, string eName, Vector2 pos)
            : base(game)
        {
            scale = Matrix.CreateScale(anxietyScale);

            tempLevelMinX = Level.min.X + 0;
            tempLevelMinY = Level.min.Y + 0;
            tempLevelMaxX = Level.max.X - 0;
            tempLevelMaxY = Level.max.Y - 0;

            transAmtHalf = Game1.currGameConstantsSetting.TransAmtAnxiety * 0.5f;
            transAmtFull = Game1.currGameConstantsSetting.TransAmtAnxiety;
            transAmt = Game1.currGameConstantsSetting.TransAmtAnxiety;
            transAmtAnxietyInc = Game1.currGameConstantsSetting.TransAmtAnxietyInc;
            transAmtAnxietyCap = Game1.currGameConstantsSetting.TransAmtAnxietyCap;
            collisionDmgAnxiety = Game1.currGameConstantsSetting.CollisionDmgAnxiety;
            collisionDmgAnxiety2 = Game1.currGameConstantsSetting.CollisionDmgAnxiety2;
            multiplierChainsAmtAnxiety = Game1.currGameConstantsSetting.MultiplierChainsAmtAnxiety;
            scoreAmtAnxiety = Game1.currGameConstantsSetting.ScoreAmtAnxiety;
            bounceTweakAnxiety = Game1.currGameConstantsSetting.BounceTweakAnxiety;
            stopTimeTweakAnxiety = Game1.currGameConstantsSetting.StopTimeTweakAnxiety;

            // Y of the 2D point maps to world Z.
            positionIndexX = pos.X;
            positionIndexY = pos.Y;

            meshName = eName;
            myGroup = ENEMY_GROUP.ANXIETY;

            position = new Vector3(positionIndexX, 50, positionIndexY);

            origNumBounces = bounceTweakAnxiety;
            numBounces = origNumBounces;

            origStoppingTime = stopTimeTweakAnxiety;
            stoppingTime = origStoppingTime;

            updateMatrix();

            base.Initialize();
        }

        ~Anxiety()
        {
            
        }

        /// <summary>
        /// reinitialise all position related boolean flags here
        /// </summary>
        public override void initialise()
        {
            // Bounds are re-read on every call so that a pooled enemy takes the current level size
            // when reused.
            tempLevelMinX = Level.min.X + 0;
            tempLevelMinY = Level.min.Y + 0;
            tempLevelMaxX = Level.max.X - 0;
            tempLevelMaxY = Level.max.Y - 0;

            // Reset the state flags so a recycled instance starts moving fresh; split is cleared
            // here and set again by splitAnxiety.
            isDead = false;
            stopped = false;
            bounce = false;
            split = false;

            // Inset in world units between each side spawn row and its wall.
            int xyDiff = 250;

            // The enemy spawns invincible for the configured time and pulses through a 1.5 s
            // squash-stretch of amplitude 1.5, starting at time 0.
            enemySpawnInvincible = true;
            enemySpawnInvincibilityTime = Game1.currGameConstantsSetting.EnemySpawnInvincibilityTime;
            enemySpawnScale = 1.5f;
            enemySpawnSquashStretchTime = 1.5f;
            enemySpawnSquashStretchCurrtime = 0f;
            enemySpawnSquashStretchOn = true;

            // The null checks mean repeated initialise calls on a pooled instance do not add
            // duplicate particle components to the game.
            if (anxietySplitParticles == null)
            {
                anxietySplitParticles = new AnxietySplitParticles(Game, Game.Content);
                anxietySplitParticles.Initialize();
                Game.Components.Add(anxietySplitParticles);
            }

            if (anxietyMotionTrailParticles == null)
            {
                anxietyMotionTrailParticles = new AnxietyMotionTrailParticles(Game, Game.Content);
                anxietyMotionTrailParticles.Initialize();
                Game.Components.Add(anxietyMotionTrailParticles);
            }
            anxietySplitParticles.toDraw = true;
            anxietyMotionTrailParticles.toDraw = true;

            // Spawn points 0 to 4 sit 250 units inside the min X wall and spread along Z at 4/5
            // and 2/5 of the min, 0, then 2/5 and 4/5 of the max; for bounds of -5000 to 5000 the
            // Z values are -4000, -2000, 0, 2000 and 4000. These fractions fall inside the level
            // only when min is negative and max positive.
            anxietyStartPos[0] = new Vector3(tempLevelMinX + xyDiff, 50, tempLevelMinY / 5f * 4f);
            anxietyStartPos[1] = new Vector3(tempLevelMinX + xyDiff, 50, tempLevelMinY / 5f * 2f);
            anxietyStartPos[2] = new Vector3(tempLevelMinX + xyDiff, 50, 0);
            anxietyStartPos[3] = new Vector3(tempLevelMinX + xyDiff, 50, tempLevelMaxY / 5f * 2f);
            anxietyStartPos[4] = new Vector3(tempLevelMinX + xyDiff, 50, tempLevelMaxY / 5f * 4f);

            // Points 5 to 9 use the same fractions along X, 250 inside the min Z wall.
            anxietyStartPos[5] = new Vector3(tempLevelMinX / 5f * 4f, 50, tempLevelMinY + xyDiff);
            anxietyStartPos[6] = new Vector3(tempLevelMinX / 5f * 2f, 50, tempLevelMinY + xyDiff);
            anxietyStartPos[7] = new Vector3(0, 50, tempLevelMinY + xyDiff);
            anxietyStartPos[8] = new Vector3(tempLevelMaxX / 5f * 2f, 50, tempLevelMinY + xyDiff);
            anxietyStartPos[9] = new Vector3(tempLevelMaxX / 5f * 4f, 50, tempLevelMinY + xyDiff);

            // Points 10 to 14 mirror 0 to 4 against the max X wall.
            anxietyStartPos[10] = new Vector3(tempLevelMaxX - xyDiff, 50, tempLevelMinY / 5f * 4f);
            anxietyStartPos[11] = new Vector3(tempLevelMaxX - xyDiff, 50, tempLevelMinY / 5f * 2f);
            anxietyStartPos[12] = new Vector3(tempLevelMaxX - xyDiff, 50, 0);
            anxietyStartPos[13] = new Vector3(tempLevelMaxX - xyDiff, 50, tempLevelMaxY / 5f * 2f);
            anxietyStartPos[14] = new Vector3(tempLevelMaxX - xyDiff, 50, tempLevelMaxY / 5f * 4f);

            // Points 15 to 19 mirror 5 to 9 against the max Z wall.
            anxietyStartPos[15] = new Vector3(tempLevelMinX / 5f * 4f, 50, tempLevelMaxY - xyDiff);
            anxietyStartPos[16] = new Vector3(tempLevelMinX / 5f * 2f, 50, tempLevelMaxY - xyDiff);
            anxietyStartPos[17] = new Vector3(0, 50, tempLevelMaxY - xyDiff);
            anxietyStartPos[18] = new Vector3(tempLevelMaxX / 5f * 2f, 50, tempLevelMaxY - xyDiff);
            anxietyStartPos[19] = new Vector3(tempLevelMaxX / 5f * 4f, 50, tempLevelMaxY - xyDiff);
        }

        /// <summary>
        /// because of camera alterations, it requires a different way to draw the Anxiety enemy
        /// </summary>
        public override void Draw(GameTime gameTime, Matrix camWorld)
        {
            // Nothing is drawn unless the enemy is active.
            if (meInGame)
            {
                // The particle systems get the current camera on each draw so that trails and
                // split bursts line up with the mesh.
                anxietySplitParticles.SetCamera(Game1.cam.view, Game1.cam.proj);
                anxietyMotionTrailParticles.SetCamera(Game1.cam.view, Game1.cam.proj);

                // Static path: every mesh effect is cast to BasicEffect and lit per pixel.
                if (!isAnimatedMesh )
                {
                    foreach (ModelMesh mesh in this.mesh.Meshes)
                    {
                        foreach (Effect effect in mesh.Effects)
                        {
                            BasicEffect currEffect = (BasicEffect)effect;
                            currEffect.EnableDefaultLighting();
                            currEffect.PreferPerPixelLighting = true;

                            if (enemySpawnSquashStretchOn)
                            {
                                // Spawn pulse s = A·sin(2πt/T) + 1 makes one full cycle over T.
                                // With A = 1.5 and T = 1.5 it peaks at 2.5 when t = 0.375 s and
                                // would dip to -0.5 at t = 1.125 s.
                                float scaleThisTime = enemySpawnScale * (float)Math.Sin(2f / enemySpawnSquashStretchTime * MathHelper.Pi * enemySpawnSquashStretchCurrtime) + 1;
                                if (1f > scaleThisTime)
                                {
                                    // The dip is remapped linearly so that s = 1 stays 1 and the
                                    // lowest value 1 - A becomes 1/A. With A = 1.5 the gradient is
                                    // 0.222, and -0.5 maps to 0.667, which keeps the scale
                                    // positive.
                                    float gradFirst = (1 - 1f / enemySpawnScale) / enemySpawnScale;
                                    scaleThisTime = gradFirst * (scaleThisTime) + (1 - gradFirst);
                                }
                                // The pulse scale sits between the bone transform and scAndTrans,
                                // so it scales the mesh before the enemy's own scale and
                                // translation apply.
                                currEffect.World = transforms[mesh.ParentBone.Index] * Matrix.CreateScale(scaleThisTime) * scAndTrans;
                            }
                            else
                            {
                                // After the pulse, the mesh uses only its bone transform and
                                // scAndTrans.
                                currEffect.World = transforms[mesh.ParentBone.Index] * scAndTrans;
                            }
                            currEffect.View = Game1.cam.view;
                            currEffect.Projection = Game1.cam.proj;
                        }
                        mesh.Draw();
                    }
                }
                else
                {
                    // Skinned path: same pulse and remap as the static path, stored in the
                    // tempScale and grad fields.
                    if (enemySpawnSquashStretchOn)
                    {
                        tempScale = enemySpawnScale * (float)Math.Sin(2f / enemySpawnSquashStretchTime * MathHelper.Pi * enemySpawnSquashStretchCurrtime) + 1;
                        if (1f > tempScale)
                        {
                            grad = (1 - 1f / enemySpawnScale) / enemySpawnScale;
                            tempScale = grad * (tempScale) + (1 - grad);
                        }
                    }
                    else
                    {
                        // After the pulse, the skinned mesh uses anxietyAnimScale, so split pieces
                        // drawn here appear at their reduced scale.
                        tempScale = anxietyAnimScale;
                    }

                    // Each bone is placed by its skinned transform, turned by orientAngle about Y,
                    // scaled uniformly, then moved to the enemy position.
                    for (int boneIndex = 0; boneIndex < myBones.Length; boneIndex++)
                    myTranslation[boneIndex] = myBones[boneIndex] * Matrix.CreateRotationY(orientAngle) * Matrix.CreateScale(tempScale) * Matrix.CreateTranslation(position);

                    // Every effect is cast to SkinnedEffect and given the same bone palette and
                    // camera matrices.
                    foreach (ModelMesh mesh in this.mesh.Meshes)
                    {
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
        /// update function for updating the location and animation for Anxiety enemy
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            // Inactive enemies do not advance timers, move or animate.
            if (meInGame)
            {
                // The pulse clock advances until it passes its duration; from then on Draw uses
                // the steady scale.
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

                // While invincible, the movement branch is skipped, so the enemy stands still
                // until the timer drops below zero.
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
                    // Halted: wait out stoppingTime, then re-aim at the player, restore the bounce
                    // budget and speed up.
                    if (stopped)
                    {
                        if (stoppingTime <= 0)
                        {
                            // The aim includes any height difference to the player. If the player
                            // stands exactly at the enemy position the difference is zero, and
                            // normalizing it gives NaN components.
                            chargeDir = Game1.pc.getPlayerPosition() - position;
                            chargeDir.Normalize();
                            numBounces = origNumBounces;
                            stoppingTime = origStoppingTime;
                            stopped = false;
                            // Setting bounce lets an enemy that halted beyond a wall take its
                            // first out-of-bounds step without reflecting back outward.
                            bounce = true;
                            // Speed example: with transAmt 10, increment 2 and cap 14, successive
                            // charges run at 12, 14, 14 and so on.
                            transAmt += transAmtAnxietyInc;
                            if (transAmt >= transAmtAnxietyCap)
                            {
                                transAmt = transAmtAnxietyCap;
                            }
                        }
                        else
                        {
                            stoppingTime -= gameTime.ElapsedGameTime.TotalSeconds;
                        }

                    }
                    else
                    {
                        // Five trail particles are emitted each moving frame, 250 units above the
                        // enemy.
                        for (int i = 0; i < 5; i++)
                            anxietyMotionTrailParticles.AddParticle(position + Vector3.Up * 250, Vector3.Zero);

                        // Z bounds are tested first, so a corner crossing counts as a Z hit that
                        // frame.
                        if (tempLevelMaxY - position.Z < 0 || (position.Z - tempLevelMinY < 0))
                        {
                            if (!bounce)
                            {
                                // The bounce that spends the budget still reflects and moves, and
                                // stopped takes effect next frame. With a budget of 3, the third
                                // reflection halts the enemy.
                                numBounces--;
                                if (numBounces <= 0)
                                {
                                    stopped = true;
                                }

                                // Reflecting off a Z wall negates Z, and Y as well. For example
                                // (0.6, 0, 0.8) crossing max Z becomes (0.6, 0, -0.8).
                                chargeDir.Y *= -1;
                                chargeDir.Z *= -1;
                                // The 1.2x step pushes the enemy back inside faster than normal
                                // travel.
                                position += chargeDir * (1.2f * transAmt);
                            }
                            else
                            {
                                // Having just turned, the enemy moves straight on and re-arms
                                // reflection for the next out-of-bounds frame.
                                bounce = false;
                                position += chargeDir * transAmt;
                            }
                        }
                        else if ((tempLevelMaxX - position.X < 0) ||
                                 (position.X - tempLevelMinX < 0))
                        {
                            // An X wall hit spends a bounce the same way as a Z wall hit.
                            if (!bounce)
                            {
                                numBounces--;
                                if (numBounces <= 0)
                                {
                                    stopped = true;
                                }

                                // Negate X and Y, and set bounce so that the next frame, if it is
                                // still outside, does not reflect again.
                                chargeDir.X *= -1;
                                chargeDir.Y *= -1;
                                bounce = true;
                                position += chargeDir * (1.2f * transAmt);
                            }
                            else
                            {
                                bounce = false;
                                position += chargeDir * transAmt;
                            }
                        }
                        else
                        {
                            // Inside the bounds, normal travel resumes and reflection is re-armed.
                            position += chargeDir * transAmt;
                            bounce = false;
                        }
                    }
                }

                // The matrix is rebuilt after any movement so that Draw uses this frame's
                // position.
                this.updateMatrix();

                if (isAnimatedMesh)
                    this.animationPlayer.UpdateByKeyframe(
                        gameTime.ElapsedGameTime,
                        true,
                        Matrix.Identity);
                // animation update
            }
        }

        /// <summary>
        /// trigger any collision effect for Anxiety enemy
        /// </summary>
        public override void triggerCollision(bool playerHit, bool weakness, int killedByWhat)
        {
            // Collisions are ignored while spawn invincibility lasts.
            if (!enemySpawnInvincible)
            {
                // The isDead guard makes sure damage, score and counters apply once, however many
                // collisions are reported.
                if (!isDead)
                {
                    // In normal mode the weakness bonus is dropped from scoring and kill
                    // statistics.
                    if (Game1.gametype == _GAMETYPE_.GAME_MODE_NORMAL)
                    {
                        weakness = false;
                    }

                    bool dropHeart = false;

                    // Player hit: rumble the pad, play the hit cue, take both damage amounts and
                    // tell the combo manager.
                    if (playerHit)
                    {
                        Game1.gamePadVib.setVibration(Game1.controllingPlayer, 0f, 0.5f, Game1.pc.chargeAttackVibrationDuration);
                        cue = AudioManager.GetCue("Hit");
                        cue.Play();
                        Game1.pc.currHealth -= collisionDmgAnxiety;
                        Game1.pc.reducedMaxHealth -= collisionDmgAnxiety2;
                        Game1.comboMgr.HitByEnemy();
                    }

                    // Killed by an attack: updateMultiplier decides whether a heart drops, and the
                    // score is the base plus the current combo score.
                    if (!playerHit)
                    {
                        dropHeart = Game1.pc.updateMultiplier(multiplierChainsAmtAnxiety, position);
                        Game1.pc.updateScore(    this.scoreAmtAnxiety + Game1.comboMgr.GetCurrentComboScore(), weakness);
                        dropItem(position, dropHeart);
                        Game1.comboMgr.NewEnemyKilled();
                    }

                    
                    createExplosion(weakness);

                    if (!isDead)
                    {
                        // Kill total goes up and both in-game enemy counts go down.
                        Game1.pc.killCounter++;
                        Game1.enemyMgr.inGameEnemiesCount--;
                        Game1.enemyMgr.anxietyInGame--;
                    }

                    isDead = true;

                    // Statistics are recorded whether the player hit the enemy or killed it.
                    killCounterUpdate(killedByWhat, weakness);

                    if (!playerHit)
                    {
                        // The same base-plus-combo value given to updateScore is passed to the
                        // resource manager at the enemy's position.
                        Game1.gResourceMgr.addOneScoreKill(position, scoreAmtAnxiety + Game1.comboMgr.GetCurrentComboScore(), weakness);
                    }

                    // Taking the enemy out of enemyList and clearing meInGame stop further updates
                    // and drawing through this object.
                    meInGame = false;
                    EnemyManager.enemyList.Remove(this);
                }
            }
        }

        /// <summary>
        /// function for split anxiety here
        /// </summary>
        public void splitAnxiety()
        {
            // Only an unsplit enemy splits, so each piece cannot split again.
            if (!split)
            {
                // Fifty burst particles start on a circle of radius 300 around the enemy and rise
                // at 300 units per step.
                for (int i = 0; i < 50; i++)
                    anxietySplitParticles.AddParticle(Game1.pc.RandomPointOnCircle(300, true) + position + Vector3.Up * 250, Vector3.Up * 300);

                // The parent position is captured once and used for both pieces.
                Vector2 anxietyPos;
                anxietyPos = new Vector2(position.X, position.Z);
                Anxiety tempAnxiety;

                // The pool is used as a ring: the counter advances and wraps to 0 at
                // preAnxietyNumber, so with a pool of 8 the indices go 6, 7, 0, 1.
                tempAnxiety = (Anxiety)EnemyManager.preAnxietyList[EnemyManager.preAnxietyCounter];
                EnemyManager.preAnxietyCounter++;
                if (EnemyManager.preAnxietyCounter >= EnemyManager.preAnxietyNumber)
                {
                    EnemyManager.preAnxietyCounter = 0;
                }

                // initialise clears split and the other flags and restarts the invincibility
                // timer; the fields below then override what a split piece needs.
                tempAnxiety.initialise();
                tempAnxiety.meInGame = true;
                tempAnxiety.position = new Vector3(anxietyPos.X, 50, anxietyPos.Y);

                tempAnxiety.origNumBounces = tempAnxiety.bounceTweakAnxiety;
                tempAnxiety.numBounces = tempAnxiety.origNumBounces;

                tempAnxiety.origStoppingTime = tempAnxiety.stopTimeTweakAnxiety;
                tempAnxiety.stoppingTime = tempAnxiety.origStoppingTime;

                // The aim at the player is overwritten below, so the first piece finally travels
                // along the parent direction with X mirrored: (0.6, 0, 0.8) becomes (-0.6, 0,
                // 0.8).
                tempAnxiety.chargeDir = Game1.pc.getPlayerPosition() - tempAnxiety.position;
                tempAnxiety.chargeDir.Normalize();

                // Split pieces use SpawnTime for invincibility in place of the value initialise
                // loaded, and skip the spawn pulse.
                tempAnxiety.enemySpawnInvincibilityTime = Game1.currGameConstantsSetting.SpawnTime;
                tempAnxiety.enemySpawnSquashStretchOn = false;
                // Pieces take 0.75 of the parent's skinned scale, so 1.2 becomes 0.9.
                tempAnxiety.reScale(anxietyAnimScale * 0.75f);

                tempAnxiety.split = true;
                tempAnxiety.chargeDir.X = -1 * chargeDir.X;
                tempAnxiety.chargeDir.Y = chargeDir.Y;
                tempAnxiety.chargeDir.Z = chargeDir.Z;

                tempAnxiety.mesh = EnemyManager.meshAnxiety;

                // The piece is registered in the spatial grid cell found from its Z (row) and X
                // (column).
                tempAnxiety.gridRow = Game1.qt.getGridRowFromPos(tempAnxiety.position.Z);
                tempAnxiety.gridCol = Game1.qt.getGridColFromPos(tempAnxiety.position.X);
                tempAnxiety.updateMatrix();
                Game1.qt.grid[tempAnxiety.gridRow, tempAnxiety.gridCol].Add(tempAnxiety);
                Game1.enemyMgr.inGameEnemiesCount++;
                Game1.enemyMgr.anxietyInGame++;
                EnemyManager.enemyList.Add(tempAnxiety);

                // The second piece comes from the next pool slot, with the same wrap rule.
                tempAnxiety = (Anxiety)EnemyManager.preAnxietyList[EnemyManager.preAnxietyCounter];
                EnemyManager.preAnxietyCounter++;
                if (EnemyManager.preAnxietyCounter >= EnemyManager.preAnxietyNumber)
                {
                    EnemyManager.preAnxietyCounter = 0;
                }
                tempAnxiety.initialise();
                tempAnxiety.meInGame = true;
                tempAnxiety.position = new Vector3(anxietyPos.X, 50, anxietyPos.Y);

                tempAnxiety.origNumBounces = tempAnxiety.bounceTweakAnxiety;
                tempAnxiety.numBounces = tempAnxiety.origNumBounces;

                tempAnxiety.origStoppingTime = tempAnxiety.stopTimeTweakAnxiety;
                tempAnxiety.stoppingTime = tempAnxiety.origStoppingTime;

                tempAnxiety.chargeDir = Game1.pc.getPlayerPosition() - tempAnxiety.position;
                tempAnxiety.chargeDir.Normalize();

                tempAnxiety.enemySpawnInvincibilityTime = Game1.currGameConstantsSetting.SpawnTime;
                tempAnxiety.enemySpawnSquashStretchOn = false;
                tempAnxiety.reScale(anxietyAnimScale * 0.75f);

                tempAnxiety.split = true;
                // The second piece mirrors the parent's Z instead, so (0.6, 0, 0.8) becomes (0.6,
                // 0, -0.8).
                tempAnxiety.chargeDir.X = chargeDir.X;
                tempAnxiety.chargeDir.Y = chargeDir.Y;
                tempAnxiety.chargeDir.Z = -1 * chargeDir.Z;

                tempAnxiety.mesh = EnemyManager.meshAnxiety;

                tempAnxiety.gridRow = Game1.qt.getGridRowFromPos(tempAnxiety.position.Z);
                tempAnxiety.gridCol = Game1.qt.getGridColFromPos(tempAnxiety.position.X);
                tempAnxiety.updateMatrix();
                Game1.qt.grid[tempAnxiety.gridRow, tempAnxiety.gridCol].Add(tempAnxiety);
                Game1.enemyMgr.inGameEnemiesCount++;
                Game1.enemyMgr.anxietyInGame++;
                EnemyManager.enemyList.Add(tempAnxiety);

                // The parent leaves play, so two pieces in and one out gives a net rise of one in
                // both enemy counts.
                Game1.enemyMgr.inGameEnemiesCount--;
                Game1.enemyMgr.anxietyInGame--;
                meInGame = false;
                EnemyManager.enemyList.Remove(this);
                // isDead makes any later triggerCollision on the parent a no-op.
                isDead = true;
            }
        }

        /// <summary>
        /// function to rescale the Anxiety enemy object
        /// </summary>
        public void reScale(float newScale)
        {
            // Only the skinned draw path reads this value.
            this.anxietyAnimScale = newScale;
        }

        /// <summary>
        /// animation setup and preparation
        /// </summary>
        public void animationSetup()
        {
            // Only skinned meshes need an animation player.
            if (isAnimatedMesh)
            {
                // The mesh Tag must carry SkinningData from the skinned model pipeline, otherwise
                // setup fails with an exception.
                SkinningData skinningData = mesh.Tag as SkinningData; 
                if (skinningData == null) 
                    throw new InvalidOperationException 
                        ("This model does not contain a SkinningData tag.");

                animationPlayer = new AnimationPlayer(skinningData);

                // Reading the clip dictionary throws KeyNotFoundException if the model has no clip
                // under that name.
                AnimationClip clip = skinningData.AnimationClips["Take 001"];

                animationPlayer.StartClip(clip);
                animationPlayer.actionClips.Add(new actionClip("BindPose", 1, 677));

                // The action clip is registered before being selected by the same name.
                animationPlayer.SetActionClip("BindPose");
            }
        }

        /// <summary>
        /// record what has killed the enemy.
        /// </summary>
        private void killCounterUpdate(int killedByWhat, bool weakness)
        {

            // Totals go to both the player record and the current game settings; weakness kills
            // are counted again separately.
            Game1.pc.numAnxietyKilled++;
            Game1.currGameSetting.numAnxietyKilled++;
            if (weakness)
            {
                Game1.pc.numAnxietyKilledByWeakness++;
                Game1.currGameSetting.numAnxietyKilledByWeakness++;
            }

            // Each attack type raises its own pair of counters, while a collision with the player
            // and any unlisted value only count in the totals above.
            switch (killedByWhat)
            {
                case (int)ATTACKED_BY_TYPE.COLLISION_WITH_PC:
                    break;
                case (int)ATTACKED_BY_TYPE.SWORD:
                    Game1.pc.numAnxietyKilledBySword++;
                    Game1.currGameSetting.numAnxietyKilledBySword++;
                    break;
                case (int)ATTACKED_BY_TYPE.SWORD_SHOT:
                    Game1.pc.numAnxietyKilledBySwordShot++;
                    Game1.currGameSetting.numAnxietyKilledBySwordShot++;
                    break;
                case (int)ATTACKED_BY_TYPE.KAY_ATTACK_MODE:
                    Game1.pc.numAnxietyKilledByKayKnightAttackMode++;
                    Game1.currGameSetting.numAnxietyKilledByKayKnightAttackMode++;
                    break;
                case (int)ATTACKED_BY_TYPE.KAY_ATTACK_MODE_SPECIAL:
                    Game1.pc.numAnxietyKilledByKayKnightAttackModeSpecial++;
                    Game1.currGameSetting.numAnxietyKilledByKayKnightAttackModeSpecial++;
                    break;
                case (int)ATTACKED_BY_TYPE.KAY_DEFENSE_MODE:
                    Game1.pc.numAnxietyKilledByKayKnightDefenseMode++;
                    Game1.currGameSetting.numAnxietyKilledByKayKnightDefenseMode++;
                    break;
                case (int)ATTACKED_BY_TYPE.KAY_DEFENSE_MODE_SPECIAL:
                    Game1.pc.numAnxietyKilledByKayKnightDefenseModeSpecial++;
                    Game1.currGameSetting.numAnxietyKilledByKayKnightDefenseModeSpecial++;
                    break;
                case (int)ATTACKED_BY_TYPE.LANCELOT_ATTACK_MODE:
                    Game1.pc.numAnxietyKilledByLancelotKnightAttackMode++;
                    Game1.currGameSetting.numAnxietyKilledByLancelotKnightAttackMode++;
                    break;
                case (int)ATTACKED_BY_TYPE.LANCELOT_ATTACK_MODE_SPECIAL:
                    Game1.pc.numAnxietyKilledByLancelotKnightAttackModeSpecial++;
                    Game1.currGameSetting.numAnxietyKilledByLancelotKnightAttackModeSpecial++;
                    break;
                case (int)ATTACKED_BY_TYPE.LANCELOT_DEFENSE_MODE:
                    Game1.pc.numAnxietyKilledByLancelotKnightDefenseMode++;
                    Game1.currGameSetting.numAnxietyKilledByLancelotKnightDefenseMode++;
                    break;
                case (int)ATTACKED_BY_TYPE.LANCELOT_DEFENSE_MODE_SPECIAL:
                    Game1.pc.numAnxietyKilledByLancelotKnightDefenseModeSpecial++;
                    Game1.currGameSetting.numAnxietyKilledByLancelotKnightDefenseModeSpecial++;
                    break;
                case (int)ATTACKED_BY_TYPE.MERLIN_ATTACK_MODE:
                    Game1.pc.numAnxietyKilledByMerlinKnightAttackMode++;
                    Game1.currGameSetting.numAnxietyKilledByMerlinKnightAttackMode++;
                    break;
                case (int)ATTACKED_BY_TYPE.MERLIN_ATTACK_MODE_SPECIAL:
                    Game1.pc.numAnxietyKilledByMerlinKnightAttackModeSpecial++;
                    Game1.currGameSetting.numAnxietyKilledByMerlinKnightAttackModeSpecial++;
                    break;
                case (int)ATTACKED_BY_TYPE.MERLIN_DEFENSE_MODE:
                    Game1.pc.numAnxietyKilledByMerlinKnightDefenseMode++;
                    Game1.currGameSetting.numAnxietyKilledByMerlinKnightDefenseMode++;
                    break;
                case (int)ATTACKED_BY_TYPE.MERLIN_DEFENSE_MODE_SPECIAL:
                    Game1.pc.numAnxietyKilledByMerlinKnightDefenseModeSpecial++;
                    Game1.currGameSetting.numAnxietyKilledByMerlinKnightDefenseModeSpecial++;
                    break;
                case (int)ATTACKED_BY_TYPE.GUINEVERE_ATTACK_MODE:
                    Game1.pc.numAnxietyKilledByGuinevereKnightAttackMode++;
                    Game1.currGameSetting.numAnxietyKilledByGuinevereKnightAttackMode++;
                    break;
                case (int)ATTACKED_BY_TYPE.GUINEVERE_ATTACK_MODE_SPECIAL:
                    Game1.pc.numAnxietyKilledByGuinevereKnightAttackModeSpecial++;
                    Game1.currGameSetting.numAnxietyKilledByGuinevereKnightAttackModeSpecial++;
                    break;
                case (int)ATTACKED_BY_TYPE.GUINEVERE_DEFENSE_MODE:
                    Game1.pc.numAnxietyKilledByGuinevereKnightDefenseMode++;
                    Game1.currGameSetting.numAnxietyKilledByGuinevereKnightDefenseMode++;
                    break;
                case (int)ATTACKED_BY_TYPE.GUINEVERE_DEFENSE_MODE_SPECIAL:
                    Game1.pc.numAnxietyKilledByGuinevereKnightDefenseModeSpecial++;
                    Game1.currGameSetting.numAnxietyKilledByGuinevereKnightDefenseModeSpecial++;
                    break;
                default:
                    break;
            }
        }
    }
}
