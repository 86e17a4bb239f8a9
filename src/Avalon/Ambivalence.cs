/*
 * Drives one Ambivalence enemy. initialise places it at a random level edge facing inward. Update
 * counts down its spawn invincibility, then moves it a fixed step each frame, flips its direction
 * and model rotation once it passes the opposite edge, and rebuilds its world matrix.
 * triggerCollision ends it: a body hit costs the player health and max health, while a player kill
 * gives multiplier, score and a drop. Both paths update game, manager and saved statistics and
 * remove it from EnemyManager.enemyList. chargeDir is the state all of this shares, and
 * setRotation must follow each change to it so the model faces the new way.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;

namespace Avalon
{
    // charges in a straight line from the level edge ("L"/"R" along X, "U" to +Z, "D" to -Z) and turns back at the far edge
    public class Ambivalence : Enemy
    {
        /// <summary>
        /// One of "R", "L", "U" or "D". Any other value, such as the initial empty string, means
        /// Update neither moves nor turns the enemy.
        /// </summary>
        public string chargeDir = "";
        /// <summary>
        /// Angles fed to updateMatrix; setRotation works them out from chargeDir.
        /// </summary>
        public float ambRotationY, ambRotationZ;
        /// <summary>
        /// Constants setRotation picks from: Pi about Y turns the model round, and a Z angle of 0,
        /// -Pi/2 or Pi sets its roll.
        /// </summary>
        public float ambRotationYInit = MathHelper.Pi;
        public float ambRotationZ90 = MathHelper.PiOver2;
        public float ambRotationZ180 = MathHelper.Pi;
        /// <summary>
        /// Taken from reducedMaxHealth on a body hit, on top of collisionDmg taken from currHealth.
        /// </summary>
        public int collisionDmgAmbivalence2;

        /// <summary>
        /// Reads speed, damage, multiplier and score from the current constants set, so they are
        /// fixed when the enemy is built; eName becomes the mesh name.
        /// </summary>
        public Ambivalence(Game game, string eName)
            : base(game)
        {
            transAmtHalf = Game1.currGameConstantsSetting.TransAmtAmbivalence * 0.5f;
            transAmtFull = Game1.currGameConstantsSetting.TransAmtAmbivalence;
            transAmt = Game1.currGameConstantsSetting.TransAmtAmbivalence;

            collisionDmg = Game1.currGameConstantsSetting.CollisionDmgAmbivalence;
            collisionDmgAmbivalence2 = Game1.currGameConstantsSetting.CollisionDmgAmbivalence2;
            multiplierChainsAmt = Game1.currGameConstantsSetting.MultiplierChainsAmtAmbivalence;
            scoreAmt = Game1.currGameConstantsSetting.ScoreAmtAmbivalence;

            meshName = eName;
            myGroup = ENEMY_GROUP.AMBIVALENCE;
        }

        // alive, invincible for a moment, at a random edge charging inwards
        public override void initialise()
        {
            scale = Matrix.CreateScale(1000.0f, 1000.0f, 1000.0f);
            isDead = false;
            enemySpawnInvincible = true;
            enemySpawnInvincibilityTime = Game1.currGameConstantsSetting.EnemySpawnInvincibilityTime;

            // Sides 0 and 1 are the X edges at Level.min.X and Level.max.X; sides 2 and 3 are the
            // Z edges at Level.min.Y and Level.max.Y. along is uniform in [-1, 1) and spreads the
            // spawn point along that edge. Example: side 2 with along 0.5 spawns at (0.5 *
            // Level.max.X, 50, Level.min.Y), charging "U" toward +Z.
            int side = Game1.random.Next(4);
            float along = (float)(Game1.random.NextDouble() * 2.0 - 1.0);
            if (side < 2)
            {
                position = new Vector3(side == 0 ? Level.min.X : Level.max.X, 50.0f, along * Level.max.Y);
                chargeDir = side == 0 ? "R" : "L";
            }
            else
            {
                position = new Vector3(along * Level.max.X, 50.0f, side == 2 ? Level.min.Y : Level.max.Y);
                chargeDir = side == 2 ? "U" : "D";
            }
            // Rotation and matrix are set here so the world matrix matches the spawn position and
            // direction from the start.
            setRotation();
            updateMatrix();
            base.Initialize();
        }

        // the same rotations EnemyManager.addOneAmbivalence gives each direction
        private void setRotation()
        {
            // Worked out: "R" gives Y 0 and Z -Pi/2, "L" gives Y Pi and Z -Pi/2, "U" gives Y Pi
            // and Z Pi, and "D" gives Y 0 and Z 0.
            ambRotationY = (chargeDir == "U" || chargeDir == "L") ? ambRotationYInit : 0.0f;
            ambRotationZ = chargeDir == "U" ? ambRotationZ180 : (chargeDir == "D" ? 0.0f : -ambRotationZ90);
        }

        /// <summary>
        /// Applies scale first, then roll about Z, then the turn about Y, then the move to
        /// position; changing this order changes how the model faces. Declared with new, so this
        /// version runs when called through an Ambivalence reference, as initialise and Update do.
        /// </summary>
        public new void updateMatrix()
        {
            scAndTrans = scale * Matrix.CreateRotationZ(ambRotationZ) * Matrix.CreateRotationY(ambRotationY) * Matrix.CreateTranslation(position);
        }

        public override void Update(GameTime gameTime)
        {
            if (meInGame)
            {
                // While the flag is set the enemy stands still and triggerCollision ignores it.
                // The frame that finds the timer below zero clears the flag, and movement begins
                // on the next frame.
                if (enemySpawnInvincible)
                {
                    if (enemySpawnInvincibilityTime < 0.0f)
                        enemySpawnInvincible = false;
                    else
                        enemySpawnInvincibilityTime -= (float)gameTime.ElapsedGameTime.TotalSeconds;
                }
                else
                {
                    // The step is a fixed transAmt per frame and is not scaled by elapsed time, so
                    // speed follows the frame rate.
                    if (chargeDir == "R")
                        position.X += transAmt;
                    else if (chargeDir == "L")
                        position.X -= transAmt;
                    else if (chargeDir == "U")
                        position.Z += transAmt;
                    else if (chargeDir == "D")
                        position.Z -= transAmt;

                    // The turn check runs after the move, so the enemy can pass the edge by up to
                    // one step before it reverses. Example: with Level.max.X 1000 and transAmt 30,
                    // X goes from 980 to 1010, chargeDir becomes "L", and the next frame brings it
                    // back to 980.
                    string back = chargeDir;
                    if (chargeDir == "R" && position.X >= Level.max.X) back = "L";
                    else if (chargeDir == "L" && position.X <= Level.min.X) back = "R";
                    else if (chargeDir == "U" && position.Z >= Level.max.Y) back = "D";
                    else if (chargeDir == "D" && position.Z <= Level.min.Y) back = "U";
                    // setRotation runs only on an actual turn, which keeps the model's facing in
                    // step with chargeDir.
                    if (back != chargeDir)
                    {
                        chargeDir = back;
                        setRotation();
                    }
                }
                // The matrix is rebuilt every frame while in game, including during invincibility.
                updateMatrix();
            }
        }

        /// <summary>
        /// Does its work at most once per enemy: the invincible and isDead guard turns later calls
        /// into no-ops, and the enemy leaves EnemyManager.enemyList at the end. killedByWhat is
        /// matched against ATTACKED_BY_TYPE values in killCounterUpdate.
        /// </summary>
        public override void triggerCollision(bool playerHit, bool weakness, int killedByWhat)
        {
            if (!enemySpawnInvincible && !isDead)
            {
                // In normal mode a weakness kill never counts, so score, explosion and statistics
                // all receive false.
                if (Game1.gametype == _GAMETYPE_.GAME_MODE_NORMAL)
                {
                    weakness = false;
                }

                // A body hit on the player still kills the enemy. It counts in killCounter and
                // killCounterUpdate like a player kill but gives no score or drop.
                if (playerHit)
                {
                    // Runs the right motor at half strength for chargeAttackVibrationDuration
                    // seconds; GamePadVibration stops it when that time runs out.
                    Game1.gamePadVib.setVibration(Game1.controllingPlayer, 0.0f, 0.5f, Game1.pc.chargeAttackVibrationDuration);
                    cue = AudioManager.GetCue("Hit");
                    cue.Play();

                    Game1.pc.currHealth = Game1.pc.currHealth - collisionDmg;
                    Game1.pc.reducedMaxHealth = Game1.pc.reducedMaxHealth - collisionDmgAmbivalence2;

                    Game1.comboMgr.HitByEnemy();
                }
                else
                {
                    // updateMultiplier reports whether a heart should drop, and dropItem uses that
                    // result.
                    bool dropHeart = Game1.pc.updateMultiplier(multiplierChainsAmt, position);
                    Game1.pc.updateScore(scoreAmt + Game1.comboMgr.GetCurrentComboScore(), weakness);
                    Game1.comboMgr.NewEnemyKilled();
                    dropItem(position, dropHeart);
                    Game1.gResourceMgr.addOneScoreKill(position, scoreAmt + Game1.comboMgr.GetCurrentComboScore(), weakness);
                }

                // From here both paths do the same: explosion, counters, then removal.
                createExplosion(weakness);

                Game1.pc.killCounter++;
                // Keeps EnemyManager's live totals in step with the removal from enemyList below.
                Game1.enemyMgr.inGameEnemiesCount--;
                Game1.enemyMgr.ambInGame--;
                isDead = true;

                killCounterUpdate(killedByWhat, weakness);

                // With meInGame false, Update does nothing further for this object.
                meInGame = false;
                EnemyManager.enemyList.Remove(this);
            }
        }

        /// <summary>
        /// Adds each kill to both the run's PlayerChar counters and the SaveData totals, so every
        /// statistic rises in pairs.
        /// </summary>
        private void killCounterUpdate(int killedByWhat, bool weakness)
        {
            PlayerChar p = Game1.pc;
            SaveData s = Game1.currGameSetting;
            p.numAmbivalenceKilled++; s.numAmbivalenceKilled++;
            if (weakness)
            {
                p.numAmbivalenceKilledByWeakness++; s.numAmbivalenceKilledByWeakness++;
            }

            // A killedByWhat that matches no case adds only to the totals and, if set, the
            // weakness count.
            switch (killedByWhat)
            {
                case (int)ATTACKED_BY_TYPE.SWORD: p.numAmbivalenceKilledBySword++; s.numAmbivalenceKilledBySword++; break;
                case (int)ATTACKED_BY_TYPE.SWORD_SHOT: p.numAmbivalenceKilledBySwordShot++; s.numAmbivalenceKilledBySwordShot++; break;
                case (int)ATTACKED_BY_TYPE.KAY_ATTACK_MODE: p.numAmbivalenceKilledByKayKnightAttackMode++; s.numAmbivalenceKilledByKayKnightAttackMode++; break;
                case (int)ATTACKED_BY_TYPE.KAY_ATTACK_MODE_SPECIAL: p.numAmbivalenceKilledByKayKnightAttackModeSpecial++; s.numAmbivalenceKilledByKayKnightAttackModeSpecial++; break;
                case (int)ATTACKED_BY_TYPE.KAY_DEFENSE_MODE: p.numAmbivalenceKilledByKayKnightDefenseMode++; s.numAmbivalenceKilledByKayKnightDefenseMode++; break;
                case (int)ATTACKED_BY_TYPE.KAY_DEFENSE_MODE_SPECIAL: p.numAmbivalenceKilledByKayKnightDefenseModeSpecial++; s.numAmbivalenceKilledByKayKnightDefenseModeSpecial++; break;
                case (int)ATTACKED_BY_TYPE.LANCELOT_ATTACK_MODE: p.numAmbivalenceKilledByLancelotKnightAttackMode++; s.numAmbivalenceKilledByLancelotKnightAttackMode++; break;
                case (int)ATTACKED_BY_TYPE.LANCELOT_ATTACK_MODE_SPECIAL: p.numAmbivalenceKilledByLancelotKnightAttackModeSpecial++; s.numAmbivalenceKilledByLancelotKnightAttackModeSpecial++; break;
                case (int)ATTACKED_BY_TYPE.LANCELOT_DEFENSE_MODE: p.numAmbivalenceKilledByLancelotKnightDefenseMode++; s.numAmbivalenceKilledByLancelotKnightDefenseMode++; break;
                case (int)ATTACKED_BY_TYPE.LANCELOT_DEFENSE_MODE_SPECIAL: p.numAmbivalenceKilledByLancelotKnightDefenseModeSpecial++; s.numAmbivalenceKilledByLancelotKnightDefenseModeSpecial++; break;
                case (int)ATTACKED_BY_TYPE.MERLIN_ATTACK_MODE: p.numAmbivalenceKilledByMerlinKnightAttackMode++; s.numAmbivalenceKilledByMerlinKnightAttackMode++; break;
                case (int)ATTACKED_BY_TYPE.MERLIN_ATTACK_MODE_SPECIAL: p.numAmbivalenceKilledByMerlinKnightAttackModeSpecial++; s.numAmbivalenceKilledByMerlinKnightAttackModeSpecial++; break;
                case (int)ATTACKED_BY_TYPE.MERLIN_DEFENSE_MODE: p.numAmbivalenceKilledByMerlinKnightDefenseMode++; s.numAmbivalenceKilledByMerlinKnightDefenseMode++; break;
                case (int)ATTACKED_BY_TYPE.MERLIN_DEFENSE_MODE_SPECIAL: p.numAmbivalenceKilledByMerlinKnightDefenseModeSpecial++; s.numAmbivalenceKilledByMerlinKnightDefenseModeSpecial++; break;
                case (int)ATTACKED_BY_TYPE.GUINEVERE_ATTACK_MODE: p.numAmbivalenceKilledByGuinevereKnightAttackMode++; s.numAmbivalenceKilledByGuinevereKnightAttackMode++; break;
                case (int)ATTACKED_BY_TYPE.GUINEVERE_ATTACK_MODE_SPECIAL: p.numAmbivalenceKilledByGuinevereKnightAttackModeSpecial++; s.numAmbivalenceKilledByGuinevereKnightAttackModeSpecial++; break;
                case (int)ATTACKED_BY_TYPE.GUINEVERE_DEFENSE_MODE: p.numAmbivalenceKilledByGuinevereKnightDefenseMode++; s.numAmbivalenceKilledByGuinevereKnightDefenseMode++; break;
                case (int)ATTACKED_BY_TYPE.GUINEVERE_DEFENSE_MODE_SPECIAL: p.numAmbivalenceKilledByGuinevereKnightDefenseModeSpecial++; s.numAmbivalenceKilledByGuinevereKnightDefenseModeSpecial++; break;
            }
        }
    }
}
