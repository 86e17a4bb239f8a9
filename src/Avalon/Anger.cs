/*
 * An enemy that spawns at a random point inside the level bounds and then chases the player. It
 * waits in place and cannot be hurt for a configured spawn time while a squash-and-stretch scale
 * effect plays, then steps straight toward the player on each Update. Speed, contact damage, score
 * and multiplier values are copied from the current game constants when it is built. Draw renders
 * either a static mesh through BasicEffect or a skinned mesh through SkinnedEffect; the animated
 * branches read animationPlayer, which animationSetup creates, so that must run first for animated
 * meshes. triggerCollision handles hitting or being hit by the player: it awards score or deals
 * damage, updates the global counters once and takes the enemy out of the manager's list.
 */
#region Using Statements
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using SkinnedModel;
#endregion

namespace Avalon
{
    public class Anger : Enemy
    {
        // class members

        // index values to determine position
        public float positionIndexX;
        /// <summary>
        /// Spawn coordinates: positionIndexX becomes world X and positionIndexY becomes world Z,
        /// with the height fixed at 50.
        /// </summary>
        public float positionIndexY;
        /// <summary>
        /// On contact, collisionDmgAnger is taken from the player's current health and
        /// collisionDmgAnger2 from the player's reduced maximum health.
        /// </summary>
        public int collisionDmgAnger;
        public int collisionDmgAnger2;
        /// <summary>
        /// Chain amount passed to the player's multiplier update when the player destroys this
        /// enemy.
        /// </summary>
        public int multiplierChainsAmtAnger;
        /// <summary>
        /// Base score for a kill, to which the current combo score is added.
        /// </summary>
        public int scoreAmtAnger;


        /// <summary>
        /// Uniform scale for the scale matrix used on the static-mesh path.
        /// </summary>
        public float angerScale = 1500;
        /// <summary>
        /// Scale for the skinned mesh once the spawn squash-and-stretch has ended.
        /// </summary>
        public float angerAnimScale = 1.12f;


        // spawn side selection
        private int[] signedNumArray = new int[2];
        /// <summary>
        /// signedNum (-1 or 1) chooses the spawn quadrant, and the controlSign values push the
        /// spawn point back toward the centre.
        /// </summary>
        private int signedNum = 1;
        private int controlSignX = 1;
        private int controlSignY = 1;

        // movement vectors
        public Vector3 dirAnger = new Vector3();


        // constructors
        public Anger(Game game)
            : base(game)
        {
            // All three speed fields start from the configured Anger speed, with transAmtHalf at
            // half of it; in this class only transAmt is read, as the step length per Update.
            transAmtHalf = Game1.currGameConstantsSetting.TransAmtAnger * 0.5f;
            transAmtFull = Game1.currGameConstantsSetting.TransAmtAnger;
            transAmt     = Game1.currGameConstantsSetting.TransAmtAnger;

            collisionDmgAnger         = Game1.currGameConstantsSetting.CollisionDmgAnger;
            collisionDmgAnger2        = Game1.currGameConstantsSetting.CollisionDmgAnger2;
            multiplierChainsAmtAnger  = Game1.currGameConstantsSetting.MultiplierChainsAmtAnger;
            scoreAmtAnger             = Game1.currGameConstantsSetting.ScoreAmtAnger;

            // Picks the random spawn point and resets the spawn timers before the group is tagged.
            initialise();
            myGroup = ENEMY_GROUP.ANGER;
        }

        /// <summary>
        /// Same as the first constructor, but it also records the mesh name after initialise has
        /// run.
        /// </summary>
        public Anger(Game game, string eName)
            : base(game)
        {
            transAmtHalf = Game1.currGameConstantsSetting.TransAmtAnger * 0.5f;
            transAmtFull = Game1.currGameConstantsSetting.TransAmtAnger;
            transAmt     = Game1.currGameConstantsSetting.TransAmtAnger;

            collisionDmgAnger         = Game1.currGameConstantsSetting.CollisionDmgAnger;
            collisionDmgAnger2        = Game1.currGameConstantsSetting.CollisionDmgAnger2;
            multiplierChainsAmtAnger  = Game1.currGameConstantsSetting.MultiplierChainsAmtAnger;
            scoreAmtAnger             = Game1.currGameConstantsSetting.ScoreAmtAnger;

            initialise();
            meshName = eName;
            myGroup = ENEMY_GROUP.ANGER;
        }

