/*
 * Drives one enemy that roams the level on axis-aligned legs toward random target points, halts
 * every so often to stand exposed, and can only be destroyed while exposed or by a few special
 * attacks. Each Update first runs the spawn timers, then switches between a walking phase paced by
 * stoppingTime and changeDirTime and a standing phase paced by vulnerableTime, with animation clip
 * changes marking the transitions. Draw renders either a static model through BasicEffect or a
 * skinned model through SkinnedEffect, and applies a spawn squash-and-stretch in both.
 * triggerCollision handles hits against the player and from player attacks. A first weakness hit
 * exposes the enemy, a hit while exposed kills it with score and stat updates, and any other hit
 * only produces an immunity particle burst. The class reads and writes shared state on Game1, such
 * as the player controller, combo manager and enemy counters.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using SkinnedModel;

namespace Avalon
{
    /// <summary>
    /// An Enemy subclass. position, orientAngle, animationPlayer and the spawn timers are not
    /// declared here; this class adds the roaming, exposure and kill rules for the APATHY group.
    /// </summary>
    public class Apathy : Enemy
    {
        #region Class Attributes

        /// <summary>
        /// Holds the last coordinates made by the random target picker. X maps to world X and Y
        /// maps to world Z, and each value is copied into targetPos right after it is computed.
        /// </summary>
        public float positionIndexX;
        public float positionIndexY;

        /// <summary>
        /// Seconds of walking left before the enemy stops and becomes exposed; refilled from
        /// stopTimeTweakApathy when exposure ends.
        /// </summary>
        public float stoppingTime;
        /// <summary>
        /// Seconds of exposure left once stopped; starts at a fixed 4 seconds and is refilled to 4.
        /// </summary>
        public float vulnerableTime;
        /// <summary>
        /// Seconds until a new target is drawn even if the current one has not been reached;
        /// refilled from changeDirTimeTweakApathy.
        /// </summary>
        public float changeDirTime;

        /// <summary>
        /// vulnerable means a hit can kill; stopped means the walking logic is skipped. Update sets
        /// both together, but triggerCollision can set vulnerable alone, and Update turns that into
        /// a full stop on the next frame.
        /// </summary>
        public bool vulnerable;
        public bool stopped;

        /// <summary>
        /// Keyframe index from the previous Update, compared with the current one to detect that a
        /// standing clip has wrapped back to its start.
        /// </summary>
        public int apathyPrevFrame;
        /// <summary>
        /// Flips to the other axis once the enemy is within 10 units of the target on the current
        /// axis, so paths are made of straight legs along X and Z.
        /// </summary>
        private int chooseDir; //0 for x-direction, 1 for z-direction

        /// <summary>
        /// Point the enemy walks toward, at height 50; only X and Z are randomised.
        /// </summary>
        public Vector3 targetPos = new Vector3();
        /// <summary>
        /// Radians turned per Update call. It is also the tolerance within which the heading counts
        /// as aligned, after which straight movement begins.
        /// </summary>
        public float turningAngleInc = 0.01f;

        /// <summary>
        /// apathyScale is the uniform scale of the static model; apathyAnimScale scales the skinned
        /// model once the spawn squash-and-stretch has finished.
        /// </summary>
        public float apathyScale = 50f;
        public float apathyAnimScale = 1.4f;

        /// <summary>
        /// Copied from the game constants: damage to current health and to reduced max health when
        /// the enemy touches the player, the multiplier chain amount, and the base score for a
        /// kill.
        /// </summary>
        public int collisionDmgApathy;
        public int collisionDmgApathy2;
        public int multiplierChainsAmtApathy;
        public int scoreAmtApathy;

        /// <summary>
        /// Configured refill values for stoppingTime and changeDirTime.
        /// </summary>
        public float stopTimeTweakApathy;
        public float changeDirTimeTweakApathy;

        /// <summary>
        /// Created once by initialise and registered as a game component; shows the burst when a
        /// hit is shrugged off.
        /// </summary>
        private ParticleSystem apathyImmunityParticles;

        /// <summary>
        /// initialise fills this with -1 and 1, so indexing it with Random.Next(2) gives a random
        /// sign.
        /// </summary>
        int[] signedNumArray = new int[2];
        int signedNum = 1;
        /// <summary>
        /// Set to the opposite of the last drawn sign and multiplied by 250 to pull a random
        /// coordinate back from the edge on the chosen side.
        /// </summary>
        int controlSignX = 1;
        int controlSignY = 1;


        #endregion Class Attributes

        #region Initialisation Methods

        #region Constructors
        /// <summary>
        /// Tuning values are copied from Game1.currGameConstantsSetting first. initialise then
        /// randomises the spawn point and target and registers the particle system.
        /// </summary>
        public Apathy(Game game): base(game)
        {
            // transAmt is the distance stepped along an axis per Update call and is not scaled by
            // elapsed time; the half and full values are stored beside it.
            transAmtHalf = Game1.currGameConstantsSetting.TransAmtApathy * 0.5f;
            transAmtFull = Game1.currGameConstantsSetting.TransAmtApathy;
            transAmt = Game1.currGameConstantsSetting.TransAmtApathy;


            collisionDmgApathy = Game1.currGameConstantsSetting.CollisionDmgApathy;
            collisionDmgApathy2 = Game1.currGameConstantsSetting.CollisionDmgApathy2;
            multiplierChainsAmtApathy = Game1.currGameConstantsSetting.MultiplierChainsAmtApathy;
            scoreAmtApathy = Game1.currGameConstantsSetting.ScoreAmtApathy;

            stopTimeTweakApathy = Game1.currGameConstantsSetting.StopTimeTweakApathy;
            changeDirTimeTweakApathy = Game1.currGameConstantsSetting.ChangeDirTimeTweakApathy;

            // The timers start full, so the first stop comes stopTimeTweakApathy seconds after
            // spawn invincibility ends, because stoppingTime only drains outside that phase.
            stoppingTime = stopTimeTweakApathy;
            vulnerableTime = 4f;
            changeDirTime = changeDirTimeTweakApathy;

            initialise();
            myGroup = ENEMY_GROUP.APATHY;
        }

        /// <summary>
        /// Same as the parameterless constructor, with meshName assigned after initialise.
        /// </summary>
        public Apathy(Game game, string eName) : base(game)
        {
            transAmtHalf = Game1.currGameConstantsSetting.TransAmtApathy * 0.5f;
            transAmtFull = Game1.currGameConstantsSetting.TransAmtApathy;
            transAmt = Game1.currGameConstantsSetting.TransAmtApathy;


            collisionDmgApathy = Game1.currGameConstantsSetting.CollisionDmgApathy;
            collisionDmgApathy2 = Game1.currGameConstantsSetting.CollisionDmgApathy2;
            multiplierChainsAmtApathy = Game1.currGameConstantsSetting.MultiplierChainsAmtApathy;
            scoreAmtApathy = Game1.currGameConstantsSetting.ScoreAmtApathy;

            stopTimeTweakApathy = Game1.currGameConstantsSetting.StopTimeTweakApathy;
            changeDirTimeTweakApathy = Game1.currGameConstantsSetting.ChangeDirTimeTweakApathy;

            stoppingTime = stopTimeTweakApathy;
            vulnerableTime = 4f;
            changeDirTime = changeDirTimeTweakApathy;

            initialise();
            meshName = eName;
            myGroup = ENEMY_GROUP.APATHY;
        }

        /// <summary>
        /// Places the enemy at the given point instead of a random one, with pos.Y mapped to world
        /// Z and height fixed at 50. It then picks a target and a walking axis the same way
        /// initialise does. initialise itself is not called here.
        /// </summary>
        public Apathy(Game game, string eName, Vector2 pos) : base(game)
        {
            transAmtHalf = Game1.currGameConstantsSetting.TransAmtApathy * 0.5f;
            transAmtFull = Game1.currGameConstantsSetting.TransAmtApathy;
            transAmt = Game1.currGameConstantsSetting.TransAmtApathy;


            collisionDmgApathy = Game1.currGameConstantsSetting.CollisionDmgApathy;
            collisionDmgApathy2 = Game1.currGameConstantsSetting.CollisionDmgApathy2;
            multiplierChainsAmtApathy = Game1.currGameConstantsSetting.MultiplierChainsAmtApathy;
            scoreAmtApathy = Game1.currGameConstantsSetting.ScoreAmtApathy;

            stopTimeTweakApathy = Game1.currGameConstantsSetting.StopTimeTweakApathy;
            changeDirTimeTweakApathy = Game1.currGameConstantsSetting.ChangeDirTimeTweakApathy;

            stoppingTime = stopTimeTweakApathy;
            vulnerableTime = 4f;
            changeDirTime = changeDirTimeTweakApathy;


            this.scale = Matrix.CreateScale(apathyScale, apathyScale, apathyScale);

            isDead = false;

            meshName = eName;

            myGroup = ENEMY_GROUP.APATHY;

            positionIndexX = pos.X;
            positionIndexY = pos.Y;

            position = new Vector3(positionIndexX, 50, positionIndexY);

            signedNum = signedNumArray[Game1.random.Next(2)];
            if (signedNum >= 0)
            {
                controlSignX = -1;
                
            }
            else
            {
                controlSignX = 1;
            }

            positionIndexX = (float)(Level.max.X *Game1.random.NextDouble() * (signedNum)) + controlSignX * 250;
            targetPos.X = positionIndexX;
            targetPos.Y = 50;

            signedNum = signedNumArray[Game1.random.Next(2)];
            if (signedNum >= 0)
            {
                controlSignY = -1;
            }
            else
            {
                controlSignY = 1;
            }
            positionIndexY = (float)(Level.max.Y * Game1.random.NextDouble() * (signedNum)) + controlSignY * 250;
            targetPos.Z = positionIndexY;

            //set initial chaseDir
            chooseDir = Game1.random.Next(2);
            updateMatrix();
            base.Initialize();
        }
        #endregion Constructors

        ~Apathy()
        {
        }

        /// <summary>
        /// Resets the enemy to a freshly spawned state: not dead or exposed, spawn-invincible for
        /// the configured time, and a 1.5-second squash-and-stretch starting from zero. Called from
        /// the first two constructors.
        /// </summary>
        public override void initialise()
        {
            this.scale = Matrix.CreateScale(apathyScale, apathyScale, apathyScale);

            isDead = false;
            vulnerable = false;
            stopped = false;

            enemySpawnInvincible = true;
            enemySpawnInvincibilityTime = Game1.currGameConstantsSetting.EnemySpawnInvincibilityTime;

            enemySpawnScale = 1.5f;
            enemySpawnSquashStretchTime = 1.5f;
            enemySpawnSquashStretchCurrtime = 0;
            enemySpawnSquashStretchOn = true;

            // The sign table must be filled before any random coordinate is drawn, since every
            // later pick indexes it.
            signedNumArray[0] = -1;
            signedNumArray[1] = 1;
            signedNum = signedNumArray[Game1.random.Next(2)];

            // One sign is drawn for both axes here, so the spawn point lies in either the (+X,+Z)
            // or the (−X,−Z) quadrant. Targets, by contrast, draw a separate sign per axis.
            positionIndexX = (float)(Level.max.X * Game1.random.NextDouble() * (signedNum));
            positionIndexY = (float)(Level.max.Y * Game1.random.NextDouble() * (signedNum));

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

            // Worked example with Level.max.X = 1000: sign +1 and a draw of 0.5 give 500, and
            // controlSignX = -1 shifts it to 250; sign -1 and 0.5 give -500, shifted to -250. The
            // positive side covers [-250, max-250) and the negative side (-max+250, 250].
            positionIndexX += controlSignX * 250;
            positionIndexY += controlSignY * 250;

            position = new Vector3(positionIndexX, 50, positionIndexY);

            // The null check keeps a repeat call of initialise from adding a second particle
            // component to Game.Components.
            if (apathyImmunityParticles == null)
            {
                apathyImmunityParticles = new ApathyImmunityParticles(this.Game, this.Game.Content);
                apathyImmunityParticles.Initialize();
                Game.Components.Add(apathyImmunityParticles);
            }
            apathyImmunityParticles.toDraw = true;

            // Target picking, repeated verbatim in the constructor and in Update: a new sign per
            // axis, a random fraction of Level.max, and a 250-unit pull toward the opposite side.
            signedNum = signedNumArray[Game1.random.Next(2)];
            if (signedNum >= 0)
            {
                controlSignX = -1;
            }
            else
            {
                controlSignX = 1;
            }

            positionIndexX = (float)(Level.max.X * Game1.random.NextDouble() * (signedNum)) + controlSignX * 250;
            targetPos.X = positionIndexX;
            targetPos.Y = 50;

            signedNum = signedNumArray[Game1.random.Next(2)];
            if (signedNum >= 0)
            {
                controlSignY = -1;
            }
            else
            {
                controlSignY = 1;
            }
            positionIndexY = (float)(Level.max.Y * Game1.random.NextDouble() * (signedNum)) + controlSignY * 250;
            targetPos.Z = positionIndexY;

            //set initial chaseDir
            chooseDir = Game1.random.Next(2);
            updateMatrix();
            base.Initialize();

        }
        #endregion Initialisation Methods

        #region XNAMethods

        /// <summary>
        /// Renders only while meInGame. Static meshes use BasicEffect with per-bone transforms and
        /// scAndTrans; skinned meshes build one matrix per bone from the animation pose,
        /// orientAngle and position.
        /// </summary>
        public override void Draw(GameTime gameTime, Matrix camWorld)
        {
            if (meInGame)
            {
                // The particle system gets the camera's view and projection each frame so its
                // burst lines up with the model.
                apathyImmunityParticles.SetCamera(Game1.cam.view, Game1.cam.proj);
                if (!isAnimatedMesh)
                {
                    foreach (ModelMesh mesh in mesh.Meshes)
                    {
                        foreach (Effect effect in mesh.Effects)
                        {
                            BasicEffect be = (BasicEffect)effect;
                            be.EnableDefaultLighting();
                            be.PreferPerPixelLighting = true;

                            if (enemySpawnSquashStretchOn)
                            {
                                // Squash-and-stretch makes one full sine cycle over
                                // enemySpawnSquashStretchTime seconds, with amplitude
                                // enemySpawnScale around 1. With scale 1.5 and time 1.5, t = 0.375
                                // gives sin(π/2) = 1 and a factor of 2.5. t = 1.125 gives
                                // sin(3π/2) = -1 and a raw factor of -0.5.
                                float scale =
                                    enemySpawnScale * (float)Math.Sin(2 / enemySpawnSquashStretchTime * (float)Math.PI * enemySpawnSquashStretchCurrtime) + 1;
                                if (1 > scale)
                                {
                                    // Values below 1 are compressed so the minimum becomes
                                    // 1/enemySpawnScale instead of going negative. With scale 1.5,
                                    // limiter = (1 - 0.667) / 1.5 ≈ 0.222, and -0.5 maps to 0.222
                                    // × -0.5 + 0.778 ≈ 0.667.
                                    float limiter = (1 - (1 / enemySpawnScale)) / enemySpawnScale;
                                    scale = limiter * scale + (1 - limiter);
                                }
                                // The squash factor sits between the bone transform and
                                // scAndTrans, so it scales the model in its own space before world
                                // placement.
                                be.World = transforms[mesh.ParentBone.Index] * Matrix.CreateScale(scale) * scAndTrans;
                            }
                            else
                            {
                                be.World = transforms[mesh.ParentBone.Index] * scAndTrans;
                            }

                            be.View = Game1.cam.view;
                            be.Projection = Game1.cam.proj;
                        }
                        mesh.Draw();
                    }
                }
                else//Animated  Meshes
                {
                    // During spawn the skinned model follows the same curve around 1; afterwards
                    // it uses apathyAnimScale instead.
                    float animationScale = 1;
                    if (enemySpawnSquashStretchOn)
                    {
                        animationScale =
                            enemySpawnScale * (float)Math.Sin(2 / enemySpawnSquashStretchTime * (float)Math.PI * enemySpawnSquashStretchCurrtime) + 1;
                        if (1 > animationScale)
                        {
                            float limiter = (1 - (1 / enemySpawnScale)) / enemySpawnScale;
                            animationScale = limiter * animationScale + (1 - limiter);
                        }
                    }
                    else
                    {
                        animationScale = apathyAnimScale;
                    }

                    for (int i = 0; i < myBones.Length; i++)
                    {
                        // Each skinning matrix is bone pose, then rotation about Y by orientAngle,
                        // then uniform scale, then translation to position. Heading and placement
                        // therefore come from these matrices alone; the effect's World is not set
                        // here.
                        myTranslation[i] = myBones[i] * Matrix.CreateRotationY(orientAngle) * Matrix.CreateScale(animationScale) * Matrix.CreateTranslation(position);
                    }
                    foreach (ModelMesh mesh in mesh.Meshes)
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
        /// Per-frame state machine, run only while meInGame: spawn timers first, then walking or
        /// standing, then matrix and animation upkeep.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            if (meInGame)
            {
                // Restarts the shared Game1.stopwatch at the start of this enemy's update.
                Game1.stopwatch.Reset();
                Game1.stopwatch.Start();

                if (enemySpawnSquashStretchOn)
                {
                    // The squash timer counts up until it passes its length; after that Draw
                    // renders at the normal scale.
                    if (enemySpawnSquashStretchCurrtime > enemySpawnSquashStretchTime)
                    {
                        enemySpawnSquashStretchOn = false;
                    }
                    else
                    {
                        enemySpawnSquashStretchCurrtime += (float)gameTime.ElapsedGameTime.TotalSeconds;
                    }
                }

                if (enemySpawnInvincible)
                {
                    // While spawn-invincible the enemy neither moves nor can be hurt. When the
                    // timer drops below zero it starts the closed-eyes walk clip, and the walking
                    // logic runs from the next frame.
                    if (enemySpawnInvincibilityTime < 0)
                    {
                        enemySpawnInvincible = false;
                        animationPlayer.SetActionClip("WalkingEyesClose");
                    }
                    else
                    {
                        enemySpawnInvincibilityTime -= (float)gameTime.ElapsedGameTime.TotalSeconds;
                    }
                }
                else
                {
                    // Taken before any target change below, so a target picked again this frame is
                    // only steered toward from the next frame.
                    Vector3 targetDir = targetPos - position;

                    // Drains even while the enemy is already standing or playing
                    // StandingEyesClose; it is refilled only when exposure ends.
                    stoppingTime -= (float)gameTime.ElapsedGameTime.TotalSeconds;

                    // The teleport knight in attack mode freezes and exposes any Apathy within its
                    // cutting-aura radius, measured as straight 3D distance from the active
                    // knight.
                    if (Game1.pc.currKnight == KNIGHT.TELEPORT && Game1.pc.inAttackMode)
                    {
                        float distFromTele = (Game1.pc.knights[(int)Game1.pc.currKnight].position - position).Length();
                        if (distFromTele < Game1.pc.knights[(int)KNIGHT.TELEPORT].teleportSpeedCuttingAuraCurrent)
                        {
                            stopped = true;
                            vulnerable = true;
                            if (animationPlayer.currentActionClip.identifier != "StandingEyesOpen")
                            {
                                animationPlayer.SetActionClip("StandingEyesOpen");
                            }
                        }
                    }


                    // Entered when the walk timer runs out, when the teleport aura froze the
                    // enemy, or when triggerCollision set vulnerable after a weakness hit.
                    if (stoppingTime <= 0 || stopped || vulnerable)
                    {
                        // The open-eyes clip starts only on the first stopped frame rather than
                        // restarting every frame.
                        if (!stopped)
                        {
                            animationPlayer.SetActionClip("StandingEyesOpen");
                        }

                        stopped = true;
                        vulnerable = true;
                        // Exposure lasts 4 seconds of game time; the teleport aura sets the flags
                        // again but does not refill this timer.
                        vulnerableTime -= (float)gameTime.ElapsedGameTime.TotalSeconds;

                        // When exposure ends, all timers and flags are refilled, StandingEyesClose
                        // plays and a new target is drawn. Walking resumes only after that clip
                        // wraps and is swapped for WalkingEyesClose at the end of Update.
                        if (vulnerableTime <= 0)
                        {                    
                            //Reset Powers
                            vulnerableTime = 4;
                            stoppingTime = stopTimeTweakApathy;
                            changeDirTime = changeDirTimeTweakApathy;
                            stopped = false;
                            vulnerable = false;

                            animationPlayer.SetActionClip("StandingEyesClose");

                            signedNum = signedNumArray[Game1.random.Next(2)];
                            if (signedNum >= 0)
                            {
                                controlSignX = -1;
                            }
                            else
                            {
                                controlSignX = 1;
                            }
                            positionIndexX = (float)(Level.max.X *Game1.random.NextDouble() * (signedNum)) + controlSignX * 250;
                            targetPos.X = positionIndexX;
                            targetPos.Y = 50;

                            signedNum = signedNumArray[Game1.random.Next(2)];
                            if (signedNum >= 0)
                            {
                                controlSignY = -1;
                            }
                            else
                            {
                                controlSignY = 1;
                            }
                            positionIndexY = (float)(Level.max.Y * Game1.random.NextDouble() * (signedNum)) + controlSignY * 250;
                            targetPos.Z = positionIndexY;
                        }
                    }
                    else
                    {
                        // Movement is held while StandingEyesClose plays.
                        if (!animationPlayer.currentActionClip.identifier.Equals("StandingEyesClose"))
                        {
                            //If close enough to position, set new random position to travel to
                            if (targetDir.Length() < 12)
                            {
                                position = targetPos;
                                signedNum = signedNumArray[Game1.random.Next(2)];
                                if (signedNum >= 0)
                                {
                                    controlSignX = -1;
                                }
                                else
                                {
                                    controlSignX = 1;
                                }
                                positionIndexX = (float)(Level.max.X * Game1.random.NextDouble() * (signedNum)) + controlSignX * 250;
                                targetPos.X = positionIndexX;
                                targetPos.Y = 50;

                                signedNum = signedNumArray[Game1.random.Next(2)];
                                if (signedNum >= 0)
                                {
                                    controlSignY = -1;
                                }
                                else
                                {
                                    controlSignY = 1;
                                }
                                positionIndexY = (float)(Level.max.Y * Game1.random.NextDouble() * (signedNum)) + controlSignY * 250;
                                targetPos.Z = positionIndexY;

                                changeDirTime = changeDirTimeTweakApathy;
                            }
                            else
                            {
                                // If the target is not reached within changeDirTimeTweakApathy
                                // seconds, a new one is drawn anyway.
                                changeDirTime -= (float)gameTime.ElapsedGameTime.TotalSeconds;

                                if (changeDirTime <= 0)
                                {
                                    changeDirTime = changeDirTimeTweakApathy;
                                    signedNum = signedNumArray[Game1.random.Next(2)];
                                    if (signedNum >= 0)
                                    {
                                        controlSignX = -1;
                                    }
                                    else
                                    {
                                        controlSignX = 1;
                                    }
                                    positionIndexX = (float)(Level.max.X * Game1.random.NextDouble() * (signedNum)) + controlSignX * 250;
                                    targetPos.X = positionIndexX;
                                    targetPos.Y = 50;

                                    signedNum = signedNumArray[Game1.random.Next(2)];
                                    if (signedNum >= 0)
                                    {
                                        controlSignY = -1;
                                    }
                                    else
                                    {
                                        controlSignY = 1;
                                    }
                                    positionIndexY = (float)(Level.max.Y * Game1.random.NextDouble() * (signedNum)) + controlSignY * 250;
                                    targetPos.Z = positionIndexY;
                                }

                                targetDir.Normalize();

                                Vector2 footToTarget = new Vector2(targetDir.X, targetDir.Z);
                                footToTarget.Normalize();
                                // Heading convention: angle 0 faces -Z, found by acos against
                                // (0,-1) in the XZ plane. acos only returns 0 to π, so targets
                                // with positive X are mirrored to 2π minus the angle to cover the
                                // full circle. Example: direction (0.6, -0.8) gives acos(0.8) ≈
                                // 0.644, mirrored to ≈ 5.64.
                                float cosAng = Vector2.Dot(footToTarget, -1.0f * Vector2.UnitY);
                                float newAngle = (float)Math.Acos(cosAng);

                                if (footToTarget.X > 0)
                                {
                                    newAngle = (float)(Math.PI * 2 - newAngle);
                                }


                                // The diagonal heading is replaced by an axis-aligned one for the
                                // axis being walked. Along X it is π/2 toward -X or 3π/2 toward
                                // +X; along Z it is 0 toward -Z or π toward +Z. For (0.6, -0.8)
                                // this gives 3π/2 on an X leg and 0 on a Z leg.
                                if ((chooseDir == 0) && (targetDir.X / Math.Abs(targetDir.X) == -1))
                                {
                                    newAngle = (float)Math.PI * 0.5f;
                                }
                                else if ((chooseDir == 0) && (targetDir.X / Math.Abs(targetDir.X) == 1))
                                {
                                    newAngle = (float)Math.PI * 1.5f;
                                }
                                else if ((chooseDir == 1) && (targetDir.Z / Math.Abs(targetDir.Z) == -1))
                                {
                                    newAngle = 0;
                                }
                                else if ((chooseDir == 1) && (targetDir.Z / Math.Abs(targetDir.Z) == 1))
                                {
                                    newAngle = (float)Math.PI * 1.0f;
                                }

                                //Start travelling
                                if (Math.Abs(newAngle - orientAngle) <= turningAngleInc)
                                {
                                    if (chooseDir == 0)
                                    {
                                        // Moves transAmt units along the axis toward the target.
                                        // Within 10 units on that axis it switches to the other
                                        // axis, and the 12-unit arrival check above ends the trip.
                                        position.X += ((targetDir.X / Math.Abs(targetDir.X)) * transAmt);
                                        if (Math.Abs(position.X - targetPos.X) <= 10)
                                        {
                                            chooseDir = 1;
                                        }

                                    }
                                    else
                                    {
                                        position.Z += ((targetDir.Z / Math.Abs(targetDir.Z)) * transAmt);
                                        if (Math.Abs(position.Z - targetPos.Z) <= 10)
                                        {
                                            chooseDir = 0;
                                        }
                                    }
                                }
                                //Turn Left or Right
                                else
                                {
                                    // Turns by turningAngleInc per frame in the shorter direction
                                    // and keeps orientAngle in [0, 2π). A gap of π or more means
                                    // going the other way round through the wrap. Example:
                                    // orientAngle 0.1 and heading 3π/2 ≈ 4.71 differ by 4.61 ≥ π,
                                    // so the angle falls to 0.09 and later wraps past 0 toward 2π.
                                    float resAngle = orientAngle;
                                    if (newAngle > orientAngle)
                                    {
                                        // -π + 2π is simply π, the threshold for turning the other
                                        // way.
                                        if (newAngle - orientAngle >= -1.0f * (float)Math.PI + 2.0f * (float)Math.PI)
                                        {
                                            resAngle -= turningAngleInc;
                                            if (resAngle < 0)
                                            {
                                                resAngle = (float)(2.0f * Math.PI - Math.Abs(resAngle));
                                            }
                                        }
                                        else
                                        {
                                            resAngle += turningAngleInc;
                                        }
                                    }
                                    else
                                    {
                                        if (orientAngle - newAngle >= -1.0f * (float)Math.PI + 2.0f * (float)Math.PI)
                                        {
                                            resAngle += turningAngleInc;
                                            // Example: at 6.28 heading to 0, adding 0.01 gives
                                            // 6.29, which wraps to about 0.007 and is then within
                                            // tolerance of 0.
                                            if (resAngle >= 2.0f * Math.PI)
                                            {
                                                resAngle -= (float)(2.0f * Math.PI);
                                            }
                                        }
                                        else
                                        {
                                            resAngle -= turningAngleInc;
                                        }
                                    }

                                    orientAngle = resAngle;
                                }
                            }
                        }
                    }
                }


                // Rebuilt every frame, including during spawn invincibility and while standing.
                updateMatrix();

                // Update also calls animationPlayer outside this guard, so animationSetup must
                // have created it before spawn invincibility ends.
                if (isAnimatedMesh)
                {
                    animationPlayer.UpdateByKeyframe(gameTime.ElapsedGameTime, true, Matrix.Identity);

                    // A drop in keyframe index means the standing clip has wrapped.
                    // StandingEyesOpen keeps looping, while StandingEyesClose is replaced by
                    // WalkingEyesClose after one pass, which lets the walking branch run again.
                    if (animationPlayer.currentActionClip.identifier.Equals("StandingEyesOpen") || animationPlayer.currentActionClip.identifier.Equals("StandingEyesClose"))
                    {
                        if (animationPlayer.currentKeyframe < apathyPrevFrame)
                        {
                            if (!animationPlayer.currentActionClip.identifier.Equals("StandingEyesOpen"))
                            {
                                if (animationPlayer.currentActionClip.identifier.Equals("StandingEyesClose"))
                                {
                                    animationPlayer.SetActionClip("WalkingEyesClose");
                                }
                            }
                        }
                    }

                    apathyPrevFrame = animationPlayer.currentKeyframe;

                }

            }


        }

        #endregion XNAMethods

        #region Class Methods

        /// <summary>
        /// Resolves a collision. playerHit means the enemy touched the player; otherwise a player
        /// attack hit it. The weakness flag feeds the exposure rule, score and stats, and
        /// killedByWhat is compared with ATTACKED_BY_TYPE values. Ignored during spawn
        /// invincibility or after death.
        /// </summary>
        public override void triggerCollision(bool playerHit, bool weakness, int killedByWhat)
        {

            if (!enemySpawnInvincible && !isDead)
            {
                if (playerHit)
                {
                    // In normal mode a body hit never counts as a weakness hit, so it cannot
                    // expose the enemy.
                    if (Game1.gametype == _GAMETYPE_.GAME_MODE_NORMAL)
                    {
                        weakness = false;
                    }
                    // The player loses current and reduced max health, gets a rumble, and the
                    // combo manager is told. The Hit cue is kept in the shared cue field, which
                    // later decides whether the Invincible cue may play.
                    Game1.gamePadVib.setVibration(Game1.controllingPlayer, 0.0f, 0.5f, Game1.pc.chargeAttackVibrationDuration);
                    cue = AudioManager.GetCue("Hit");
                    cue.Play();
                    Game1.pc.currHealth -= collisionDmgApathy;
                    Game1.pc.reducedMaxHealth -= collisionDmgApathy2;
                    Game1.comboMgr.HitByEnemy();
                }


                // A first weakness hit only exposes the enemy and returns; Update stops it on its
                // next frame. A later hit while exposed kills it.
                if (!vulnerable)
                {
                    if (weakness)
                    {
                        vulnerable = true;
                        return;
                    }

                }
                // The enemy dies if exposed, if the player is using a special, or on a sword shot
                // or Merlin's defense mode, the last three ignoring exposure. An exposed enemy
                // that touches the player also dies, but gives no score, multiplier or item drop.
                if (vulnerable || Game1.pc.usingSpecial || killedByWhat == (int)ATTACKED_BY_TYPE.SWORD_SHOT || killedByWhat == (int)ATTACKED_BY_TYPE.MERLIN_DEFENSE_MODE)
                {
                    bool dropLifeVessel = false;
                    if (!playerHit)
                    {
                        // updateMultiplier's result decides whether dropItem includes a life
                        // vessel.
                        dropLifeVessel = Game1.pc.updateMultiplier(multiplierChainsAmtApathy, position);
                        Game1.pc.updateScore(scoreAmtApathy + Game1.comboMgr.GetCurrentComboScore(), weakness);

                        dropItem(position, dropLifeVessel);
                    }
                    createExplosion(weakness);

                    // Counters on the player and the enemy manager drop on the kill; the isDead
                    // check at the top keeps a later collision from counting it again.
                    if (!isDead)
                    {
                        Game1.pc.killCounter++;
                        Game1.enemyMgr.inGameEnemiesCount--;
                        Game1.enemyMgr.apathyInGame--;
                    }
                    isDead = true;
                    killCounterUpdate(killedByWhat, weakness);

                    if (!playerHit)
                    {
                        Game1.gResourceMgr.addOneScoreKill(position, (scoreAmtApathy + Game1.comboMgr.GetCurrentComboScore()), weakness);
                        Game1.comboMgr.NewEnemyKilled();
                    }

                    // With meInGame false, Update and Draw do nothing for this instance, and it
                    // leaves EnemyManager.enemyList.
                    this.meInGame = false;
                    EnemyManager.enemyList.Remove(this);

                }
                else
                {
                    // The Invincible cue plays only when no cue held in the field is still
                    // playing, so repeated hits do not stack sounds.
                    if (cue == null || !cue.IsPlaying)
                    {
                        cue = AudioManager.GetCue("Invincible");
                        cue.Play();
                    }
                    Vector3 randomDir = Vector3.Zero;
                    // Emits 100 particles 300 units above the enemy, with random directions whose
                    // Y is never negative, at speed 1000.
                    for (int i = 0; i < 100; ++i)
                    {
                        randomDir.X = (float)Game1.random.NextDouble() - 0.5f;
                        randomDir.Y = (float)Game1.random.NextDouble();
                        randomDir.Z = (float)Game1.random.NextDouble() - 0.5f;
                        if (randomDir.Y < 0)
                            randomDir.Y *= -1;
                        randomDir.Normalize();
                        apathyImmunityParticles.AddParticle(position + Vector3.UnitY * 300, randomDir * 1000);
                    }
                }

            }
        }

        /// <summary>
        /// Builds the animation player from the model's SkinningData tag, starts the single "Take
        /// 001" clip and registers named keyframe ranges inside it, which Update switches between
        /// by name. Throws if the tag is missing and does nothing for static meshes.
        /// </summary>
        public void animationSetup()
        {
            if (isAnimatedMesh)
            {
                //animation stuff
                SkinningData skinningData = mesh.Tag as SkinningData;
                if (skinningData == null)
                    throw new InvalidOperationException("This model does not contain a SkinningData tag.");

                animationPlayer = new AnimationPlayer(skinningData);

                AnimationClip clip = skinningData.AnimationClips["Take 001"];
                animationPlayer.StartClip(clip);

                // Each range gives start and end keyframes within "Take 001". StandingEyesClose
                // spans 5246 to 5345, and one pass of it is the pause between exposure ending and
                // walking again.
                animationPlayer.actionClips.Add(new actionClip("BindPose", 1, 418));
                animationPlayer.actionClips.Add(new actionClip("WalkingEyesOpen", 419, 1942));
                animationPlayer.actionClips.Add(new actionClip("WalkingEyesClose", 1943, 3330));
                animationPlayer.actionClips.Add(new actionClip("StandingEyesOpen", 3550, 3700));
                animationPlayer.actionClips.Add(new actionClip("Idle", 3846, 4945));
                animationPlayer.actionClips.Add(new actionClip("StandingEyesClose", 5246, 5345));

                // Starts on the same clip that is set when spawn invincibility ends.
                animationPlayer.SetActionClip("WalkingEyesClose");
            }

        }
        /// <summary>
        /// Records a kill in two places, the player controller and the current game setting,
        /// keeping each counter in step between them. Kills with the weakness flag are counted as
        /// well, and then one per-attack counter chosen by killedByWhat.
        /// </summary>
        private void killCounterUpdate(int killedByWhat, bool weakness)
        {
            Game1.pc.numApathyKilled++;
            Game1.currGameSetting.numApathyKilled++;

            if (weakness)
            {
                Game1.pc.numApathyKilledByWeakness++;
                Game1.currGameSetting.numApathyKilledByWeakness++;
            }

            // One case per knight, mode and special variant, plus sword and sword shot; a newly
            // tracked attack type needs its counter raised in both places.
            switch (killedByWhat)
            {
                case (int)ATTACKED_BY_TYPE.SWORD:
                    {
                        Game1.pc.numApathyKilledBySword++;
                        Game1.currGameSetting.numApathyKilledBySword++;
                        break;
                    }
                case (int)ATTACKED_BY_TYPE.SWORD_SHOT:
                    {
                        Game1.pc.numApathyKilledBySwordShot++;
                        Game1.currGameSetting.numApathyKilledBySwordShot++;
                        break;
                    }
                case (int)ATTACKED_BY_TYPE.KAY_ATTACK_MODE:
                    {
                        Game1.pc.numApathyKilledByKayKnightAttackMode++;
                        Game1.currGameSetting.numApathyKilledByKayKnightAttackMode++;
                        break;
                    }
                case (int)ATTACKED_BY_TYPE.KAY_ATTACK_MODE_SPECIAL:
                    {
                        Game1.pc.numApathyKilledByKayKnightAttackModeSpecial++;
                        Game1.currGameSetting.numApathyKilledByKayKnightAttackModeSpecial++;
                        break;
                    }
                case (int)ATTACKED_BY_TYPE.KAY_DEFENSE_MODE:
                    {
                        Game1.pc.numApathyKilledByKayKnightDefenseMode++;
                        Game1.currGameSetting.numApathyKilledByKayKnightDefenseMode++;
                        break;
                    }
                case (int)ATTACKED_BY_TYPE.KAY_DEFENSE_MODE_SPECIAL:
                    {
                        Game1.pc.numApathyKilledByKayKnightDefenseModeSpecial++;
                        Game1.currGameSetting.numApathyKilledByKayKnightDefenseModeSpecial++;
                        break;
                    }
                case (int)ATTACKED_BY_TYPE.LANCELOT_ATTACK_MODE:
                    {
                        Game1.pc.numApathyKilledByLancelotKnightAttackMode++;
                        Game1.currGameSetting.numApathyKilledByLancelotKnightAttackMode++;
                        break;
                    }
                case (int)ATTACKED_BY_TYPE.LANCELOT_ATTACK_MODE_SPECIAL:
                    {
                        Game1.pc.numApathyKilledByLancelotKnightAttackModeSpecial++;
                        Game1.currGameSetting.numApathyKilledByLancelotKnightAttackModeSpecial++;
                        break;
                    }
                case (int)ATTACKED_BY_TYPE.LANCELOT_DEFENSE_MODE:
                    {
                        Game1.pc.numApathyKilledByLancelotKnightDefenseMode++;
                        Game1.currGameSetting.numApathyKilledByLancelotKnightDefenseMode++;
                        break;
                    }
                case (int)ATTACKED_BY_TYPE.LANCELOT_DEFENSE_MODE_SPECIAL:
                    {
                        Game1.pc.numApathyKilledByLancelotKnightDefenseModeSpecial++;
                        Game1.currGameSetting.numApathyKilledByLancelotKnightDefenseModeSpecial++;
                        break;
                    }
                case (int)ATTACKED_BY_TYPE.MERLIN_ATTACK_MODE:
                    {
                        Game1.pc.numApathyKilledByMerlinKnightAttackMode++;
                        Game1.currGameSetting.numApathyKilledByMerlinKnightAttackMode++;
                        break;
                    }
                case (int)ATTACKED_BY_TYPE.MERLIN_ATTACK_MODE_SPECIAL:
                    {
                        Game1.pc.numApathyKilledByMerlinKnightAttackModeSpecial++;
                        Game1.currGameSetting.numApathyKilledByMerlinKnightAttackModeSpecial++;
                        break;
                    }
                case (int)ATTACKED_BY_TYPE.MERLIN_DEFENSE_MODE:
                    {
                        Game1.pc.numApathyKilledByMerlinKnightDefenseMode++;
                        Game1.currGameSetting.numApathyKilledByMerlinKnightDefenseMode++;
                        break;
                    }
                case (int)ATTACKED_BY_TYPE.MERLIN_DEFENSE_MODE_SPECIAL:
                    {
                        Game1.pc.numApathyKilledByMerlinKnightDefenseModeSpecial++;
                        Game1.currGameSetting.numApathyKilledByMerlinKnightDefenseModeSpecial++;
                        break;
                    }
                case (int)ATTACKED_BY_TYPE.GUINEVERE_ATTACK_MODE:
                    {
                        Game1.pc.numApathyKilledByGuinevereKnightAttackMode++;
                        Game1.currGameSetting.numApathyKilledByGuinevereKnightAttackMode++;
                        break;
                    }
                case (int)ATTACKED_BY_TYPE.GUINEVERE_ATTACK_MODE_SPECIAL:
                    {
                        Game1.pc.numApathyKilledByGuinevereKnightAttackModeSpecial++;
                        Game1.currGameSetting.numApathyKilledByGuinevereKnightAttackModeSpecial++;
                        break;
                    }
                case (int)ATTACKED_BY_TYPE.GUINEVERE_DEFENSE_MODE:
                    {
                        Game1.pc.numApathyKilledByGuinevereKnightDefenseMode++;
                        Game1.currGameSetting.numApathyKilledByGuinevereKnightDefenseMode++;
                        break;
                    }
                case (int)ATTACKED_BY_TYPE.GUINEVERE_DEFENSE_MODE_SPECIAL:
                    {
                        Game1.pc.numApathyKilledByGuinevereKnightDefenseModeSpecial++;
                        Game1.currGameSetting.numApathyKilledByGuinevereKnightDefenseModeSpecial++;
                        break;
                    }

                // Types without a case still count in the total and weakness counters above.
                default:
                    {
                        break;
                    }
            }
        }

        #endregion Class Methods
    }
}
