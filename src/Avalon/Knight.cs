/*
 * Holds one selectable knight for the object driven through Game1.pc: its defence and attack
 * models, one animation player for each mode, three particle systems, and the timers behind turret
 * firing and overheat, teleport dash lag and the flame bomb cycle. The constructor runs initialise
 * and only then assigns the mesh names. LoadContent must run before the animationSetup methods,
 * which read the loaded models' tags, and before Draw. Update reads Game1.pc.currKnight,
 * inAttackMode and usingSpecial each frame to advance the timers and trigger sounds, particles and
 * projectiles. Draw uses the same flags to choose a mesh, a scale and a render path. Turret
 * overheat state is always reached through the TURRET slot of Game1.pc.knights, so every active
 * instance advances it.
 */
#region Using Statements
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using SkinnedModel;
#endregion

namespace Avalon
{
    /// <summary>
    /// This is a game component that implements IUpdateable.
    /// </summary>
    public class Knight : GameObjectBase
    {
        public float transAmt = 100.0f;

        /// <summary>
        /// Content asset names that LoadContent loads into mesh and attackMesh. initialise sets
        /// both to empty strings, so they must be assigned after initialise and before LoadContent.
        /// </summary>
        public string defMeshName;
        public string attMeshName;

        /// <summary>
        /// Identifies which knight this instance is. Update runs the turret animation and flame
        /// bomb logic only when this matches Game1.pc.currKnight, and
        /// updateCurrentSpecialLastingTime chooses its duration by it.
        /// </summary>
        public KNIGHT selfId;
        /// <summary>
        /// Draw copies this value (attack mode) or kayRotationDefInit (defence mode) into
        /// kayRotation on every frame. kayRotation is then used as the X-axis rotation for that
        /// draw only.
        /// </summary>
        public float kayRotationAttInit;

        public float kayRotationDefInit = 0.2f;
        public float kayRotation;
        public bool active;
        public bool unlocked;

        /// <summary>
        /// Drawn in place of mesh whenever Game1.pc.inAttackMode is set.
        /// </summary>
        public Model attackMesh;
        /// <summary>
        /// One player for each mode, built by the animationSetup methods.
        /// swapAnimationBetweenAttackAndDefence points the inherited animationPlayer at one of
        /// them.
        /// </summary>
        private AnimationPlayer attackAnimationPlayer;
        private AnimationPlayer defenceAnimationPlayer;

        //attack state of Kay
        public float kayAttackModelScale;

        //data for turret
        public bool turretReadyToShoot;
        /// <summary>
        /// Milliseconds gathered since the last shot. Once it reaches turretShootingFrequency,
        /// Update clears it and sets turretReadyToShoot again.
        /// </summary>
        public int turretCurrentShootingTimer;
        /// <summary>
        /// The firing interval currently in force, in milliseconds. initialise, the end of a
        /// special and taskTodoAfterChangingKnight switch it between the normal values below.
        /// </summary>
        public int turretShootingFrequency;

        /// <summary>
        /// Firing intervals in milliseconds, copied from the settings in initialise: a normal and a
        /// special interval for each mode.
        /// </summary>
        public int turretNormalShootingFrequencyAttackMode;
        public int turretSpecialShootingFrequencyAttackMode;
        public int turretNormalShootingFrequencyDefenceMode;
        public int turretSpecialShootingFrequencyDefenceMode;

        /// <summary>
        /// Overheat durations in milliseconds, loaded from the settings. Note that Update compares
        /// turretOverheatTimer with the setting directly, not with this copy.
        /// </summary>
        public int turretOverheatLastingTimeInmsecond;
        public int turretTriggerOverheatTimeInmsecond;

        /// <summary>
        /// While set, Update adds elapsed milliseconds to turretOverheatTimer. Both are cleared
        /// once that timer reaches the lasting time, or on any frame with a special active.
        /// </summary>
        public bool turretIsOverheating;
        public int turretPreviousBulletTime;
        /// <summary>
        /// Continuous firing time. It decays while the turret is ready or while another knight is
        /// current, and it never drops below 0.
        /// </summary>
        public int turretTotalContinuousBulletTime;

        public int turretOverheatTimer;
        /// <summary>
        /// Projectile spawn offset multiplier. Example: if position minus Game1.pc.position is
        /// (0,0,100), the bullet spawns at position plus (0,0,130).
        /// </summary>
        public float turretBulletPositionFactor = 1.3f;

        public TurretOverheatLayer turretOverheatLayer;
        public Model turretAttackBottom;

        public Vector3 turretPrevShootDir;

        //data for Telport
        public int teleportSpeedCuttingAuraCurrent;
        /// <summary>
        /// Teleport aura values from the settings. The current value starts at the normal value and
        /// returns to it when a special expires.
        /// </summary>
        public int teleportSpeedCuttingAuraNormal;
        public int teleportSpeedCuttingAuraSpecial;

        /// <summary>
        /// When dashing is disabled, Update adds elapsed milliseconds to teleportDefenceLagTimer
        /// until it reaches the lag time, then enables dashing again. taskTodoBeforeChangingKnight
        /// zeroes the timer and disables dashing.
        /// </summary>
        public bool teleportDefenceAbleToDash;
        public float teleportDefenceLagTimer;
        public int teleportDefenceLagTimeBeforeNextDash;


        //data for flame
        public int timeToExplode;
        /// <summary>
        /// timeToExplode counts down in milliseconds over a cycle of FlameBombTimeToExplode plus
        /// FlameBombTimeCharge. explode is true while the countdown sits below
        /// FlameBombTimeToExplode.
        /// </summary>
        public bool explode;
        /// <summary>
        /// tickCue is replaced by a new "timer" cue each time tickTimer reaches 1000 ms. flameCue
        /// is paused or stopped here but is never created in this class. timeCue holds the
        /// TimeField sound started for teleport attack mode.
        /// </summary>
        public Cue tickCue;
        public Cue flameCue;
        public Cue timeCue;
        public int tickTimer;
        /// <summary>
        /// Seconds left in the current special. Update subtracts elapsed seconds and refills it
        /// from updateCurrentSpecialLastingTime when it runs out or when the knight changes.
        /// </summary>
        public float existTime;
        /// <summary>
        /// Set when Update finds the main game inactive, and cleared on the next active frame.
        /// </summary>
        private bool soundNeedResume;
        private Cue cue;
        /// <summary>
        /// Field initializers run before the constructor body, so Game1.currGameConstantsSetting
        /// must already be set when any Knight is created.
        /// </summary>
        public int timeToLengthenWhip = Game1.currGameConstantsSetting.FlameWhipTime;
        public Vector3 dir = new Vector3(0, 0, 0);
        public Vector3 prevDir = new Vector3(0, 0, 0);
        /// <summary>
        /// Allows the boom to play only once per explosion phase. A tick in the next charge phase,
        /// a special in attack mode, or a knight change sets it again.
        /// </summary>
        public bool playBoom = true;
        /// <summary>
        /// Draw recomputes this every frame from the mode and, for the flame knight, from the bomb
        /// countdown.
        /// </summary>
        public float scaleModel = 1.0f;