        /// <summary>
        /// Places the enemy at a given point instead of a random one and does not call initialise,
        /// so the spawn invincibility and squash-and-stretch fields are not set here, unlike in the
        /// other constructors.
        /// </summary>
        public Anger(Game game, string eName, Vector2 pos)
            : base(game)
        {
            // set scale
            scale = Matrix.CreateScale(angerScale, angerScale, angerScale);

            // alive at start.
            isDead = false;

            // mesh name
            meshName = eName;
            myGroup = ENEMY_GROUP.ANGER;

            positionIndexX = pos.X;
            positionIndexY = pos.Y;

            transAmtHalf = Game1.currGameConstantsSetting.TransAmtAnger * 0.5f;
            transAmtFull = Game1.currGameConstantsSetting.TransAmtAnger;
            transAmt = Game1.currGameConstantsSetting.TransAmtAnger;

            collisionDmgAnger = Game1.currGameConstantsSetting.CollisionDmgAnger;
            collisionDmgAnger2 = Game1.currGameConstantsSetting.CollisionDmgAnger2;
            multiplierChainsAmtAnger = Game1.currGameConstantsSetting.MultiplierChainsAmtAnger;
            scoreAmtAnger = Game1.currGameConstantsSetting.ScoreAmtAnger;

            // pos.Y is used as the world Z coordinate, because the enemy moves on the X-Z ground
            // plane.
            position = new Vector3(positionIndexX, 50.0f, positionIndexY);

            updateMatrix();

            base.Initialize();
        }

        ~Anger()
        {

        }

        // initializations
        public override void initialise()
        {
            // set scale
            scale = Matrix.CreateScale(angerScale, angerScale, angerScale);

            // alive at start.
            isDead = false;

            // set on spawn invincibility
            enemySpawnInvincible = true;
            enemySpawnInvincibilityTime = Game1.currGameConstantsSetting.EnemySpawnInvincibilityTime;

            // variables for spawning squash and stretch
            enemySpawnScale = 1.5f;
            enemySpawnSquashStretchTime = 1.5f;
            enemySpawnSquashStretchCurrtime = 0.0f;
            enemySpawnSquashStretchOn = true;

            // determine spawning location.
            signedNumArray[0] = -1;
            signedNumArray[1] = 1;
            // Random.Next(2) returns 0 or 1, so signedNum is -1 or 1 with equal odds.
            signedNum = signedNumArray[Game1.random.Next(2)];
            // index values to determine position
            positionIndexX = Level.max.X * (float)(Game1.random.NextDouble()) * signedNum;
            positionIndexY = Level.max.Y * (float)(Game1.random.NextDouble()) * signedNum;

            // The inward pull always points against signedNum, back toward the origin.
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

            // pull the spawn point inwards
            positionIndexX = positionIndexX + (controlSignX * 250);
            positionIndexY = positionIndexY + (controlSignY * 250);

            position = new Vector3(positionIndexX, 50.0f, positionIndexY);

            updateMatrix();

            base.Initialize();
        }

