/*
 * Runs one Fear enemy. It spawns at a random point pulled 250 units in from the level's extent and
 * plays a squash-and-stretch grow-in while it cannot be hurt. After that it chases the player on
 * each Update and dashes away when the player is within 1000 units and the player's angle is close
 * to the heading that points from the player to the Fear. Its position is kept inside Level bounds
 * and passed to a FearShadow, whose trail is updated and drawn beside it. LoadContent, and
 * animationSetup for skinned meshes, must run before Update or Draw. triggerCollision settles a
 * kill or a hit on the player only once, updates score, combo and kill statistics, and removes the
 * enemy from EnemyManager.enemyList.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using SkinnedModel;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;

namespace Avalon
{
    public class Fear : Enemy
    {
        /// <summary>
        /// Spawn coordinates on the ground plane: X maps to world X and Y maps to world Z.
        /// initialise() overwrites them, or the pos argument sets them.
        /// </summary>
        public float positionIndexX;
        public float positionIndexY;

        /// <summary>
        /// True while dashing away along escapeDir. It is cleared when escapeTime runs out, when a
        /// level edge is reached, or when the chase branch runs.
        /// </summary>
        public bool escaping;
        public Vector3 escapeDir = new Vector3();
        /// <summary>
        /// Length of one dash in seconds. escapeTime counts down from this value and is reset to it
        /// whenever an escape ends.
        /// </summary>
        public float escapeTimeInitial = 0.3f;
        public float escapeTime = 0.3f;

        public FearShadow fearShadow;
        /// <summary>
        /// Uniform scale for the static mesh. The skinned mesh uses FearAnimScale once its spawn
        /// pulse has finished.
        /// </summary>
        public float FearScale = 1500f;
        public float FearAnimScale = 1.52f;

        /// <summary>
        /// Health taken from the player on a collision. The first value comes off current health
        /// and the second off reduced maximum health.
        /// </summary>
        public int collisionDmgFear;
        public int collisionDmgFear2;
        public int multiplierChainsAmtFear;

        public int scoreAmtFear;

        // for choosing sign variance in player location duing spawning (so that it spanws from the corner)
        int[] signedNumArray = new int[2];
        int signedNum = 1;
        /// <summary>
        /// Always the opposite of signedNum, and it decides whether the 250-unit inset is added or
        /// subtracted.
        /// </summary>
        int controlSignX = 1;
        int controlSignY = 1;


        /// <summary>
        /// Sets step sizes and collision values, then picks a random spawn through initialise().
        /// The mesh is attached later, in LoadContent.
        /// </summary>
        public Fear(Game game)
            : base(game)
        {
            transAmtHalf = 15.00f;
            transAmtFull = 30.00f;
            transAmt = 30.00f;

            collisionDmgFear = Game1.currGameConstantsSetting.CollisionDmgAnger;
            collisionDmgFear2 = Game1.currGameConstantsSetting.CollisionDmgAnger2;
            multiplierChainsAmtFear = Game1.currGameConstantsSetting.MultiplierChainsAmtAnger;
            scoreAmtFear = 300;



            initialise();
            myGroup = ENEMY_GROUP.FEAR;
        }

        public Fear(Game game, string eName)
            : base(game)
        {
            transAmtHalf = 15.00f;
            transAmtFull = 30.00f;
            transAmt = 30.00f;
            collisionDmgFear = Game1.currGameConstantsSetting.CollisionDmgAnger;
            collisionDmgFear2 = Game1.currGameConstantsSetting.CollisionDmgAnger2;
            multiplierChainsAmtFear = Game1.currGameConstantsSetting.MultiplierChainsAmtAnger;
            scoreAmtFear = 300;
            initialise();
            meshName = eName;
            myGroup = ENEMY_GROUP.FEAR;
        }

        /// <summary>
        /// Places the enemy at pos, with height 50, and calls base.Initialize() directly.
        /// initialise() is not called here, so the random spawn and the spawn pulse and
        /// invincibility setup it does are not applied.
        /// </summary>
        public Fear(Game game, string eName, Vector2 pos)
            : base(game)
        {
            scale = Matrix.CreateScale(FearScale, FearScale, FearScale);
            isDead = false;
            meshName = eName;
            myGroup = ENEMY_GROUP.FEAR;
            positionIndexX = pos.X;
            positionIndexY = pos.Y;
            transAmtHalf = 15.00f;
            transAmtFull = 30.00f;
            transAmt = 30.00f;
            collisionDmgFear = Game1.currGameConstantsSetting.CollisionDmgAnger;
            collisionDmgFear2 = Game1.currGameConstantsSetting.CollisionDmgAnger2;
            multiplierChainsAmtFear = Game1.currGameConstantsSetting.MultiplierChainsAmtAnger;
            scoreAmtFear = 300;

            position = new Vector3(positionIndexX, 50, positionIndexY);
            updateMatrix();
            base.Initialize();
        }

        ~Fear()
        {
        }

       
        /// <summary>
        /// Resets per-life state: spawn invincibility for the configured time, a 1.5 s
        /// squash-and-stretch with amplitude 1.5, and a random spawn point.
        /// </summary>
        public override void initialise()
        {
            scale = Matrix.CreateScale(FearScale, FearScale, FearScale);
            isDead = false;
            escaping = false;
            enemySpawnInvincible = true;
            enemySpawnInvincibilityTime = Game1.currGameConstantsSetting.EnemySpawnInvincibilityTime;
            enemySpawnScale = 1.5f;
            enemySpawnSquashStretchTime = 1.5f;
            enemySpawnSquashStretchCurrtime = 0.0f;
            enemySpawnSquashStretchOn = true;

            // for getting positive controlled numbers in terms of variance in player;s start position during spawning so that it spanws from the corner
            signedNumArray[0] = -1;
            signedNumArray[1] = 1;
            // Random.Next(2) returns 0 or 1, so signedNum is -1 or 1 with equal odds, and X and Y
            // share that one sign.
            signedNum = signedNumArray[Game1.random.Next(2)];


            // NextDouble is in [0,1), so each coordinate lies between 0 and Level.max times the
            // sign. For example, with Level.max.X at 2000, a draw of 0.9 and a sign of -1, X is
            // -1800.
            positionIndexX = (float)(Level.max.X * Game1.random.NextDouble() * signedNum);
            positionIndexY = (float)(Level.max.Y * Game1.random.NextDouble() * signedNum);


            // The inset always points back toward zero. A positive sign subtracts 250 and a
            // negative sign adds 250, so -1800 becomes -1550.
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
            updateMatrix();
            base.Initialize();
        }


        public void LoadContent()
        {

            // Uses the one Fear model held by EnemyManager, so that model must already be loaded.
            mesh = EnemyManager.meshFear;

            // The shadow starts with both its start and end at the current position, so its
            // direction stays zero until Update moves the enemy.
            fearShadow = new FearShadow(base.Game, "models\\enemy\\Fear\\Fear_03_CT", "fearshadow");

            fearShadow.LoadContent();
            

            fearShadow.setProperty(position, position);
            

        }

        /// <summary>
        /// Draws nothing unless meInGame is true. Static meshes are drawn through BasicEffect and
        /// skinned meshes through SkinnedEffect, so the model's effects must be of that type for
        /// the casts to succeed.
        /// </summary>
        public override void Draw(GameTime gameTime, Matrix camWorld)
        {

            if (meInGame)
            {
                if (!isAnimatedMesh)
                {
                    foreach (ModelMesh mesh in mesh.Meshes)
                    {
                        foreach (Effect effect in mesh.Effects)
                        {
                            BasicEffect beffect = (BasicEffect)effect;
                            beffect.EnableDefaultLighting();
                            beffect.PreferPerPixelLighting = true;

                            if (enemySpawnSquashStretchOn)
                            {
                                // Spawn pulse: scale = 1.5·sin(2πt/1.5)+1 with the defaults. It
                                // peaks at 2.5 when t is 0.375 s and is back to 1 when t is 1.5 s.
                                float scale = enemySpawnScale * (float)System.Math.Sin((2.0f / enemySpawnSquashStretchTime) * MathHelper.Pi * enemySpawnSquashStretchCurrtime) + 1;

                                // Values below 1 are remapped so the dip bottoms out at
                                // 1/enemySpawnScale instead of going negative. With 1.5, k is
                                // 0.222, and the raw minimum of -0.5 becomes 0.222·(-0.5)+0.778 =
                                // 0.667.
                                if (1 > scale)
                                {
                                    float k = (1 - (1 / enemySpawnScale)) / enemySpawnScale;
                                    scale = k * scale + (1f - k);
                                }

                                // The pulse scale sits between the bone transform and scAndTrans,
                                // so it scales the mesh in model space before the mesh is placed.
                                beffect.World = transforms[mesh.ParentBone.Index] * Matrix.CreateScale(scale) * scAndTrans;
                            }
                            else
                            {
                                beffect.World = transforms[mesh.ParentBone.Index] * scAndTrans;
                            }


                            beffect.View = Game1.cam.view;
                            beffect.Projection = Game1.cam.proj;
                        }
                        mesh.Draw();
                    }
                }
                else
                {
                    // Animated models 
                    float scale = 1f;
                    // During the pulse, the pulse value replaces FearAnimScale rather than
                    // multiplying it. Once the pulse is off, the fixed 1.52 is used.
                    if (enemySpawnSquashStretchOn)
                    {
                        scale = enemySpawnScale * (float)System.Math.Sin((2.0f / enemySpawnSquashStretchTime) * MathHelper.Pi * enemySpawnSquashStretchCurrtime) + 1;

                        if (1 > scale)
                        {
                            float k = (1 - (1 / enemySpawnScale)) / enemySpawnScale;
                            scale = k * scale + (1f - k);
                        }
                    }
                    else
                    {
                        scale = FearAnimScale;
                    }
                   

                    for (int i = 0; i < myBones.Length; i++)
                    {
                        // Each skin bone is turned to orientAngle, scaled, moved to position and
                        // raised 500 units on Y. This array is then given to every SkinnedEffect.
                        myTranslation[i] = myBones[i] * Matrix.CreateRotationY(orientAngle) * Matrix.CreateScale(scale) * Matrix.CreateTranslation(position) * Matrix.CreateTranslation(new Vector3(0, 500, 0));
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
              
                // The shadow trail is drawn on every frame the enemy is in game, even while it is
                // still spawn-invincible.
                fearShadow.Draw(gameTime, camWorld);
            }

        }

        public override void Update(GameTime gameTime)
        {
           
            if (meInGame)
            {

                float pcOrientAngle = Game1.pc.orientAngle;
                // Maps the player's angle from (-π,0) into (π,2π) so it can be compared in [0,2π).
                // For example, -π/2 becomes 3π/2.
                if (pcOrientAngle < 0)
                {
                    pcOrientAngle = MathHelper.Pi + (MathHelper.Pi + pcOrientAngle);
                }


                // Time for the spawn scale animation
                if (enemySpawnSquashStretchOn)
                {
                    // The pulse stops only once the elapsed time is greater than its length, so
                    // the last drawn frame can run slightly past 1.5 s.
                    if (enemySpawnSquashStretchCurrtime > enemySpawnSquashStretchTime)
                    {
                        // No stretch and squash
                        enemySpawnSquashStretchOn = false;
                    }
                    else
                    {
                        enemySpawnSquashStretchCurrtime += (float)gameTime.ElapsedGameTime.TotalSeconds;
                    }
                }


                // Movement, escaping and the shadow update are all skipped until spawn
                // invincibility has counted down below zero.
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
                    // The Vector2 holds the XZ offset, so its Y component is world Z.
                    Vector3 toPlayer = Game1.pc.getPlayerPosition() - this.position;
                    Vector3 opposite = this.position - Game1.pc.getPlayerPosition();
                    Vector2 direction = new Vector2(toPlayer.X, toPlayer.Z);
                   
                    float orientSideAngle = 0.0f;

                    if (!escaping)
                    {
                        // Acos of the dot product with -UnitY gives an angle in [0,π] from the -Z
                        // axis, and mirroring it when X is positive makes it a full turn. For
                        // example, a player straight along +X gives a dot of 0 and an acos of π/2.
                        // That mirrors to 3π/2, with orientSideAngle at π/2.
                        direction.Normalize();
                        float dot = Vector2.Dot(direction, -Vector2.UnitY);
                        orientAngle = (float)System.Math.Acos(dot);
                        if (direction.X > 0)
                        {
                            orientAngle = (float)(System.Math.PI * 2 - orientAngle);
                            // orientSideAngle is orientAngle turned by π, the heading that points
                            // away from the player.
                            orientSideAngle = orientAngle - MathHelper.Pi;
                        }
                        else
                        {
                            orientSideAngle = orientAngle + MathHelper.Pi;
                        }
                    }
                   
                    // A dash already under way carries on only while the enemy is at least 1000
                    // units away. Each step moves 5·transAmt, which is 150 with the default 30,
                    // per Update call, and the dash ends once escapeTime seconds have passed.
                    if (escaping && toPlayer.Length() >= 1000)
                    {
                        position += escapeDir * (transAmt * 5);
                        escapeTime -= (float)gameTime.ElapsedGameTime.TotalSeconds;
                        if (escapeTime <= 0.0f)
                        {
                            escapeTime = escapeTimeInitial;
                            escaping = false;
                        }
                    }
                    else
                    {
                        // Starts an escape when the enemy is within 1000 units and the absolute
                        // values of the away heading and the player's mapped angle differ by at
                        // most 1.3 rad. It also requires that the player is not using the special
                        // of the TELEPORT knight.
                        if (toPlayer.Length() < 1000 && (System.Math.Abs(System.Math.Abs(orientSideAngle) - System.Math.Abs(pcOrientAngle)) <= 1.3f)
                            && !(Game1.pc.usingSpecial && Game1.pc.currKnight == KNIGHT.TELEPORT))
                        {
                            orientAngle = orientSideAngle;
                            opposite.Normalize();
                            escapeDir = opposite;
                            // The first dash step is taken on the same frame the escape starts.
                            position += escapeDir * (transAmt * 5);
                            escaping = true;
                        }
                        else
                        {
                            // Otherwise the enemy chases, taking one transAmt step toward the
                            // player per Update call; the step is not scaled by elapsed time.
                            toPlayer.Normalize();
                            position = position + toPlayer * transAmt;
                            escaping = false;
                        }
                    }

                    // Level min and max X and Y bound world X and Z. Reaching an edge clamps the
                    // position and ends any escape, with its timer reset.
                    if (position.X < Level.min.X)
                    {
                        position.X = Level.min.X;
						escaping = false;
                        escapeTime = escapeTimeInitial;
                    }

                    if (position.X > Level.max.X)
                    {
                        position.X = Level.max.X;
						escaping = false;
                        escapeTime = escapeTimeInitial;
                    }

                    if (position.Z < Level.min.Y)
                    {
                        position.Z = Level.min.Y;
						escaping = false;
                        escapeTime = escapeTimeInitial;
                    }

                    if (position.Z > Level.max.Y)
                    {
                        position.Z = Level.max.Y;
						escaping = false;
                        escapeTime = escapeTimeInitial;
                    }

                    // Trigger fear's shadow to be in the same position
                    

                    if (fearShadow.endingPoint != this.position)
                    {
                        // Only the end point moves. Keeping the old start makes the trail reach
                        // from where it began to the current position, and setProperty works out
                        // its length and direction again.
                        fearShadow.setProperty(fearShadow.startingPoint, position);
                    }

                    // The shadow hurts the player only while this flag is true.
                    fearShadow.setEscapeStatus(escaping);

                    fearShadow.Update(gameTime);
                }


                updateMatrix();

                if (isAnimatedMesh)
                {
                    // Needs animationSetup to have created animationPlayer before the first
                    // Update.
                    animationPlayer.UpdateByKeyframe(gameTime.ElapsedGameTime, true, Matrix.Identity);
                }
            }
        }

        /// <summary>
        /// Settles a collision once and does nothing while the enemy is spawn-invincible or already
        /// dead. playerHit set to true means the enemy ran into the player; false means the player
        /// killed it.
        /// </summary>
        public override void triggerCollision(bool playerHit, bool weakness, int killedByWhat)
        {
            if (!enemySpawnInvincible && !isDead)
            {
                // Normal mode never awards the weakness bonus.
                if (Game1.gametype == _GAMETYPE_.GAME_MODE_NORMAL)
                    weakness = false;

                bool dropHeart = false;

                if (!playerHit)
                {
                    // for setting multiplier and setting its draw to show it

                    dropHeart = Game1.pc.updateMultiplier(multiplierChainsAmtFear, position);

                    // updateScore will add extra multiplier within itself
                    Game1.pc.updateScore(scoreAmtFear + Game1.comboMgr.GetCurrentComboScore(), weakness);

                    // Runs after the score is worked out, so this kill scores with the combo value
                    // from before it is counted.
                    Game1.comboMgr.NewEnemyKilled();

                }

                if (playerHit)
                {
                    Game1.gamePadVib.setVibration(Game1.controllingPlayer, 0.0f, 0.5f,
                        Game1.pc.chargeAttackVibrationDuration);
                    cue = AudioManager.GetCue("Hit");
                    cue.Play();

                    // A hit lowers both current health and the reduced maximum health.
                    Game1.pc.currHealth -= collisionDmgFear;

                    Game1.pc.reducedMaxHealth -= collisionDmgFear2;

                    Game1.gamePadVib.setVibration(Game1.controllingPlayer, 0.0f, 0.5f,
                        Game1.pc.chargeAttackVibrationDuration);
                    
                    Game1.comboMgr.HitByEnemy();
                }

                if (!playerHit)
                {
                    // Item drops, including a heart when updateMultiplier asked for one, happen
                    // only on a player kill.
                    dropItem(position, dropHeart);
                }

                createExplosion(weakness);
                if (!isDead)
                {
                    // Enemy counts drop once per enemy, because isDead, set just below, makes any
                    // later call skip the whole method.
                    Game1.pc.killCounter++;
                    Game1.enemyMgr.inGameEnemiesCount--;
                    Game1.enemyMgr.fearInGame--;
                }

                isDead = true;

                killCounterUpdate(killedByWhat, weakness);

                if (!playerHit)
                {
                    Game1.gResourceMgr.addOneScoreKill(position, scoreAmtFear + Game1.comboMgr.GetCurrentComboScore(), weakness);
                }

                // Clearing meInGame stops Update and Draw for this instance, and it is also taken
                // off the shared enemy list.
                meInGame = false;

                EnemyManager.enemyList.Remove(this);
            }
        }

        /// <summary>
        /// Needs a model whose Tag is SkinningData and throws otherwise. It marks frames 1 to 200
        /// of Take 001 as BindPose and frames 201 to 799 as Fly, then plays Fly.
        /// </summary>
        public void animationSetup()
        {
            if (isAnimatedMesh)
            {
                SkinningData skinningData = mesh.Tag as SkinningData;
                if (skinningData == null)
                    throw new InvalidOperationException("This model does not contain a SkinningData tag.");


                // Create an animation player, and start decoding an animation clip.
                animationPlayer = new AnimationPlayer(skinningData);


                AnimationClip clip = skinningData.AnimationClips["Take 001"];


                animationPlayer.StartClip(clip);

                animationPlayer.actionClips.Add(new actionClip("BindPose", 1, 200));
                animationPlayer.actionClips.Add(new actionClip("Fly", 201, 799));

                animationPlayer.SetActionClip("Fly");
            }
        }

        /// <summary>
        /// Each kill is counted both in the player's statistics and in the current game settings.
        /// Weakness kills get an extra count, and the switch adds one count per attack type.
        /// </summary>
        void killCounterUpdate(int killedByWhat, bool weakness)
        {
            Game1.pc.numFearKilled++;

            Game1.currGameSetting.numFearKilled++;

            if (weakness)
            {
                Game1.pc.numFearKilledByWeakness++;

                Game1.currGameSetting.numFearKilledByWeakness++;
            }


            switch (killedByWhat)
            {
                case (int)ATTACKED_BY_TYPE.SWORD:
                    Game1.pc.numFearKilledBySword++;

                    Game1.currGameSetting.numFearKilledBySword++;
                    break;


                case (int)ATTACKED_BY_TYPE.SWORD_SHOT:
                    Game1.pc.numFearKilledBySwordShot++;

                    Game1.currGameSetting.numFearKilledBySwordShot++;
                    break;


                case (int)ATTACKED_BY_TYPE.KAY_ATTACK_MODE:
                    Game1.pc.numFearKilledByKayKnightAttackMode++;

                    Game1.currGameSetting.numFearKilledByKayKnightAttackMode++;
                    break;


                case (int)ATTACKED_BY_TYPE.KAY_ATTACK_MODE_SPECIAL:
                    Game1.pc.numFearKilledByKayKnightAttackModeSpecial++;

                    Game1.currGameSetting.numFearKilledByKayKnightAttackModeSpecial++;
                    break;


                case (int)ATTACKED_BY_TYPE.KAY_DEFENSE_MODE:
                    Game1.pc.numFearKilledByKayKnightDefenseMode++;

                    Game1.currGameSetting.numFearKilledByKayKnightDefenseMode++;
                    break;


                case (int)ATTACKED_BY_TYPE.KAY_DEFENSE_MODE_SPECIAL:
                    Game1.pc.numFearKilledByKayKnightDefenseModeSpecial++;

                    Game1.currGameSetting.numFearKilledByKayKnightDefenseModeSpecial++;
                    break;

                case (int)ATTACKED_BY_TYPE.LANCELOT_ATTACK_MODE:
                    Game1.pc.numFearKilledByLancelotKnightAttackMode++;

                    Game1.currGameSetting.numFearKilledByLancelotKnightAttackMode++;
                    break;


                case (int)ATTACKED_BY_TYPE.LANCELOT_ATTACK_MODE_SPECIAL:
                    Game1.pc.numFearKilledByLancelotKnightAttackModeSpecial++;

                    Game1.currGameSetting.numFearKilledByLancelotKnightAttackModeSpecial++;
                    break;


                case (int)ATTACKED_BY_TYPE.LANCELOT_DEFENSE_MODE:
                    Game1.pc.numFearKilledByLancelotKnightDefenseMode++;

                    Game1.currGameSetting.numFearKilledByLancelotKnightDefenseMode++;
                    break;


                case (int)ATTACKED_BY_TYPE.LANCELOT_DEFENSE_MODE_SPECIAL:
                    Game1.pc.numFearKilledByLancelotKnightDefenseModeSpecial++;

                    Game1.currGameSetting.numFearKilledByLancelotKnightDefenseModeSpecial++;
                    break;

                case (int)ATTACKED_BY_TYPE.MERLIN_ATTACK_MODE:
                    Game1.pc.numFearKilledByMerlinKnightAttackMode++;

                    Game1.currGameSetting.numFearKilledByMerlinKnightAttackMode++;
                    break;


                case (int)ATTACKED_BY_TYPE.MERLIN_ATTACK_MODE_SPECIAL:
                    Game1.pc.numFearKilledByMerlinKnightAttackModeSpecial++;

                    Game1.currGameSetting.numFearKilledByMerlinKnightAttackModeSpecial++;
                    break;


                case (int)ATTACKED_BY_TYPE.MERLIN_DEFENSE_MODE:
                    Game1.pc.numFearKilledByMerlinKnightDefenseMode++;

                    Game1.currGameSetting.numFearKilledByMerlinKnightDefenseMode++;
                    break;


                case (int)ATTACKED_BY_TYPE.MERLIN_DEFENSE_MODE_SPECIAL:
                    Game1.pc.numFearKilledByMerlinKnightDefenseModeSpecial++;

                    Game1.currGameSetting.numFearKilledByMerlinKnightDefenseModeSpecial++;
                    break;

                case (int)ATTACKED_BY_TYPE.GUINEVERE_ATTACK_MODE:
                    Game1.pc.numFearKilledByGuinevereKnightAttackMode++;

                    Game1.currGameSetting.numFearKilledByGuinevereKnightAttackMode++;
                    break;


                case (int)ATTACKED_BY_TYPE.GUINEVERE_ATTACK_MODE_SPECIAL:
                    Game1.pc.numFearKilledByGuinevereKnightAttackModeSpecial++;

                    Game1.currGameSetting.numFearKilledByGuinevereKnightAttackModeSpecial++;
                    break;


                case (int)ATTACKED_BY_TYPE.GUINEVERE_DEFENSE_MODE:
                    Game1.pc.numFearKilledByGuinevereKnightDefenseMode++;

                    Game1.currGameSetting.numFearKilledByGuinevereKnightDefenseMode++;
                    break;


                case (int)ATTACKED_BY_TYPE.GUINEVERE_DEFENSE_MODE_SPECIAL:
                    Game1.pc.numFearKilledByGuinevereKnightDefenseModeSpecial++;

                    Game1.currGameSetting.numFearKilledByGuinevereKnightDefenseModeSpecial++;
                    break;


                // Attack types not listed only add to the totals above.
                default:
                    break;
            }
        }
    }
}