        //particles
        private ParticleSystem merlinTimeFieldParticle;
        private ParticleSystem guinevereAttackModeExplosionParticle;
        private ParticleSystem turretOverheatSmokeParticles;

        /// <summary>
        /// Leaves both mesh names as initialise set them. They must be assigned before LoadContent
        /// is called.
        /// </summary>
        public Knight(Game game)
            : base(game)
        {
            initialise();
        }

        /// <summary>
        /// initialise must come first because it clears defMeshName and attMeshName; assigning the
        /// names before the call would lose them.
        /// </summary>
        public Knight(Game game, string dMeshName, string aMeshName, KNIGHT id)
            : base(game)
        {
            initialise();
            this.defMeshName = dMeshName;
            this.attMeshName = aMeshName;
            this.selfId = id;
        }

        /// <summary>
        /// Resets position, scale, flags and all timers to their starting values and loads the
        /// tuning values from Game1.currGameConstantsSetting. It also needs Game1.pc to exist,
        /// because updateCurrentSpecialLastingTime reads its inAttackMode.
        /// </summary>
        public override void initialise()
        {
            defMeshName = "";
            attMeshName = "";
            // A uniform scale of 10. updateMatrix folds it into scAndTrans, which the BasicEffect
            // draw path uses.
            scale = Matrix.CreateScale(10.0f, 10.0f, 10.0f);
            position = PlayerChar.FRONT;
            active = false;
            unlocked = true;
            kayAttackModelScale = Game1.currGameConstantsSetting.KayAttackModelScale;


            // Particle systems are created only the first time, so re-running initialise does not
            // build new systems.
            if (merlinTimeFieldParticle == null)
            {
                merlinTimeFieldParticle = new MerlinTimeFieldParticle(this.Game, this.Game.Content);
                merlinTimeFieldParticle.toDraw = true;
                merlinTimeFieldParticle.Initialize();
            }


            if (guinevereAttackModeExplosionParticle == null)
            {
                guinevereAttackModeExplosionParticle = new ExplosionParticleSystem(this.Game, this.Game.Content);
                guinevereAttackModeExplosionParticle.Initialize();
                guinevereAttackModeExplosionParticle.toDraw = true;
            }

            if (turretOverheatSmokeParticles == null)
            {
                turretOverheatSmokeParticles = new TurretOverheatSmokeParticles(this.Game, this.Game.Content);
                turretOverheatSmokeParticles.Initialize();
                turretOverheatSmokeParticles.toDraw = true;
            }

            //for Sir Lancelot
            turretCurrentShootingTimer = 0;
            turretNormalShootingFrequencyAttackMode = Game1.currGameConstantsSetting.TurretShootingRateNormalInmsecondInAttackMode;
            turretSpecialShootingFrequencyAttackMode = Game1.currGameConstantsSetting.TurretShootingRateSpecialInmsecondInAttackMode;
            turretNormalShootingFrequencyDefenceMode = Game1.currGameConstantsSetting.TurretShootingRateNormalInmsecondInDefenceMode;
            turretSpecialShootingFrequencyDefenceMode = Game1.currGameConstantsSetting.TurretShootingRateSpecialInmsecondInDefenceMode;
            turretOverheatLastingTimeInmsecond = Game1.currGameConstantsSetting.TurretOverheatLastingTimeInmsecond;
            turretTriggerOverheatTimeInmsecond = Game1.currGameConstantsSetting.TurretTriggerOverheatTimeInmsecond;
            turretIsOverheating = false;
            turretOverheatTimer = 0;
            turretReadyToShoot = true;
            turretPreviousBulletTime = 0;
            turretTotalContinuousBulletTime = 0;
            // The turret starts at the normal defence-mode interval.
            turretShootingFrequency = turretNormalShootingFrequencyDefenceMode;
            // Unlike the particle systems, the overheat layer is built and loaded again on every
            // call to initialise.
            turretOverheatLayer = new TurretOverheatLayer(this.Game, "models\\knights\\TurretAttack\\Lancelot_Attack_Top_01_overheat", "TurretOverheatLayer");
            turretOverheatLayer.LoadContent();
            turretAttackBottom = this.Game.Content.Load<Model>("models\\knights\\TurretAttack\\Lancelot_Attack_Bottom_01");
            turretPrevShootDir = Vector3.Zero;

            //for merlin
            teleportSpeedCuttingAuraNormal = Game1.currGameConstantsSetting.TeleportAttackSpeedCutAuraNormal;
            teleportSpeedCuttingAuraSpecial = Game1.currGameConstantsSetting.TeleportAttackSpeedCutAuraSpecial;
            teleportSpeedCuttingAuraCurrent = teleportSpeedCuttingAuraNormal;
            teleportDefenceAbleToDash = true;
            teleportDefenceLagTimer = 0.0f;
            teleportDefenceLagTimeBeforeNextDash = Game1.currGameConstantsSetting.TeleportDefenceLagTimeBeforeNextDash;

            // The duration depends on Game1.pc.inAttackMode and on selfId as they stand at this
            // moment.
            existTime = updateCurrentSpecialLastingTime();

            explode = false;
            playBoom = true;
            scaleModel = 1.0f;

            soundNeedResume = false;
            // Rebuilds scAndTrans so it matches the scale and position just reset.
            updateMatrix();
        }

        /// <summary>
        /// Loads both models by name and registers the particle systems with Game.Components so the
        /// game updates and draws them. The animationSetup methods read mesh.Tag and
        /// attackMesh.Tag, so this must run first.
        /// </summary>
        public void LoadContent()
        {
            mesh = this.Game.Content.Load<Model>(defMeshName);
            attackMesh = this.Game.Content.Load<Model>(attMeshName);
            (Game.Components).Add(merlinTimeFieldParticle);
            (Game.Components).Add(guinevereAttackModeExplosionParticle);
            (Game.Components).Add(turretOverheatSmokeParticles);
        }