        // drawing
        public override void Draw(GameTime gameTime, Matrix camWorld)
        {
            // Removed enemies (meInGame false) draw nothing.
            if (meInGame == true)
            {
                if (isAnimatedMesh == false)
                {
                    foreach (ModelMesh meshes in mesh.Meshes)
                    {
                        foreach (Effect effect in meshes.Effects)
                        {
                            // Every effect on a static mesh is cast to BasicEffect; a different
                            // effect type would throw InvalidCastException.
                            BasicEffect bEffect = (BasicEffect)effect;
                            bEffect.EnableDefaultLighting();
                            bEffect.PreferPerPixelLighting = true;

                            // Spawn scale is enemySpawnScale * sin(2π t / T) + 1, which covers one
                            // full sine period over T = 1.5 s. With a scale of 1.5 it is 2.5 at t
                            // = 0.375, 1 at t = 0.75 and -0.5 at t = 1.125.
                            if (enemySpawnSquashStretchOn == true)
                            {
                                // interpolated squash and stretch
                                float enemySpawnSquashStretchIp = enemySpawnScale * ((float)Math.Sin(((2.0f / enemySpawnSquashStretchTime) * (float)Math.PI) * enemySpawnSquashStretchCurrtime)) + 1;

                                // this is to ensure that original mesh will return to some value close to 1
                                // so that if the initial scale is set correctly to the mesh, then there 
                                // will not be problems
                                if (1 > enemySpawnSquashStretchIp)
                                {
                                    // Values below 1 are remapped along a line through (1, 1) with
                                    // slope (1 - 1/s)/s, about 0.222 for s = 1.5. The trough 1 - s
                                    // then maps to exactly 1/s, so -0.5 becomes about 0.667 and
                                    // the mesh never turns inside out.
                                    float grad = (1.0f - 1.0f / enemySpawnScale) / enemySpawnScale;
                                    enemySpawnSquashStretchIp = grad * enemySpawnSquashStretchIp + (1 - grad);
                                }


                                // Order matters: bone-local transform first, then the squash scale
                                // about the model origin, then scAndTrans to place it in the
                                // world.
                                bEffect.World = transforms[meshes.ParentBone.Index]
                                       * Matrix.CreateScale(enemySpawnSquashStretchIp)
                                       * scAndTrans;
                            }
                            else
                            {
                                bEffect.World = transforms[meshes.ParentBone.Index] * scAndTrans;
                            }

                            bEffect.View = Game1.cam.view;
                            bEffect.Projection = Game1.cam.proj;
                        }

                        meshes.Draw();
                    }
                }
                else // else if is animated mesh
                {

                    // Same curve as the static path, but the results go into the tempScale and
                    // grad fields.
                    if (enemySpawnSquashStretchOn == true)
                    {
                        // interpolated squash and stretch
                        tempScale = enemySpawnScale * ((float)Math.Sin(((2.0f / enemySpawnSquashStretchTime) * (float)Math.PI) * enemySpawnSquashStretchCurrtime)) + 1;

                        // this is to ensure that original mesh will return to some value close to 1
                        // so that if the initial scale is set correctly to the mesh, then there 
                        // will not be problems
                        if (1 > tempScale)
                        {
                            grad = (1.0f - 1.0f / enemySpawnScale) / enemySpawnScale;
                            tempScale = grad * tempScale + (1 - grad);
                        }
                    }
                    else
                    {
                        // After the spawn effect the scale jumps from about 1 to angerAnimScale,
                        // because the curve settles near 1 rather than near 1.12.
                        tempScale = angerAnimScale;
                    }

                    // Each bone matrix is the bone pose, then a yaw of orientAngle, then the
                    // scale, then a move to position, then a lift of 500 on Y. myTranslation must
                    // hold at least myBones.Length entries.
                    for (int i = 0; i < myBones.Length; i++)
                    {
                        myTranslation[i] = myBones[i] * Matrix.CreateRotationY(orientAngle)
                            * Matrix.CreateScale(tempScale) * Matrix.CreateTranslation(position) * Matrix.CreateTranslation(new Vector3(0, 500, 0));
                    }

                    foreach (ModelMesh meshes in mesh.Meshes)
                    {
                        foreach (Effect effect in meshes.Effects)
                        {
                            ((SkinnedEffect)effect).SetBoneTransforms(myTranslation);
                            ((SkinnedEffect)effect).View = Game1.cam.view;
                            ((SkinnedEffect)effect).Projection = Game1.cam.proj;
                        }

                        meshes.Draw();
                    }
                }
            }
        }

