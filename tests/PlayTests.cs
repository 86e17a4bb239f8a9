/*
 * Plays Easy mode from the title, or starts a bare game when only the world is needed. The tests
 * drive Arthur with keys and also set fields on enemies, shots, resources and settings directly,
 * to reach cases that are hard to meet in normal play. Enemies and resources are reached through
 * their managers' static lists, and the tests take the last entry as the one just added. A change
 * to the static constants setting is undone in a finally block, because statics outlive the game
 * that each test starts.
 */
using System.Linq;
using Avalon;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace AvalonLegend.Tests
{
    public class PlayTests
    {
        /// <summary>
        /// Title, Easy, then the loading screen, leaving play running with the player character
        /// returned.
        /// </summary>
        static PlayerChar StartEasy()
        {
            Host.StartToTitle();
            Host.TitleToEasy();
            return Game1.pc;
        }

        [Fact]
        public void EasyPlayTakesArthursKeys()
        {
            Host.Run(() =>
            {
                PlayerChar pc = StartEasy();
                Assert.True(Game1.mainGameActive);
                Assert.Equal(Avalon._GAMETYPE_.GAME_MODE_NORMAL, Game1.gametype);
                float t = Game1.countdownTimer;
                Vector3 p = pc.position;
                // W then D, each held five frames. The test expects Z to fall and X to rise, and
                // the countdown to run during play.
                Host.Hold(Keys.W, 5);
                Host.Hold(Keys.D, 5);
                Assert.True(pc.position.Z < p.Z && pc.position.X > p.X);
                Assert.True(Game1.countdownTimer < t);
                Host.Press(Keys.Q);
                Assert.True(pc.swordSlash.isAnimationStarted);
                // Holding Q for 40 frames is expected to launch a sword projectile that is in play
                // and to start the strafe animation.
                Host.Hold(Keys.Q, 40);
                Assert.Contains(Game1.shotProjMgr.shotProjList, s => s.meInGame && s.objectWhichTheBulletIsShotFrom == GAME_OBJECT.SWORD_PROJECTILE);
                Assert.True(pc.avalonStrafe.isAnimationStarted);
                Host.Press(Keys.E);
                Assert.True(pc.inAttackMode);
                // Each key selects a knight. Ten frames let the switch take effect before
                // currKnight is checked.
                foreach (var k in new[] { (Keys.F, KNIGHT.FLAME), (Keys.Y, KNIGHT.TURRET), (Keys.H, KNIGHT.TELEPORT), (Keys.R, KNIGHT.KAY) })
                {
                    Host.Press(k.Item1);
                    Host.Frames(10);
                    Assert.Equal(k.Item2, pc.currKnight);
                }
                // F returns to the flame knight so that T charges the wave; after the release,
                // every flame of the wave should be in its list.
                Host.Press(Keys.F);
                Host.Hold(Keys.T, 5);       // held T charges Guinevere's wave, letting go sends it
                Assert.Equal(PlayerChar.fWave.numFlames, PlayerChar.fWave.flameList.Count);
                // Gives one special move so that U has one to spend, leaving none.
                pc.specialMoves = 1;
                Host.Press(Keys.U);
                Assert.True(pc.usingSpecial && pc.specialMoves == 0);
            });
        }

        [Fact]
        public void EnemiesSpawnAndASwordKillScores()
        {
            Host.Run(() =>
            {
                PlayerChar pc = StartEasy();
                // Seven seconds of play, then up to ten more until the enemy list is not empty.
                Host.Frames(70, 100);
                for (int i = 0; i < 100 && EnemyManager.enemyList.Count == 0; i++)
                    Host.Frames(1, 100);        // the first ones may all be dead by then
                Assert.True(Game1.enemyMgr.inGameEnemiesCount > 0 && EnemyManager.enemyList.Count > 0);
                foreach (Enemy e in EnemyManager.enemyList)
                    e.position = pc.position + new Vector3(-6000, 0, 0);   // far off: the slash meets the new one alone
                // A new anger is added at the end of the list, 500 units from Arthur, with spawn
                // invincibility off so that one slash can kill it.
                Game1.enemyMgr.addOneAnger();
                Enemy a = EnemyManager.enemyList.Last();
                a.position = pc.position + new Vector3(500, 0, 0);
                a.enemySpawnInvincible = false;
                int score = pc.currScore, kills = pc.numAngerKilledBySword;
                Host.Frames(1);
                Host.Press(Keys.Q);
                // The kill is expected to mark the enemy dead, take it off the list and count it
                // in both the anger kills and the score.
                Assert.True(a.isDead && !EnemyManager.enemyList.Contains(a));
                Assert.Equal(kills + 1, pc.numAngerKilledBySword);
                Assert.True(pc.currScore > score);
            });
        }

        [Fact]
        public void EnemiesKeepToTheirLimits()
        {
            Host.Run(() =>
            {
                PlayerChar pc = StartEasy();
                // H picks the teleport knight and E switches mode, so the knight that makes the
                // aura is out.
                Host.Press(Keys.H);
                Host.Press(Keys.E);
                Game1.enemyMgr.addOneDenial(0);
                Denial d = (Denial)EnemyManager.enemyList.Last();
                d.enemySpawnInvincible = false;
                for (int i = 0; i < 4; i++)     // in Merlin's aura a denial moves at half speed, however long it stays
                {
                    // The denial is put back on the knight every frame so that it never leaves the
                    // aura.
                    d.position = pc.knights[3].position;
                    Host.Frames(1);
                }
                Assert.Equal(d.transAmtHalf, d.transAmt);
                Game1.enemyMgr.addOneFear();
                FearShadow shadow = ((Fear)EnemyManager.enemyList.Last()).fearShadow;
                shadow.initialise();            // no shadow out yet: all five are hidden, at the origin
                shadow.setEscapeStatus(true);
                // Arthur is placed at the origin, where the hidden shadows sit; an escaping
                // shadow's collision is expected to cost him no health.
                pc.position = Vector3.Zero;
                float health = pc.currHealth;
                shadow.triggerCollision();
                Assert.Equal(health, pc.currHealth);
                // a Normal-mode group of despairs fills only the room left under eight
                Game1.gametype = Avalon._GAMETYPE_.GAME_MODE_MIDDLE;
                // With seven despairs in play, a group of five under a multiplier of 20 is
                // expected to add only one.
                pc.multiplier = 20;
                Game1.enemyMgr.groupSpawnGroup = Enumerable.Repeat(ENEMY_GROUP.DESPAIR, 5).ToArray();
                Game1.enemyMgr.despairInGame = 7;
                Game1.enemyMgr.spawnEnemiesGroup();
                Assert.Equal(8, Game1.enemyMgr.despairInGame);
            });
        }

        [Fact]
        public void MerlinsShadowsFadeAndEndAndPooledShotsKeepOneTrail()
        {
            Host.Run(() =>
            {
                PlayerChar pc = StartEasy();
                Vector3 start = pc.position;
                pc.teleportShadow.setProperty(pc.position, pc.position + new Vector3(3000, 0, 0));     // a dash
                pc.usingShadowPosition = true;
                // Eight frames into the dash, Arthur should have moved along +X.
                Host.Frames(8);
                Assert.True(pc.position.X > start.X);
                Assert.InRange(((SkinnedEffect)pc.teleportShadow.mesh.Meshes[0].Effects[0]).Alpha, 0.2f, 0.95f);  // the last shadow drawn is a faded one
                // Sixty frames let the dash end before the zero-length move is tried.
                Host.Frames(60);
                pc.teleportShadow.setProperty(pc.position, pc.position);    // Merlin's defence special: no way to go
                pc.usingShadowPosition = true;
                Host.Frames(60);
                // A move of zero length must not turn the position into NaN, and must still end
                // shadow use.
                Assert.False(float.IsNaN(pc.position.X) || pc.usingShadowPosition);
                // a shot from the pool keeps the one sword trail it has, and an enemy shot drops it
                int Trails() { return Host.Game.Components.OfType<LancelotShotTrailParticle>().Count(); }
                int trails = Trails();
                // Twice the pool size in sword shots, so every slot is reused at least once. The
                // trail count must stay between its earlier value and one per slot.
                for (int i = 0; i < 2 * ShotProjectileManager.NUM_SHOTS; i++)
                    Game1.shotProjMgr.addOneProjectile(pc.position, Vector3.UnitX, "models\\projectile\\Sword_Projectile", 0, true, false);
                Assert.InRange(Trails(), trails, ShotProjectileManager.NUM_SHOTS);
                // Enemy projectiles fill every slot, and no shot trail components should be left.
                for (int i = 0; i < ShotProjectileManager.NUM_SHOTS; i++)
                    Game1.shotProjMgr.addOneProjectile(pc.position, Vector3.UnitX, "models\\projectile\\Despair_Projectile_2", 0, false, false);
                Assert.Equal(0, Trails());
            });
        }

        [Fact]
        public void AKnightTakenUpLastsItsSpecialForTheModeItIsIn()
        {
            Host.Run(() =>
            {
                PlayerChar pc = StartEasy();
                // The flame special lasts 4 s here, and the flame knight, knights[1], is expected
                // to take that time when it comes out in attack mode.
                Game1.currGameConstantsSetting.FlameAttackSpecialLastingTime = 4;
                try
                {
                    Host.Press(Keys.E);
                    Host.Press(Keys.F);
                    Assert.Equal(4, pc.knights[1].existTime);
                }
                finally
                {
                    // Puts back 10 so that later games in this process see it.
                    Game1.currGameConstantsSetting.FlameAttackSpecialLastingTime = 10;
                }
            });
        }

        [Fact]
        public void FlameWavesAndAnxietySplitsStayInTheirPools()
        {
            Host.Run(() =>
            {
                StartEasy();
                // Twenty-five wave releases, one per frame, then thirty anxieties that each split
                // at once; play is expected to stay active through the following frames.
                for (int i = 0; i < 25; i++)
                {
                    PlayerChar.fWave.releaseWave();
                    Host.Frames(1);
                }
                for (int i = 0; i < 30; i++)
                {
                    Game1.enemyMgr.addOneAnxiety();
                    ((Anxiety)EnemyManager.enemyList.Last()).splitAnxiety();
                }
                Host.Frames(10);
                Assert.True(Game1.mainGameActive);
            });
        }

        [Fact]
        public void AmbivalenceChargesStraightAlongItsDirection()
        {
            Host.Run(() =>
            {
                StartEasy();
                // An ambivalence charging "L" from x 6000, z 3000 is expected to lose X and keep Z
                // exactly after ten frames.
                Game1.enemyMgr.addOneAmbivalence(new Vector3(6000, 50, 3000), "L");
                Ambivalence a = (Ambivalence)EnemyManager.enemyList.Last();
                a.enemySpawnInvincible = false;
                Host.Frames(10);
                Assert.True(a.position.X < 6000 && a.position.Z == 3000);
            });
        }

        [Fact]
        public void GridRowFromZColumnFromXClamped()
        {
            Host.Run(() =>
            {
                Host.Start();
                QuadTree qt = Game1.qt;
                // Rows come from Z and columns from X, clamped to the grid: z -5000 gives row 0, x
                // -5000 column 1, z 0 row 2, x 99999 column 4, and NaN row 0.
                Assert.Equal(new[] { 0, 1, 2, 4, 0 }, new[] { qt.getGridRowFromPos(-5000), qt.getGridColFromPos(-5000), qt.getGridRowFromPos(0), qt.getGridColFromPos(99999), qt.getGridRowFromPos(float.NaN) });
                Game1.gResourceMgr.addOneHeartHealth(new Vector3(-8000, 0, 4000));
                // A heart at x -8000, z 4000 is expected in gridResource[4, 0], that is row 4 and
                // column 0.
                Assert.IsType<HeartHealth>(qt.gridResource[4, 0].Single());
            });
        }

        /// <summary>
        /// Adds a mana crystal at the origin and returns it as the last entry in the resource list.
        /// </summary>
        static GameResource Crystal()
        {
            Game1.gResourceMgr.addOneManaCrystal(Vector3.Zero);
            return GameResourceManager.gameResourceList.Last();
        }

        [Fact]
        public void HeartHealsAndCrystalsTurnIntoASpecial()
        {
            Host.Run(() =>
            {
                Host.Start();
                PlayerChar pc = Game1.pc;
                // Health 10 with the reduced maximum 5 below the full one. The heart is made
                // active at once, and its pickup should give 30 health and restore the full
                // maximum.
                pc.currHealth = 10;
                pc.reducedMaxHealth = pc.maxHealth - 5;
                Game1.gResourceMgr.addOneHeartHealth(Vector3.Zero);
                GameResource heart = GameResourceManager.gameResourceList.Last();
                heart.timeToActive = 0;
                heart.triggerCollision();
                Assert.Equal(new[] { 30f, pc.maxHealth }, new[] { pc.currHealth, pc.reducedMaxHealth });
                pc.currMana = pc.maxMana - 1;
                pc.specialMoves = 0;
                GameResource c = Crystal();
                // A new crystal that is not yet active changes nothing when touched.
                c.triggerCollision();
                Assert.Equal(pc.maxMana - 1, pc.currMana);
                c.timeToActive = 0;
                // One mana short of full, the active crystal fills the bar, which turns into one
                // special and leaves the mana at 0.
                c.triggerCollision();
                Assert.Equal(new[] { 0, 1 }, new[] { pc.currMana, pc.specialMoves });
                pc.currMana = pc.maxMana - 1;
                // With specials already at their maximum, the crystal leaves mana and specials
                // unchanged but is still counted as collected, making 2.
                pc.specialMoves = pc.maxSpecials;
                c = Crystal();
                c.timeToActive = 0;
                c.triggerCollision();
                Assert.Equal(new[] { pc.maxMana - 1, pc.maxSpecials, 2 }, new[] { pc.currMana, pc.specialMoves, pc.totalCrystalCollected });
            });
        }
    }
}