        /// <summary>
        /// With XNA's row-vector matrices, this order scales first, then rotates about Y by
        /// orientAngle, then moves to position. Update calls it every active frame.
        /// </summary>
        public void updateMatrix()
        {
            scAndTrans = scale * Matrix.CreateRotationY(orientAngle) * Matrix.CreateTranslation(position);
        }


        /// <summary>
        /// Draws nothing when the knight is inactive, or when DEFENCE is current in attack mode
        /// with a special active. Otherwise it aims the relevant particle systems at the camera,
        /// picks the mesh and scale, and renders with either BasicEffect or SkinnedEffect depending
        /// on isAnimatedMesh.
        /// </summary>
        public override void Draw(GameTime gameTime, Matrix camWorld)
        {
            if (!active)
                return;

            if (Game1.pc.currKnight == KNIGHT.DEFENCE 
                && Game1.pc.inAttackMode 
                && Game1.pc.usingSpecial)
            {
                return;    
           }

            // Alpha blending is set on the shared device here, before any of the meshes below are
            // drawn.
            Game1.device.BlendState = BlendState.AlphaBlend;

            // Each particle system gets the camera only in the same state in which Update adds
            // particles to it.
            if (Game1.pc.usingSpecial && Game1.pc.inAttackMode && Game1.pc.currKnight == KNIGHT.TELEPORT)
            {
                this.merlinTimeFieldParticle.SetCamera(Game1.cam.view, Game1.cam.proj);
            }

            if (Game1.pc.inAttackMode && Game1.pc.currKnight == KNIGHT.FLAME && !Game1.pc.usingSpecial)
            {
                this.guinevereAttackModeExplosionParticle.SetCamera(Game1.cam.view, Game1.cam.proj);
            }

            if (Game1.pc.currKnight == KNIGHT.TURRET && turretIsOverheating)
            {
                turretOverheatSmokeParticles.SetCamera(Game1.cam.view, Game1.cam.proj);
            }

            Model selfMesh = null;

            // In attack mode the attack mesh uses the configured attack scale; in defence mode the
            // default mesh uses a fixed scale of 1.5.
            if (Game1.pc.inAttackMode)
            {
                selfMesh = attackMesh;
                scaleModel = kayAttackModelScale;
            }
            else
            {
                 selfMesh = mesh;
                 scaleModel = 1.5f;
            }

            // When the flame knight is current, the scale grows in five integer steps across the
            // bomb cycle. Example with ToExplode 3000 and Charge 2000 (cycle 5000): timeToExplode
            // 5000 gives step 0 and scale 1.5, 2000 gives 0.6 of the cycle, step 3 and scale 2.1,
            // and 0 gives step 5 and scale 2.5.
            if (Game1.pc.currKnight == KNIGHT.FLAME)
            {
                int bombCycleTime = Game1.currGameConstantsSetting.FlameBombTimeToExplode 
                    + Game1.currGameConstantsSetting.FlameBombTimeCharge;
                double cycleElapsed = 1 -  (double)timeToExplode / bombCycleTime;
                int growthStep = (int)(5.0 * cycleElapsed);
                this.scaleModel = 1.5f +  0.2f * growthStep;
                
            }


            if (unlocked)
            {
                // Absolute bone transforms are copied from the mesh that is about to be drawn. The
                // turret base later reuses this array name for its own model.
                Matrix[] xforms = new Matrix[selfMesh.Bones.Count];
                selfMesh.CopyAbsoluteBoneTransformsTo(xforms);

                if (!Game1.pc.inAttackMode)
                    kayRotation = kayRotationDefInit;
                else
                    kayRotation = kayRotationAttInit;

                // The cast below throws if the model's effects are not BasicEffect.
                if (!isAnimatedMesh)
                {
                    // the reflect and absorb lights' times as this frame starts: they run on once a frame, not once an effect
                    float reflectTime = Game1.pc.reflectBulletCurrTime, absorbTime = Game1.pc.absorbBulletCurrTime;
                    foreach (ModelMesh mesh in selfMesh.Meshes)
                    {
                        foreach (Effect effect in mesh.Effects)
                        {
                            BasicEffect beffect = (BasicEffect)effect;
                            beffect.EnableDefaultLighting();
                            beffect.PreferPerPixelLighting = true;

                            beffect.World = xforms[mesh.ParentBone.Index]
                                * Matrix.CreateRotationX(kayRotation)
                                * scAndTrans;
                            beffect.View = Game1.cam.view;
                            beffect.Projection = Game1.cam.proj;

                            // Reflect takes precedence over absorb. The cue checks read the live
                            // field, so only the first effect drawn in the frame that a light
                            // starts plays the sound. Example: with 16 ms elapsed, the first
                            // effect moves the field from 0 to 0.016, and later effects see a
                            // nonzero value and skip the cue.
                            if (reflectTime < Game1.pc.reflectBulletEffectTime)
                            {
                                if (Game1.pc.reflectBulletCurrTime == 0.0f)     // the reflect has just begun
                                {
                                    cue = AudioManager.GetCue("ReflectBullet");
                                    cue.Play();
                                }

                                // ElapsedGameTime.Milliseconds is the integer millisecond part, so
                                // the times are kept in seconds. Every effect writes the same
                                // start-of-frame value plus the elapsed time.
                                Game1.pc.reflectBulletCurrTime = reflectTime + gameTime.ElapsedGameTime.Milliseconds / 1000.0f;
                                beffect.EmissiveColor = new Vector3(0.5f, 0.5f, 0.0f);
                            }
                            else if (absorbTime < Game1.pc.absorbBulletEffectTime)
                            {
                                if (Game1.pc.absorbBulletCurrTime == 0.0f)      // the absorb has just begun
                                {
                                    cue = AudioManager.GetCue("AbsorbBullet");
                                    cue.Play();
                                }

                                Game1.pc.absorbBulletCurrTime = absorbTime + gameTime.ElapsedGameTime.Milliseconds / 1000.0f;
                                beffect.EmissiveColor = new Vector3(0.0f, 0.4f, 0.0f);
                            }
                            else
                            {
                                // Effect settings stay on the model between frames, so the
                                // emissive colour has to be cleared here or the last tint would
                                // remain.
                                beffect.EmissiveColor = Vector3.Zero;
                            }
                        }
                        // Each mesh is drawn only after all of its effects have been set up.
                        mesh.Draw();
                    }
                }
                else
                {
                    // The skinned path builds the full world transform into every bone matrix,
                    // because the SkinnedEffect World property is not set below.
                    Matrix[] bones = animationPlayer.GetSkinTransforms();
                    Matrix[] newBones = new Matrix[bones.Length];

                    for (int i = 0; i < bones.Length; i++)
                    {
                        if (!Game1.pc.inAttackMode)
                        {
                            // In defence mode the knight is drawn pushed away from
                            // Game1.pc.position by its own offset, halved for DEFENCE. Example:
                            // with Game1.pc.position at the origin and position at (100,0,0), the
                            // translation is (150,0,0) for DEFENCE and (200,0,0) otherwise. The Y
                            // offset is never scaled.
                            Vector3 offsetFromPlayer = Vector3.Zero;
                            offsetFromPlayer =  position - Game1.pc.position;
                            if (Game1.pc.currKnight == KNIGHT.DEFENCE)
                            {
                                offsetFromPlayer.X = offsetFromPlayer.X * 0.5f;
                                offsetFromPlayer.Z = offsetFromPlayer.Z * 0.5f;
                            }
                            else
                            {
                                offsetFromPlayer.X = offsetFromPlayer.X * 1.0f;
                                offsetFromPlayer.Z = offsetFromPlayer.Z * 1.0f;
                            }

                            // No X rotation is applied in defence mode. The scale is applied after
                            // the Y rotation and before the translation, so the translation itself
                            // is not scaled.
                            newBones[i] = bones[i] 
                            * Matrix.CreateRotationY(orientAngle)
                                * Matrix.CreateScale(scaleModel)
                                * Matrix.CreateTranslation(position + offsetFromPlayer);
                        }
                        else if (Game1.pc.currKnight == KNIGHT.TELEPORT
                            && Game1.pc.inAttackMode)
                        {
                            // The TELEPORT attack model gets the same transform as the other
                            // attack models, lifted by 500 on Y.
                            newBones[i] = bones[i]
                             * Matrix.CreateRotationX(kayRotation)
                                * Matrix.CreateRotationY(orientAngle)
                                * Matrix.CreateScale(scaleModel)
                                * Matrix.CreateTranslation(position
                                    + new Vector3(0, 500, 0));
                        }
                        else
                        {
                            newBones[i] = bones[i]
                             * Matrix.CreateRotationX(kayRotation)
                                * Matrix.CreateRotationY(orientAngle)
                                * Matrix.CreateScale(scaleModel)
                                * Matrix.CreateTranslation(position);
                        }
                    }
                    foreach (ModelMesh mesh in selfMesh.Meshes)
                    {
                        // The cast assumes every effect on a skinned mesh is a SkinnedEffect; any
                        // other effect type throws here.
                        foreach (Effect effect in mesh.Effects)              
                        {
                            ((SkinnedEffect)effect).SetBoneTransforms(newBones);
                            ((SkinnedEffect)effect).View = Game1.cam.view;
                            ((SkinnedEffect)effect).Projection = Game1.cam.proj;
                        }
                        mesh.Draw();
                    }


                    //draw the new skin for sir Lancelot
                    if (Game1.pc.inAttackMode && Game1.pc.currKnight == KNIGHT.TURRET)
                    {
                        xforms = new Matrix[turretAttackBottom.Bones.Count];
                        turretAttackBottom.CopyAbsoluteBoneTransformsTo(xforms);
                        foreach (ModelMesh mesh in turretAttackBottom.Meshes)
                        {
                            foreach (Effect effect in mesh.Effects)
                            {
                                BasicEffect beffect = (BasicEffect)effect;
                                beffect.EnableDefaultLighting();
                                beffect.PreferPerPixelLighting = true;

                                beffect.World = xforms[mesh.ParentBone.Index]
                                    * Matrix.CreateRotationX(-1.57f)
                                    * Matrix.CreateScale(1000)
                                    * Matrix.CreateTranslation(position + new Vector3(0.0f, 150.0f, 0.0f));
                                beffect.View = Game1.cam.view;
                                beffect.Projection = Game1.cam.proj;
                            }

                            mesh.Draw();
                        }
                    }

                }
            }

        }//end of draw

