/*
 * Runs once per frame and resolves every contact between pc, its knights and their attacks on one
 * side and enemies, shot projectiles and collectible resources on the other. Most checks use the
 * same pattern: gather candidates from the cell of qt.grid that holds a point plus up to eight
 * neighbours into a reused scratch list, test a distance, then call triggerCollision with an
 * ATTACKED_BY_TYPE id chosen from the knight, attack or defense mode and special state, and play
 * an explode or weak-explode cue. Shots are resolved first, then flagged shots are trimmed from
 * the front of the list, then the fWhip, fWave, flame bomb, KAY sword and shields, TELEPORT aura
 * and shadow, swordSlash and resource pickup. Each section appends to a shared scratch list
 * (tempEnList, shotProjMgr.tEnList or tempGResourceList) and clears it afterwards. Nearly all game
 * state is read and written through static members of Game1, PlayerChar and EnemyManager.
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

namespace Avalon
{
    /// <summary>
    /// Registered as a GameComponent, so the framework calls Update every frame. Between frames it
    /// keeps only the cue handles, the scratch lists and the fWave round-robin index; everything
    /// else is recomputed from the static game state each time.
    /// </summary>
    public class CollisionManager : Microsoft.Xna.Framework.GameComponent
    {
         
        /// <summary>
        /// The scratch lists are allocated once here and then filled and cleared by Update every
        /// frame. That keeps them empty between sections and avoids a new list for each check.
        /// </summary>
        public CollisionManager(Game game)
            : base(game)
        {
            tempEnList = new List<Enemy>();
            currEnList = null;
            tempGResourceList = new List<GameResource>();
        }
        ~CollisionManager()
        {
            
        }
        /// <summary>
        /// Shared candidate list for every enemy section of Update. Each section appends the
        /// enemies of up to nine grid cells and must clear the list when done. A section that left
        /// it filled would make the next section test stale enemies from another area as well.
        /// </summary>
        public List<Enemy> tempEnList;
        public List<Enemy> currEnList;
        /// <summary>
        /// Candidate list for resource pickup. It is filled and cleared only inside the
        /// mainGameActive section at the end of Update.
        /// </summary>
        public List<GameResource> tempGResourceList;
        /// <summary>
        /// Reused for one-shot sounds (Hit and ManaStock). A fresh cue is fetched and played on
        /// each use, so overlapping hits can each make a sound.
        /// </summary>
        private Cue cue;
        /// <summary>
        /// Kept across frames so that a new Collect sound starts only when no earlier one is still
        /// playing, even when several resources are touched in one frame.
        /// </summary>
        private Cue crystalsCue;


        /// <summary>
        /// Explosion cue shared by every normal kill path. Update replaces it with a fresh cue
        /// whenever it is null or has stopped.
        /// </summary>
        private Cue exCue;
        /// <summary>
        /// Weak-explosion cue, shared the same way as exCue by the paths that pass true as
        /// triggerCollision's second argument or that hit FEAR and similar groups.
        /// </summary>
        private Cue wexCue;

        /// <summary>
        /// The single fWave flame checked this frame. It is chosen round-robin from
        /// fWave.flameList.
        /// </summary>
        private Flame fwjTemp;
        /// <summary>
        /// Round-robin position in fWave.flameList. It advances by one each frame, so only one
        /// flame is tested per Update and every flame is tested once per Count frames.
        /// </summary>
        private int flameId = 0;

        /// <summary>
        /// Section order matters. The TELEPORT aura sets enemy and shot transAmt before the
        /// swordSlash test reads it in this frame. The shot sections at the top read the values
        /// left by the previous frame. Shots flagged toRemove in this frame are trimmed right after
        /// the shot loop, before the other sections run.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            

            // A cue can be played only once. After it stops, a new one is fetched so the next hit
            // can play again. While it is still playing the old handle is kept, so at most one
            // explosion from this handle sounds at a time.
            if (exCue == null || exCue.IsStopped)
            {
                exCue = AudioManager.GetCue("Explode");
            }

            if (wexCue == null || wexCue.IsStopped)
            {
                wexCue = AudioManager.GetCue("WeakExplode");
            }

            // Runs only for KAY in attack mode. When pc.position and the current knight are closer
            // than 680 units, they are pushed apart by moving pc forward along their offset and
            // every knight back by the same amount.
            if (Game1.pc.inAttackMode && Game1.pc.currKnight == KNIGHT.KAY)
            {
                // Offset pointing from the current knight to pc. Its length is the gap that is
                // compared with 680.
                Vector3 temp_diff = Game1.pc.position - Game1.pc.knights[(int)Game1.pc.currKnight].position;
                float temp_size = temp_diff.Length();
                // Example: a gap of 300 becomes 600 this frame, because pc moves +150 and the
                // knight moves -150. 600 is still under 680, so the next frame doubles it again to
                // 1200, and the push then stops.
                if (temp_size < 680.0f)
                {
                    temp_diff.Normalize();
                    // When pc and the knight share a position the length is zero, and normalising
                    // gives NaN components. This check skips that case so NaN never gets into the
                    // positions.
                    if (!float.IsNaN(temp_diff.X) && !float.IsNaN(temp_diff.Y) && !float.IsNaN(temp_diff.Z))
                    {
                        // Normalising and then multiplying by the original length and 0.5 gives
                        // half the original offset. For an offset (100,0,0) this is (50,0,0).
                        temp_diff = temp_diff * temp_size * 0.5f;
                        Game1.pc.position += temp_diff;
                        // Every knight in knights is moved, not only the current one, so the
                        // knights keep their positions relative to each other while pc separates
                        // from them.
                        for (int i = 0; i < PlayerChar.NUM_KNIGHT; i++)
                        {
                            Game1.pc.knights[i].position -= temp_diff;
                        }
                    }
                }
            }

            // The loop only sets flags and never adds to or removes from shotProjList. Removal
            // waits until after the loop, because changing a List during foreach would throw.
            foreach (ShotProjectile sp in Game1.shotProjMgr.shotProjList)
            {
                // Out-of-bound shots are only flagged. They skip collision and tEnList filling, so
                // nothing needs clearing for them.
                if (sp.isOutOfBound())
                {
                    sp.toRemove = true;
                    sp.meInGame = false;
                }
                else
                {
                    // Shots with GAME_OBJECT.SWORD_PROJECTILE damage enemies. The candidate set is
                    // the shot's own cell in qt.grid and its neighbours.
                    if (sp.objectWhichTheBulletIsShotFrom == GAME_OBJECT.SWORD_PROJECTILE)
                    {
                        //Test to decrease collision checks
                        Game1.shotProjMgr.tEnList.AddRange(Game1.qt.grid[sp.gridRow, sp.gridCol].ToArray());
                        // The row guards keep indices inside 0 to numDivision-1. For example, with
                        // numDivision 8 a shot in cell (0,7) collects only (0,7), (1,7), (1,6) and
                        // (0,6), while an interior cell collects all nine. The shot's own gridRow
                        // and gridCol are used without a check, so they must already be in range.
                        if (sp.gridRow >= 1)
                        {
                            Game1.shotProjMgr.tEnList.AddRange(Game1.qt.grid[sp.gridRow - 1, sp.gridCol].ToArray());

                            if (sp.gridCol >= 1)
                            {
                                Game1.shotProjMgr.tEnList.AddRange(Game1.qt.grid[sp.gridRow - 1, sp.gridCol - 1].ToArray());
                            }

                            // numDivision - 1 is the last valid column. An enemy in column
                            // numDivision - 1 gets no right-hand neighbour.
                            if (sp.gridCol < Game1.qt.numDivision - 1)
                            {
                                Game1.shotProjMgr.tEnList.AddRange(Game1.qt.grid[sp.gridRow - 1, sp.gridCol + 1].ToArray());
                            }
                        }

                        if (sp.gridRow < Game1.qt.numDivision - 1)
                        {
                            Game1.shotProjMgr.tEnList.AddRange(Game1.qt.grid[sp.gridRow + 1, sp.gridCol].ToArray());

                            if (sp.gridCol >= 1)
                            {
                                Game1.shotProjMgr.tEnList.AddRange(Game1.qt.grid[sp.gridRow + 1, sp.gridCol - 1].ToArray());
                            }

                            if (sp.gridCol < Game1.qt.numDivision - 1)
                            {
                                Game1.shotProjMgr.tEnList.AddRange(Game1.qt.grid[sp.gridRow + 1, sp.gridCol + 1].ToArray());
                            }
                        }
                        if (sp.gridCol >= 1)
                        {
                            Game1.shotProjMgr.tEnList.AddRange(Game1.qt.grid[sp.gridRow, sp.gridCol - 1].ToArray());
                        }


                        if (sp.gridCol < Game1.qt.numDivision - 1)
                        {
                            Game1.shotProjMgr.tEnList.AddRange(Game1.qt.grid[sp.gridRow, sp.gridCol + 1].ToArray());
                        }
                        //---------
                        foreach (Enemy en in Game1.shotProjMgr.tEnList)
                        {
                            // Only the straight-line distance in 3D is compared. There is no
                            // per-enemy radius, so every enemy group uses the same 400-unit
                            // threshold below.
                            Vector3 diff = en.position - sp.position;
                            float dist_len = diff.Length();
                            // Enemies with enemySpawnInvincible are skipped completely here, so
                            // they take no collision and make no sound from sword shots.
                            if (dist_len < 400 && !en.enemySpawnInvincible)
                            {
                                // DESPAIR takes damage from a sword shot only once the shot has
                                // isReflected set. An unreflected shot passes through it. The shot
                                // is not flagged for removal in this case.
                                if (en.myGroup == ENEMY_GROUP.DESPAIR && sp.isReflected)
                                {
                                    ATTACKED_BY_TYPE type = ATTACKED_BY_TYPE.SWORD_SHOT;
                                    // The attack type depends on the enemy's transparency. If the
                                    // TELEPORT aura has set transAmt to transAmtHalf, the hit
                                    // counts as MERLIN_ATTACK_MODE, or MERLIN_ATTACK_MODE_SPECIAL
                                    // while usingSpecial is set. Otherwise it stays SWORD_SHOT.
                                    if (en.transAmt == en.transAmtHalf)
                                    {
                                        if (Game1.pc.usingSpecial)
                                        {
                                            type = ATTACKED_BY_TYPE.MERLIN_ATTACK_MODE_SPECIAL;
                                        }
                                        else
                                        {
                                            type = ATTACKED_BY_TYPE.MERLIN_ATTACK_MODE;
                                        }
                                    }
                                    // Unlike the other groups, this call passes true as the second
                                    // argument, and the weak-explosion cue is played instead of
                                    // the explosion cue.
                                    en.triggerCollision(false, true, (int)(type));
                                    // IsPrepared is false once the cue has been played. Further
                                    // hits before the cue is replaced at the top of the next
                                    // Update are silent.
                                    if (wexCue != null && wexCue.IsPrepared)
                                    {
                                        wexCue.Play();
                                    }
                                }
                                else if (en.myGroup == ENEMY_GROUP.DENIAL)
                                {
                                    // DENIAL is hit, frozen by setting stopped, and consumes the
                                    // shot. The same type selection based on transAmtHalf applies.
                                    ATTACKED_BY_TYPE type = ATTACKED_BY_TYPE.SWORD_SHOT;
                                    if (en.transAmt == en.transAmtHalf)
                                    {
                                        if (Game1.pc.usingSpecial)
                                        {
                                            type = ATTACKED_BY_TYPE.MERLIN_ATTACK_MODE_SPECIAL;
                                        }
                                        else
                                        {
                                            type = ATTACKED_BY_TYPE.MERLIN_ATTACK_MODE;
                                        }
                                    }
                                    // The cast relies on every enemy tagged DENIAL being a Denial
                                    // instance; any other type here would throw
                                    // InvalidCastException. stopped is set before
                                    // triggerCollision, so the hit already sees the enemy as
                                    // stopped.
                                    Denial temp_de = (Denial)en;
                                    temp_de.stopped = true;
                                    en.triggerCollision(false, false, (int)(type));
                                    // Flagging both meInGame and toRemove ends the shot. It is
                                    // then skipped by later logic and trimmed after this loop if
                                    // it is at the front of the list.
                                    sp.meInGame = false;
                                    sp.toRemove = true;
                                    if (exCue != null && exCue.IsPrepared)
                                    {
                                        exCue.Play();
                                    }
                                }
                                else if (en.myGroup == ENEMY_GROUP.APATHY)
                                {
                                    // APATHY is handled like DENIAL: the enemy is set stopped,
                                    // takes the hit, and the shot is consumed.
                                    ATTACKED_BY_TYPE type = ATTACKED_BY_TYPE.SWORD_SHOT;
                                    if (en.transAmt == en.transAmtHalf)
                                    {
                                        if (Game1.pc.usingSpecial)
                                        {
                                            type = ATTACKED_BY_TYPE.MERLIN_ATTACK_MODE_SPECIAL;
                                        }
                                        else
                                        {
                                            type = ATTACKED_BY_TYPE.MERLIN_ATTACK_MODE;
                                        }
                                    }
                                    Apathy a = (Apathy)en;
                                    a.stopped = true;
                                    en.triggerCollision(false, false, (int)(type));
                                    sp.meInGame = false;
                                    sp.toRemove = true;
                                    if (exCue != null && exCue.IsPrepared)
                                    {
                                        exCue.Play();
                                    }
                                }
                                else if (en.myGroup == ENEMY_GROUP.EMPTINESS)
                                {
                                    // EMPTINESS takes the hit, but the shot is not flagged, so it
                                    // can keep going and hit further enemies in this and later
                                    // frames.
                                    ATTACKED_BY_TYPE type = ATTACKED_BY_TYPE.SWORD_SHOT;
                                    if (en.transAmt == en.transAmtHalf)
                                    {
                                        if (Game1.pc.usingSpecial)
                                        {
                                            type = ATTACKED_BY_TYPE.MERLIN_ATTACK_MODE_SPECIAL;
                                        }
                                        else
                                        {
                                            type = ATTACKED_BY_TYPE.MERLIN_ATTACK_MODE;
                                        }
                                    }
                                    en.triggerCollision(false, false, (int)(type));
                                    if (exCue != null && exCue.IsPrepared)
                                    {
                                        exCue.Play();
                                    }
                                }
                                else if (en.myGroup == ENEMY_GROUP.DOUBT)
                                {
                                    // DOUBT takes the hit without any sound, and the shot
                                    // continues.
                                    ATTACKED_BY_TYPE type = ATTACKED_BY_TYPE.SWORD_SHOT;
                                    if (en.transAmt == en.transAmtHalf)
                                    {
                                        if (Game1.pc.usingSpecial)
                                        {
                                            type = ATTACKED_BY_TYPE.MERLIN_ATTACK_MODE_SPECIAL;
                                        }
                                        else
                                        {
                                            type = ATTACKED_BY_TYPE.MERLIN_ATTACK_MODE;
                                        }
                                    }
                                    en.triggerCollision(false, false, (int)(type));
                                }
                                else
                                {
                                    // Every other group takes the hit with the explosion cue. The
                                    // shot is not consumed.
                                    ATTACKED_BY_TYPE type = ATTACKED_BY_TYPE.SWORD_SHOT;
                                    if (en.transAmt == en.transAmtHalf)
                                    {
                                        if (Game1.pc.usingSpecial)
                                        {
                                            type = ATTACKED_BY_TYPE.MERLIN_ATTACK_MODE_SPECIAL;
                                        }
                                        else
                                        {
                                            type = ATTACKED_BY_TYPE.MERLIN_ATTACK_MODE;
                                        }
                                    }
                                    en.triggerCollision(false, false, (int)(type));
                                    if (exCue != null && exCue.IsPrepared)
                                    {
                                        exCue.Play();
                                    }
                                }
                            }
                        }
                    }
                    else if (sp.objectWhichTheBulletIsShotFrom == GAME_OBJECT.TURRET_PROJECTILE || sp.objectWhichTheBulletIsShotFrom == GAME_OBJECT.ARTHUR_PROJECTILE_TURRET_SPECIAL)
                    {
                        //Test to decrease collision checks
                        Game1.shotProjMgr.tEnList.AddRange(Game1.qt.grid[sp.gridRow, sp.gridCol].ToArray());
                        // TURRET_PROJECTILE and ARTHUR_PROJECTILE_TURRET_SPECIAL shots use the
                        // same neighbourhood gathering. Enemy shots reflected by KAY are
                        // reclassified as TURRET_PROJECTILE further down, so from the next frame
                        // they are handled here too.
                        if (sp.gridRow >= 1)
                        {
                            Game1.shotProjMgr.tEnList.AddRange(Game1.qt.grid[sp.gridRow - 1, sp.gridCol].ToArray());

                            if (sp.gridCol >= 1)
                            {
                                Game1.shotProjMgr.tEnList.AddRange(Game1.qt.grid[sp.gridRow - 1, sp.gridCol - 1].ToArray());
                            }

                            if (sp.gridCol < Game1.qt.numDivision - 1)
                            {
                                Game1.shotProjMgr.tEnList.AddRange(Game1.qt.grid[sp.gridRow - 1, sp.gridCol + 1].ToArray());
                            }
                        }

                        if (sp.gridRow < Game1.qt.numDivision - 1)
                        {
                            Game1.shotProjMgr.tEnList.AddRange(Game1.qt.grid[sp.gridRow + 1, sp.gridCol].ToArray());

                            if (sp.gridCol >= 1)
                            {
                                Game1.shotProjMgr.tEnList.AddRange(Game1.qt.grid[sp.gridRow + 1, sp.gridCol - 1].ToArray());
                            }

                            if (sp.gridCol < Game1.qt.numDivision - 1)
                            {
                                Game1.shotProjMgr.tEnList.AddRange(Game1.qt.grid[sp.gridRow + 1, sp.gridCol + 1].ToArray());
                            }
                        }
                        if (sp.gridCol >= 1)
                        {
                            Game1.shotProjMgr.tEnList.AddRange(Game1.qt.grid[sp.gridRow, sp.gridCol - 1].ToArray());
                        }


                        if (sp.gridCol < Game1.qt.numDivision - 1)
                        {
                            Game1.shotProjMgr.tEnList.AddRange(Game1.qt.grid[sp.gridRow, sp.gridCol + 1].ToArray());
                        }
                        //---------
                        int temp_id = 0;
                        // temp_id depends only on the mode and special flags of pc, not on the
                        // shot or the enemy. It is computed once per shot: attack+special gives
                        // LANCELOT_ATTACK_MODE_SPECIAL, attack alone LANCELOT_ATTACK_MODE, and the
                        // two defense variants otherwise.
                        if (Game1.pc.inAttackMode)
                        {
                            if (Game1.pc.usingSpecial)
                            {
                                temp_id = (int)ATTACKED_BY_TYPE.LANCELOT_ATTACK_MODE_SPECIAL;
                            }
                            else
                            {
                                temp_id = (int)ATTACKED_BY_TYPE.LANCELOT_ATTACK_MODE;
                            }
                        }
                        else
                        {
                            if (Game1.pc.usingSpecial)
                            {
                                temp_id = (int)ATTACKED_BY_TYPE.LANCELOT_DEFENSE_MODE_SPECIAL;
                            }
                            else
                            {
                                temp_id = (int)ATTACKED_BY_TYPE.LANCELOT_DEFENSE_MODE;
                            }
                        }
                        // This is the regular attack version
                        foreach (Enemy en in Game1.shotProjMgr.tEnList)
                        {
                            // The loop keeps testing enemies after a shot is flagged for removal,
                            // so one shot can damage every eligible enemy within range in the same
                            // frame.
                            Vector3 diff = en.position - sp.position;
                            float dist_len = diff.Length();
                            // The DESPAIR warning runs before the range and invincibility tests
                            // and uses its own distance, DespairHidingDistanceFromBullet. It
                            // applies only to unreflected shots. It only sets
                            // needToShootBulletBeforeVanishing and deals no damage.
                            if (en.myGroup == ENEMY_GROUP.DESPAIR && sp.isReflected == false && dist_len < Game1.currGameConstantsSetting.DespairHidingDistanceFromBullet)
                            {
                                Despair temp_de = (Despair)en;
                                temp_de.needToShootBulletBeforeVanishing = true;
                            }
                            // Beyond this point an enemy must be within 400 units and not
                            // spawn-invincible.
                            if (dist_len < 400.0f && !en.enemySpawnInvincible)
                            {
                                // Without usingSpecial each group reacts differently. With it,
                                // every group except DOUBT (outside attack mode) simply takes the
                                // hit.
                                if (!Game1.pc.usingSpecial)
                                {
                                    if (en.myGroup == ENEMY_GROUP.DESPAIR)
                                    {
                                        // DESPAIR is damaged only by reflected shots, and then
                                        // with true as the second argument. An unreflected shot
                                        // passes by and is not consumed.
                                        if (sp.isReflected)
                                        {
                                            en.triggerCollision(false, true, temp_id);
                                            sp.meInGame = false;
                                            sp.toRemove = true;
                                            if (wexCue != null && wexCue.IsPrepared)
                                            {
                                                wexCue.Play();
                                            }
                                        }
                                    }
                                    else if (en.myGroup == ENEMY_GROUP.ANXIETY)
                                    {
                                        // ANXIETY takes damage if it has already split, or if
                                        // pc.multiplier is below SplitMultiplier. Otherwise it
                                        // splits instead. Example: with SplitMultiplier 4, a
                                        // multiplier of 2 kills an unsplit ANXIETY, and a
                                        // multiplier of 5 makes it split.
                                        Anxiety temp_an = (Anxiety)en;
                                        if (temp_an.split || Game1.pc.multiplier < Game1.currGameConstantsSetting.SplitMultiplier)
                                        {
                                            en.triggerCollision(false, false, temp_id);
                                            //OPTIMISATION - Explosion sound
                                            if (exCue != null && exCue.IsPrepared)
                                            {
                                                exCue.Play();
                                            }
                                        }
                                        else
                                        {
                                            // Splitting replaces the hit entirely: no
                                            // triggerCollision, no sound, and the shot is not
                                            // consumed.
                                            temp_an.splitAnxiety();
                                        }
                                    }
                                    else if (en.myGroup == ENEMY_GROUP.DENIAL)
                                    {
                                        Denial temp_de = (Denial)en;
                                        // A stopped DENIAL takes a weak hit. A moving one calls
                                        // reflectBullet with the shot instead of taking damage,
                                        // and the shot is not flagged here.
                                        if (temp_de.stopped)
                                        {
                                            en.triggerCollision(false, true, temp_id);
                                            if (wexCue != null && wexCue.IsPrepared)
                                            {
                                                wexCue.Play();
                                            }
                                        }
                                        else
                                        {
                                            temp_de.reflectBullet(sp);
                                        }
                                    }
                                    else if (en.myGroup == ENEMY_GROUP.FEAR)
                                    {
                                        // FEAR always takes a weak hit and consumes the shot.
                                        en.triggerCollision(false, true, temp_id);
                                        sp.meInGame = false;
                                        sp.toRemove = true;
                                        if (wexCue != null && wexCue.IsPrepared)
                                        {
                                            wexCue.Play();
                                        }
                                    }
                                    else if (en.myGroup == ENEMY_GROUP.DOUBT)
                                    {
                                        // DOUBT is hit by these shots only when pc is in attack
                                        // mode. In defense mode the shot passes through and is not
                                        // consumed.
                                        if (Game1.pc.inAttackMode)
                                        {
                                            en.triggerCollision(false, false, temp_id);
                                            sp.meInGame = false;
                                            sp.toRemove = true;

                                            if (exCue != null && exCue.IsPrepared)
                                            {
                                                exCue.Play();
                                            }
                                        }
                                        
                                    }
                                    else if (en.myGroup == ENEMY_GROUP.APATHY)
                                    {
                                        // APATHY always takes the hit and consumes the shot. The
                                        // explosion sound plays only when it is vulnerable.
                                        en.triggerCollision(false, false, temp_id);
                                        sp.meInGame = false;
                                        sp.toRemove = true;
                                        Apathy a = (Apathy)en;
                                        if (a.vulnerable)
                                        {
                                            if (exCue != null && exCue.IsPrepared)
                                            {
                                                exCue.Play();
                                            }
                                        }
                                        
                                    }
                                    else // Anger, Emptiness
                                    {
                                        // The remaining groups take a normal hit, consume the shot
                                        // and play the explosion.
                                        en.triggerCollision(false, false, temp_id);
                                        sp.meInGame = false;
                                        sp.toRemove = true;
                                        if (exCue != null && exCue.IsPrepared)
                                        {
                                            exCue.Play();
                                        }
                                    }
                                }
                                else
                                {
                                    // With usingSpecial the group rules collapse: only DOUBT keeps
                                    // its attack-mode requirement, and DESPAIR, DENIAL and ANXIETY
                                    // are hit directly without reflection or splitting.
                                    if (en.myGroup == ENEMY_GROUP.DOUBT)
                                    {
                                        if (Game1.pc.inAttackMode)
                                        {
                                            en.triggerCollision(false, false, temp_id);
                                            sp.meInGame = false;
                                            sp.toRemove = true;
                                            if (exCue != null && exCue.IsPrepared)
                                            {
                                                exCue.Play();
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Every group other than DOUBT takes the hit and consumes
                                        // the shot, including unreflected DESPAIR and moving
                                        // DENIAL.
                                        en.triggerCollision(false, false, temp_id);
                                        sp.meInGame = false;
                                        sp.toRemove = true;
                                        if (exCue != null && exCue.IsPrepared)
                                        {
                                            exCue.Play();
                                        }
                                    }
                                }
                            }
                        }

                    }
                    else
                    {
                        // All other shots are treated as hostile to pc and its knights. A hostile
                        // shot cannot hit while TELEPORT is in defense mode with the shadow active
                        // and usingSpecial, or while TURRET is in attack mode with usingSpecial.
                        bool shotCanHit = true;
                        if (Game1.pc.currKnight == KNIGHT.TELEPORT && Game1.pc.usingShadowPosition && Game1.pc.inAttackMode == false && Game1.pc.usingSpecial == true)
                        {
                            shotCanHit = false;
                        }
                        else if (Game1.pc.currKnight == KNIGHT.TURRET && Game1.pc.usingSpecial && Game1.pc.inAttackMode)
                        {
                            shotCanHit = false;
                        }

                        if (shotCanHit)
                        {
                            // pc is hit when the shot is within 400 units of pc.position and no
                            // invincibility window is running.
                            if (400 > (sp.position - Game1.pc.position).Length() && !Game1.pc.isInvincibility)
                            {

                                // A new Hit cue is fetched for every hit and played at once.
                                // GetCue is assumed to return a cue here, because there is no null
                                // check.
                                cue = AudioManager.GetCue("Hit");                            
                                cue.Play();                    
                                // Two separate settings are subtracted: CollisionDmgDenial from
                                // currHealth and CollisionDmgDenial2 from reducedMaxHealth.
                                Game1.pc.currHealth -= Game1.currGameConstantsSetting.CollisionDmgDenial;
                                Game1.pc.reducedMaxHealth -= Game1.currGameConstantsSetting.CollisionDmgDenial2;
                                // Setting isInvincibility and restarting currentInvinceTime at
                                // zero blocks further shot damage until that window ends. This
                                // stops a cluster of shots from applying damage several frames in
                                // a row.
                                Game1.pc.isInvincibility = true;
                                Game1.pc.currentInvinceTime = 0;
                                // Rumbles the controlling gamepad with 0 on the first motor and
                                // 0.5 on the second motor, for chargeAttackVibrationDuration.
                                Game1.gamePadVib.setVibration(Game1.controllingPlayer, 0.0f, 0.5f, Game1.pc.chargeAttackVibrationDuration);
                          
                           
                                Game1.comboMgr.HitByEnemy();
                                // The shot is consumed. The knight test below still runs on the
                                // same shot, so one shot can both damage pc and be absorbed or
                                // reflected in the same frame.
                                sp.meInGame = false;
                                sp.toRemove = true;
                            }


                            // Independent of the hit on pc, the shot is tested against the current
                            // knight's position with the same 400-unit radius.
                            if (400 > (sp.position - Game1.pc.knights[(int)Game1.pc.currKnight].position).Length())
                            {
                                // KAY in defense mode with usingKayReflect sends the shot back
                                // instead of absorbing it, and restarts reflectBulletCurrTime.
                                if (Game1.pc.usingKayReflect && Game1.pc.currKnight == KNIGHT.KAY && !Game1.pc.inAttackMode)
                                {
                                    Game1.pc.reflectBulletCurrTime = 0.0f;
                                    sp.isReflected = true;
                                    sp.isFriendly = true;
                                    // Marking the shot isFriendly and isReflected and changing its
                                    // source to TURRET_PROJECTILE moves it into the turret branch
                                    // from the next frame. In that branch a reflected shot can
                                    // damage DESPAIR.
                                    sp.objectWhichTheBulletIsShotFrom = GAME_OBJECT.TURRET_PROJECTILE;
                                    sp.meshName = "models\\projectile\\Reflective_Projectile";
                                    // LoadContent is called again so the new meshName takes
                                    // effect.
                                    sp.LoadContent();
                                    // The new direction points from the knight out through the
                                    // shot. The shot travels straight away from the knight. Its
                                    // old direction is not mirrored.
                                    Vector3 dir = sp.position - Game1.pc.knights[(int)Game1.pc.currKnight].position;
                                    Vector2 dir2 = new Vector2(dir.X, dir.Z);
                                    sp.dir = dir;
                                    sp.dir.Normalize();
                                    dir2.Normalize();
                                    // This works out to cosAngle = dir2.Y, the shot's z-direction.
                                    // Example: dir2 (0,1) gives angle 0, and dir2 (-1,0) gives
                                    // π/2.
                                    float cosAngle = -1.0f * Vector2.Dot(dir2, -1.0f * Vector2.UnitY);
                                    sp.orientAngle = (float)Math.Acos(cosAngle);

                                    // Acos only returns angles from 0 to π. For directions with
                                    // positive X the angle is mirrored to cover the full circle.
                                    // For example, dir2 (1,0) gives π/2, which becomes 2π - π/2 =
                                    // 3π/2.
                                    if (dir2.X > 0)
                                    {
                                        sp.orientAngle = 2.0f * MathHelper.Pi - sp.orientAngle;
                                    }
                                }
                                else if (Game1.pc.currKnight == KNIGHT.KAY && !Game1.pc.inAttackMode)
                                {
                                    // Without reflect, KAY in defense mode absorbs the shot for
                                    // one mana and restarts absorbBulletCurrTime.
                                    Game1.pc.currMana++;
                                    Game1.pc.absorbBulletCurrTime = 0.0f;
                                    // When mana reaches maxMana it is converted into one stored
                                    // special and reset to zero, but only while specialMoves is
                                    // below maxSpecials. Example: with maxMana 5 and currMana 4,
                                    // absorbing brings it to 5, specialMoves goes up by one, and
                                    // currMana becomes 0.
                                    if (Game1.pc.currMana >= Game1.pc.maxMana && Game1.pc.specialMoves < Game1.pc.maxSpecials)
                                    {
                                        cue = AudioManager.GetCue("ManaStock");
                                        cue.Play();
                                        Game1.pc.specialMoves++;
                                        Game1.pc.currMana = 0;
                                    }
                                    else if (Game1.pc.currMana >= Game1.pc.maxMana && Game1.pc.specialMoves >= Game1.pc.maxSpecials)
                                    {
                                        // When specials are already full, the point just gained is
                                        // taken back, so mana stays at maxMana - 1. With maxMana 5
                                        // it stays at 4.
                                        Game1.pc.currMana = Game1.pc.currMana - 1;
                                    }
                                    // An absorbed shot is always consumed, whether or not mana was
                                    // converted.
                                    sp.meInGame = false;
                                    sp.toRemove = true;
                                }
                            }
                            //if Kay is not in attack mode, Kay can reflect bullet back even shot from himself
                            if ((Game1.pc.currKnight == KNIGHT.KAY) && Game1.pc.usingSpecial && !Game1.pc.inAttackMode)
                            {
                                // KAY's defense special tests every hostile shot against
                                // defShield, regardless of the knight test above. A shot can be
                                // reflected here after being handled by that test.
                                Vector3 diff = sp.position - PlayerChar.defShield.position;

                                // if the distance is less than the collision distance, do something
                                float cd_dist3 = (diff).Length();
                                // defShieldCollideDist is the shield's own radius, not the
                                // 400-unit value used elsewhere.
                                if (cd_dist3 < PlayerChar.defShield.defShieldCollideDist)
                                {
                                    sp.isReflected = true;
                                    sp.isFriendly = true;
                                    sp.objectWhichTheBulletIsShotFrom = GAME_OBJECT.TURRET_PROJECTILE;
                                    sp.meshName = "models\\projectile\\Reflective_Projectile";
                                    sp.LoadContent();
                                    // The reflection direction is measured from the knight, not
                                    // from the shield, so the shot leaves along the line from the
                                    // knight through the shot. The angle is then calculated the
                                    // same way as above.
                                    Vector3 dir = sp.position - Game1.pc.knights[(int)Game1.pc.currKnight].position;
                                    Vector2 dir2 = new Vector2(dir.X, dir.Z);
                                    sp.dir = dir;
                                    sp.dir.Normalize();
                                    dir2.Normalize();
                                    float cosAngle = -1.0f * Vector2.Dot(dir2, -1.0f * Vector2.UnitY);
                                    sp.orientAngle = (float)Math.Acos(cosAngle);

                                    if (dir2.X > 0)
                                    {
                                        sp.orientAngle = 2.0f * MathHelper.Pi - sp.orientAngle;
                                    }
                                }

                            }
                        }
                    }
                    // Clearing after every in-bounds shot makes each shot start with an empty
                    // candidate set. Only the two friendly branches filled it, so clearing is
                    // harmless for hostile shots.
                    Game1.shotProjMgr.tEnList.Clear();
                }
            }
            // Only a run of flagged shots at the front of the list is removed. Example: with
            // toRemove flags [true, true, false, true], the first two are removed and the list
            // becomes [false, true]. The flagged shot behind stays until every shot ahead of it is
            // gone.
            if (Game1.shotProjMgr.shotProjList.Count > 0)
            {
                // The Count check inside the loop stops the loop when the list empties. Without
                // it, reading index 0 of an empty list would throw ArgumentOutOfRangeException.
                while (Game1.shotProjMgr.shotProjList[0].toRemove)
                {
                    Game1.shotProjMgr.shotProjList.RemoveAt(0);
                    if (Game1.shotProjMgr.shotProjList.Count == 0)
                        break;
                }
            }

            //This one is for the Flame Kay Special which has the shield
            if (Game1.pc.currKnight == KNIGHT.FLAME)
            {
                // Only FLAME in defense mode with usingSpecial checks the fWhip joints. Each joint
                // gets its own neighbourhood search.
                if (Game1.pc.usingSpecial && !Game1.pc.inAttackMode)
                {
                    // The -1 values are overwritten at once by the grid lookup. They are never
                    // used as indices.
                    int r = -1;
                    int c = -1;


                    //OPTIMISATION - using temp collision list
                    foreach (Flame fwj in PlayerChar.fWhip.jointList)
                    {
                        // Positions map to the grid as Z to row and X to column. The other
                        // sections use the same mapping.
                        r = Game1.qt.getGridRowFromPos(fwj.position.Z);
                        c = Game1.qt.getGridColFromPos(fwj.position.X);
                        // The qt.grid cell is copied with ToArray before being appended. The
                        // grid's own list is not changed.
                        tempEnList.AddRange(Game1.qt.grid[r, c].ToArray());
                        if (r >= 1)
                        {
                            tempEnList.AddRange(Game1.qt.grid[r - 1, c].ToArray());

                            if (c >= 1)
                            {
                                tempEnList.AddRange(Game1.qt.grid[r - 1, c - 1].ToArray());
                            }

                            if (c < Game1.qt.numDivision - 1)
                            {
                                tempEnList.AddRange(Game1.qt.grid[r - 1, c + 1].ToArray());
                            }
                        }

                        if (r < Game1.qt.numDivision - 1)
                        {
                            tempEnList.AddRange(Game1.qt.grid[r + 1, c].ToArray());

                            if (c >= 1)
                            {
                                tempEnList.AddRange(Game1.qt.grid[r + 1, c - 1].ToArray());
                            }

                            if (c < Game1.qt.numDivision - 1)
                            {
                                tempEnList.AddRange(Game1.qt.grid[r + 1, c + 1].ToArray());
                            }
                        }
                        if (c >= 1)
                        {
                            tempEnList.AddRange(Game1.qt.grid[r, c - 1].ToArray());
                        }


                        if (c < Game1.qt.numDivision - 1)
                        {
                            tempEnList.AddRange(Game1.qt.grid[r, c + 1].ToArray());
                        }

                        // Neighbouring joints usually share cells, so the same enemy can be
                        // reached from several joints in one frame and take several hits.
                        foreach (Enemy en in tempEnList)
                        {

                            Vector3 diff = en.position - fwj.position;
                            float cd_dist = (diff).Length();

                            // Unlike the shot sections, spawn invincibility does not block
                            // triggerCollision here. It only suppresses the sounds below.
                            if (cd_dist < 400.0f)
                            {
                                if (en.myGroup == ENEMY_GROUP.ANXIETY)
                                {
                                    Anxiety temp_an = (Anxiety)en;
                                    if (temp_an.split || Game1.pc.multiplier < Game1.currGameConstantsSetting.SplitMultiplier)
                                    {
                                        // All hits in this section use
                                        // GUINEVERE_DEFENSE_MODE_SPECIAL, whatever the enemy
                                        // group.
                                        en.triggerCollision(false, false, (int)ATTACKED_BY_TYPE.GUINEVERE_DEFENSE_MODE_SPECIAL);

                                        if (exCue != null && exCue.IsPrepared && !en.enemySpawnInvincible)
                                        {
                                            exCue.Play();
                                        }
                                    }
                                    else
                                    {
                                        // The ANXIETY split rule is the same as for shots: an
                                        // enemy that has already split, or a multiplier below
                                        // SplitMultiplier, means a hit; otherwise the enemy
                                        // splits.
                                        temp_an.splitAnxiety();
                                    }
                                }
                                else if (en.myGroup == ENEMY_GROUP.FEAR)
                                {
                                    // FEAR gets true as the second argument and the weak cue.
                                    en.triggerCollision(false, true, (int)ATTACKED_BY_TYPE.GUINEVERE_DEFENSE_MODE_SPECIAL);

                                    if (wexCue != null && wexCue.IsPrepared && !en.enemySpawnInvincible)
                                    {
                                        wexCue.Play();
                                    }
                                }
                                else if (en.myGroup == ENEMY_GROUP.APATHY)
                                {
                                    // APATHY always takes the hit, but the explosion sound plays
                                    // only when vulnerable.
                                    en.triggerCollision(false, false, (int)ATTACKED_BY_TYPE.GUINEVERE_DEFENSE_MODE_SPECIAL);
                                    
                                    Apathy temp_app = (Apathy)en;

                                    if (temp_app.vulnerable)
                                    {
                                        if (exCue != null && exCue.IsPrepared && !en.enemySpawnInvincible)
                                        {
                                            exCue.Play();
                                        }
                                    }


                                }
                                else if (en.myGroup == ENEMY_GROUP.DOUBT)
                                {
                                    // DOUBT takes the hit without any sound.
                                    en.triggerCollision(false, false, (int)ATTACKED_BY_TYPE.GUINEVERE_DEFENSE_MODE_SPECIAL);

                                }
                                else
                                {
                                    en.triggerCollision(false, false, (int)ATTACKED_BY_TYPE.GUINEVERE_DEFENSE_MODE_SPECIAL);

                                    if (exCue != null && exCue.IsPrepared && !en.enemySpawnInvincible)
                                    {
                                        exCue.Play();
                                    }
                                }

                            }
                        }
                        // The list is cleared inside the joint loop, so each joint starts with
                        // only its own neighbourhood.
                        tempEnList.Clear();
                    }
                }
            }

         
            
            //OPTIMISATION - Using temp collision list
            if (PlayerChar.fWave.flameList.Count > 0)
            {
                // This section runs whenever fWave has flames, whatever the current knight. It is
                // not limited to FLAME.
                int r = -1;
                int c = -1;

                // fwjTemp is reset before each pick. The flame picked last frame is never reused
                // by mistake.
                fwjTemp = null;

                // The modulo by the current Count keeps the index valid if flameList has shrunk
                // since the last frame. Example: with flameId 3 and the list down to 2 flames,
                // flame 1 is used and flameId becomes (3+1)%2 = 0.
                fwjTemp = PlayerChar.fWave.flameList[flameId % PlayerChar.fWave.flameList.Count];
                flameId = (flameId + 1) % PlayerChar.fWave.flameList.Count;

                // Only the one chosen flame is tested each frame, so with N flames each flame
                // checks enemies once every N frames.
                r = Game1.qt.getGridRowFromPos(fwjTemp.position.Z);
                c = Game1.qt.getGridColFromPos(fwjTemp.position.X);
                tempEnList.AddRange(Game1.qt.grid[r, c].ToArray());
                if (r >= 1)
                {
                    tempEnList.AddRange(Game1.qt.grid[r - 1, c].ToArray());

                    if (c >= 1)
                    {
                        tempEnList.AddRange(Game1.qt.grid[r - 1, c - 1].ToArray());
                    }

                    if (c < Game1.qt.numDivision - 1)
                    {
                        tempEnList.AddRange(Game1.qt.grid[r - 1, c + 1].ToArray());
                    }
                }

                if (r < Game1.qt.numDivision - 1)
                {
                    tempEnList.AddRange(Game1.qt.grid[r + 1, c].ToArray());

                    if (c >= 1)
                    {
                        tempEnList.AddRange(Game1.qt.grid[r + 1, c - 1].ToArray());
                    }

                    if (c < Game1.qt.numDivision - 1)
                    {
                        tempEnList.AddRange(Game1.qt.grid[r + 1, c + 1].ToArray());
                    }
                }
                if (c >= 1)
                {
                    tempEnList.AddRange(Game1.qt.grid[r, c - 1].ToArray());
                }


                if (c < Game1.qt.numDivision - 1)
                {
                    tempEnList.AddRange(Game1.qt.grid[r, c + 1].ToArray());
                }

                foreach (Enemy en in tempEnList)
                {

                    Vector3 diff = en.position - fwjTemp.position;
                    float cd_dist = (diff).Length();

                    // fWave flames use a larger radius of 460 units, against 400 for most other
                    // sections.
                    if (cd_dist < 460.0f)
                    {
                        if (en.myGroup == ENEMY_GROUP.ANXIETY)
                        {
                            Anxiety temp_an = (Anxiety)en;
                            if (temp_an.split || Game1.pc.multiplier < Game1.currGameConstantsSetting.SplitMultiplier)
                            {
                                // Every hit from a wave flame uses GUINEVERE_DEFENSE_MODE.
                                en.triggerCollision(false, false, (int)ATTACKED_BY_TYPE.GUINEVERE_DEFENSE_MODE);

                                if (exCue != null && exCue.IsPrepared && !en.enemySpawnInvincible)
                                {
                                    exCue.Play();
                                }
                            }
                            else
                            {
                                temp_an.splitAnxiety();
                            }
                        }
                        else if (en.myGroup == ENEMY_GROUP.FEAR)
                        {
                            en.triggerCollision(false, true, (int)ATTACKED_BY_TYPE.GUINEVERE_DEFENSE_MODE);

                            if (wexCue != null && wexCue.IsPrepared && !en.enemySpawnInvincible)
                            {
                                wexCue.Play();
                            }
                        }
                        else if (en.myGroup == ENEMY_GROUP.APATHY)
                        {
                            // APATHY takes the hit either way; the sound depends on its vulnerable
                            // flag.
                            en.triggerCollision(false, false, (int)ATTACKED_BY_TYPE.GUINEVERE_DEFENSE_MODE);
                            Apathy temp_app = (Apathy)en;

                            if (temp_app.vulnerable)
                            {
                                if (exCue != null && exCue.IsPrepared && !en.enemySpawnInvincible)
                                {
                                    exCue.Play();
                                }
                            }
                            
                        }
                        else if (en.myGroup == ENEMY_GROUP.DOUBT)
                        {
                            en.triggerCollision(false, false, (int)ATTACKED_BY_TYPE.GUINEVERE_DEFENSE_MODE);
                        }
                        else if (en.myGroup == ENEMY_GROUP.DENIAL)
                        {
                            // DENIAL always takes the hit, but the explosion plays only when it is
                            // stopped.
                            Denial temp_de = (Denial)en;
                            en.triggerCollision(false, false, (int)ATTACKED_BY_TYPE.GUINEVERE_DEFENSE_MODE);
                            if (temp_de.stopped && exCue != null && exCue.IsPrepared && !en.enemySpawnInvincible)
                            {
                                exCue.Play();
                            }
                        }
                        else
                        {
                            en.triggerCollision(false, false, (int)ATTACKED_BY_TYPE.GUINEVERE_DEFENSE_MODE);

                            if (exCue != null && exCue.IsPrepared && !en.enemySpawnInvincible)
                            {
                                exCue.Play();
                            }
                        }

                    }
                }
                // Cleared once, because this section gathers only around a single flame.
                tempEnList.Clear();
            }



            // FLAME in attack mode has two actions: a local flame bomb while explode is set, and a
            // special that hits all enemies.
            if (Game1.pc.currKnight == KNIGHT.FLAME)
            {
                //This one is for the Flame Flame Skill

                

                if (Game1.pc.inAttackMode)
                {
                    // The flame bomb is tested every frame that explode stays set, so an enemy
                    // that remains in range can be hit again on later frames.
                    if (!Game1.pc.usingSpecial && Game1.pc.knights[(int)Game1.pc.currKnight].explode)
                    {
                        int r = -1;
                        int c = -1;

                        // The search is centred on the current knight's position.
                        r = Game1.qt.getGridRowFromPos(Game1.pc.knights[(int)Game1.pc.currKnight].position.Z);
                        c = Game1.qt.getGridColFromPos(Game1.pc.knights[(int)Game1.pc.currKnight].position.X);
                        tempEnList.AddRange(Game1.qt.grid[r, c].ToArray());
                        if (r >= 1)
                        {
                            tempEnList.AddRange(Game1.qt.grid[r - 1, c].ToArray());

                            if (c >= 1)
                            {
                                tempEnList.AddRange(Game1.qt.grid[r - 1, c - 1].ToArray());
                            }

                            if (c < Game1.qt.numDivision - 1)
                            {
                                tempEnList.AddRange(Game1.qt.grid[r - 1, c + 1].ToArray());
                            }
                        }

                        if (r < Game1.qt.numDivision - 1)
                        {
                            tempEnList.AddRange(Game1.qt.grid[r + 1, c].ToArray());

                            if (c >= 1)
                            {
                                tempEnList.AddRange(Game1.qt.grid[r + 1, c - 1].ToArray());
                            }

                            if (c < Game1.qt.numDivision - 1)
                            {
                                tempEnList.AddRange(Game1.qt.grid[r + 1, c + 1].ToArray());
                            }
                        }
                        if (c >= 1)
                        {
                            tempEnList.AddRange(Game1.qt.grid[r, c - 1].ToArray());
                        }


                        if (c < Game1.qt.numDivision - 1)
                        {
                            tempEnList.AddRange(Game1.qt.grid[r, c + 1].ToArray());
                        }

                        foreach (Enemy en in tempEnList)
                        {

                            Vector3 diff = en.position - Game1.pc.knights[(int)Game1.pc.currKnight].position;
                            float cd_dist = (diff).Length();
                            // The bomb radius comes from FlameBombDist in the current constants
                            // setting, not from a fixed number.
                            float distCheck = Game1.currGameConstantsSetting.FlameBombDist;
                            int id = (int)ATTACKED_BY_TYPE.GUINEVERE_ATTACK_MODE;
                            if (cd_dist < distCheck)
                            {
                                // Every bomb hit uses GUINEVERE_ATTACK_MODE; ANXIETY follows the
                                // usual split-or-hit rule.
                                if (en.myGroup == ENEMY_GROUP.ANXIETY)
                                {
                                    Anxiety temp_an = (Anxiety)en;
                                    if (temp_an.split || Game1.pc.multiplier < Game1.currGameConstantsSetting.SplitMultiplier)
                                    {
                                        en.triggerCollision(false, false, id);

                                        if (exCue != null && exCue.IsPrepared && !en.enemySpawnInvincible)
                                        {
                                            exCue.Play();
                                        }
                                    }
                                    else
                                    {
                                        temp_an.splitAnxiety();
                                    }
                                }
                                else if (en.myGroup == ENEMY_GROUP.APATHY)
                                {
                                    // A bomb damages APATHY only when it is already vulnerable,
                                    // and then as a weak hit. Otherwise the bomb only makes it
                                    // vulnerable.
                                    Apathy temp_app = (Apathy)en;

                                    if (temp_app.vulnerable)
                                    {
                                        en.triggerCollision(false, true, id);

                                        if (wexCue != null && wexCue.IsPrepared && !en.enemySpawnInvincible)
                                        {
                                            wexCue.Play();
                                        }
                                    }
                                    else
                                    {
                                        // No damage this frame. If explode is still set and the
                                        // enemy is still in range on the next frame, the bomb hits
                                        // it.
                                        temp_app.vulnerable = true;
                                    }
                                }
                                else if (en.myGroup == ENEMY_GROUP.FEAR)
                                {
                                    // FEAR takes a weak hit.
                                    en.triggerCollision(false, true, id);

                                    if (wexCue != null && wexCue.IsPrepared && !en.enemySpawnInvincible)
                                    {
                                        wexCue.Play();
                                    }
                                } else if (en.myGroup == ENEMY_GROUP.DENIAL)
                                {
                                    // DENIAL is always hit. The explosion plays when it is stopped
                                    // or when usingSpecial is set.
                                    Denial temp_de = (Denial)en;
                                    en.triggerCollision(false, false, id);
                                    
                                    if ((temp_de.stopped || Game1.pc.usingSpecial) && exCue != null && exCue.IsPrepared && !en.enemySpawnInvincible)
                                    {
                                        exCue.Play();
                                    }
                                }
                                else
                                {
                                    en.triggerCollision(false, false, id);

                                    if (exCue != null && exCue.IsPrepared && !en.enemySpawnInvincible)
                                    {
                                        exCue.Play();
                                    }
                                }
                            }
                        }
                    }else if (Game1.pc.usingSpecial)
                    {
                        // The special uses no grid and no distance: it copies every enemy in
                        // EnemyManager.enemyList into the scratch list and hits each one.
                        tempEnList.AddRange(EnemyManager.enemyList);
                        foreach (Enemy en in tempEnList)
                        {
                            if (en.myGroup == ENEMY_GROUP.APATHY)
                            {
                                // APATHY is made vulnerable before the hit, so triggerCollision
                                // already sees the vulnerable state.
                                Apathy temp_app = (Apathy)en;
                                temp_app.vulnerable = true;
                                en.triggerCollision(false, true, (int)ATTACKED_BY_TYPE.GUINEVERE_ATTACK_MODE_SPECIAL);

                                if (wexCue != null && wexCue.IsPrepared && !en.enemySpawnInvincible)
                                {
                                    wexCue.Play();
                                }
                            }
                            else if (en.myGroup == ENEMY_GROUP.FEAR)
                            {
                                en.triggerCollision(false, true, (int)ATTACKED_BY_TYPE.GUINEVERE_ATTACK_MODE_SPECIAL);
                                if (wexCue != null && wexCue.IsPrepared && !en.enemySpawnInvincible)
                                {
                                    wexCue.Play();
                                }
                            } else
                            {
                                // RAGE is likewise made vulnerable before its hit. Every other
                                // group gets a plain hit with GUINEVERE_ATTACK_MODE_SPECIAL.
                                if (en.myGroup == ENEMY_GROUP.RAGE)
                                {
                                    Rage temp_ra = (Rage)en;
                                    temp_ra.vulnerable = true;
                                }
                                en.triggerCollision(false, false, (int)ATTACKED_BY_TYPE.GUINEVERE_ATTACK_MODE_SPECIAL);

                                if (exCue != null && exCue.IsPrepared && !en.enemySpawnInvincible)
                                {
                                    exCue.Play();
                                }
                            }

                        }
                    }
                    // This single Clear covers both the bomb and the special, since either one may
                    // have filled the list.
                    tempEnList.Clear();
                }
            }


            // The regular KAY attack, without the special, searches around the current knight in
            // both modes.
            if (Game1.pc.currKnight == KNIGHT.KAY)
            {
                if (!Game1.pc.usingSpecial)
                {
                    //-------Regular Sword-------
                    int r = -1;
                    int c = -1;
                    r = Game1.qt.getGridRowFromPos(Game1.pc.knights[(int)Game1.pc.currKnight].position.Z);
                    c = Game1.qt.getGridColFromPos(Game1.pc.knights[(int)Game1.pc.currKnight].position.X);
                    tempEnList.AddRange(Game1.qt.grid[r, c].ToArray());
                    if (r >= 1)
                    {
                        tempEnList.AddRange(Game1.qt.grid[r - 1, c].ToArray());

                        if (c >= 1)
                        {
                            tempEnList.AddRange(Game1.qt.grid[r - 1, c - 1].ToArray());
                        }

                        if (c < Game1.qt.numDivision - 1)
                        {
                            tempEnList.AddRange(Game1.qt.grid[r - 1, c + 1].ToArray());
                        }
                    }

                    if (r < Game1.qt.numDivision - 1)
                    {
                        tempEnList.AddRange(Game1.qt.grid[r + 1, c].ToArray());

                        if (c >= 1)
                        {
                            tempEnList.AddRange(Game1.qt.grid[r + 1, c - 1].ToArray());
                        }

                        if (c < Game1.qt.numDivision - 1)
                        {
                            tempEnList.AddRange(Game1.qt.grid[r + 1, c + 1].ToArray());
                        }
                    }
                    if (c >= 1)
                    {
                        tempEnList.AddRange(Game1.qt.grid[r, c - 1].ToArray());
                    }


                    if (c < Game1.qt.numDivision - 1)
                    {
                        tempEnList.AddRange(Game1.qt.grid[r, c + 1].ToArray());
                    }

                    // The attack type depends only on mode: KAY_ATTACK_MODE in attack mode,
                    // KAY_DEFENSE_MODE otherwise.
                    ATTACKED_BY_TYPE temp_type = ATTACKED_BY_TYPE.KAY_DEFENSE_MODE;
                    if (Game1.pc.inAttackMode)
                    {
                        temp_type = ATTACKED_BY_TYPE.KAY_ATTACK_MODE;
                    }

                    foreach (Enemy en in tempEnList)
                    {

                        Vector3 diff = en.position - Game1.pc.knights[(int)Game1.pc.currKnight].position;
                        float cd_dist = (diff).Length();
                        // The reach depends on mode: 400 × 2.2 = 880 units in attack mode and 400
                        // × 1.1 = 440 in defense mode.
                        float cd_multiplier = 1.0f;
                        if (Game1.pc.inAttackMode)
                        {
                            cd_multiplier = 2.2f;
                        }
                        else if (!Game1.pc.inAttackMode)
                        {
                            cd_multiplier = 1.1f;
                        }
                        if (cd_dist < 400.0f * cd_multiplier)
                        {
                            // DESPAIR takes a weak hit only in defense mode. In attack mode it
                            // falls through to the plain hit with an explosion at the end of the
                            // chain.
                            if (en.myGroup == ENEMY_GROUP.DESPAIR && !Game1.pc.inAttackMode)
                            {
                                en.triggerCollision(false, true, (int)temp_type);

                                if (wexCue != null && wexCue.IsPrepared && !en.enemySpawnInvincible)
                                {
                                    wexCue.Play();
                                }
                            }
                            else if (en.myGroup == ENEMY_GROUP.ANGER && Game1.pc.inAttackMode)
                            {
                                // ANGER takes a weak hit only in attack mode. In defense mode it
                                // gets the plain hit at the end.
                                en.triggerCollision(false, true, (int)temp_type);

                                if (wexCue != null && wexCue.IsPrepared && !en.enemySpawnInvincible)
                                {
                                    wexCue.Play();
                                }
                            }
                            else if (en.myGroup == ENEMY_GROUP.ANXIETY)
                            {
                                // ANXIETY follows the usual split-or-hit rule, with the
                                // mode-dependent temp_type.
                                Anxiety temp_an = (Anxiety)en;
                                if (temp_an.split || Game1.pc.multiplier < Game1.currGameConstantsSetting.SplitMultiplier)
                                {
                                    en.triggerCollision(false, false, (int)temp_type);

                                    if (exCue != null && exCue.IsPrepared && !en.enemySpawnInvincible)
                                    {
                                        exCue.Play();
                                    }
                                }
                                else
                                {
                                    temp_an.splitAnxiety();
                                }
                            }
                            else if (en.myGroup == ENEMY_GROUP.APATHY)
                            {
                                // APATHY always takes the hit; the sound depends on whether it is
                                // vulnerable.
                                en.triggerCollision(false, false, (int)temp_type);
                                Apathy temp_app = (Apathy)en;

                                if (temp_app.vulnerable)
                                {
                                    if (exCue != null && exCue.IsPrepared && !en.enemySpawnInvincible)
                                    {
                                        exCue.Play();
                                    }
                                }
                                
                            }
                            else if (en.myGroup == ENEMY_GROUP.DOUBT && !Game1.pc.inAttackMode)
                            {
                                // DOUBT is matched here only in defense mode, where it is hit
                                // silently. In attack mode it reaches the final branch and
                                // explodes with sound.
                                en.triggerCollision(false, false, (int)temp_type);
                                
                            }
                            else if (en.myGroup == ENEMY_GROUP.DENIAL)
                            {
                                // DENIAL is always hit, and the explosion plays only when it is
                                // stopped.
                                Denial temp_de = (Denial)en;
                                en.triggerCollision(false, false, (int)temp_type);
                                if (temp_de.stopped && exCue != null && exCue.IsPrepared && !en.enemySpawnInvincible)
                                {
                                    exCue.Play();
                                }
                            }
                            else
                            {
                                // This catches every group not matched above, including DESPAIR in
                                // attack mode, ANGER in defense mode and DOUBT in attack mode.
                                en.triggerCollision(false, false, (int)temp_type);

                                if (exCue != null && exCue.IsPrepared && !en.enemySpawnInvincible)
                                {
                                    exCue.Play();
                                }
                            }

                        }
                    }
                    // Cleared here, inside the non-special branch, because only this branch filled
                    // the list.
                    tempEnList.Clear();

                    
                }
            }


            //OPTIMISATION - Using TempEnlist Improvements
            if (Game1.pc.currKnight == KNIGHT.KAY)
            {
                //if Kay is in defense mode and using special ( shield in front of him)
                if (!Game1.pc.inAttackMode && Game1.pc.usingSpecial)
                {
                    int r = -1;
                    int c = -1;
                    // The defense-mode special is centred on defShield, not on the knight. Its
                    // reach is defShield.defShieldCollideDist.
                    r = Game1.qt.getGridRowFromPos(PlayerChar.defShield.position.Z);
                    c = Game1.qt.getGridColFromPos(PlayerChar.defShield.position.X);
                    tempEnList.AddRange(Game1.qt.grid[r, c].ToArray());
                    if (r >= 1)
                    {
                        tempEnList.AddRange(Game1.qt.grid[r - 1, c].ToArray());

                        if (c >= 1)
                        {
                            tempEnList.AddRange(Game1.qt.grid[r - 1, c - 1].ToArray());
                        }

                        if (c < Game1.qt.numDivision - 1)
                        {
                            tempEnList.AddRange(Game1.qt.grid[r - 1, c + 1].ToArray());
                        }
                    }

                    if (r < Game1.qt.numDivision - 1)
                    {
                        tempEnList.AddRange(Game1.qt.grid[r + 1, c].ToArray());

                        if (c >= 1)
                        {
                            tempEnList.AddRange(Game1.qt.grid[r + 1, c - 1].ToArray());
                        }

                        if (c < Game1.qt.numDivision - 1)
                        {
                            tempEnList.AddRange(Game1.qt.grid[r + 1, c + 1].ToArray());
                        }
                    }
                    if (c >= 1)
                    {
                        tempEnList.AddRange(Game1.qt.grid[r, c - 1].ToArray());
                    }


                    if (c < Game1.qt.numDivision - 1)
                    {
                        tempEnList.AddRange(Game1.qt.grid[r, c + 1].ToArray());
                    }

                    foreach (Enemy en in tempEnList)
                    {

                        Vector3 diff = en.position - PlayerChar.defShield.position;

                        // if the distance is less than the collision distance, do something
                        float cd_dist = (diff).Length();
                        // Every enemy within the shield's radius is hit with
                        // KAY_DEFENSE_MODE_SPECIAL, whatever its group.
                        if (cd_dist < PlayerChar.defShield.defShieldCollideDist)
                        {
                            // The !inAttackMode test always holds inside this block. DESPAIR
                            // therefore always gets the weak hit here.
                            if (en.myGroup == ENEMY_GROUP.DESPAIR && !Game1.pc.inAttackMode)
                            {
                                en.triggerCollision(false, true, (int)ATTACKED_BY_TYPE.KAY_DEFENSE_MODE_SPECIAL); //shield - id 5

                                if (wexCue != null && wexCue.IsPrepared && !en.enemySpawnInvincible)
                                {
                                    wexCue.Play();
                                }
                            }
                            else if (en.myGroup == ENEMY_GROUP.ANXIETY)
                            {
                                Anxiety temp_an = (Anxiety)en;
                                if (temp_an.split || Game1.pc.multiplier < Game1.currGameConstantsSetting.SplitMultiplier)
                                {
                                    en.triggerCollision(false, false, (int)ATTACKED_BY_TYPE.KAY_DEFENSE_MODE_SPECIAL); //shield - id 5

                                    if (exCue != null && exCue.IsPrepared && !en.enemySpawnInvincible)
                                    {
                                        exCue.Play();
                                    }
                                }
                                else
                                {
                                    temp_an.splitAnxiety();
                                }
                            }
                            else if (en.myGroup == ENEMY_GROUP.DOUBT)
                            {
                                // DOUBT is hit silently. All remaining groups explode.
                                en.triggerCollision(false, false, (int)ATTACKED_BY_TYPE.KAY_DEFENSE_MODE_SPECIAL); //shield - id 5
                                
                            }
                            else
                            {
                                en.triggerCollision(false, false, (int)ATTACKED_BY_TYPE.KAY_DEFENSE_MODE_SPECIAL); //shield - id 5

                                if (exCue != null && exCue.IsPrepared && !en.enemySpawnInvincible)
                                {
                                    exCue.Play();
                                }
                            }

                        }
                    }
                    // Cleared before the attack-mode special check below. That check cannot run in
                    // the same frame as this one anyway, because the modes exclude each other.
                    tempEnList.Clear();
                }

                // The attack-mode special works the same way, centred on attShield and using
                // attShieldCollideDist.
                if (Game1.pc.inAttackMode && Game1.pc.usingSpecial)
                {
                    //OPTIMISATION - Using TempList improvements
                    int r = -1;
                    int c = -1;
                    r = Game1.qt.getGridRowFromPos(PlayerChar.attShield.position.Z);
                    c = Game1.qt.getGridColFromPos(PlayerChar.attShield.position.X);
                    tempEnList.AddRange(Game1.qt.grid[r, c].ToArray());
                    if (r >= 1)
                    {
                        tempEnList.AddRange(Game1.qt.grid[r - 1, c].ToArray());

                        if (c >= 1)
                        {
                            tempEnList.AddRange(Game1.qt.grid[r - 1, c - 1].ToArray());
                        }

                        if (c < Game1.qt.numDivision - 1)
                        {
                            tempEnList.AddRange(Game1.qt.grid[r - 1, c + 1].ToArray());
                        }
                    }

                    if (r < Game1.qt.numDivision - 1)
                    {
                        tempEnList.AddRange(Game1.qt.grid[r + 1, c].ToArray());

                        if (c >= 1)
                        {
                            tempEnList.AddRange(Game1.qt.grid[r + 1, c - 1].ToArray());
                        }

                        if (c < Game1.qt.numDivision - 1)
                        {
                            tempEnList.AddRange(Game1.qt.grid[r + 1, c + 1].ToArray());
                        }
                    }
                    if (c >= 1)
                    {
                        tempEnList.AddRange(Game1.qt.grid[r, c - 1].ToArray());
                    }


                    if (c < Game1.qt.numDivision - 1)
                    {
                        tempEnList.AddRange(Game1.qt.grid[r, c + 1].ToArray());
                    }

                    foreach (Enemy en in tempEnList)
                    {

                        Vector3 diff = en.position - PlayerChar.attShield.position;

                        // if the distance is less than the collision distance, do something
                        float cd_dist = (diff).Length();
                        if (cd_dist < PlayerChar.attShield.attShieldCollideDist)
                        {
                            // ANGER takes a weak hit. Every other group except ANXIETY gets a
                            // plain hit with KAY_ATTACK_MODE_SPECIAL.
                            if (en.myGroup == ENEMY_GROUP.ANGER && Game1.pc.inAttackMode)
                            {
                                en.triggerCollision(false, true, (int)ATTACKED_BY_TYPE.KAY_ATTACK_MODE_SPECIAL);//attack mode defense - id 3

                                if (wexCue != null && wexCue.IsPrepared && !en.enemySpawnInvincible)
                                {
                                    wexCue.Play();
                                }
                            }
                            else if (en.myGroup == ENEMY_GROUP.ANXIETY)
                            {
                                Anxiety temp_an = (Anxiety)en;
                                if (temp_an.split || Game1.pc.multiplier < Game1.currGameConstantsSetting.SplitMultiplier)
                                {
                                    en.triggerCollision(false, false, (int)ATTACKED_BY_TYPE.KAY_ATTACK_MODE_SPECIAL); //attack mode shield - id 3

                                    if (exCue != null && exCue.IsPrepared && !en.enemySpawnInvincible)
                                    {
                                        exCue.Play();
                                    }
                                }
                                else
                                {
                                    temp_an.splitAnxiety();
                                }
                            }
                            else
                            {
                                // DOUBT and all remaining groups land here and play the explosion.
                                en.triggerCollision(false, false, (int)ATTACKED_BY_TYPE.KAY_ATTACK_MODE_SPECIAL); //attack mode shield - id 3

                                if (exCue != null && exCue.IsPrepared && !en.enemySpawnInvincible)
                                {
                                    exCue.Play();
                                }
                            }

                        }
                    }
                    tempEnList.Clear();
                }
            }
            //OPTIMISATION - Using TempList Improvements

            if (Game1.pc.currKnight == KNIGHT.TELEPORT && Game1.pc.inAttackMode)
            {
                // TELEPORT in attack mode controls transparency, which the swordSlash section
                // below reads. With usingSpecial, every enemy is made half-transparent, wherever
                // it is.
                if (Game1.pc.usingSpecial)
                {

                    foreach (Enemy en in EnemyManager.enemyList)
                    {
                        // Setting transAmt to exactly transAmtHalf is what the shot and swordSlash
                        // sections test when they choose the MERLIN attack types.
                        en.transAmt = en.transAmtHalf;
                    }
                }
                else
                {
                    //slice off their transparency

                    //OPTIMISATION - Using TempList Improvements
                    int r = -1;
                    int c = -1;

                    // Without the special, only enemies near the current knight are considered.
                    // The aura radius is the knight's current teleportSpeedCuttingAuraCurrent.
                    r = Game1.qt.getGridRowFromPos(Game1.pc.knights[(int)Game1.pc.currKnight].position.Z);
                    c = Game1.qt.getGridColFromPos(Game1.pc.knights[(int)Game1.pc.currKnight].position.X);
                    tempEnList.AddRange(Game1.qt.grid[r, c].ToArray());
                    if (r >= 1)
                    {
                        tempEnList.AddRange(Game1.qt.grid[r - 1, c].ToArray());

                        if (c >= 1)
                        {
                            tempEnList.AddRange(Game1.qt.grid[r - 1, c - 1].ToArray());
                        }

                        if (c < Game1.qt.numDivision - 1)
                        {
                            tempEnList.AddRange(Game1.qt.grid[r - 1, c + 1].ToArray());
                        }
                    }

                    if (r < Game1.qt.numDivision - 1)
                    {
                        tempEnList.AddRange(Game1.qt.grid[r + 1, c].ToArray());

                        if (c >= 1)
                        {
                            tempEnList.AddRange(Game1.qt.grid[r + 1, c - 1].ToArray());
                        }

                        if (c < Game1.qt.numDivision - 1)
                        {
                            tempEnList.AddRange(Game1.qt.grid[r + 1, c + 1].ToArray());
                        }
                    }
                    if (c >= 1)
                    {
                        tempEnList.AddRange(Game1.qt.grid[r, c - 1].ToArray());
                    }


                    if (c < Game1.qt.numDivision - 1)
                    {
                        tempEnList.AddRange(Game1.qt.grid[r, c + 1].ToArray());
                    }

                    foreach (Enemy en in tempEnList)
                    {

                        Vector3 diff = en.position - Game1.pc.knights[(int)Game1.pc.currKnight].position;
                        float cd_dist = (diff).Length();

                        // Enemies inside the aura become half-transparent and the others are reset
                        // to full. An enemy that leaves the aura becomes opaque again on the next
                        // frame it is among the candidates.
                        if (cd_dist <= Game1.pc.knights[(int)KNIGHT.TELEPORT].teleportSpeedCuttingAuraCurrent)
                        {
                            en.transAmt = en.transAmtHalf;
                        }
                        else
                        {
                            en.transAmt = en.transAmtFull;
                        }
                    }

                    // Shots are handled in the same way, but every shot in shotProjList is checked
                    // directly, without grid filtering.
                    foreach (ShotProjectile sp in Game1.shotProjMgr.shotProjList)
                    {

                        Vector3 diff = sp.position - Game1.pc.knights[(int)Game1.pc.currKnight].position;
                        float cd_dist = (diff).Length();

                        if (cd_dist <= Game1.pc.knights[(int)KNIGHT.TELEPORT].teleportSpeedCuttingAuraCurrent)
                        {
                            sp.transAmtShot = sp.transAmtShotHalf;
                        }
                        else
                        {
                            sp.transAmtShot = sp.transAmtShotNormal;
                        }
                    }
                }
                // Outside this block transAmt keeps whatever value it had last. Nothing here
                // resets enemies when TELEPORT leaves attack mode.
                tempEnList.Clear();
            }
            //OPTIMISATION - Using TempList Improvements

            if (Game1.pc.currKnight == KNIGHT.TELEPORT && !Game1.pc.inAttackMode && Game1.pc.usingShadowPosition)
            {
                int r = -1;
                int c = -1;

                // The shadow attack is centred on the first entry of
                // teleportShadow.shadowPositions, not on the knight.
                r = Game1.qt.getGridRowFromPos(Game1.pc.teleportShadow.shadowPositions[0].Z);
                c = Game1.qt.getGridColFromPos(Game1.pc.teleportShadow.shadowPositions[0].X);
                tempEnList.AddRange(Game1.qt.grid[r, c].ToArray());
                if (r >= 1)
                {
                    tempEnList.AddRange(Game1.qt.grid[r - 1, c].ToArray());

                    if (c >= 1)
                    {
                        tempEnList.AddRange(Game1.qt.grid[r - 1, c - 1].ToArray());
                    }

                    if (c < Game1.qt.numDivision - 1)
                    {
                        tempEnList.AddRange(Game1.qt.grid[r - 1, c + 1].ToArray());
                    }
                }

                if (r < Game1.qt.numDivision - 1)
                {
                    tempEnList.AddRange(Game1.qt.grid[r + 1, c].ToArray());

                    if (c >= 1)
                    {
                        tempEnList.AddRange(Game1.qt.grid[r + 1, c - 1].ToArray());
                    }

                    if (c < Game1.qt.numDivision - 1)
                    {
                        tempEnList.AddRange(Game1.qt.grid[r + 1, c + 1].ToArray());
                    }
                }
                if (c >= 1)
                {
                    tempEnList.AddRange(Game1.qt.grid[r, c - 1].ToArray());
                }
                if (c < Game1.qt.numDivision - 1)
                {
                    tempEnList.AddRange(Game1.qt.grid[r, c + 1].ToArray());
                }
                foreach (Enemy en in tempEnList)
                {
                    Vector3 diff = en.position - Game1.pc.teleportShadow.shadowPositions[0];
                
                    float cd_dist = (diff).Length();
                    float cd_multiplier = 1.0f;
                    if (Game1.pc.inAttackMode)
                    {
                        cd_multiplier = Game1.pc.knights[(int)Game1.pc.currKnight].kayAttackModelScale;

                    }

                    // The block condition excludes attack mode, so the multiplier stays 1.0 and
                    // the reach is 400 units.
                    if (cd_dist < 400.0f * cd_multiplier)
                    {
                        if (en.myGroup == ENEMY_GROUP.ANXIETY)
                        {
                            Anxiety temp_an = (Anxiety)en;
                            if (temp_an.split || Game1.pc.multiplier < Game1.currGameConstantsSetting.SplitMultiplier)
                            {
                                // ANXIETY that takes the hit here gets true as the second argument
                                // and the weak cue, unlike the normal explosion it gets elsewhere.
                                en.triggerCollision(false, true, (int)ATTACKED_BY_TYPE.MERLIN_DEFENSE_MODE);
                                if (wexCue != null && wexCue.IsPrepared && !en.enemySpawnInvincible)
                                {
                                    wexCue.Play();
                                }
                            }
                            else
                            {
                                temp_an.splitAnxiety();
                            }
                        }
                        else if (en.myGroup == ENEMY_GROUP.FEAR)
                        {
                            // FEAR gets a plain hit but still plays the weak-explosion cue.
                            en.triggerCollision(false, false, (int)ATTACKED_BY_TYPE.MERLIN_DEFENSE_MODE);
                            if (wexCue != null && wexCue.IsPrepared && !en.enemySpawnInvincible)
                            {
                                wexCue.Play();
                            }
                        }else if (en.myGroup == ENEMY_GROUP.APATHY)
                        {
                            en.triggerCollision(false, false, (int)ATTACKED_BY_TYPE.MERLIN_DEFENSE_MODE);
                            Apathy temp_app = (Apathy)en;
                            
                            if (exCue != null && exCue.IsPrepared && !en.enemySpawnInvincible)
                            {
                                exCue.Play();
                            }
                        }
                        else if (en.myGroup == ENEMY_GROUP.DOUBT)
                        {
                            en.triggerCollision(false, false, (int)ATTACKED_BY_TYPE.MERLIN_DEFENSE_MODE);
                            
                        }else if (en.myGroup == ENEMY_GROUP.DENIAL)
                        {
                            Denial temp_de = (Denial)en;
                            en.triggerCollision(false, false, (int)ATTACKED_BY_TYPE.MERLIN_DEFENSE_MODE);
                            // DENIAL always takes the hit. The explosion plays when it is stopped
                            // or usingSpecial is set.
                            if ((temp_de.stopped || Game1.pc.usingSpecial) && exCue != null && exCue.IsPrepared && !en.enemySpawnInvincible)
                            {
                                exCue.Play();
                            }
                        }
                        else
                        {
                            en.triggerCollision(false, false, (int)ATTACKED_BY_TYPE.MERLIN_DEFENSE_MODE);

                            if (exCue != null && exCue.IsPrepared && !en.enemySpawnInvincible)
                            {
                                exCue.Play();
                            }
                        }

                    }
                }
                tempEnList.Clear();
            }

            //OPTIMISATION - Using tempEnlist improvements
            if (Game1.pc.currKnight == KNIGHT.TELEPORT && !Game1.pc.inAttackMode && Game1.pc.usingSpecial)
            {
                int r = -1;
                int c = -1;

                // The defense-mode special is centred on getPlayerPosition() and reaches 400
                // units.
                r = Game1.qt.getGridRowFromPos(Game1.pc.getPlayerPosition().Z);
                c = Game1.qt.getGridColFromPos(Game1.pc.getPlayerPosition().X);
                tempEnList.AddRange(Game1.qt.grid[r, c].ToArray());
                if (r >= 1)
                {
                    tempEnList.AddRange(Game1.qt.grid[r - 1, c].ToArray());

                    if (c >= 1)
                    {
                        tempEnList.AddRange(Game1.qt.grid[r - 1, c - 1].ToArray());
                    }

                    if (c < Game1.qt.numDivision - 1)
                    {
                        tempEnList.AddRange(Game1.qt.grid[r - 1, c + 1].ToArray());
                    }
                }

                if (r < Game1.qt.numDivision - 1)
                {
                    tempEnList.AddRange(Game1.qt.grid[r + 1, c].ToArray());

                    if (c >= 1)
                    {
                        tempEnList.AddRange(Game1.qt.grid[r + 1, c - 1].ToArray());
                    }

                    if (c < Game1.qt.numDivision - 1)
                    {
                        tempEnList.AddRange(Game1.qt.grid[r + 1, c + 1].ToArray());
                    }
                }
                if (c >= 1)
                {
                    tempEnList.AddRange(Game1.qt.grid[r, c - 1].ToArray());
                }


                if (c < Game1.qt.numDivision - 1)
                {
                    tempEnList.AddRange(Game1.qt.grid[r, c + 1].ToArray());
                }

                foreach (Enemy en in tempEnList)
                {

                    Vector3 diff = en.position - Game1.pc.getPlayerPosition();

                    float cd_dist = (diff).Length();

                    // DOUBT is excluded before any group handling, so it is never hit by this
                    // special.
                    if (cd_dist < 400.0f && en.myGroup != ENEMY_GROUP.DOUBT)
                    {
                        if (en.myGroup == ENEMY_GROUP.ANXIETY)
                        {
                            // ANXIETY takes a weak hit directly, with no split check. All other
                            // groups get a plain hit with the explosion cue.
                            en.triggerCollision(false, true, (int)ATTACKED_BY_TYPE.MERLIN_DEFENSE_MODE_SPECIAL);
                            if (wexCue != null && wexCue.IsPrepared && !en.enemySpawnInvincible)
                            {
                                wexCue.Play();
                            }
                        }
                        else
                        {
                            en.triggerCollision(false, false, (int)ATTACKED_BY_TYPE.MERLIN_DEFENSE_MODE_SPECIAL);

                            if (exCue != null && exCue.IsPrepared && !en.enemySpawnInvincible)
                            {
                                exCue.Play();
                            }
                        }

                    }
                }
                tempEnList.Clear();
            }

            //OPTIMISATION - Using TempList Improvements
           {
            //for the sword

            int r = -1;
            int c = -1;

            // The swordSlash search runs every frame for every knight. Its neighbourhood is always
            // gathered, even when no slash is active.
            r = Game1.qt.getGridRowFromPos(Game1.pc.swordSlash.position.Z);
            c = Game1.qt.getGridColFromPos(Game1.pc.swordSlash.position.X);
            tempEnList.AddRange(Game1.qt.grid[r, c].ToArray());
            if (r >= 1)
            {
                tempEnList.AddRange(Game1.qt.grid[r - 1, c].ToArray());

                if (c >= 1)
                {
                    tempEnList.AddRange(Game1.qt.grid[r - 1, c - 1].ToArray());
                }

                if (c < Game1.qt.numDivision - 1)
                {
                    tempEnList.AddRange(Game1.qt.grid[r - 1, c + 1].ToArray());
                }
            }

            if (r < Game1.qt.numDivision - 1)
            {
                tempEnList.AddRange(Game1.qt.grid[r + 1, c].ToArray());

                if (c >= 1)
                {
                    tempEnList.AddRange(Game1.qt.grid[r + 1, c - 1].ToArray());
                }

                if (c < Game1.qt.numDivision - 1)
                {
                    tempEnList.AddRange(Game1.qt.grid[r + 1, c + 1].ToArray());
                }
            }
            if (c >= 1)
            {
                tempEnList.AddRange(Game1.qt.grid[r, c - 1].ToArray());
            }


            if (c < Game1.qt.numDivision - 1)
            {
                tempEnList.AddRange(Game1.qt.grid[r, c + 1].ToArray());
            }

            foreach (Enemy en in tempEnList)
            {

                    // The animation check runs inside the enemy loop, so when no slash is active
                    // the gathered list is walked without effect and then cleared.
                    if (Game1.pc.swordSlash.isAnimationStarted)
                    {
                        Vector3 diff2 = en.position - Game1.pc.swordSlash.position;

                        float cd_dist2 = (diff2).Length();
                        // The reach is the slash's own swordCollisionDistance.
                        if (cd_dist2 < Game1.pc.swordSlash.swordCollisionDistance)
                        {
                            // A half-transparent DOUBT, left so by the TELEPORT aura, takes a weak
                            // MERLIN hit. A DOUBT at any other transparency reaches the second
                            // DOUBT branch further down.
                            if (en.myGroup == ENEMY_GROUP.DOUBT && en.transAmt == en.transAmtHalf)
                            {
                                ATTACKED_BY_TYPE type = ATTACKED_BY_TYPE.MERLIN_ATTACK_MODE;
                                if (Game1.pc.usingSpecial)
                                {
                                    type = ATTACKED_BY_TYPE.MERLIN_ATTACK_MODE_SPECIAL;
                                }
                                en.triggerCollision(false, true, (int)type);

                                if (wexCue != null && wexCue.IsPrepared && !en.enemySpawnInvincible)
                                {
                                    wexCue.Play();
                                }
                            }
                            else if (en.myGroup == ENEMY_GROUP.ANXIETY && en.transAmt == en.transAmtHalf)
                            {
                                // ANXIETY is matched here only when half-transparent, so the inner
                                // transAmtHalf test always succeeds. There is no split rule on
                                // this path.
                                ATTACKED_BY_TYPE type = ATTACKED_BY_TYPE.SWORD;
                                if (en.transAmt == en.transAmtHalf)
                                {
                                    if (Game1.pc.usingSpecial)
                                    {
                                        type = ATTACKED_BY_TYPE.MERLIN_ATTACK_MODE_SPECIAL;
                                    }
                                    else
                                    {
                                        type = ATTACKED_BY_TYPE.MERLIN_ATTACK_MODE;
                                    }
                                }
                                en.triggerCollision(false, true, (int)type);

                                if (wexCue != null && wexCue.IsPrepared && !en.enemySpawnInvincible)
                                {
                                    wexCue.Play();
                                }
                            }
                            else if (en.myGroup == ENEMY_GROUP.APATHY)
                            {
                                // For the remaining groups the type is SWORD unless the enemy is
                                // half-transparent, in which case the MERLIN attack type applies.
                                ATTACKED_BY_TYPE type = ATTACKED_BY_TYPE.SWORD;
                                if (en.transAmt == en.transAmtHalf)
                                {
                                    if (Game1.pc.usingSpecial)
                                    {
                                        type = ATTACKED_BY_TYPE.MERLIN_ATTACK_MODE_SPECIAL;
                                    }
                                    else
                                    {
                                        type = ATTACKED_BY_TYPE.MERLIN_ATTACK_MODE;
                                    }
                                }
                                en.triggerCollision(false, false, (int)type);
                                Apathy temp_app = (Apathy)en;
                                
                                if (temp_app.vulnerable)
                                {
                                    if (exCue != null && exCue.IsPrepared && !en.enemySpawnInvincible)
                                    {
                                        exCue.Play();
                                    }
                                }
                                
                            }else if (en.myGroup == ENEMY_GROUP.DOUBT)
                            {
                                // A DOUBT that is not half-transparent takes a silent SWORD hit.
                                ATTACKED_BY_TYPE type = ATTACKED_BY_TYPE.SWORD;
                                if (en.transAmt == en.transAmtHalf)
                                {
                                    if (Game1.pc.usingSpecial)
                                    {
                                        type = ATTACKED_BY_TYPE.MERLIN_ATTACK_MODE_SPECIAL;
                                    }
                                    else
                                    {
                                        type = ATTACKED_BY_TYPE.MERLIN_ATTACK_MODE;
                                    }
                                }
                                en.triggerCollision(false, false, (int)type);
                                
                            }else if (en.myGroup == ENEMY_GROUP.DENIAL)
                            {
                                // DENIAL is hit through its Denial reference, and the explosion
                                // plays only when it is stopped.
                                ATTACKED_BY_TYPE type = ATTACKED_BY_TYPE.SWORD;
                                if (en.transAmt == en.transAmtHalf)
                                {
                                    if (Game1.pc.usingSpecial)
                                    {
                                        type = ATTACKED_BY_TYPE.MERLIN_ATTACK_MODE_SPECIAL;
                                    }
                                    else
                                    {
                                        type = ATTACKED_BY_TYPE.MERLIN_ATTACK_MODE;
                                    }
                                }
                                Denial temp_de = (Denial)en;
                                temp_de.triggerCollision(false, false, (int)type);
                                if (temp_de.stopped && exCue != null && exCue.IsPrepared && !en.enemySpawnInvincible)
                                {
                                    exCue.Play();
                                }
                            }
                            else
                            {
                                // This includes ANXIETY that is not half-transparent, which takes
                                // a plain SWORD hit here without splitting.
                                ATTACKED_BY_TYPE type = ATTACKED_BY_TYPE.SWORD;
                                if (en.transAmt == en.transAmtHalf)
                                {
                                    if (Game1.pc.usingSpecial)
                                    {
                                        type = ATTACKED_BY_TYPE.MERLIN_ATTACK_MODE_SPECIAL;
                                    }
                                    else
                                    {
                                        type = ATTACKED_BY_TYPE.MERLIN_ATTACK_MODE;
                                    }
                                }
                                en.triggerCollision(false, false, (int)type);

                                if (exCue != null && exCue.IsPrepared && !en.enemySpawnInvincible)
                                {
                                    exCue.Play();
                                }
                            }
                        }
                    }
                }
            // Cleared outside the enemy loop, once for the whole slash check.
            tempEnList.Clear();
            }

            //OPTIMISATION - Using tempgResourceList improvements
            if (Game1.mainGameActive)
            {
                int r = -1;
                int c = -1;

                // Pickup runs only while mainGameActive. It uses the separate gridResource array
                // of qt, centred on the current knight.
                r = Game1.qt.getGridRowFromPos(Game1.pc.knights[(int)Game1.pc.currKnight].position.Z);
                c = Game1.qt.getGridColFromPos(Game1.pc.knights[(int)Game1.pc.currKnight].position.X);
                // Resources use their own scratch list, so they never mix with the enemy
                // candidates.
                tempGResourceList.AddRange(Game1.qt.gridResource[r, c].ToArray());
                if (r >= 1)
                {
                    tempGResourceList.AddRange(Game1.qt.gridResource[r - 1, c].ToArray());

                    if (c >= 1)
                    {
                        tempGResourceList.AddRange(Game1.qt.gridResource[r - 1, c - 1].ToArray());
                    }

                    if (c < Game1.qt.numDivision - 1)
                    {
                        tempGResourceList.AddRange(Game1.qt.gridResource[r - 1, c + 1].ToArray());
                    }
                }

                if (r < Game1.qt.numDivision - 1)
                {
                    tempGResourceList.AddRange(Game1.qt.gridResource[r + 1, c].ToArray());

                    if (c >= 1)
                    {
                        tempGResourceList.AddRange(Game1.qt.gridResource[r + 1, c - 1].ToArray());
                    }

                    if (c < Game1.qt.numDivision - 1)
                    {
                        tempGResourceList.AddRange(Game1.qt.gridResource[r + 1, c + 1].ToArray());
                    }
                }
                if (c >= 1)
                {
                    tempGResourceList.AddRange(Game1.qt.gridResource[r, c - 1].ToArray());
                }

                if (c < Game1.qt.numDivision - 1)
                {
                    tempGResourceList.AddRange(Game1.qt.gridResource[r, c + 1].ToArray());
                }
                foreach (GameResource currResource in tempGResourceList)
                {
                    Vector3 collidingRadius = currResource.position - Game1.pc.knights[(int)Game1.pc.currKnight].position;
                    float collidingRadLength = (collidingRadius).Length();
                    // Any resource within 400 units of the current knight is collected. Its own
                    // triggerCollision decides what happens next.
                    if (collidingRadLength < 400.0f)
                    {
                        // Nothing here removes the resource or marks it as handled. Whether it can
                        // trigger again on the next frame depends on triggerCollision.
                        currResource.triggerCollision();

                        // A new Collect cue starts only when none is playing, so grabbing several
                        // resources in one frame makes a single sound.
                        if (crystalsCue == null || crystalsCue.IsPlaying == false)
                        {
                            crystalsCue = AudioManager.GetCue("Collect");
                            crystalsCue.Play();
                        }
                    }
                }
                // Cleared here because tempGResourceList is filled only in this section.
                tempGResourceList.Clear();
            }
            // The base update runs last, after all collision effects for the frame.
            base.Update(gameTime);
        }

        /// <summary>
        /// No extra setup is done. The lists are created in the constructor, and the cues are
        /// fetched during Update.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();
        }

    }
}