        // updates
        public override void Update(GameTime gameTime)
        {
            if (meInGame == true)
            {
                // update squash and stretch timer
                if (enemySpawnSquashStretchOn == true)
                {
                    // The timer advances by elapsed seconds until it passes T; the effect switches
                    // off on the following Update.
                    if (enemySpawnSquashStretchCurrtime > enemySpawnSquashStretchTime)
                    {
                        enemySpawnSquashStretchOn = false;
                    }
                    else
                    {
                        enemySpawnSquashStretchCurrtime = enemySpawnSquashStretchCurrtime + (float)gameTime.ElapsedGameTime.TotalSeconds;
                    }
                }

                // reduce spawn invincibility timer if set.
                if (enemySpawnInvincible == true)
                {
                    // While invincible the enemy neither moves nor turns. Movement starts on the
                    // Update after the timer goes below zero, because the frame that clears the
                    // flag only changes the flag.
                    if (enemySpawnInvincibilityTime < 0.0f)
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
                    // Vector from the enemy to the player. Its X and Z components give the facing
                    // on the ground plane.
                    dirAnger = Game1.pc.getPlayerPosition() - position;
                
                    orient.X = dirAnger.X;
                    orient.Y = dirAnger.Z;
                    
                    // Closer than 12 units, the enemy lands exactly on the player. Otherwise it
                    // moves a fixed transAmt along the unit direction on each call, whatever the
                    // elapsed time.
                    if (dirAnger.Length() < 12.0f)
                    {
                        position = Game1.pc.getPlayerPosition();
                    }
                    else
                    {
                        dirAnger.Normalize();
                        position = position + dirAnger * transAmt;
                    }
                    
                    orient.Normalize();
                    
                    // The angle is measured from -Y: Acos gives a value from 0 to π, and when
                    // orient.X > 0 it is mirrored to 2π minus that angle, covering the full turn.
                    // (0,-1) gives 0, (-1,0) gives π/2 and (1,0) gives 3π/2.
                    cosTheta = Vector2.Dot(orient, ( -1.0f * Vector2.UnitY));
                    orientAngle = (float)Math.Acos(cosTheta);
                    
                    if (orient.X > 0)
                    {
                        orientAngle = ((float)(2 * Math.PI) - orientAngle);
                    }
                }
                // updates matrix
                updateMatrix();

                // Advances the skinned animation by the elapsed time, looping.
                if (isAnimatedMesh == true)
                {
                    // update animation
                    animationPlayer.UpdateByKeyframe(gameTime.ElapsedGameTime, true, Matrix.Identity);
                }
            }
        }


        // logic
        public override void triggerCollision(bool playerHit, bool weakness, int killedByWhat)
        {
            // if not invincibility time
            if (enemySpawnInvincible == false && isDead == false)
            {
                // Normal mode never grants the weakness bonus, whatever the caller passed.
                if (Game1.gametype == _GAMETYPE_.GAME_MODE_NORMAL)
                {
                    weakness = false;
                }

                // Set only when the player destroys the enemy; it tells dropItem whether to drop a
                // heart.
                bool dropHeart = false;
                
                // if enemy not hit player

                if (playerHit == false)
                {
                    // update things
                    dropHeart = Game1.pc.updateMultiplier(multiplierChainsAmtAnger, position);

                    // The combo score is read before NewEnemyKilled records this kill.
                    Game1.pc.updateScore(scoreAmtAnger + Game1.comboMgr.GetCurrentComboScore(), weakness);

                    Game1.comboMgr.NewEnemyKilled();
                }

                // if enemy hit player
                if (playerHit == true)
                {
                    // Contact with the player: rumble, play the "Hit" cue, apply both kinds of
                    // damage and tell the combo manager.
                    Game1.gamePadVib.setVibration(Game1.controllingPlayer, 0.0f, 0.5f, Game1.pc.chargeAttackVibrationDuration);

                    cue = AudioManager.GetCue("Hit");
                    cue.Play();

                    // give damage to player
                    Game1.pc.currHealth = Game1.pc.currHealth - collisionDmgAnger;
                    Game1.pc.reducedMaxHealth = Game1.pc.reducedMaxHealth - collisionDmgAnger2;

                    // notify combo manager
                    Game1.comboMgr.HitByEnemy();
                }

                // drop item if ammo low
                if (playerHit == false)
                {
                    // Items drop only when the player destroys the enemy, not on contact.
                    dropItem(this.position, dropHeart);
                }

                // create explosion of things
                createExplosion(weakness);

                // The guard above already ensures isDead is false here, so the kill and in-game
                // counters drop exactly once per enemy.
                if (isDead == false)
                {
                    Game1.pc.killCounter++;
                    Game1.enemyMgr.inGameEnemiesCount--;
                    Game1.enemyMgr.angerInGame--;
                }

                // dead ah?
                isDead = true;

                // count for which weapon killed
                killCounterUpdate(killedByWhat, weakness);

                // add score numbers
                if (playerHit == false)
                {
                    // The floating score number reads the combo score again, after NewEnemyKilled
                    // has run, and is shown only for player kills.
                    Game1.gResourceMgr.addOneScoreKill(position, scoreAmtAnger + Game1.comboMgr.GetCurrentComboScore(), weakness);
                }

                // remove me from game
                meInGame = false;

                // Removes the enemy from the shared enemy list after it has been marked out of
                // play.
                EnemyManager.enemyList.Remove(this);
            }
        }