        /// <summary>
        /// When inactive or paused, it pauses the sounds and returns early. Otherwise it refreshes
        /// the matrix and advances the animation, then runs the special countdown, teleport dash
        /// lag, turret firing and overheat, flame bomb cycle and particle emission, in that order,
        /// before the base update.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            if (!active || !Game1.mainGameActive)
            {
                // tickCue is paused only if it has not stopped, while flameCue is paused whenever
                // it exists.
                if (tickCue != null && !tickCue.IsStopped)
                {
                    tickCue.Pause();
                }
                if (flameCue != null)
                {
                    flameCue.Pause();
                }
                // The flag records a pause of the whole game, not the case where only this knight
                // is inactive.
                if (!Game1.mainGameActive)
                {
                    soundNeedResume = true;
                }
                return;
            }
            else
            {
                if (soundNeedResume)
                {
                    soundNeedResume = false;
                }
            }
            this.updateMatrix();

            // Clip choice for the current turret: attack mode gives BindPose when ready and Attack
            // when cooling down, and defence mode gives Idle when ready and Shooting when cooling
            // down. The current player must hold these names, which depends on
            // swapAnimationBetweenAttackAndDefence having been called for the current mode.
            if (Game1.pc.currKnight == KNIGHT.TURRET && selfId == KNIGHT.TURRET)
            {
                String actionToDo = "";
                if (Game1.pc.inAttackMode)
                {
                    if (this.turretReadyToShoot)
                        actionToDo = "BindPose";
                    else
                        actionToDo = "Attack";
                }
                else
                {
                    if (this.turretReadyToShoot)
                        actionToDo = "Idle";
                    else
                        actionToDo = "Shooting";
                }
                // Names are compared first so SetActionClip is called only when the wanted clip
                // changes. The overheat layer follows only in attack mode.
                if (this.animationPlayer.currentActionClip.identifier != actionToDo)
                {
                    this.animationPlayer.SetActionClip(actionToDo);

                    if (Game1.pc.inAttackMode)
                    {
                        this.turretOverheatLayer.animationPlayer.SetActionClip(actionToDo);
                    }
                }
            }

