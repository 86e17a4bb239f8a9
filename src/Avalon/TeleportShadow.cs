/*
 * Shows the teleport-defence effect: a skinned image of the player held at a start point, plus up
 * to five fading copies that spawn there one at a time and travel toward an end point, optionally
 * carrying the player with the first copy. meshName must be set before LoadContent creates the
 * models and animation players that Draw and Update rely on, and setProperty supplies the path.
 * Update spawns copies on a millisecond timer, moves them a fixed step per frame within level
 * bounds, hides each once it covers the path length, and restarts after the last slot. Draw poses
 * the image and copies from the player's orientation settings on Game1.pc.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using SkinnedModel;

namespace Avalon {
    public class TeleportShadow : GameObjectBase {
        
        /// <summary>
        /// Poses the image left at the starting point; created in LoadContent, so Draw and Update
        /// need LoadContent to have run first.
        /// </summary>
        private AnimationPlayer playerImageAnimation;

        /// <summary>
        /// Parallel per-slot lists: index i in shadows, shadowsAnimation, shadowPositions,
        /// shadowAlphas and shadowAlphaReferences all describe the same copy. initialise fills the
        /// position, alpha and reference lists with five entries while LoadContent adds numShadows
        /// entries, so numShadows has to match those five.
        /// </summary>
        private List<Model> shadows = new List<Model>();
        private List<AnimationPlayer> shadowsAnimation = new List<AnimationPlayer>();
        public List<Vector3> shadowPositions = new List<Vector3>();
        /// <summary>
        /// Current opacity of each copy; 0 means the slot is inactive and Draw skips it.
        /// </summary>
        private List<float> shadowAlphas = new List<float>();
        /// <summary>
        /// Opacity a copy starts with when spawned, from 1.0 for slot 0 down to 0.3 for slot 4, so
        /// later copies appear fainter.
        /// </summary>
        private List<float> shadowAlphaReferences = new List<float>();
        
        public static int numShadows = 5;
                
        /// <summary>
        /// Distance each active copy moves along shadowDirection per Update call, so its speed is
        /// per frame, not per millisecond; initialise overwrites it from game constants.
        /// </summary>
        public float transAmt = 30;
        /// <summary>
        /// Milliseconds that must be strictly exceeded between spawning consecutive copies; also
        /// overwritten from game constants in initialise.
        /// </summary>
        public int shadowFrequency = 70;
        public int currentTimerToDrawShadow = 70;
        /// <summary>
        /// Number of copies spawned in the current cycle, which is also the index of the next slot
        /// to spawn; it returns to 0 when the last slot is retired.
        /// </summary>
        public int nextShadowToDraw;
                
        private Vector3 startingPoint;
        private Vector3 endingPoint;
        private Vector3 shadowDirection;
        /// <summary>
        /// Length from startingPoint to endingPoint; a copy is retired once it is at least this far
        /// from the start.
        /// </summary>
        private float distance;

        public string meshName;
        public string name;
        public float collisionDmg;
        public int gridRow;
        public int gridCol;
        public int multiplierChainsAmt;

        public ParticleSystem merlinShadowTrailParticle;
        public ParticleSystem merlinDefenseSpecialParticles;

        public TeleportShadow(Game game) : base(game) {
            initialise();
        }

        /// <summary>
        /// initialise runs first and clears meshName and name, so they must be assigned after it;
        /// grid row and column start at -1.
        /// </summary>
        public TeleportShadow(Game game, string mName, string n) : base(game) {
            initialise();
            meshName = mName;
            name = n;
            gridCol = -1;
            gridRow = -1;
        }

        ~TeleportShadow() {

        }

        /// <summary>
        /// Resets the settings and creates the two particle systems, registering them as game
        /// components so the game updates them alongside this object.
        /// </summary>
        public override void initialise() {
            meshName = "";
            name = "";
            scale = Matrix.CreateScale(1000,1000,1000);
            transAmt = Game1.currGameConstantsSetting.TeleportDefenceShadowTransAmt;
            shadowFrequency = Game1.currGameConstantsSetting.TeleportDefenceTimeDiffBetweenShadowsInmsecond;
            currentTimerToDrawShadow = 0;

            // The null checks stop repeated initialise calls from creating and registering extra
            // particle systems.
            if (merlinShadowTrailParticle == null) {
                merlinShadowTrailParticle = new MerlinShadowTrailParticle(Game, Game.Content);
                merlinShadowTrailParticle.Initialize();
                Game.Components.Add(merlinShadowTrailParticle);
            }

            if (merlinDefenseSpecialParticles == null) {
                merlinDefenseSpecialParticles = new MerlinDefenseSpecialParticles(Game,Game.Content);
                merlinDefenseSpecialParticles.Initialize();
                Game.Components.Add(merlinDefenseSpecialParticles);
            }

            merlinShadowTrailParticle.toDraw = true;
            merlinDefenseSpecialParticles.toDraw = true;

            startingPoint = Vector3.Zero;
            endingPoint = Vector3.Zero;

            for (int i = 0; i < numShadows; i++) {
                Vector3 newPosition = Vector3.Zero;
                shadowPositions.Add(newPosition);
            }

            shadowAlphaReferences.Add(1.0f);
            shadowAlphaReferences.Add(0.9f);
            shadowAlphaReferences.Add(0.7f);
            shadowAlphaReferences.Add(0.5f);
            shadowAlphaReferences.Add(0.3f);

            shadowAlphas.Add(0);
            shadowAlphas.Add(0);
            shadowAlphas.Add(0);
            shadowAlphas.Add(0);
            shadowAlphas.Add(0);

            // Builds scAndTrans from the 1000x scale, orientAngle and position before the base
            // initialisation runs.
            updateMatrix();

            base.Initialize();
        }

        /// <summary>
        /// Loads the skinned model named by meshName, starts its "Take 001" clip and limits
        /// playback to an "Idle" action clip bounded by 1200 and 2100. It then builds one model and
        /// one animation player per copy, using the same clip and bounds.
        /// </summary>
        public void LoadContent() {
            mesh = Game.Content.Load<Model>(meshName);

            SkinningData skinningData = mesh.Tag as SkinningData;
            // Skinned drawing needs the SkinningData tag from the content pipeline; without it
            // there is no bone data, so loading stops with an exception.
            if (skinningData == null) {
                throw new System.InvalidOperationException
                    ("This model does not contain a SkinningData tag.");
            }
            playerImageAnimation = new AnimationPlayer(skinningData);
            AnimationClip playerAnimation = skinningData.AnimationClips["Take 001"];
            playerImageAnimation.StartClip(playerAnimation);
            playerImageAnimation.actionClips.Add(new actionClip("Idle", 1200, 2100));
            playerImageAnimation.SetActionClip("Idle");


            // Each copy gets its own AnimationPlayer, so its pose is advanced separately from the
            // main image's player.
            for (int i = 0; i < numShadows; i++) {
                Model currShadow = Game.Content.Load<Model>(meshName);
                shadows.Add(currShadow);

                SkinningData skinningDataTemp = mesh.Tag as SkinningData;
                if (skinningDataTemp == null) {
                    throw new System.InvalidOperationException
                        ("This model does not contain a SkinningData tag.");
                }
                AnimationPlayer currShadowAnimation = new AnimationPlayer(skinningDataTemp);
                AnimationClip playerAnimationTemp = skinningDataTemp.AnimationClips["Take 001"];
                currShadowAnimation.StartClip(playerAnimationTemp);
                currShadowAnimation.actionClips.Add(new actionClip("Idle", 1200, 2100));
                currShadowAnimation.SetActionClip("Idle");

                shadowsAnimation.Add(currShadowAnimation);
            }
        }

        /// <summary>
        /// XNA uses row vectors, so the product applies the scale first, then the rotation about Y
        /// by orientAngle, then the move to position.
        /// </summary>
        public void updateMatrix() {
            scAndTrans = scale * Matrix.CreateRotationY(orientAngle) * Matrix.CreateTranslation(position);
        }

        /// <summary>
        /// Draws the main image at startingPoint. Unless the player is using a special, it then
        /// draws every copy with non-zero alpha, reusing the one loaded model's meshes with each
        /// copy's bones and alpha. Finally it hands the camera matrices to both particle systems.
        /// </summary>
        public override void Draw(GameTime gameTime, Matrix camWorld) {
            Matrix[] bonesMain = playerImageAnimation.GetSkinTransforms();
            Matrix[] bones = new Matrix[bonesMain.Length];
            Vector3 playerHeight = new Vector3(0,0,0);
            // The offset depends on the player's facing: exactly 0 gives X -100; above 3 radians
            // gives X and Z +100; any other positive angle gives Z +200; a negative angle gives Z
            // -100. Y is always 600, so orientAngle 1.57 yields (0, 600, 200).
            if (Game1.pc.orientAngle == 0) {
                playerHeight.X = -100f;
            }
            else if (Game1.pc.orientAngle > 3f) {
                playerHeight.X = 100f;
                playerHeight.Z = 100f;
            }
            else if (Game1.pc.orientAngle > 0) {
                playerHeight.Z = 200f;
            }
            else {
                playerHeight.Z = -100f;
            }
            
            playerHeight.Y = 600f;
            // Each bone's skin transform is rotated by the player's initial X rotation, tipped
            // -1.57 about Z and turned to orientAngle - 1.57 about Y. It is then scaled by the
            // player model scale and moved to startingPoint plus the offset.
            for (int i = 0; i < bonesMain.Length;  i++) {
                bones[i] = bonesMain[i] * Matrix.CreateRotationX(Game1.pc.arthurRotationAttInit) * Matrix.CreateRotationZ(-1.57f) * Matrix.CreateRotationY(Game1.pc.orientAngle - 1.57f) * Matrix.CreateScale(Game1.pc.arthurModelScale) * Matrix.CreateTranslation(startingPoint) * Matrix.CreateTranslation(playerHeight);
            }

            foreach (ModelMesh mesh in mesh.Meshes) {
                foreach (Effect effect in mesh.Effects) {
                    ((SkinnedEffect)effect).SetBoneTransforms(bones);
                    ((SkinnedEffect)effect).View = Game1.cam.view;
                    ((SkinnedEffect)effect).Projection = Game1.cam.proj;
                }
                mesh.Draw();
            }

            if (!Game1.pc.usingSpecial) {


                // Alpha blending must be on before the copies are drawn so that each effect's
                // Alpha fades them.
                Game1.device.BlendState = BlendState.AlphaBlend;
                for (int i = 0; i < numShadows; i++) {
                    // Zero alpha marks a slot that has not spawned yet or has already been
                    // retired.
                    if (shadowAlphas[i] != 0.0f) {
                        Matrix[] bonesMainTemp = shadowsAnimation[i].GetSkinTransforms();
                        Matrix[] bonesTemp = new Matrix[bonesMainTemp.Length];
                        Vector3 playerHeightTemp = new Vector3(0, 0, 0);
                        if (Game1.pc.orientAngle == 0) {
                            playerHeightTemp.X = -100f;
                        }
                        else if (Game1.pc.orientAngle > 3f) {
                            playerHeightTemp.X = 100f;
                            playerHeightTemp.Z = 100f;
                        }
                        else if (Game1.pc.orientAngle > 0) {
                            playerHeightTemp.Z = 200f;
                        }
                        else {
                            playerHeightTemp.Z = -100f;
                        }

                        playerHeightTemp.Y = 600f;
                        for (int j = 0; j < bonesMainTemp.Length; j++) {
                            bonesTemp[j] = bonesMainTemp[j] * Matrix.CreateRotationX(Game1.pc.arthurRotationAttInit)
                            * Matrix.CreateRotationZ(-1.57f) * Matrix.CreateRotationY(Game1.pc.orientAngle - 1.57f)
                            * Matrix.CreateScale(Game1.pc.arthurModelScale)
                            * Matrix.CreateTranslation(shadowPositions[i])
                            * Matrix.CreateTranslation(playerHeightTemp);
                        }

                        foreach (ModelMesh mesh in mesh.Meshes) {
                            foreach (Effect effect in mesh.Effects) {
                                ((SkinnedEffect)effect).SetBoneTransforms(bonesTemp);
                                ((SkinnedEffect)effect).View = Game1.cam.view;
                                ((SkinnedEffect)effect).Projection = Game1.cam.proj;
                                ((SkinnedEffect)effect).Alpha = shadowAlphas[i];
                            }
                            mesh.Draw();
                        }

                    }
                }
            }

            merlinShadowTrailParticle.SetCamera(Game1.cam.view, Game1.cam.proj);
            merlinDefenseSpecialParticles.SetCamera(Game1.cam.view, Game1.cam.proj);
        }

        /// <summary>
        /// Call this before a cycle; it records the path and derives its length and unit direction.
        /// Start (0,0,0) and end (300,0,400) give distance 500 and direction (0.6,0,0.8). Equal
        /// points leave the direction at zero, which avoids dividing by a zero length.
        /// </summary>
        public void setProperty(Vector3 startingPosition, Vector3 endingPosition) {
            startingPoint = startingPosition;
            endingPoint = endingPosition;
            distance = (startingPoint - endingPoint).Length();
            shadowDirection = endingPoint - startingPoint;
            if (shadowDirection != Vector3.Zero)
                shadowDirection.Normalize();
        }

        /// <summary>
        /// Spawning, moving and retiring copies, and moving the player, happen only while the
        /// player is not using a special.
        /// </summary>
        public override void Update(GameTime gameTime) {

            if (!Game1.pc.usingSpecial) {
                // At most one copy spawns per Update: the next slot appears at startingPoint with
                // its reference alpha. The timer is added after the check, so with 16 ms frames
                // and a 70 ms frequency it reads 0, 16, 32, 48, 64, 80 and the spawn happens on
                // the sixth frame.
                if (nextShadowToDraw < numShadows) {
                    if (currentTimerToDrawShadow > shadowFrequency) {
                        shadowAlphas[nextShadowToDraw] = shadowAlphaReferences[nextShadowToDraw];
                        shadowPositions[nextShadowToDraw] = startingPoint;

                        currentTimerToDrawShadow = 0;
                        nextShadowToDraw++;
                    }
                }
                currentTimerToDrawShadow += gameTime.ElapsedGameTime.Milliseconds;

                // Every spawned slot moves, including retired ones, which stay hidden because
                // their alpha is 0.
                for (int i = 0; i < nextShadowToDraw; i++) {
                    Vector3 nextPosition = Vector3.Zero;
                    nextPosition = shadowPositions[i] + (shadowDirection * transAmt);
                    // Clamps to the level bounds; Level.min and Level.max are compared with their
                    // X against world X and their Y against world Z.
                    if (nextPosition.X > Level.max.X) {
                        nextPosition.X = Level.max.X;
                    }

                    if (nextPosition.Z > Level.max.Y) {
                        nextPosition.Z = Level.max.Y;
                    }

                    if (nextPosition.X < Level.min.X) {
                        nextPosition.X = Level.min.X;
                    }

                    if (nextPosition.Z < Level.min.Y) {
                        nextPosition.Z = Level.min.Y;
                    }

                    shadowPositions[i] = nextPosition;
                
                    // With distance 600 and transAmt 30, a copy is retired 20 updates after it
                    // spawns. When the last slot retires, the cycle restarts at slot 0 and the
                    // player's shadow ride, the teleport knight's dash permission and its lag
                    // timer are cleared.
                    if ((shadowPositions[i] - startingPoint).Length() >= distance) {
                        shadowAlphas[i] = 0;
                        if (i == (numShadows - 1)) {
                            nextShadowToDraw = 0;
                            Game1.pc.usingShadowPosition = false;
                            Game1.pc.knights[(int)KNIGHT.TELEPORT].teleportDefenceLagTimer = 0;
                            Game1.pc.knights[(int)KNIGHT.TELEPORT].teleportDefenceAbleToDash = false;
                        }
                    }
                }

                // While the player rides the effect it is placed on copy 0; the zero check skips
                // frames before copy 0 has a position other than the origin.
                if (Game1.pc.usingShadowPosition && shadowPositions[0] != Vector3.Zero) {
                    Game1.pc.position = shadowPositions[0];
                }

                // Emits ten trail particles per frame, 300 units above the player, with zero
                // velocity.
                for (int i = 0; i < 10; i++) {
                    merlinShadowTrailParticle.AddParticle(Game1.pc.position + Vector3.UnitY*300, Vector3.Zero);
                }
            }

            // Animations advance even during a special, so poses keep moving whether or not the
            // copies are drawn.
            playerImageAnimation.UpdateByKeyframe(gameTime.ElapsedGameTime, true,
                   Matrix.Identity);

            foreach (AnimationPlayer anim in shadowsAnimation) {
                anim.UpdateByKeyframe(gameTime.ElapsedGameTime, true,
                   Matrix.Identity);
            }

            // During a special outside attack mode, one particle per frame is emitted at a point
            // from RandomPointOnCircle, offset by startingPoint and raised 300 units.
            if (!Game1.pc.inAttackMode && Game1.pc.usingSpecial ) {
                for (int i = 0; i < 1; i++) {
                    merlinDefenseSpecialParticles.AddParticle(Game1.pc.RandomPointOnCircle(0,true) + startingPoint + Vector3.UnitY * 300, Vector3.UnitY*0);
                }
            }

            updateMatrix();

            base.Update(gameTime);
        }

        /// <summary>
        /// Passes multiplierChainsAmt and this object's position to the player's multiplier update,
        /// then resets the multiplier to 1 afterwards if the player was hit.
        /// </summary>
        public virtual void triggerCollision(bool playerHit, bool weakness) {
            Game1.pc.updateMultiplier(multiplierChainsAmt, position);

            if (playerHit) {
                Game1.pc.multiplier = 1;
            }
        }
    }   
}
