/*
 * Runs a floating enemy through two phases, both driven by its Update calls. While not broken
 * open, it moves a fixed step per frame toward random targets kept 250 units in from ±Level.max,
 * sometimes pausing at each one, and counts down existTimeTweakEmptiness. When that reaches zero,
 * or when triggerCollision is called without a player hit, breaksOpen is set. It then pulls the
 * player and the current attacking knight toward itself while its black-hole particles grow. A
 * second countdown of ten seconds then marks it dead, removes its particle components and plays an
 * explosion, and every kill is tallied into Game1.currGameSetting.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using SkinnedModel;


namespace Avalon
{
    /// <summary>
    /// Emptinesss are gremlin looking enemies that float in the air.
    /// </summary>
    public class Emptiness : Enemy
    {
        public float positionIndexX;        //a temporary variable for setting the model's position.
        public float positionIndexY;        //again a temporary variable for setting the model's position.
        /// <summary>
        /// Only X and Z are drawn at random; Y is always set to 50, the same height initialise
        /// gives position, so movement stays in a horizontal plane.
        /// </summary>
        public Vector3 targetPos = new Vector3();  //this is the target position the model should arrive at.
        /// <summary>
        /// Counts down only while stopped at the target, and is reset to stopTimeTweakEmptiness
        /// each time a pause ends with a new target.
        /// </summary>
        public float stoppingTime;          //amount of time to stoop the model at every bounce
        public bool breaksOpen;             //this bool tells whether the emptiness should explode or not
        public bool stopped;                //this bool tells whether the emptiness should be stoopped at any time or not
        /// <summary>
        /// Also serves as a liveness marker: Update sets it to null at death, and both Draw and the
        /// suck phase check for null before touching the black-hole particles.
        /// </summary>
        ParticleSystem emptinessSuckSmokeParticles;      //black particles that swallow the player and everything else near it
        public float transAmtEmptySuck;     //the amount by which the player will be translated by the emptiness in each update call
        public float collisionDmgEmptiness;     //the amounf of damage that player receives at hit
        public float collisionDmgEmptiness2;    //the amount by which player's reduced max-health is decreased
        public float stopTimeTweakEmptiness;    //time for which emptiness is to stop after bouncing
        /// <summary>
        /// Reduced by elapsed seconds on each Update that is neither under spawn invincibility nor
        /// broken open; reaching zero or below sets breaksOpen.
        /// </summary>
        public float existTimeTweakEmptiness;   //time for which emptiness goes before blowing open
        /// <summary>
        /// Counts down only in the suck phase; when it reaches zero or below, Update runs the death
        /// sequence.
        /// </summary>
        public float existTimeTweakEmptiness2;  //time for which emptiness exists after blowing open and before completely dying
        public float emptyScale = 1500f;         //initial scale of emptiness
        ParticleSystem emptinessBlackholeParticles;     //when emptiness is sucking, it is blackhole particles that do that job
        ParticleSystem emptinessBreakParticles;         //when emptiness blows open, these particles appear and are responsible for that job
        ParticleSystem emptinessDieExplosionParticle;   //these are the particles that are supposed to appear when emptiness completely dies.
        /// <summary>
        /// Used as the skinned mesh scale only once the spawn squash-stretch has ended; during that
        /// effect the scale oscillates around 1 instead.
        /// </summary>
        public float emptyAnimScale = 1.4f;             //scale of emptiness
        public Cue suckCue;                      //the sound cue for when emptiness sucks in player
        /// <summary>
        /// Compared against the distance from position to the player and to the current knight;
        /// anything farther away is not pulled.
        /// </summary>
        public float __collideDist = 950f;          //the distance from which the emptiness starts affecting the player, and doesn't damage itself.
        /// <summary>
        /// Filled with -1 and 1 by initialise, so indexing it with Random.Next(2) gives a fair coin
        /// for a coordinate's sign; Update reuses the same draw to decide whether to pause.
        /// </summary>
        private int[] signedNumArray = new int[2];
        private int signedNum=1;
        /// <summary>
        /// Always takes the opposite sign to the drawn one, so adding controlSign * 250 pulls a
        /// random coordinate back toward the centre, e.g. Level.max.X = 2000, sign +1 and
        /// NextDouble 0.9 give 1800 - 250 = 1550.
        /// </summary>
        private int controlSignX=1;
        private int controlSignY=1;
        /// <summary>
        /// One-shot flag, so the suck cue is fetched and started only on the first suck-phase
        /// Update.
        /// </summary>
        public bool playSuck = true;

        /// <summary>
        /// Copies the tunables from the current constants setting, then calls initialise, which
        /// creates the particle systems and picks the spawn point and the first target.
        /// </summary>
        public Emptiness(Game game):base(game)
        {
            transAmtHalf = Game1.currGameConstantsSetting.TransAmtEmptiness * 0.5f;
            transAmtFull = Game1.currGameConstantsSetting.TransAmtEmptiness;
            transAmt = Game1.currGameConstantsSetting.TransAmtEmptiness;
            transAmtEmptySuck = Game1.currGameConstantsSetting.TransAmtEmptySuck;
            collisionDmgEmptiness = Game1.currGameConstantsSetting.CollisionDmgEmptiness;
            collisionDmgEmptiness2 = Game1.currGameConstantsSetting.CollisionDmgEmptiness2;
            stopTimeTweakEmptiness = Game1.currGameConstantsSetting.StopTimeTweakEmptiness;
            existTimeTweakEmptiness = Game1.currGameConstantsSetting.ExistTimeTweakEmptiness;
            // The suck phase lasts this many seconds of Update time, whatever the constants
            // setting holds.
            existTimeTweakEmptiness2 = 10;
            initialise();
            myGroup = ENEMY_GROUP.EMPTINESS;
        }

        /// <summary>
        /// Same as the default constructor, except that meshName is assigned only after initialise
        /// has run.
        /// </summary>
        public Emptiness(Game game, String eName) : base(game)
        {
            transAmtHalf = Game1.currGameConstantsSetting.TransAmtEmptiness * 0.5f;
            transAmtFull = Game1.currGameConstantsSetting.TransAmtEmptiness;
            transAmt = Game1.currGameConstantsSetting.TransAmtEmptiness;
            transAmtEmptySuck = Game1.currGameConstantsSetting.TransAmtEmptySuck;
            collisionDmgEmptiness = Game1.currGameConstantsSetting.CollisionDmgEmptiness;
            collisionDmgEmptiness2 = Game1.currGameConstantsSetting.CollisionDmgEmptiness2;
            stopTimeTweakEmptiness = Game1.currGameConstantsSetting.StopTimeTweakEmptiness;
            existTimeTweakEmptiness = Game1.currGameConstantsSetting.ExistTimeTweakEmptiness;
            existTimeTweakEmptiness2 = 10;
            initialise();
            meshName = eName;
            myGroup = ENEMY_GROUP.EMPTINESS;
        }

        /// <summary>
        /// Places the emptiness at pos, mapping pos.X to world X and pos.Y to world Z at height 50,
        /// and picks a first target here instead of calling initialise.
        /// </summary>
        public Emptiness(Game game, String eName, Vector2 pos) : base(game)
        {
            transAmtHalf = Game1.currGameConstantsSetting.TransAmtEmptiness * 0.5f;
            transAmtFull = Game1.currGameConstantsSetting.TransAmtEmptiness;
            transAmt = Game1.currGameConstantsSetting.TransAmtEmptiness;
            transAmtEmptySuck = Game1.currGameConstantsSetting.TransAmtEmptySuck;
            collisionDmgEmptiness = Game1.currGameConstantsSetting.CollisionDmgEmptiness;
            collisionDmgEmptiness2 = Game1.currGameConstantsSetting.CollisionDmgEmptiness2;
            stopTimeTweakEmptiness = Game1.currGameConstantsSetting.StopTimeTweakEmptiness;
            existTimeTweakEmptiness = Game1.currGameConstantsSetting.ExistTimeTweakEmptiness;
            existTimeTweakEmptiness2 = 10;
            scale = Matrix.CreateScale(emptyScale, emptyScale, emptyScale);
            isDead = false;
            meshName = eName;
            myGroup = ENEMY_GROUP.EMPTINESS;
            positionIndexX = pos.X;
            positionIndexY = pos.Y;
            position = new Vector3(positionIndexX, 50, positionIndexY);

            //particle systems need to be being all over again
            emptinessSuckSmokeParticles = new DespairTeleportSmokeParticle(Game, Game.Content);
            emptinessSuckSmokeParticles.Initialize();
            Game.Components.Add(emptinessSuckSmokeParticles);

            //we need to keep our emptiness in the Level's bounds. So the following lines just ensure that
            signedNum = signedNumArray[Game1.random.Next(2)];
            if (signedNum >= 0)
                controlSignX = -1;
            else
                controlSignX = 1;
            positionIndexX = (float)(Level.max.X * Game1.random.NextDouble() * signedNum) + controlSignX * 250;
            targetPos.X = positionIndexX;
            targetPos.Y = 50;
            signedNum = signedNumArray[Game1.random.Next(2)];
            if (signedNum >= 0)
                controlSignY = -1;
            else
                controlSignY = 1;
            positionIndexY = (float)(Level.max.Y * Game1.random.NextDouble() * signedNum) + controlSignY * 250;
            targetPos.Z = positionIndexY;
            stoppingTime = stopTimeTweakEmptiness;
            updateMatrix();
            base.Initialize();
        }

        ~Emptiness()
        {
        }

        //initialises the emptinesses with some predefined properties
        public override void initialise()
        {
            //declaration and initialisation start
            scale = Matrix.CreateScale(emptyScale, emptyScale, emptyScale);
            isDead = false;
            // Each call creates four particle systems and adds them to Game.Components; at death
            // Update removes three of them, and the die-explosion system stays registered.
            emptinessSuckSmokeParticles = new DespairTeleportSmokeParticle(Game, Game.Content);
            emptinessSuckSmokeParticles.Initialize();
            Game.Components.Add(emptinessSuckSmokeParticles);
            emptinessBlackholeParticles = new EmptinessBlackholeParticles(Game, Game.Content);
            emptinessBlackholeParticles.Initialize();
            emptinessBreakParticles = new EmptinessBreakParticles(Game, Game.Content);
            emptinessBreakParticles.Initialize();
            emptinessDieExplosionParticle = new EmptinessDieExplosionParticle(Game, Game.Content);
            emptinessDieExplosionParticle.Initialize();
            Game.Components.Add(emptinessBlackholeParticles);
            Game.Components.Add(emptinessBreakParticles);
            Game.Components.Add(emptinessDieExplosionParticle);
            //declaration and initialisation end
            //this is to ensure that emptiness is kept in the level's bounds
            signedNumArray[0] = -1;
            signedNumArray[1] = 1;
            // A single sign is shared by the spawn X and Z, so the emptiness starts in the
            // quadrant where both coordinates are positive or in the one where both are negative.
            signedNum = signedNumArray[Game1.random.Next(2)];
            positionIndexX = (float)(Level.max.X * Game1.random.NextDouble() * signedNum);
            positionIndexY = (float)(Level.max.Y * Game1.random.NextDouble() * signedNum);
            // The offset pushes inward: with Level.max.X = 2000, sign -1 and NextDouble 0.05, X =
            // -100 + 250 = 150; with sign +1 and NextDouble 0.0 it is -250, so points near the
            // centre can cross zero.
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
            positionIndexX += controlSignX * 250;
            positionIndexY += controlSignY * 250;
            position = new Vector3(positionIndexX, 50, positionIndexY);
            // The target draws fresh, independent signs for X and Z, so unlike the spawn point it
            // can lie in any quadrant.
            signedNum = signedNumArray[Game1.random.Next(2)];
            if (signedNum >= 0)
                controlSignX = -1;
            else
                controlSignX = 1;
            positionIndexX = (float)(Level.max.X * Game1.random.NextDouble() * signedNum) + controlSignX*250;
            targetPos.X = positionIndexX;
            targetPos.Y = 50;
            signedNum = signedNumArray[Game1.random.Next(2)];
            if (signedNum >= 0)
                controlSignY = -1;
            else
                controlSignY = 1;
            positionIndexY = (float)(Level.max.Y * Game1.random.NextDouble() * signedNum) + controlSignY*250;
            targetPos.Z = positionIndexY;
            stoppingTime = stopTimeTweakEmptiness;
            updateMatrix();
            base.Initialize();
        }

        //draws an instance of emptiness
        /*Drawing the emptiness is a bit different. We have two different states for an emptiness, namely the movement state
         * and the state when it breaks open. In the first case, we just draw a mesh and a few square colours placed on top of each other
         * to produce the effect of a floating, bouncing gremlin eyeball sort of little ugly thing. In the second case, we involve 3 different
         * particle effects to engineer the sucking and the final explosion.
         */
        public override void Draw(GameTime gameTime, Matrix camWorld)
        {
            // The break and death particle systems get the camera on every call, in every phase,
            // because their bursts are emitted at the phase changes, after which the mesh is no
            // longer drawn.
            emptinessBreakParticles.SetCamera(Game1.cam.view, Game1.cam.proj);
            emptinessDieExplosionParticle.SetCamera(Game1.cam.view, Game1.cam.proj);
            if (!breaksOpen)
            {
                Matrix[] bones = new Matrix[mesh.Bones.Count];
                mesh.CopyAbsoluteBoneTransformsTo(bones);
                if (!isAnimatedMesh)
                {
                    foreach (ModelMesh mMesh in mesh.Meshes)
                    {
                        foreach (Effect currEffect in mMesh.Effects)
                        {
                            // The cast assumes that every effect on a non-animated mesh is a
                            // BasicEffect.
                            BasicEffect b = (BasicEffect)currEffect;
                            b.EnableDefaultLighting();
                            b.PreferPerPixelLighting = true;
                            if (enemySpawnSquashStretchOn)
                            {
                                // One full sine cycle over enemySpawnSquashStretchTime T: with S =
                                // enemySpawnScale, the scale rises to 1+S at T/4, returns to 1 at
                                // T/2 and dips toward 1-S at 3T/4.
                                float scale = enemySpawnScale * (float)Math.Sin((2 / enemySpawnSquashStretchTime) * MathHelper.Pi * enemySpawnSquashStretchCurrtime) + 1;
                                if (1 > scale)
                                {
                                    // The dip is remapped so its floor becomes 1/S instead of 1-S:
                                    // with S = 2, frac = 0.25 and the lowest value -1 maps to 0.25
                                    // * -1 + 0.75 = 0.5, so the scale never reaches zero or turns
                                    // negative.
                                    float frac = (1 - 1 / enemySpawnScale) / enemySpawnScale;
                                    scale = frac * scale + (1 - frac);
                                }
                                // The squash is applied after the bone transform and before
                                // scAndTrans, so the mesh scales about its model origin.
                                b.World = bones[mMesh.ParentBone.Index] * Matrix.CreateScale(scale) * scAndTrans;
                            }
                            else
                            {
                                b.World = bones[mMesh.ParentBone.Index] * scAndTrans;
                            }
                            b.View = Game1.cam.view;
                            b.Projection = Game1.cam.proj;
                        }
                        mMesh.Draw();
                    }
                }
                else
                {
                    Matrix[] transforms = animationPlayer.GetSkinTransforms();
                    Matrix[] newTransforms = new Matrix[transforms.Length];
                    float newScale = 1.0f;
                    if (enemySpawnSquashStretchOn)
                    {
                        // Same squash curve and the same remap of the dip as the BasicEffect path.
                        newScale = enemySpawnScale * (float)Math.Sin((2 / enemySpawnSquashStretchTime) * MathHelper.Pi * enemySpawnSquashStretchCurrtime) + 1;
                        if (1 > newScale)
                        {
                            float frac = (1 - 1 / enemySpawnScale) / enemySpawnScale;
                            newScale = frac * newScale + (1 - frac);
                        }
                    }
                    else
                    {
                        // When the spawn effect ends, the scale steps from about 1 up to
                        // emptyAnimScale (initially 1.4).
                        newScale = emptyAnimScale;
                    }
                    for (int i = 0; i < transforms.Length; i++)
                    {
                        // Each skin transform is rotated by orientAngle, scaled, moved to position
                        // and then lifted 500 units, so the skinned body floats above the point
                        // used for movement and suction.
                        newTransforms[i] = transforms[i] * Matrix.CreateRotationY(orientAngle) * Matrix.CreateScale(newScale) * Matrix.CreateTranslation(position) * Matrix.CreateTranslation(new Vector3(0, 500, 0));
                    }
                    foreach (ModelMesh mMesh in mesh.Meshes)
                    {
                        foreach (Effect currEffect in mMesh.Effects)
                        {
                            ((SkinnedEffect)currEffect).SetBoneTransforms(newTransforms);
                            ((SkinnedEffect)currEffect).View = Game1.cam.view;
                            ((SkinnedEffect)currEffect).Projection = Game1.cam.proj;
                            // Only the skinned path fades to 0.4 alpha while spawn invincibility
                            // lasts.
                            if (enemySpawnInvincible)
                            {
                                ((SkinnedEffect)currEffect).Alpha = 0.4f;
                            }
                            else
                            {
                                ((SkinnedEffect)currEffect).Alpha = 1.0f;
                            }
                        }
                        mMesh.Draw();
                    }
                }
            }
            else if (!isDead)
            {
                // Update clears the suck-smoke system in the same step that sets isDead, and the
                // null check guards its use here.
                if(emptinessSuckSmokeParticles!=null)
                {
                    emptinessSuckSmokeParticles.SetCamera(Game1.cam.view, Game1.cam.proj);
                    emptinessBlackholeParticles.SetCamera(Game1.cam.view, Game1.cam.proj);
                }
            }
        }

        /* The update function controls the behaviour of emptinesss. If the emptiness is still bouncing around, it moves between
         * random points in the level and stops now and then. When the emptiness blows open, it sucks the player and the attacking knight
         * towards itself until it finally dies.
         */
        public override void Update(GameTime gameTime)
        {
            // The squash timer advances in every phase and switches off once the elapsed time
            // passes enemySpawnSquashStretchTime.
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
            // While spawn invincibility lasts, nothing else in this chain runs: the emptiness does
            // not move, neither exist timer counts down and, if it is already broken open, it does
            // not pull.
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
            else if (!breaksOpen)
            {
                Vector3 dir = targetPos - position;
                // Coming within 12 units counts as arrival; the snap puts it exactly on the
                // target, so the following frames see a distance of zero.
                if (dir.Length() < 12.0f)
                {
                    position = targetPos;
                    if (stopped)
                    {
                        // A pause lasts stopTimeTweakEmptiness seconds, and the countdown must go
                        // below zero, not just reach it, before a new target is drawn.
                        if (stoppingTime >= 0)
                        {
                            stoppingTime -= (float)gameTime.ElapsedGameTime.TotalSeconds;
                        }
                        else
                        {
                            stopped = false;
                            signedNum = signedNumArray[Game1.random.Next(2)];
                            if (signedNum >= 0)
                                controlSignX = -1;
                            else
                                controlSignX = 1;
                            positionIndexX = (float)(Level.max.X * Game1.random.NextDouble() * signedNum) + controlSignX * 250;
                            targetPos.X = positionIndexX;
                            targetPos.Y = 50;
                            signedNum = signedNumArray[Game1.random.Next(2)];
                            if (signedNum >= 0)
                                controlSignY = -1;
                            else
                                controlSignY = 1;
                            positionIndexY = (float)(Level.max.Y * Game1.random.NextDouble() * signedNum) + controlSignY * 250;
                            targetPos.Z = positionIndexY;
                            stoppingTime = stopTimeTweakEmptiness;
                        }
                    }
                    else
                    {
                        // Not yet paused: a coin flip either starts a pause at this target,
                        // leaving the target unchanged, or draws a new target at once, so each
                        // arrival pauses with probability one half.
                        signedNum = signedNumArray[Game1.random.Next(2)];
                        if (signedNum >= 0)
                        {
                            stopped = true;
                        }
                        else
                        {
                            signedNum = signedNumArray[Game1.random.Next(2)];
                            if (signedNum >= 0)
                                controlSignX = -1;
                            else
                                controlSignX = 1;
                            positionIndexX = (float)(Level.max.X * Game1.random.NextDouble() * signedNum) + controlSignX * 250;
                            targetPos.X = positionIndexX;
                            targetPos.Y = 50;
                            signedNum = signedNumArray[Game1.random.Next(2)];
                            if (signedNum >= 0)
                                controlSignY = -1;
                            else
                                controlSignY = 1;
                            positionIndexY = (float)(Level.max.Y * Game1.random.NextDouble() * signedNum) + controlSignY * 250;
                            targetPos.Z = positionIndexY;
                        }
                    }
                }
                else
                {
                    dir.Normalize();
                    // The step is transAmt world units per Update call and is not scaled by
                    // elapsed time.
                    position += dir * transAmt;
                }
                existTimeTweakEmptiness -= (float)gameTime.ElapsedGameTime.TotalSeconds;
                if (existTimeTweakEmptiness <= 0)
                {
                    breaksOpen = true;
                    // The 200-particle break burst, 300 units above position and moving upward at
                    // 500, is emitted only here, once; a break caused by triggerCollision(false,
                    // ...) sets breaksOpen without it.
                    for (int i = 0; i < 200; i++)
                    {
                        emptinessBreakParticles.AddParticle(Game1.pc.RandomPointOnCircle(300, true) + position + Vector3.UnitY * 300, Vector3.UnitY * 500);
                    }
                }
            }
            else
            {
                if (playSuck)
                {
                    // suckCue is assigned here, before the second countdown starts, so it is
                    // already set whenever the death block below pauses it.
                    suckCue = AudioManager.GetCue("blackHoleSuck");
                    suckCue.Play();
                    playSuck = false;
                }
                //sucky suck code start
                Vector3 pullDir = position - Game1.pc.getPlayerPosition();
                // The defence shield blocks the pull on the player but not the pull on the knight.
                if (!Game1.pc.defShieldOn)
                {
                    Vector3 toPlayer = Game1.pc.getPlayerPosition() - position;
                    if (toPlayer.Length() < __collideDist)
                    {
                        if (pullDir.Length() < 12.0f)
                        {
                            // Once within 12 units the player is held exactly at position, so
                            // later frames keep pinning them there.
                            Game1.pc.position = position;
                        }
                        else
                        {
                            pullDir.Normalize();
                            // Each frame moves the player transAmtEmptySuck units straight toward
                            // the emptiness, a fixed step that does not depend on frame time.
                            Game1.pc.position += pullDir * transAmtEmptySuck;
                        }
                    }
                }
                // The current knight is pulled only while the player is in attack mode, under the
                // same range and snap rules.
                if (Game1.pc.inAttackMode)
                {
                    Vector3 knightPullDir = position - Game1.pc.knights[(int)Game1.pc.currKnight].position;
                    Vector3 toKnight = Game1.pc.knights[(int)Game1.pc.currKnight].position - position;
                    if (toKnight.Length() < __collideDist)
                    {
                        if (knightPullDir.Length() < 12.0f)
                        {
                            Game1.pc.knights[(int)Game1.pc.currKnight].position = position;
                        }
                        else
                        {
                            knightPullDir.Normalize();
                            Game1.pc.knights[(int)Game1.pc.currKnight].position += knightPullDir * transAmtEmptySuck;
                        }
                    }
                }
                //sucky suck code end
                emptinessBlackholeParticles.settings.MinStartSize = emptinessBlackholeParticles.settings.MinStartSize + 50;
                emptinessBlackholeParticles.settings.MaxStartSize = emptinessBlackholeParticles.settings.MaxStartSize + 50;
                emptinessBlackholeParticles.InitializeSettings(emptinessBlackholeParticles.settings);
                // Emission stops once the suck-smoke system has been cleared at death.
                if (emptinessSuckSmokeParticles != null)
                {
                    for (int i = 0; i < 1; i++)
                    {
                        // One particle per Update, 500 above position, drifting down at 100.
                        emptinessBlackholeParticles.AddParticle(position + Vector3.UnitY * 500, Vector3.UnitY * -100);
                    }
                }
                existTimeTweakEmptiness2 -= (float)gameTime.ElapsedGameTime.TotalSeconds;
            }
            // The world matrix and the animation advance on every Update, whatever the phase,
            // including spawn invincibility.
            updateMatrix();
            if (isAnimatedMesh)
                animationPlayer.UpdateByKeyframe(gameTime.ElapsedGameTime, true, Matrix.Identity);

            // Death happens when the suck-phase countdown reaches zero or below: the cue pauses,
            // three particle systems are removed, the suck-smoke reference is cleared, and the
            // still-registered die-explosion system emits 50 particles 300 units above position
            // alongside the "boom" cue.
            if (existTimeTweakEmptiness2 <= 0)
            {
                suckCue.Pause();
                isDead = true;
                Game.Components.Remove(emptinessSuckSmokeParticles);
                Game.Components.Remove(emptinessBlackholeParticles);
                Game.Components.Remove(emptinessBreakParticles);
                emptinessSuckSmokeParticles = null;
                for (int i = 0; i < 50; i++)
                {
                    emptinessDieExplosionParticle.AddParticle(position + new Vector3(0, 300, 0), Vector3.Zero);
                }
                cue = AudioManager.GetCue("boom");
                cue.Play();
            }
        }

        //trigger the explosion and create the particle effect around it
        //this function also keeps a track of the emptinesses killed by the playes in various ways
        public override void triggerCollision(bool playerHit, bool weakness, int killedByWhat)
        {
            //if the playerHit is false, that means that the emptiness is just supposed to blow open, i.e. transit to the second state.
            if (playerHit)
            {
                // In normal game mode a player hit never counts as a weakness, either for the
                // explosion or for the kill statistics.
                if (Game1.gametype == _GAMETYPE_.GAME_MODE_NORMAL)
                    weakness = false;
                Game1.gamePadVib.setVibration(Game1.controllingPlayer, 0.0f, 0.5f, Game1.pc.chargeAttackVibrationDuration);
                cue = AudioManager.GetCue("Hit");
                cue.Play();
                // Health and reduced max health each drop by a fixed amount from the constants
                // setting, with no clamping done here.
                Game1.pc.currHealth -= collisionDmgEmptiness;
                Game1.pc.reducedMaxHealth -= collisionDmgEmptiness2;
                Game1.comboMgr.HitByEnemy();
                createExplosion(weakness);
            }
            else
            {
                // Without a player hit this only sets breaksOpen, so the suck phase starts on the
                // next Update that is not under spawn invincibility.
                breaksOpen = true;
            }
            // Statistics are updated on both paths, so a break-open without a player hit also
            // counts as a kill.
            killCounterUpdate(killedByWhat, weakness);
        }
        //similar to all other enemies, this function we setup the animation of the mesh.
        public void animationSetup()
        {
            // Only skinned meshes are set up, and their model Tag must hold SkinningData or this
            // throws.
            if (isAnimatedMesh)
            {
                SkinningData skinningData = mesh.Tag as SkinningData;
                if (skinningData == null)
                {
                    throw new InvalidOperationException("This model does not contain a SkinningData tag.");
                }
                animationPlayer = new AnimationPlayer(skinningData);
                // Plays the single "Take 001" clip and splits it into named frame ranges: 1-40
                // bind pose, 41-135 walking, 136-180 idle; walking is selected to start.
                AnimationClip clip = skinningData.AnimationClips["Take 001"];

                animationPlayer.StartClip(clip);
                animationPlayer.actionClips.Add(new actionClip("BindPose", 1, 40));
                animationPlayer.actionClips.Add(new actionClip("Walking", 41, 135));
                animationPlayer.actionClips.Add(new actionClip("Idle", 136, 180));
                animationPlayer.SetActionClip("Walking");
            }
        }
        //this function updates the kill counter both for the level and the global game
        private void killCounterUpdate(int killedByWhat, bool weakness)
        {
            // Every kill raises a counter on the player object and the matching one on
            // Game1.currGameSetting, the object SettingsSerializer writes to storage.
            Game1.pc.numEmptinessKilled++;
            Game1.currGameSetting.numEmptinessKilled++;
            //if the emptiness was attacked by a "weakness" type hit
            if (weakness)
            {
                Game1.pc.numEmptinessKilledByWeakness++;
                Game1.currGameSetting.numEmptinessKilledByWeakness++;
            }
            //togive a more accurate understanding about numbers, we check by what player killed the emptiness, and in what mode.
            switch (killedByWhat)
            {
                // killedByWhat holds an ATTACKED_BY_TYPE value cast to int; each case raises one
                // pair of per-source counters, and any other value changes only the totals above.
                case (int)ATTACKED_BY_TYPE.SWORD:
                    Game1.pc.numEmptinessKilledBySword++;
                    Game1.currGameSetting.numEmptinessKilledBySword++;
                    break;
                case (int)ATTACKED_BY_TYPE.SWORD_SHOT:
                    Game1.pc.numEmptinessKilledBySwordShot++;
                    Game1.currGameSetting.numEmptinessKilledBySwordShot++;
                    break;
                case (int)ATTACKED_BY_TYPE.KAY_ATTACK_MODE:
                    Game1.pc.numEmptinessKilledByKayKnightAttackMode++;
                    Game1.currGameSetting.numEmptinessKilledByKayKnightAttackMode++;
                    break;
                case (int)ATTACKED_BY_TYPE.KAY_ATTACK_MODE_SPECIAL:
                    Game1.pc.numEmptinessKilledByKayKnightAttackModeSpecial++;
                    Game1.currGameSetting.numEmptinessKilledByKayKnightAttackModeSpecial++;
                    break;
                case (int)ATTACKED_BY_TYPE.KAY_DEFENSE_MODE:
                    Game1.pc.numEmptinessKilledByKayKnightDefenseMode++;
                    Game1.currGameSetting.numEmptinessKilledByKayKnightDefenseMode++;
                    break;
                case (int)ATTACKED_BY_TYPE.KAY_DEFENSE_MODE_SPECIAL:
                    Game1.pc.numEmptinessKilledByKayKnightDefenseModeSpecial++;
                    Game1.currGameSetting.numEmptinessKilledByKayKnightDefenseModeSpecial++;
                    break;
                case (int)ATTACKED_BY_TYPE.LANCELOT_ATTACK_MODE:
                    Game1.pc.numEmptinessKilledByLancelotKnightAttackMode++;
                    Game1.currGameSetting.numEmptinessKilledByLancelotKnightAttackMode++;
                    break;
                case (int)ATTACKED_BY_TYPE.LANCELOT_ATTACK_MODE_SPECIAL:
                    Game1.pc.numEmptinessKilledByLancelotKnightAttackModeSpecial++;
                    Game1.currGameSetting.numEmptinessKilledByLancelotKnightAttackModeSpecial++;
                    break;
                case (int)ATTACKED_BY_TYPE.LANCELOT_DEFENSE_MODE:
                    Game1.pc.numEmptinessKilledByLancelotKnightDefenseMode++;
                    Game1.currGameSetting.numEmptinessKilledByLancelotKnightDefenseMode++;
                    break;
                case (int)ATTACKED_BY_TYPE.LANCELOT_DEFENSE_MODE_SPECIAL:
                    Game1.pc.numEmptinessKilledByLancelotKnightDefenseModeSpecial++;
                    Game1.currGameSetting.numEmptinessKilledByLancelotKnightDefenseModeSpecial++;
                    break;
                case (int)ATTACKED_BY_TYPE.MERLIN_ATTACK_MODE:
                    Game1.pc.numEmptinessKilledByMerlinKnightAttackMode++;
                    Game1.currGameSetting.numEmptinessKilledByMerlinKnightAttackMode++;
                    break;
                case (int)ATTACKED_BY_TYPE.MERLIN_ATTACK_MODE_SPECIAL:
                    Game1.pc.numEmptinessKilledByMerlinKnightAttackModeSpecial++;
                    Game1.currGameSetting.numEmptinessKilledByMerlinKnightAttackModeSpecial++;
                    break;
                case (int)ATTACKED_BY_TYPE.MERLIN_DEFENSE_MODE:
                    Game1.pc.numEmptinessKilledByMerlinKnightDefenseMode++;
                    Game1.currGameSetting.numEmptinessKilledByMerlinKnightDefenseMode++;
                    break;
                case (int)ATTACKED_BY_TYPE.MERLIN_DEFENSE_MODE_SPECIAL:
                    Game1.pc.numEmptinessKilledByMerlinKnightDefenseModeSpecial++;
                    Game1.currGameSetting.numEmptinessKilledByMerlinKnightDefenseModeSpecial++;
                    break;
                case (int)ATTACKED_BY_TYPE.GUINEVERE_ATTACK_MODE:
                    Game1.pc.numEmptinessKilledByGuinevereKnightAttackMode++;
                    Game1.currGameSetting.numEmptinessKilledByGuinevereKnightAttackMode++;
                    break;
                case (int)ATTACKED_BY_TYPE.GUINEVERE_ATTACK_MODE_SPECIAL:
                    Game1.pc.numEmptinessKilledByGuinevereKnightAttackModeSpecial++;
                    Game1.currGameSetting.numEmptinessKilledByGuinevereKnightAttackModeSpecial++;
                    break;
                case (int)ATTACKED_BY_TYPE.GUINEVERE_DEFENSE_MODE:
                    Game1.pc.numEmptinessKilledByGuinevereKnightDefenseMode++;
                    Game1.currGameSetting.numEmptinessKilledByGuinevereKnightDefenseMode++;
                    break;
                case (int)ATTACKED_BY_TYPE.GUINEVERE_DEFENSE_MODE_SPECIAL:
                    Game1.pc.numEmptinessKilledByGuinevereKnightDefenseModeSpecial++;
                    Game1.currGameSetting.numEmptinessKilledByGuinevereKnightDefenseModeSpecial++;
                    break;
                default:
                    break;
            }
        }
    }
}