            if (isAnimatedMesh)
                animationPlayer.UpdateByKeyframe(gameTime.ElapsedGameTime, true, Matrix.Identity);

            // While a teleport special runs in attack mode, two particles are added each frame at
            // random points on a circle, offset by (0,2500,1800).
            if (Game1.pc.usingSpecial && Game1.pc.currKnight == KNIGHT.TELEPORT && Game1.pc.inAttackMode)
            {
                for (int i = 0; i < 2; i++)
                {
                    merlinTimeFieldParticle.AddParticle(Game1.pc.RandomPointOnCircle(0, true)  + new Vector3(0, 2500, 1800), Vector3.Zero);
                }
            }

            //update existenTime for special
            if (Game1.pc.usingSpecial
                    && Game1.pc.currKnight != KNIGHT.DEFENCE)
            {
                existTime -= (float)(gameTime.ElapsedGameTime.TotalSeconds);
                if (existTime <= 0.0f)
                {
                    Game1.pc.usingSpecial = false;
                    existTime = updateCurrentSpecialLastingTime();
                    if (Game1.pc.currKnight == KNIGHT.TURRET)
                    {
                        if (Game1.pc.inAttackMode)
                        {
                            Game1.pc.knights[(int)KNIGHT.TURRET].turretShootingFrequency = this.turretNormalShootingFrequencyAttackMode;
                        }
                        else
                        {
                            Game1.pc.knights[(int)KNIGHT.TURRET].turretShootingFrequency = this.turretNormalShootingFrequencyDefenceMode;
                        }
                    }
                    else if (Game1.pc.currKnight == KNIGHT.TELEPORT)
                    {
                        Game1.pc.knights[(int)KNIGHT.TELEPORT].teleportSpeedCuttingAuraCurrent = this.teleportSpeedCuttingAuraNormal;
                        foreach (Enemy enemy in EnemyManager.enemyList)
                        {
                            enemy.transAmt = enemy.transAmtFull;
                        }
                        Game1.pc.usingShadowPosition = false;
                    }
                }
            }
            //dealing with dash lag at Defence
            if (Game1.pc.currKnight == KNIGHT.TELEPORT)
            {
                if (!this.teleportDefenceAbleToDash)
                {
                    this.teleportDefenceLagTimer += (float)gameTime.ElapsedGameTime.Milliseconds;
                    if (this.teleportDefenceLagTimer >= this.teleportDefenceLagTimeBeforeNextDash)
                    {
                        this.teleportDefenceAbleToDash = true;
                    }
                }
            }

            // Outside teleport attack mode, every enemy's transAmt is set back to full on every
            // frame.
            if (Game1.pc.currKnight != KNIGHT.TELEPORT || !Game1.pc.inAttackMode)
            {
                foreach (Enemy enemy in EnemyManager.enemyList)
                {
                    enemy.transAmt = enemy.transAmtFull;
                }
            }

            #region turret
            //data for Sir Lancelot
            if (Game1.pc.currKnight == KNIGHT.TURRET)
            {
                // The firing timer runs only while cooling down. While ready, continuous fire time
                // decays by elapsed ms times TurretOverheatDroppingRate. Example: 16 ms at a rate
                // of 0.5 removes 8, and the value is floored at 0.
                if (!turretReadyToShoot)
                {
                    turretCurrentShootingTimer += gameTime.ElapsedGameTime.Milliseconds;
                }
                else
                {
                    //decay the overheat rate
                    turretTotalContinuousBulletTime -= (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.currGameConstantsSetting.TurretOverheatDroppingRate);
                    if (turretTotalContinuousBulletTime < 0)
                    {
                        turretTotalContinuousBulletTime = 0;
                    }
                }

                // Example: with an interval of 200 and 16 ms frames, the timer reaches 208 on the
                // 13th frame. It then resets to 0, so the extra 8 ms is dropped.
                if (turretCurrentShootingTimer >= turretShootingFrequency)
                {
                    turretCurrentShootingTimer = 0;
                    turretReadyToShoot = true;
                }


                if (this.turretReadyToShoot)
                {
                    // The turret fires on its own only during a defence-mode special. It shoots
                    // along the direction from Game1.pc.position to this knight and spawns the
                    // bullet past the knight, as set by turretBulletPositionFactor.
                    if (Game1.pc.usingSpecial && !Game1.pc.inAttackMode)
                    {
                        cue = AudioManager.GetCue("Bullet");
                        cue.Play();
                        Vector3 shootDir = this.position - Game1.pc.position;
                        shootDir.Normalize();

                        //set the shooting position out front, but near to Kay
                        Vector3 properShootPos = this.position + ((this.position - Game1.pc.position) * this.turretBulletPositionFactor);

                        Game1.shotProjMgr.addOneProjectileWithSpeedAndObject(properShootPos,
                            shootDir,
                            "models\\projectile\\Lancelot_Projectile_2",
                            this.orientAngle,
                            true,
                            Game1.currGameConstantsSetting.TurretProjectileSpeed,
                            GAME_OBJECT.TURRET_PROJECTILE,
                            true);
                        // Clearing the flag starts the next firing interval.
                        this.turretReadyToShoot = false;
                    }
                }

                //update the overheat layer animation
                if (Game1.pc.inAttackMode)
                    this.turretOverheatLayer.Update(gameTime);
            }//end of Lacelot Data
            else
            {
                //decay the overheat rate
                Game1.pc.knights[(int)KNIGHT.TURRET].turretTotalContinuousBulletTime -= (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.currGameConstantsSetting.TurretOverheatDroppingRate);
                if (Game1.pc.knights[(int)KNIGHT.TURRET].turretTotalContinuousBulletTime < 0)
                {
                    Game1.pc.knights[(int)KNIGHT.TURRET].turretTotalContinuousBulletTime = 0;
                }
            }

            //overheat hadding handle
            if (Game1.pc.knights[(int)KNIGHT.TURRET].turretIsOverheating)
            {
                Game1.pc.knights[(int)KNIGHT.TURRET].turretOverheatTimer += gameTime.ElapsedGameTime.Milliseconds;
            }

