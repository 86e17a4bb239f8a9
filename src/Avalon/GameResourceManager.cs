/*
 * Manages collectible hearts and mana crystals and the floating score markers shown on kills. The
 * constructor loads the two shared meshes and fills fixed pools of 30 hearts and 200 crystals, and
 * the positioned add methods hand out pool entries in round-robin order. Each spawned resource is
 * placed in both gameResourceList and the Game1.qt grid cell that matches its X and Z. Update
 * advances every item, then rebuilds the list and the grid from scratch, keeping only live items.
 * GameComponent only updates, so Draw must be called separately each frame.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;

namespace Avalon
{
    public class GameResourceManager : GameComponent
    {
        /// <summary>
        /// These lists are static, so every caller sees the lists of the most recently constructed
        /// manager.
        /// </summary>
        public static List<GameResource> gameResourceList = null;
        public static List<ScoreKill> scoreKillList = null;

        /// <summary>
        /// Index of the next pool slot to hand out. During preload it is the next slot to fill, and
        /// it is then reset to 0.
        /// </summary>
        public static int preHeartsCounter = 0;
        public static int preCrystalsCounter = 0;

        /// <summary>
        /// The pool sizes must match the wrap limits in the positioned add methods (30 and 200).
        /// </summary>
        public static GameResource[] preHeartsList = null;
        public static GameResource[] preCrystalsList = null;

        public int chanceToDropResource;

        /// <summary>
        /// Each mesh is loaded once and assigned to every pooled item of its kind, so pooled items
        /// share one model.
        /// </summary>
        public static Model meshHeart;
        public static Model meshCrystal;

        public GameResourceManager(Game game)
            : base(game)
        {
            gameResourceList = new List<GameResource>();
            scoreKillList = new List<ScoreKill>();

            chanceToDropResource = Game1.currGameConstantsSetting.ChanceToDropResource;

            // The meshes must be loaded before the preload loops below, because the parameterless
            // add methods assign them to each new item.
            meshHeart = Game.Content.Load<Model>("models\\gameResource\\Heart");
            meshCrystal = Game.Content.Load<Model>("models\\gameResource\\Crystals");

            // preload hearts and crystals
            preHeartsList = new GameResource[30];
            preCrystalsList = new GameResource[200];

            // Each call fills the slot at preHeartsCounter and advances it, so the counter ends at
            // 30. Resetting it to 0 makes the first positioned spawn take slot 0.
            for (int i = 0; i < 30; i++)
            {
                addOneHeartHealth();
            }
            preHeartsCounter = 0;

            for (int i = 0; i < 200; i++)
            {
                addOneManaCrystal();
            }
            preCrystalsCounter = 0;
        }

        ~GameResourceManager()
        {
            
        }

        /************************** make new game resources *********************/

        public void addOneGameResource(Vector3 pos)
        {
            // Unlike hearts and crystals, this builds a new object and loads its content on every
            // call instead of taking one from a pool.
            GameResource gameResource = new GameResource(Game, "models\\enemy\\whiteSphere", "whiteSphereEnemy");
            gameResource.LoadContent();
            gameResource.position = pos;
            gameResource.gridRow = Game1.qt.getGridRowFromPos(pos.Z);
            gameResource.gridCol = Game1.qt.getGridColFromPos(pos.X);
            gameResource.updateMatrix();
            // Registering the item in its grid cell lets spatial lookups find it until the next
            // Update rebuilds the grid.
            Game1.qt.gridResource[gameResource.gridRow, gameResource.gridCol].Add(gameResource);
            gameResourceList.Add(gameResource);
        }

        public void addOneHeartHealth()
        {
            HeartHealth heartHealth = new HeartHealth(Game, "models\\gameResource\\Heart", "heartHealth");
            heartHealth.mesh = meshHeart;
            heartHealth.position = new Vector3(0, 0, 0);
            heartHealth.updateMatrix();
            preHeartsList[preHeartsCounter] = heartHealth;
            preHeartsCounter++;
        }

        public void addOneHeartHealth(Vector3 pos)
        {
            // Pool entries are reused round-robin. With the counter at 29, this takes slot 29, the
            // counter becomes 30 and wraps to 0, so the 31st heart spawned reuses the first one
            // even if it is still on the field.
            HeartHealth heartHealth = (HeartHealth)preHeartsList[preHeartsCounter];

            preHeartsCounter++;
            if (preHeartsCounter >= 30) preHeartsCounter = 0;

            heartHealth.meInGame = true;
            heartHealth.position = pos;
            heartHealth.initialise();
            heartHealth.gridRow = Game1.qt.getGridRowFromPos(pos.Z);
            heartHealth.gridCol = Game1.qt.getGridColFromPos(pos.X);
            heartHealth.updateMatrix();

            Game1.qt.gridResource[heartHealth.gridRow, heartHealth.gridCol].Add(heartHealth);
            // Without the Remove, a reused heart would be in the list twice and would be updated
            // and drawn twice per frame.
            gameResourceList.Remove(heartHealth);   // a heart from the pool may still be in play
            gameResourceList.Add(heartHealth);
        }

        public void addOneManaCrystal()
        {
            ManaCrystal manaCrystal = new ManaCrystal(Game, "models\\gameResource\\Crystals", "manaCrystal");
            manaCrystal.mesh = meshCrystal;
            manaCrystal.position = new Vector3(0, 0, 0);
            manaCrystal.updateMatrix();
            preCrystalsList[preCrystalsCounter] = manaCrystal;
            preCrystalsCounter++;
        }

        public void addOneManaCrystal(Vector3 pos)
        {
            // Crystals use the same round-robin scheme as hearts, wrapping at 200 to match the
            // pool size.
            ManaCrystal manaCrystal = (ManaCrystal)preCrystalsList[preCrystalsCounter];

            preCrystalsCounter++;
            if (preCrystalsCounter >= 200) preCrystalsCounter = 0;

            manaCrystal.meInGame = true;
            manaCrystal.position = pos;
            manaCrystal.initialise();
            manaCrystal.gridRow = Game1.qt.getGridRowFromPos(pos.Z);
            manaCrystal.gridCol = Game1.qt.getGridColFromPos(pos.X);
            manaCrystal.updateMatrix();

            Game1.qt.gridResource[manaCrystal.gridRow, manaCrystal.gridCol].Add(manaCrystal);
            gameResourceList.Remove(manaCrystal);   // a crystal from the pool may still be in play
            gameResourceList.Add(manaCrystal);
        }

        public void addOneScoreKill(Vector3 pos, int score, bool weakness)
        {
            // Score markers are not pooled, so each kill allocates a new one.
            ScoreKill newScore = new ScoreKill(Game, pos, score, weakness);
            scoreKillList.Add(newScore);
        }

        /*************************** inherited methods **************************/
        public override void Initialize()
        {
            base.Initialize();

        }

        public override void Update(GameTime gameTime)
        {
            // Items are updated first, so their isActive and timeToExist values reflect this frame
            // before the filter below runs.
            foreach (GameResource spr in gameResourceList)
            {
                spr.Update(gameTime);
            }

            // store in temporary list
            List<GameResource> _tempList = new List<GameResource>(gameResourceList);
            // empty the list and clear quadtree
            gameResourceList.Clear();
            // The grid is cleared and refilled from each survivor's current position, which keeps
            // the cells correct for items that moved during their update.
            Game1.qt.clearGridResource();

            // re-add the persisting sprites to the list
            foreach (GameResource spr in _tempList)
            {
                // An item survives only while it is active and has lifetime left. The others are
                // dropped and flagged out of game, but they stay in their pool arrays for later
                // reuse.
                if (spr.isActive && spr.timeToExist > 0f)
                {
                    gameResourceList.Add(spr);
                    spr.gridRow = Game1.qt.getGridRowFromPos(spr.position.Z);
                    spr.gridCol = Game1.qt.getGridColFromPos(spr.position.X);

                    Game1.qt.gridResource[spr.gridRow, spr.gridCol].Add(spr);
                }
                else
                {
                    spr.meInGame = false;
                }
            }

            // scoreKill
            foreach (ScoreKill score in scoreKillList)
            {
                score.Update(gameTime);
            }

            // store in temporary list
            List<ScoreKill> _tempScoreList = new List<ScoreKill>(scoreKillList);
            // empty the list
            scoreKillList.Clear();

            // re-add the persisting scores to the list
            foreach (ScoreKill score in _tempScoreList)
            {
                // Markers whose time is zero or below are dropped for good.
                if (score.scoreExistTime > 0f)
                {
                    scoreKillList.Add(score);
                }
            }

            base.Update(gameTime);
        }

        /// <summary>
        /// This is not an override, so the owner must call it each frame. Resources are drawn with
        /// the identity as their parent transform, and the score markers follow.
        /// </summary>
        public void Draw(GameTime gameTime)
        {
            foreach (GameResource spr in gameResourceList)
            {
                spr.Draw(gameTime, Matrix.Identity);
            }

            foreach (ScoreKill spr in scoreKillList)
            {
                spr.Draw(gameTime);
            }
        }
    }
}