        // animation setup
        public void animationSetup()
        {
            // Does nothing for static meshes. A skinned model must carry SkinningData in its Tag,
            // or this throws.
            if (isAnimatedMesh == true)
            {
                // look up the custom skinning information.
                SkinningData skinningDataValue = mesh.Tag as SkinningData;
                
                // check for error
                if (skinningDataValue == null)
                {
                    throw new InvalidOperationException("This model does not contain a SkinningData tag.");
                }
                
                // Create an animation player, and start decoding an animation clip.
                animationPlayer = new AnimationPlayer(skinningDataValue);
                
                // Indexing by "Take 001" throws KeyNotFoundException if the model has no clip with
                // that name.
                AnimationClip clip = skinningDataValue.AnimationClips["Take 001"];
                
                animationPlayer.StartClip(clip);

                // Splits the single clip into frame ranges: 1–40 is the bind pose and 41–119 is
                // the walk cycle, which is selected to play.
                animationPlayer.actionClips.Add(new actionClip("BindPose", 1, 40));
                animationPlayer.actionClips.Add(new actionClip("Walking", 41, 119));

                animationPlayer.SetActionClip("Walking");
            }
        }

        // update kill counter data
        private void killCounterUpdate(int killedByWhat, bool weakness)
        {
            // Each kill is counted twice, in the player's counters and in the current game
            // setting. Weakness kills are also counted separately.
            Game1.pc.numAngerKilled++;
            Game1.currGameSetting.numAngerKilled++;

            if (weakness == true)
            {
                Game1.pc.numAngerKilledByWeakness++;
                Game1.currGameSetting.numAngerKilledByWeakness++;
            }

            // Values not listed below change only the totals above.
            switch (killedByWhat)
            {
                case (int)ATTACKED_BY_TYPE.SWORD:
                    Game1.pc.numAngerKilledBySword++;
                    Game1.currGameSetting.numAngerKilledBySword++;
                    break;
                case (int)ATTACKED_BY_TYPE.SWORD_SHOT:
                    Game1.pc.numAngerKilledBySwordShot++;
                    Game1.currGameSetting.numAngerKilledBySwordShot++;
                    break;
                case (int)ATTACKED_BY_TYPE.KAY_ATTACK_MODE:
                    Game1.pc.numAngerKilledByKayKnightAttackMode++;
                    Game1.currGameSetting.numAngerKilledByKayKnightAttackMode++;
                    break;
                case (int)ATTACKED_BY_TYPE.KAY_ATTACK_MODE_SPECIAL:
                    Game1.pc.numAngerKilledByKayKnightAttackModeSpecial++;
                    Game1.currGameSetting.numAngerKilledByKayKnightAttackModeSpecial++;
                    break;
                case (int)ATTACKED_BY_TYPE.KAY_DEFENSE_MODE:
                    Game1.pc.numAngerKilledByKayKnightDefenseMode++;
                    Game1.currGameSetting.numAngerKilledByKayKnightDefenseMode++;
                    break;
                case (int)ATTACKED_BY_TYPE.KAY_DEFENSE_MODE_SPECIAL:
                    Game1.pc.numAngerKilledByKayKnightDefenseModeSpecial++;
                    Game1.currGameSetting.numAngerKilledByKayKnightDefenseModeSpecial++;
                    break;
                case (int)ATTACKED_BY_TYPE.LANCELOT_ATTACK_MODE:
                    Game1.pc.numAngerKilledByLancelotKnightAttackMode++;
                    Game1.currGameSetting.numAngerKilledByLancelotKnightAttackMode++;
                    break;
                case (int)ATTACKED_BY_TYPE.LANCELOT_ATTACK_MODE_SPECIAL:
                    Game1.pc.numAngerKilledByLancelotKnightAttackModeSpecial++;
                    Game1.currGameSetting.numAngerKilledByLancelotKnightAttackModeSpecial++;
                    break;
                case (int)ATTACKED_BY_TYPE.LANCELOT_DEFENSE_MODE:
                    Game1.pc.numAngerKilledByLancelotKnightDefenseMode++;
                    Game1.currGameSetting.numAngerKilledByLancelotKnightDefenseMode++;
                    break;
                case (int)ATTACKED_BY_TYPE.LANCELOT_DEFENSE_MODE_SPECIAL:
                    Game1.pc.numAngerKilledByLancelotKnightDefenseModeSpecial++;
                    Game1.currGameSetting.numAngerKilledByLancelotKnightDefenseModeSpecial++;
                    break;
                case (int)ATTACKED_BY_TYPE.MERLIN_ATTACK_MODE:
                    Game1.pc.numAngerKilledByMerlinKnightAttackMode++;
                    Game1.currGameSetting.numAngerKilledByMerlinKnightAttackMode++;
                    break;
                case (int)ATTACKED_BY_TYPE.MERLIN_ATTACK_MODE_SPECIAL:
                    Game1.pc.numAngerKilledByMerlinKnightAttackModeSpecial++;
                    Game1.currGameSetting.numAngerKilledByMerlinKnightAttackModeSpecial++;
                    break;
                case (int)ATTACKED_BY_TYPE.MERLIN_DEFENSE_MODE:
                    Game1.pc.numAngerKilledByMerlinKnightDefenseMode++;
                    Game1.currGameSetting.numAngerKilledByMerlinKnightDefenseMode++;
                    break;
                case (int)ATTACKED_BY_TYPE.MERLIN_DEFENSE_MODE_SPECIAL:
                    Game1.pc.numAngerKilledByMerlinKnightDefenseModeSpecial++;
                    Game1.currGameSetting.numAngerKilledByMerlinKnightDefenseModeSpecial++;
                    break;
                case (int)ATTACKED_BY_TYPE.GUINEVERE_ATTACK_MODE:
                    Game1.pc.numAngerKilledByGuinevereKnightAttackMode++;
                    Game1.currGameSetting.numAngerKilledByGuinevereKnightAttackMode++;
                    break;
                case (int)ATTACKED_BY_TYPE.GUINEVERE_ATTACK_MODE_SPECIAL:
                    Game1.pc.numAngerKilledByGuinevereKnightAttackModeSpecial++;
                    Game1.currGameSetting.numAngerKilledByGuinevereKnightAttackModeSpecial++;
                    break;
                case (int)ATTACKED_BY_TYPE.GUINEVERE_DEFENSE_MODE:
                    Game1.pc.numAngerKilledByGuinevereKnightDefenseMode++;
                    Game1.currGameSetting.numAngerKilledByGuinevereKnightDefenseMode++;
                    break;
                case (int)ATTACKED_BY_TYPE.GUINEVERE_DEFENSE_MODE_SPECIAL:
                    Game1.pc.numAngerKilledByGuinevereKnightDefenseModeSpecial++;
                    Game1.currGameSetting.numAngerKilledByGuinevereKnightDefenseModeSpecial++;
                    break;
            }
        }
    }
}