            if (Game1.pc.knights[(int)KNIGHT.TURRET].turretOverheatTimer >= Game1.currGameConstantsSetting.TurretOverheatLastingTimeInmsecond
                || Game1.pc.usingSpecial)
            {
                Game1.pc.knights[(int)KNIGHT.TURRET].turretOverheatTimer = 0;
                Game1.pc.knights[(int)KNIGHT.TURRET].turretIsOverheating = false;
                Game1.pc.knights[(int)KNIGHT.TURRET].turretPreviousBulletTime = 0;
                Game1.pc.knights[(int)KNIGHT.TURRET].turretTotalContinuousBulletTime = 0;
            }
            #endregion

            #region flame
            // The bomb cycle runs only on the flame instance itself, while it is active and
            // current.
            if (Game1.pc.currKnight == KNIGHT.FLAME && active && selfId == KNIGHT.FLAME)
            {
                if (!Game1.pc.inAttackMode)
                {

                    //for Guinevere
                   
                    if (!Game1.pc.usingSpecial)
                    {
                        // The countdown starts at ToExplode plus Charge. From there down to
                        // ToExplode is the charge phase, below ToExplode is the explosion phase,
                        // and below 0 the cycle restarts. timeToExplode is not set in initialise,
                        // so it starts at 0. The first frame therefore takes it below 0, and the
                        // reset fills it.
                        this.timeToExplode -= gameTime.ElapsedGameTime.Milliseconds;
                        this.tickTimer += gameTime.ElapsedGameTime.Milliseconds;
                        
                        // In defence mode, restarting the cycle also returns the animation to
                        // BindPose.
                        if (this.timeToExplode < 0)
                        {
                            this.animationPlayer.SetActionClip("BindPose");
                            this.explode = false;
                            this.timeToExplode = Game1.currGameConstantsSetting.FlameBombTimeToExplode + Game1.currGameConstantsSetting.FlameBombTimeCharge;
                        }

                        else if (timeToExplode < Game1.currGameConstantsSetting.FlameBombTimeToExplode)
                        {
                            this.explode = true;
                            this.tickTimer = 0;
                            this.tickCue.Pause();

                            if (playBoom)
                            {
                                this.animationPlayer.SetActionClip("Finish Attack Transition");
                                PlayerChar.fWave.releaseWave();
                                cue = AudioManager.GetCue("boom");
                                cue.Play();
                                if (flameCue != null)
                                    flameCue.Stop(AudioStopOptions.Immediate);
                                this.playBoom = false;
                            }
                        }
                        
                        // A new timer cue starts every 1000 ms of the charge phase, and the next
                        // boom is allowed again. If the charge phase lasts under 1000 ms, no tick
                        // happens, and playBoom stays clear until something else sets it.
                        if (this.tickTimer >= 1000)
                        {
                            {
                                this.tickCue = AudioManager.GetCue("timer");
                                this.tickCue.Play();
                                this.tickTimer = 0;
                                this.playBoom = true;
                            }
                        }
                    }

                }
                else //in attack mode
                {
                    
                    // Attack mode runs the same cycle, but the boom adds five explosion particles
                    // 800 above the knight instead of changing the animation or releasing the
                    // wave.
                    if (!Game1.pc.usingSpecial)
                    {
        
                            this.timeToExplode -= gameTime.ElapsedGameTime.Milliseconds;
                            this.tickTimer += gameTime.ElapsedGameTime.Milliseconds;

                        if (this.timeToExplode < 0)
                        {
                            this.explode = false;
                            this.timeToExplode = Game1.currGameConstantsSetting.FlameBombTimeToExplode + Game1.currGameConstantsSetting.FlameBombTimeCharge;
                        }

                        else if (timeToExplode < Game1.currGameConstantsSetting.FlameBombTimeToExplode)
                        {
                            this.explode = true;
                            this.tickTimer = 0;
                            this.tickCue.Pause();

                            if (playBoom)
                            {
                                cue = AudioManager.GetCue("boom");
                                cue.Play();
                                this.playBoom = false;

                                for (int i = 0; i < 5; i++)
                                {
                                    this.guinevereAttackModeExplosionParticle.AddParticle(position + Vector3.UnitY * 800, Vector3.Zero);
                                }
                            }
                        }
                        
                        if (this.tickTimer >= 1000)
                        {
                            {
                                this.tickTimer = 0;
                                this.tickCue = AudioManager.GetCue("timer");
                                this.tickCue.Play();
                                this.playBoom = true;
                            }
                        }
                    }
                    else
                    {
                        // During a special the tick is paused and the countdown set to 0, so the
                        // first frame after the special restarts a full cycle. This happens only
                        // once tickCue exists.
                        if (this.tickCue != null)
                        {
                            this.tickCue.Pause();
                            this.playBoom = true;
                            this.timeToExplode = 0;
                        }
                    }
                }
             }//end of if
            #endregion

            //the overheat smoke handle
            if (turretIsOverheating && Game1.pc.currKnight == KNIGHT.TURRET && Game1.pc.inAttackMode)
            {
                for (int i = 0; i < 1; i++)
                {
                    this.turretOverheatSmokeParticles.AddParticle(position + Vector3.UnitY * 1000,
                     Vector3.UnitY * 2000);
                }
            }
            base.Update(gameTime);
        }


        /// <summary>
        /// Builds both animation players from the SkinningData tags on mesh and attackMesh, and
        /// throws if either tag is missing. Each action clip is a frame range of the "Take 001"
        /// clip. The defence player holds Idle (frames 1 to 19). The attack player holds BindPose
        /// (1 to 97), Init (98 to 203) and Attack (204 to 435) and starts on Attack. It does
        /// nothing unless isAnimatedMesh is set.
        /// </summary>
        public void animationSetupKay()
        {
            if (isAnimatedMesh)
            {
                // Look up our custom skinning information.
                SkinningData skinningData = mesh.Tag as SkinningData;

                if (skinningData == null)
                    throw new InvalidOperationException
                        ("This model does not contain a SkinningData tag.");

                // Create an animation player, and start decoding an animation clip.
                defenceAnimationPlayer = new AnimationPlayer(skinningData);

                AnimationClip clip = skinningData.AnimationClips["Take 001"];
                defenceAnimationPlayer.StartClip(clip);
                actionClip idleClip = new actionClip("Idle", 1, 19);
                defenceAnimationPlayer.actionClips.Add(idleClip);
                defenceAnimationPlayer.SetActionClip("Idle");

                //do the same thing for attackMesh
                skinningData = attackMesh.Tag as SkinningData;

                if (skinningData == null)
                    throw new InvalidOperationException
                        ("This model does not contain a SkinningData tag.");

                // Create an animation player, and start decoding an animation clip.
                attackAnimationPlayer = new AnimationPlayer(skinningData);

                clip = skinningData.AnimationClips["Take 001"];
                attackAnimationPlayer.StartClip(clip);
                actionClip bindPoseClip = new actionClip("BindPose", 1, 97);
                attackAnimationPlayer.actionClips.Add(bindPoseClip);

                actionClip initClip = new actionClip("Init", 98, 203);
                attackAnimationPlayer.actionClips.Add(initClip);

                actionClip attackClip = new actionClip("Attack", 204, 435);
                attackAnimationPlayer.actionClips.Add(attackClip);


                attackAnimationPlayer.SetActionClip("Attack");

                // Defence is the active player after setup, whatever the current mode.
                animationPlayer = defenceAnimationPlayer;

            }
        }

        /// <summary>
        /// Same construction for the turret. Defence has Idle (1 to 19) and Shooting (20 to 39);
        /// attack has BindPose (1 to 15) and Attack (16 to 31). These are exactly the four names
        /// Update's turret branch chooses between.
        /// </summary>
        public void animationSetupTurret()
        {
            if (isAnimatedMesh)
            {
                // Look up our custom skinning information.
                SkinningData skinningData = mesh.Tag as SkinningData;

                if (skinningData == null)
                    throw new InvalidOperationException
                        ("This model does not contain a SkinningData tag.");

                // Create an animation player, and start decoding an animation clip.
                defenceAnimationPlayer = new AnimationPlayer(skinningData);

                AnimationClip clip = skinningData.AnimationClips["Take 001"];
                defenceAnimationPlayer.StartClip(clip);
                actionClip idleClip = new actionClip("Idle", 1, 19);
                defenceAnimationPlayer.actionClips.Add(idleClip);
                actionClip shootingClip = new actionClip("Shooting", 20, 39);
                defenceAnimationPlayer.actionClips.Add(shootingClip);
                defenceAnimationPlayer.SetActionClip("Idle");

                //do the same thing for attackMesh
                skinningData = attackMesh.Tag as SkinningData;

                if (skinningData == null)
                    throw new InvalidOperationException
                        ("This model does not contain a SkinningData tag.");

                // Create an animation player, and start decoding an animation clip.
                attackAnimationPlayer = new AnimationPlayer(skinningData);

                clip = skinningData.AnimationClips["Take 001"];
                attackAnimationPlayer.StartClip(clip);
                actionClip bindPoseClip = new actionClip("BindPose", 1, 15);
                attackAnimationPlayer.actionClips.Add(bindPoseClip);

                actionClip attackClip = new actionClip("Attack", 16, 31);
                attackAnimationPlayer.actionClips.Add(attackClip); 
                
                attackAnimationPlayer.SetActionClip("BindPose");

                animationPlayer = defenceAnimationPlayer;

            }


        }

        /// <summary>
        /// Same construction. Defence has "Bind Pose" (1 to 65) and Idle (66 to 1442) and starts on
        /// Idle. Attack has BindPose (1 to 70) and Attack (71 to 239) and starts on Attack.
        /// </summary>
        public void animationSetupTime()
        {
            if (isAnimatedMesh)
            {
                // Look up our custom skinning information.
                SkinningData skinningData = mesh.Tag as SkinningData;

                if (skinningData == null)
                    throw new InvalidOperationException
                        ("This model does not contain a SkinningData tag.");

                // Create an animation player, and start decoding an animation clip.
                defenceAnimationPlayer = new AnimationPlayer(skinningData);

                AnimationClip clip = skinningData.AnimationClips["Take 001"];
                defenceAnimationPlayer.StartClip(clip);

                actionClip defenceBindPoseClip = new actionClip("Bind Pose", 1, 65);
                defenceAnimationPlayer.actionClips.Add(defenceBindPoseClip);

                actionClip idleClip = new actionClip("Idle", 66, 1442);
                defenceAnimationPlayer.actionClips.Add(idleClip);

            

                defenceAnimationPlayer.SetActionClip("Idle");

                //do the same thing for attackMesh
                skinningData = attackMesh.Tag as SkinningData;

                if (skinningData == null)
                    throw new InvalidOperationException
                        ("This model does not contain a SkinningData tag.");

                // Create an animation player, and start decoding an animation clip.
                attackAnimationPlayer = new AnimationPlayer(skinningData);

                clip = skinningData.AnimationClips["Take 001"];
                attackAnimationPlayer.StartClip(clip);

                actionClip bindPoseClip = new actionClip("BindPose", 1, 70);
                attackAnimationPlayer.actionClips.Add(bindPoseClip);


                actionClip attackClip = new actionClip("Attack", 71, 239);
                attackAnimationPlayer.actionClips.Add(attackClip);

                attackAnimationPlayer.SetActionClip("Attack");

                animationPlayer = defenceAnimationPlayer;

            }
        }

        /// <summary>
        /// Same construction for the flame knight. Defence has BindPose, Start Attacking, Attacking
        /// (Loop) and Finish Attack Transition; Update's defence-mode bomb cycle sets the first and
        /// last of these. Attack has BindPose, Running (Loop) and Idle (Loop) and starts on Idle
        /// (Loop). Frames outside the listed ranges belong to no clip.
        /// </summary>
        public void animationSetupFire()
        {
            if (isAnimatedMesh)
            {
                // Look up our custom skinning information.
                SkinningData skinningData = mesh.Tag as SkinningData;

                if (skinningData == null)
                    throw new InvalidOperationException
                        ("This model does not contain a SkinningData tag.");

                // Create an animation player, and start decoding an animation clip.
                defenceAnimationPlayer = new AnimationPlayer(skinningData);

                AnimationClip clip = skinningData.AnimationClips["Take 001"];
                defenceAnimationPlayer.StartClip(clip);

                actionClip bindPoseClip = new actionClip("BindPose", 1, 30);
                defenceAnimationPlayer.actionClips.Add(bindPoseClip);

                actionClip initClip = new actionClip("Start Attacking", 47, 68);
                defenceAnimationPlayer.actionClips.Add(initClip);

                actionClip attackClip = new actionClip("Attacking (Loop)", 69, 138);
                defenceAnimationPlayer.actionClips.Add(attackClip);

                actionClip finishClip = new actionClip("Finish Attack Transition", 139, 159);
                defenceAnimationPlayer.actionClips.Add(finishClip);

                defenceAnimationPlayer.SetActionClip("BindPose");

                //do the same thing for attackMesh
                skinningData = attackMesh.Tag as SkinningData;

                if (skinningData == null)
                    throw new InvalidOperationException
                        ("This model does not contain a SkinningData tag.");

                // Create an animation player, and start decoding an animation clip.
                attackAnimationPlayer = new AnimationPlayer(skinningData);

                clip = skinningData.AnimationClips["Take 001"];
                attackAnimationPlayer.StartClip(clip);

                actionClip attackBindPoseClip = new actionClip("BindPose", 1, 650); ;
                attackAnimationPlayer.actionClips.Add(attackBindPoseClip);

                actionClip runningClip = new actionClip("Running (Loop)", 700, 1600);
                attackAnimationPlayer.actionClips.Add(runningClip);

                actionClip idleClip = new actionClip("Idle (Loop)", 1638, 3508);
                attackAnimationPlayer.actionClips.Add(idleClip);


                attackAnimationPlayer.SetActionClip("Idle (Loop)");

                animationPlayer = defenceAnimationPlayer;

            }
        }

        /// <summary>
        /// Returns the special duration in seconds for this knight's selfId in the current mode of
        /// Game1.pc. A selfId outside the four cases gives 0, which ends a special on its first
        /// counted frame.
        /// </summary>
        public float updateCurrentSpecialLastingTime()
        {
            float result = 0.0f;

            if (Game1.pc.inAttackMode)
            {
                switch (this.selfId)
                {
                    case KNIGHT.DEFENCE:
                        result = Game1.currGameConstantsSetting.DefenceAttackSpecialLastingTime;
                        break;
                    case KNIGHT.FLAME:
                        result = Game1.currGameConstantsSetting.FlameAttackSpecialLastingTime;
                        break;
                    case KNIGHT.TURRET:
                        result = Game1.currGameConstantsSetting.TurretAttackSpecialLastingTime;
                        break;
                    case KNIGHT.TELEPORT:
                        result = Game1.currGameConstantsSetting.TeleportAttackSpecialLastingTime;
                        break;
                }

            }
            else
            {
                switch (this.selfId)
                {
                    case KNIGHT.DEFENCE:
                        result = Game1.currGameConstantsSetting.DefenceDefenceSpecialLastingTime;
                        break;
                    case KNIGHT.FLAME:
                        result = Game1.currGameConstantsSetting.FlameDefenceSpecialLastingTime;
                        break;
                    case KNIGHT.TURRET:
                        result = Game1.currGameConstantsSetting.TurretDefenceSpecialLastingTime;
                        break;
                    case KNIGHT.TELEPORT:
                        result = Game1.currGameConstantsSetting.TeleportDefenceSpecialLastingTime;
                        break;
                }
            }

            return result;
        }

        /// <summary>
        /// Only switches which player is active. Each player keeps its own clip and position, and
        /// nothing changes if the mesh is not animated.
        /// </summary>
        public void swapAnimationBetweenAttackAndDefence(bool inAttackMode)
        {
            if (isAnimatedMesh)
            {
                if (inAttackMode)
                {
                    this.animationPlayer = attackAnimationPlayer;
                }
                else
                {
                    this.animationPlayer = defenceAnimationPlayer;
                }
            }
        }

        /// <summary>
        /// Reads Game1.pc.currKnight, which still names the knight being left. For FLAME it pauses
        /// the sounds and sets the countdown to 0 with the boom allowed, so the next entry starts a
        /// fresh cycle. For TELEPORT it ends the shadow position and starts the dash lag if a
        /// special is running, and stops the TimeField sound. In every case it ends any active
        /// special.
        /// </summary>
        public void taskTodoBeforeChangingKnight()
        {
            if (Game1.pc.currKnight == KNIGHT.FLAME)
            {
                //stopping the tick sound
                if (tickCue != null)
                {
                    this.tickCue.Pause();
                    this.timeToExplode = 0;
                    this.playBoom = true;
                }

                if (flameCue != null && flameCue.IsPlaying)
                {
                    flameCue.Pause();
                }
            }
            else if (Game1.pc.currKnight != KNIGHT.DEFENCE)
            {
                if (Game1.pc.currKnight == KNIGHT.TELEPORT)
                {
                    if (Game1.pc.usingSpecial)
                    {
                        Game1.pc.usingShadowPosition = false;
                        Game1.pc.knights[(int)KNIGHT.TELEPORT].teleportDefenceLagTimer = 0;
                        Game1.pc.knights[(int)KNIGHT.TELEPORT].teleportDefenceAbleToDash = false;
                    }
                    if (timeCue != null && timeCue.IsPlaying)
                    {
                        timeCue.Stop(AudioStopOptions.Immediate);
                    }
                }
            }

            // Ending the special here also refills existTime, so the next special starts with a
            // full duration.
            if (Game1.pc.usingSpecial)
            {
                Game1.pc.usingSpecial = false;
                existTime = updateCurrentSpecialLastingTime();
            }
        }

        /// <summary>
        /// Runs with the new knight already current. In teleport attack mode it starts the
        /// TimeField sound, which taskTodoBeforeChangingKnight stops. For TURRET it restores the
        /// normal interval for the current mode.
        /// </summary>
        public void taskTodoAfterChangingKnight()
        {
            if (Game1.pc.currKnight != KNIGHT.FLAME)
            {
                if (Game1.pc.currKnight == KNIGHT.TELEPORT)
                {
                    if (Game1.pc.inAttackMode)
                    {
                        timeCue = AudioManager.GetCue("TimeField");
                        timeCue.Play();
                    }
                }
                else if (Game1.pc.currKnight == KNIGHT.TURRET)
                {
                    if (Game1.pc.inAttackMode)
                    {
                        // The normal intervals are read from the TELEPORT slot; initialise fills
                        // them from the same settings on every instance.
                        Game1.pc.knights[(int)KNIGHT.TURRET].turretShootingFrequency = Game1.pc.knights[(int)KNIGHT.TELEPORT].turretNormalShootingFrequencyAttackMode;
                    }
                    else
                    {
                        Game1.pc.knights[(int)KNIGHT.TURRET].turretShootingFrequency = Game1.pc.knights[(int)KNIGHT.TELEPORT].turretNormalShootingFrequencyDefenceMode;
                    }

                }
            }

            // Refilled for the new knight's mode, so a special started later gets its full
            // duration.
            existTime = updateCurrentSpecialLastingTime();
        }
    }
}
