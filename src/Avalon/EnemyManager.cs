/*
 * Spawns and tracks the enemies of a level. The constructor loads one shared model per enemy kind
 * and fills fixed-size static pools by calling the addOne…Pre methods. initialize() then reads
 * tuning values from Game1.currGameConstantsSetting, applies per-difficulty overrides and resets
 * each pooled enemy. Each frame, Update routes by Game1.gametype to GameModeUpdate or the tutorial
 * spawner; these count down timers, switch spawn patterns on as the player's multiplier rises, and
 * call the spawn helpers. Those helpers call addOne…, which takes the next pooled enemy, files it
 * in Game1.qt's grid and enemyList and bumps the live counters. After spawning, every enemy is
 * updated, dead ones are dropped and the grid is rebuilt from the survivors' positions.
 */
using System;
using System.Collections.Generic;
using Avalon;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using SkinnedModel;

namespace Avalon
{
    /// <summary>
    /// A GameComponent, so the framework calls Update once per frame while the component is
    /// registered with the game. Draw is a plain method here and runs only when something calls it.
    /// Spawn positions are passed around as Vector2 (x, z) on the ground plane and turned into
    /// Vector3(x, 50, z) when an enemy is placed.
    /// </summary>
    public class EnemyManager : GameComponent
    {
        /// <summary>
        /// Pool sizes, one per pooled enemy kind. Each sets the length of the matching pre…List
        /// array and the limit that the matching …InGame count must stay below before addOne… hands
        /// out another. Emptiness has no pool. Several of these constants are also used elsewhere
        /// as plain numbers: preApathyNumber as 30, preDespairNumber as 12 and preAnxietyNumber as
        /// 50 in multiplier bands and caps. Changing a pool size therefore also moves those
        /// thresholds.
        /// </summary>
        public const int preAngerNumber = 100; //Anger
        public const int preAmbNumber = 100; // Ambivalence
        public const int preAnxietyNumber = 50; // Anxiety
        public const int preDoubtNumber = 40; // Doubt
        public const int preDespairNumber = 12; // Despair
        public const int preDenialNumber = 8; // Denial
        public const int preApathyNumber = 30; // Apathy
        public const int preFearNumber = 130; // Fear
        public const int preRageNumber = 5; // Rage

        /// <summary>
        /// Every live enemy, drawn and updated each frame. The field is static, so constructing a
        /// new manager replaces the list for every reader. Entries flagged isDead are removed after
        /// each update pass in GameModeUpdate or in the tutorial branch of Update.
        /// </summary>
        public static List<Enemy> enemyList = null;
        /// <summary>
        /// Ring cursors into the pools. During preloading each one is the next slot to fill;
        /// afterwards it is the next slot that addOne… will hand out. It advances by one per spawn
        /// and wraps to 0 at the pool size. Example: preRageCounter 4 hands out slot 4, becomes 5,
        /// equals preRageNumber and wraps to 0.
        /// </summary>
        public static int preAngerCounter = 0;
        public static int preAmbCounter = 0;
        public static int preAnxietyCounter = 0;
        public static int preDoubtCounter = 0;
        public static int preDespairCounter = 0;
        public static int preDenialCounter = 0;
        public static int preApathyCounter = 0;
        public static int preFearCounter = 0;
        public static int preRageCounter = 0;
        /// <summary>
        /// Pre-built enemies of each kind, created once in the constructor so that spawning reuses
        /// objects instead of constructing them and loading their data during play. Entries are
        /// cast back to their concrete type when handed out, so each array must only hold its own
        /// kind.
        /// </summary>
        public static Enemy[] preAngerList = null;
        public static Enemy[] preAmbList = null;
        public static Enemy[] preAnxietyList = null;
        public static Enemy[] preDoubtList = null;
        public static Enemy[] preDespairList = null;
        public static Enemy[] preDenialList = null;
        public static Enemy[] preApathyList = null;
        public static Enemy[] preFearList = null;
        public static Enemy[] preRageList = null;

        /// <summary>
        /// Death-explosion particle systems, shared through static fields. The constructor creates
        /// them and adds them to Game.Components, and Draw passes them the current camera.
        /// </summary>
        public static ParticleSystem enNormalDeadExplosionParticles;
        public static ParticleSystem enWeakDeadExplosionParticles;
        public static ParticleSystem enWeaknessDeadExplosionExtraParticles;


        /// <summary>
        /// Live countdowns in seconds, decreased by the frame's elapsed time in GameModeUpdate.
        /// When one reaches zero its pattern fires and the timer is reloaded from the matching
        /// …Initial field, sometimes plus a multiplier-dependent bonus. The numbered variants (…2,
        /// …3, …4) are alternative timers chosen by multiplier band, so a different cadence applies
        /// as the multiplier changes.
        /// </summary>
        public float timeToSpawn,
            timeToSingleSpawn, timeToSingleSpawn2,
            timeToGroupSpawn, timeToGroupSpawn2,
            timeToWaveSpawn, 
            timeToCircleSpawn,
            timeToCornerSpawn, timeToCornerSpawnNext,
            timeToContinuousSpawn,
            timeToApathySpawn, timeToApathySpawn2, timeToApathySpawn3, timeToApathySpawn4, 
            timeToRageSpawn,
            timeToDenialSpawn, timeToDenialSpawn2, 
            timeToEmptySpawn, timeToEmptySpawn2,
            timeToCentralSpawn, timeToCentralSpawn2, timeToCentralSpawn3;

        public int spawnCounter;

        /// <summary>
        /// Corner pattern state: the number of bursts still due in the current set, and the
        /// ENEMY_GROUP chosen for that set, stored as an int. While the counter is above zero, each
        /// expiry of timeToCornerSpawnNext fires one burst and decrements it.
        /// </summary>
        public int cornerSpawnCounter;
        public int typeCornerSpawners;

        /// <summary>
        /// Circle pattern state: the ENEMY_GROUP chosen for the set (as an int), and the number of
        /// enemies in the set. The number is always the ring count times 8 (8, 16 or 24), and it
        /// bounds how many circleDynamicPos entries are read.
        /// </summary>
        public int circleSpawnCounter;
        public int typeCircleSpawners;

        /// <summary>
        /// One model per kind, loaded once in the constructor. Most of the addOne…Pre methods
        /// assign these same instances to every pooled enemy of their kind, so a change to a model
        /// or its effects shows on all of them.
        /// </summary>
        public static Microsoft.Xna.Framework.Graphics.Model meshAnger, meshAmbivalence,
            meshAnxiety, meshApathy, meshDenial, meshDoubt, meshEmptiness, meshDespair, meshFear, meshRage,
            meshDenialBub;

        /// <summary>
        /// Delay in seconds before a pattern's first spawn once the pattern is active. initialize()
        /// randomises these, and they are only read while the matching …FirstBool is true.
        /// </summary>
        public float timeToSingleSpawnFirst, timeToGroupSpawnFirst, timeToWaveSpawnFirst,
            timeToCircleSpawnFirst, timeToCornerSpawnFirst, timeToContinuousSpawnFirst, timeToApathySpawnFirst,
            timeToRageSpawnFirst, timeToDenialSpawnFirst, timeToEmptySpawnFirst, timeToCentralSpawnFirst;

        /// <summary>
        /// True while the matching pattern has not yet made its first spawn. The first-spawn path
        /// clears the flag, after which the regular timers take over. Apathy starts false, so
        /// apathy never takes its first-spawn path after initialize().
        /// </summary>
        public bool timeToSingleSpawnFirstBool, timeToGroupSpawnFirstBool, timeToWaveSpawnFirstBool,
            timeToCircleSpawnFirstBool, timeToCornerSpawnFirstBool, timeToContinuousSpawnFirstBool, timeToApathySpawnFirstBool,
            timeToRageSpawnFirstBool, timeToDenialSpawnFirstBool, timeToEmptySpawnFirstBool, timeToCentralSpawnFirstBool;
        
        /// <summary>
        /// Trigger timers for switching modes on. Each counts down while its trigger is enabled
        /// and, when it goes below zero and the multiplier conditions in GameModeUpdate hold, turns
        /// its mode on and reloads. Because of the reload, the mode is reasserted on that period.
        /// </summary>
        public float timeSingleSpawnStart, timeGroupSpawnStart, timeWaveSpawnStart, timeCornerSpawnStart;

        /// <summary>
        /// Live count per kind. Each successful addOne… increases it, and it is compared with the
        /// pool size before another enemy is handed out. The group, corner, denial and apathy logic
        /// also read these counts to limit some kinds further.
        /// </summary>
        public int angerInGame;
        public int anxietyInGame;
        public int ambInGame;
        public int despairInGame;
        public int apathyInGame;
        public int denialInGame;
        public int doubtInGame;
        public int rageInGame;
        public int fearInGame;
        public int emptyInGame;

        /// <summary>
        /// Limit on inGameEnemiesCount that the spawn patterns check before spawning. Some patterns
        /// check it once before a whole wave, burst or ring, so the total can end above it. The
        /// addOne… methods themselves only check their own kind's pool size.
        /// </summary>
        public int enemyCapNumber = 100;
        public int inGameEnemiesCount;

        /// <summary>
        /// When true, the next spawnEnemiesSingle adds exactly maxInSingleSet Anger and then clears
        /// the flag. initialize() sets it false for normal and middle and true for hard.
        /// </summary>
        public bool veryFirstSpawnAnger = true;
        /// <summary>
        /// Candidate kinds per pattern. The spawn code draws only from the first N entries, with N
        /// growing with the multiplier, so the order of entries decides which kinds unlock first.
        /// initialize() replaces these initial values for normal, middle and hard.
        /// </summary>
        public ENEMY_GROUP[] singleSpawnGroup = new ENEMY_GROUP[]
        {
            ENEMY_GROUP.AMBIVALENCE, ENEMY_GROUP.ANGER, ENEMY_GROUP.ANXIETY, ENEMY_GROUP.FEAR, ENEMY_GROUP.DOUBT, ENEMY_GROUP.DESPAIR
        };
        public ENEMY_GROUP[] groupSpawnGroup = new ENEMY_GROUP[]
        {
            ENEMY_GROUP.ANGER, ENEMY_GROUP.ANXIETY, ENEMY_GROUP.FEAR, ENEMY_GROUP.DOUBT, ENEMY_GROUP.DESPAIR
        };
        public ENEMY_GROUP[] cornerSpawnGroup = new ENEMY_GROUP[]
        {
            ENEMY_GROUP.ANGER, ENEMY_GROUP.FEAR, ENEMY_GROUP.DESPAIR
        };
        public ENEMY_GROUP[] circleSpawnGroup = new ENEMY_GROUP[]
        {
            ENEMY_GROUP.ANGER, ENEMY_GROUP.ANXIETY, ENEMY_GROUP.FEAR, ENEMY_GROUP.DOUBT
        };
        /// <summary>
        /// AMBIVALENCE appears twice, giving it two chances in nine in spawnEnemiesContinuous.
        /// EMPTINESS has no case there, so drawing it adds nothing.
        /// </summary>
        public ENEMY_GROUP[] continuousSpawnGroup = new ENEMY_GROUP[]
        {
            ENEMY_GROUP.ANGER, ENEMY_GROUP.AMBIVALENCE, ENEMY_GROUP.ANXIETY, ENEMY_GROUP.FEAR, ENEMY_GROUP.DOUBT, ENEMY_GROUP.DESPAIR,
            ENEMY_GROUP.APATHY, ENEMY_GROUP.AMBIVALENCE, ENEMY_GROUP.EMPTINESS
        };
        /// <summary>
        /// The patterns spawnPatternRandom chooses between while central mode is active.
        /// </summary>
        public SPAWN_PATTERN[] centralSpawnGroup = new SPAWN_PATTERN[]
        {
            SPAWN_PATTERN.SINGLE, SPAWN_PATTERN.GROUP, SPAWN_PATTERN.WAVE, SPAWN_PATTERN.CORNER, SPAWN_PATTERN.CIRCLE, SPAWN_PATTERN.CONTINUOUS
        };

        /// <summary>
        /// The two layouts spawnApathy chooses between for its larger sets. GROUP calls
        /// addOneApathy() with no position; CIRCLE places the enemies at fixed entries of
        /// circleStartPos.
        /// </summary>
        public SPAWN_PATTERN[] circleGroupGroup = new SPAWN_PATTERN[]
        {
            SPAWN_PATTERN.GROUP, SPAWN_PATTERN.CIRCLE
        };

        /// <summary>
        /// Reload values for the live timers, in seconds. initialize() copies them into the live
        /// fields once, and the spawn code copies them again on every reset.
        /// </summary>
        public float timeToSpawnInitial,
            timeToSingleSpawnInitial, timeToSingleSpawnInitial2,
            timeToGroupSpawnInitial, timeToGroupSpawnInitial2,
            timeToWaveSpawnInitial, 
            timeToCircleSpawnInitial,
            timeToCornerSpawnInitial, timeToCornerSpawnNextInitial,
            timeToContinuousSpawnInitial, 
            timeToCentralSpawnInitial, timeToCentralSpawnInitial2, timeToCentralSpawnInitial3,
            timeToApathySpawnInitial, timeToApathySpawnInitial2, timeToApathySpawnInitial3, timeToApathySpawnInitial4, 
            timeToRageSpawnInitial,
            timeToDenialSpawnInitial, timeToDenialSpawnInitial2, 
            timeToEmptySpawnInitial, timeToEmptySpawnInitial2;

        /// <summary>
        /// Multiplier thresholds that select which timer or set size applies. Each family is tested
        /// in ascending order, so within a family the limits have to increase for every band to be
        /// reachable. The default apathy limits, for example, are 10, 11, 12, 14, 18 and 20.
        /// </summary>
        public int singleSpawnMulLimit, singleSpawnMulLimit2,
            groupSpawnMulLimit, groupSpawnMulLimit2,
            apathySpawnMulLimit, apathySpawnMulLimit2, apathySpawnMulLimit3, apathySpawnMulLimit4, apathySpawnMulLimit5, apathySpawnMulLimit6,
            denialSpawnMulLimit, denialSpawnMulLimit2, denialSpawnMulLimit3, denialSpawnMulLimit4,
            emptySpawnMulLimit, emptySpawnMulLimit2, emptySpawnMulLimit3, emptySpawnMulLimit4;

        /// <summary>
        /// Bounds on set sizes. Spawn code clamps the multiplier-derived count into [min…, max…]
        /// for the matching pattern before any per-kind adjustment.
        /// </summary>
        public int maxInSet, maxInSingleSet, maxInGroupSet, maxInWaveSetHorizontal, maxInWaveSetVertical, maxInCornerSet, maxInContinuousSet,
            maxApathyInGroupSet, maxDoubtInGroupSet, maxDespairInGroupSet, minInGroupSet, minInWaveSetHorizontal, minInWaveSetVertical, minInCornerSet,
            minApathyInGroupSet;

        /// <summary>
        /// The …ModeTrigger flags say whether the game constants allow a pattern to be switched on
        /// at all. The …Mode flags say whether the pattern is currently running. GameModeUpdate
        /// runs a pattern's spawn logic only while its Mode flag is true. That flag is set by the
        /// pattern's trigger block or by spawnPatternRandom.
        /// </summary>
        public bool singleSpawnModeTrigger, groupSpawnModeTrigger, waveSpawnModeTrigger, cornerSpawnModeTrigger,
            circleSpawnModeTrigger, apathySpawnModeTrigger, denialSpawnModeTrigger, rageSpawnModeTrigger,
            emptySpawnModeTrigger, continuousSpawnModeTrigger;

        public bool singleSpawnMode, groupSpawnMode, waveSpawnMode, cornerSpawnMode,
            circleSpawnMode, apathySpawnMode, denialSpawnMode, rageSpawnMode,
            emptySpawnMode, continuousSpawnMode, centralSpawnMode;

        /// <summary>
        /// Countdown for tutorial spawns. It starts at half the single-spawn interval and is
        /// reloaded per tutorial stage in TutorialModeEnemySpawning.
        /// </summary>
        public float tutorialModeEnemySpawnTime;

        /// <summary>
        /// The last sound cue started. Each spawn sound overwrites it with a new cue from
        /// AudioManager.GetCue.
        /// </summary>
        private Cue cue;

        /// <summary>
        /// Set when the corner trigger fires and cleared after the next corner burst plays its
        /// sound. As a result, the announcement plays once per trigger period rather than on every
        /// burst.
        /// </summary>
        private bool playCorner;



        /// <summary>
        /// Wave spawn sides as (x, z). The left and right entries have x = ∓8650, with z taken from
        /// the span; the top and bottom entries have z = -4550 or 4350, with x taken from the span.
        /// The index chosen here also selects the span in waveStartEndPoints.
        /// </summary>
        public Vector2[] waveChosenSide = {
                                                 new Vector2(-8650f, 0f), new Vector2(8650f, 0f),
                                                 new Vector2(0f, -4550f), new Vector2(0f, 4350f)
                                             };

        /// <summary>
        /// These are not points. Each entry is a (start, end) range along its side's free axis,
        /// with X the start and Y the end. Sides 0 and 1 span z from -4550 to 4350; sides 2 and 3
        /// span x from -8650 to 8650.
        /// </summary>
        public Vector2[] waveStartEndPoints = {
                                                     new Vector2(-4550f, 4350f), new Vector2(-4550f, 4350f),
                                                     new Vector2(-8650f, 8650f), new Vector2(-8650f, 8650f)
                                                 };

        /// <summary>
        /// Corner pattern positions as (x, z). Entries 0–3 are the four corners and entries 4–7 are
        /// the midpoints of the four edges. Anger and Fear bursts use 0–3; Despair above multiplier
        /// 25 uses all eight.
        /// </summary>
        public Vector2[] cornerStartPos =
                                                {
                                                    new Vector2(-8650f, -4550f), new Vector2(-8650f, 4550f),
                                                    new Vector2(8650f, -4550f), new Vector2(8650f, 4550f),
                                                    new Vector2(0f, -4550f), new Vector2(0f, 4550f),
                                                    new Vector2(-8650f, 0f), new Vector2(8650f, 0f)
                                                };

        /// <summary>
        /// Twenty-four (x, z) offsets in three rings of eight, each ring farther out than the one
        /// before. Within a ring the order goes round starting from the -z axis. spawnCirclePos
        /// adds these offsets to the player position, while spawnApathy uses the first ring as
        /// absolute positions.
        /// </summary>
        public Vector2[] circleStartPos =
                                                {
                                                    new Vector2(0, -2500), new Vector2(2000, -2000),
                                                    new Vector2(2500, 0), new Vector2(2000, 2000),
                                                    new Vector2(0, 2500), new Vector2(-2000, 2000),
                                                    new Vector2(-2500, 0), new Vector2(-2000, -2000),
                                                    new Vector2(0, -3000), new Vector2(2500, -2500),
                                                    new Vector2(3000, 0), new Vector2(2500, 2500),
                                                    new Vector2(0, 3000), new Vector2(-2500, 2500),
                                                    new Vector2(-3000, 0), new Vector2(-2500, -2500),
                                                    new Vector2(0, -3500), new Vector2(3000, -3000),
                                                    new Vector2(3500, 0), new Vector2(3000, 3000),
                                                    new Vector2(0, 3500), new Vector2(-3000, 3000),
                                                    new Vector2(-3500, 0), new Vector2(-3000, -3000)
                                                };

        /// <summary>
        /// Player-relative copies of circleStartPos, rebuilt by spawnCirclePos before each circle
        /// set. The circle spawn reads the first circleSpawnCounter entries.
        /// </summary>
        public Vector2[] circleDynamicPos = new Vector2[24];

        /// <summary>
        /// Order matters here. The shared models must be loaded before the pools are filled,
        /// because each addOne…Pre reads them. The pools must exist before initialize() runs,
        /// because it loops over every pool entry.
        /// </summary>
        public EnemyManager(Game game)
            : base(game)
        {
            enemyList = new List<Enemy>();
            meshAnger = Game.Content.Load<Microsoft.Xna.Framework.Graphics.Model>("models\\enemy\\Anger\\Anger_07_CT");
            meshAmbivalence = Game.Content.Load<Microsoft.Xna.Framework.Graphics.Model>("models\\enemy\\Ambivalence\\Ambivalence_04_CT");
            meshAnxiety = Game.Content.Load<Microsoft.Xna.Framework.Graphics.Model>("models\\enemy\\Anxiety\\Anxiety");
            meshApathy = Game.Content.Load<Microsoft.Xna.Framework.Graphics.Model>("models\\enemy\\Apathy\\Apathy_09_Corrected");
            meshDenial = Game.Content.Load<Microsoft.Xna.Framework.Graphics.Model>("models\\enemy\\Denial\\Denial_06_CT");
            meshDoubt = Game.Content.Load<Microsoft.Xna.Framework.Graphics.Model>("models\\enemy\\Doubt\\doubt_03_CT");
            meshEmptiness = Game.Content.Load<Microsoft.Xna.Framework.Graphics.Model>("models\\enemy\\Emptiness\\Emptiness_04_CT");
            meshDespair = Game.Content.Load<Microsoft.Xna.Framework.Graphics.Model>("models\\enemy\\Despair\\despair_16_CT");
            meshFear = Game.Content.Load<Microsoft.Xna.Framework.Graphics.Model>("models\\enemy\\Fear\\Fear_03_CT");
            meshRage = Game.Content.Load<Microsoft.Xna.Framework.Graphics.Model>("models\\enemy\\Rage\\Rage_01");
            meshDenialBub = Game.Content.Load<Microsoft.Xna.Framework.Graphics.Model>("models\\enemy\\Denial\\DenialBubble");

            // Initialise Anger PreLoad
            {
                // Preload pattern, repeated for each kind. The counter starts at 0, so each
                // addOne…Pre writes the next slot and advances it. After the loop the counter is
                // reset to 0, so the first spawn hands out slot 0 rather than indexing one past
                // the end of the array.
                preAngerList = null;
                preAngerCounter = 0;
                preAngerList = new Enemy[preAngerNumber];
                for (int i = 0; i < preAngerNumber; i++)
                    addOneAngerPre();
                preAngerCounter = 0;
            }
            // Initialise Ambivalence PreLoad
            {
                preAmbList = null;
                preAmbCounter = 0;
                preAmbList = new Enemy[preAmbNumber];
                for (int i = 0; i < preAmbNumber; i++)
                    addOneAmbivalencePre();
                preAmbCounter = 0;
            }
            // Initialise Anxiety PreLoad
            {
                preAnxietyList = null;
                preAnxietyCounter = 0;
                preAnxietyList = new Enemy[preAnxietyNumber];
                for (int i = 0; i < preAnxietyNumber; i++)
                    addOneAnxietyPre();
                preAnxietyCounter = 0;
            }
            // Initialise Doubt PreLoad
            {
                preDoubtList = null;
                preDoubtCounter = 0;
                preDoubtList = new Enemy[preDoubtNumber];
                for (int i = 0; i < preDoubtNumber; i++)
                    addOneDoubtPre();
                preDoubtCounter = 0;
            }
            // Initialise Despair PreLoad
            {
                preDespairList = null;
                preDespairCounter = 0;
                preDespairList = new Enemy[preDespairNumber];
                for (int i = 0; i < preDespairNumber; i++)
                    addOneDespairPre();
                preDespairCounter = 0;
            }
            // Initialise Denial PreLoad
            {
                preDenialList = null;
                preDenialCounter = 0;
                preDenialList = new Enemy[preDenialNumber];
                for (int i = 0; i < preDenialNumber; i++)
                    addOneDenialPre();
                preDenialCounter = 0;
            }
            // Initialise Apathy PreLoad
            {
                preApathyList = null;
                preApathyCounter = 0;
                preApathyList = new Enemy[preApathyNumber];
                for (int i = 0; i < preApathyNumber; i++)
                    addOneApathyPre();
                preApathyCounter = 0;
            }
            // Initialise Fear PreLoad
            {
                preFearList = null;
                preFearCounter = 0;
                preFearList = new Enemy[preFearNumber];
                for (int i = 0; i < preFearNumber; i++)
                    addOneFearPre();
                preFearCounter = 0;
            }
            // Initialise Rage PreLoad
            {
                preRageList = null;
                preRageCounter = 0;
                preRageList = new Enemy[preRageNumber];
                for (int i = 0; i < preRageNumber; i++)
                    addOneRagePre();
                preRageCounter = 0;

            }
            // Runs only after every pool is filled. It reads Game1.currGameConstantsSetting and
            // Game1.gametype, so both must be set before the manager is constructed.
            initialize();
            
            // Each particle system is initialised explicitly and then added to Game.Components, so
            // the game drives it together with its other components.
            enNormalDeadExplosionParticles = new EnNormalDeadExplosionParticles(Game, Game.Content);
            enNormalDeadExplosionParticles.Initialize();

            enWeakDeadExplosionParticles = new EnWeaknessDeadExplosionExtraParticles(Game, Game.Content);
            enWeakDeadExplosionParticles.Initialize();

            enWeaknessDeadExplosionExtraParticles = new EnWeaknessDeadExplosionExtraParticles(Game, Game.Content);
            enWeaknessDeadExplosionExtraParticles.Initialize();

            Game.Components.Add(enNormalDeadExplosionParticles);
            Game.Components.Add(enWeakDeadExplosionParticles);
            Game.Components.Add(enWeaknessDeadExplosionExtraParticles);
        }

        ~EnemyManager()
        {

        }

        /// <summary>
        /// Resets all spawn state. Reload values come from the constants object plus a few fixed
        /// numbers, and the live timers are copied from them. Every mode starts off and all counts
        /// go to zero. Difficulty overrides then replace the kind lists, and every pooled enemy is
        /// marked not in game and re-initialised. Calling this before the pools exist would throw,
        /// because the final block indexes them.
        /// </summary>
        public void initialize()
        {
            timeToSpawnInitial = Game1.currGameConstantsSetting.TimeToSpawnInitial;
            timeToSingleSpawnInitial = Game1.currGameConstantsSetting.TimeToSingleSpawnInitial;
            timeToSingleSpawnInitial2 = Game1.currGameConstantsSetting.TimeToSingleSpawnInitial2;
            timeToGroupSpawnInitial = Game1.currGameConstantsSetting.TimeToGroupSpawnInitial;
            timeToGroupSpawnInitial2 = Game1.currGameConstantsSetting.TimeToGroupSpawnInitial2;
            timeToWaveSpawnInitial = Game1.currGameConstantsSetting.TimeToWaveSpawnInitial;
            timeToCircleSpawnInitial = Game1.currGameConstantsSetting.TimeToCircleSpawnInitial;
            timeToCornerSpawnInitial = Game1.currGameConstantsSetting.TimeToCornerSpawnInitial;
            timeToCornerSpawnNextInitial = Game1.currGameConstantsSetting.TimeToCornerSpawnNextInitial;
            timeToContinuousSpawnInitial = Game1.currGameConstantsSetting.TimeToContinuousSpawnInitial;
            timeToApathySpawnInitial = Game1.currGameConstantsSetting.TimeToApathySpawnInitial;
            timeToApathySpawnInitial2 = Game1.currGameConstantsSetting.TimeToApathySpawnInitial2;
            // These values are fixed here rather than read from the constants; middle and hard
            // replace them further down.
            timeToApathySpawnInitial3 = 40f;
            timeToApathySpawnInitial4 = 60f;
            timeToRageSpawnInitial = 45;
            timeToDenialSpawnInitial = Game1.currGameConstantsSetting.TimeToDenialSpawnInitial;
            timeToDenialSpawnInitial2 = Game1.currGameConstantsSetting.TimeToDenialSpawnInitial2;
            timeToEmptySpawnInitial = 30;
            timeToEmptySpawnInitial2 = 60;
            timeToCentralSpawnInitial = 10;
            timeToCentralSpawnInitial2 = 8;
            timeToCentralSpawnInitial3 = 5;

            // Random.Next(n) returns 0 to n-1. Next(1) is therefore always 0, so single and
            // central fire on their first active frame. Next(5)+5 gives a whole number of seconds
            // from 5 to 9.
            timeToSingleSpawnFirst = Game1.random.Next(1);
            timeToGroupSpawnFirst = Game1.random.Next(5)+5;
            timeToWaveSpawnFirst = Game1.random.Next(5)+5;
            timeToCircleSpawnFirst = Game1.random.Next(5)+5;
            timeToCornerSpawnFirst = Game1.random.Next(5)+5;
            timeToContinuousSpawnFirst = Game1.random.Next(5)+5;
            timeToApathySpawnFirst = Game1.random.Next(5)+5;
            timeToRageSpawnFirst = Game1.random.Next(5)+5;
            timeToDenialSpawnFirst = Game1.random.Next(5)+5;
            timeToEmptySpawnFirst = Game1.random.Next(5)+5;
            timeToCentralSpawnFirst = Game1.random.Next(1);

            // Apathy alone starts false, so apathy goes straight to its multiplier-banded timers.
            timeToSingleSpawnFirstBool = true;
            timeToGroupSpawnFirstBool = true;
            timeToWaveSpawnFirstBool = true;
            timeToCircleSpawnFirstBool = true;
            timeToCornerSpawnFirstBool = true;
            timeToContinuousSpawnFirstBool = true;
            timeToApathySpawnFirstBool = false;
            timeToRageSpawnFirstBool = true;
            timeToDenialSpawnFirstBool = true;
            timeToEmptySpawnFirstBool = true;
            timeToCentralSpawnFirstBool = true;

            // SETUP MULITPLIER LIMITS
            singleSpawnMulLimit = Game1.currGameConstantsSetting.SingleSpawnMulLimit;
            singleSpawnMulLimit2 = Game1.currGameConstantsSetting.SingleSpawnMulLimit2;

            groupSpawnMulLimit = Game1.currGameConstantsSetting.GroupSpawnMulLimit;
            groupSpawnMulLimit2 = 23;

            apathySpawnMulLimit = 10;
            apathySpawnMulLimit2 = 11;
            // The Despair pool size is used here as the number 12, so changing preDespairNumber
            // would also shift this apathy band.
            apathySpawnMulLimit3 = preDespairNumber;//12
            apathySpawnMulLimit4 = 14;
            apathySpawnMulLimit5 = 18;
            apathySpawnMulLimit6 = 20;

            denialSpawnMulLimit = Game1.currGameConstantsSetting.DenialSpawnMulLimit;
            denialSpawnMulLimit2 = Game1.currGameConstantsSetting.DenialSpawnMulLimit2;
            denialSpawnMulLimit3 = 23;
            denialSpawnMulLimit4 = 25;

            emptySpawnMulLimit = 51;
            emptySpawnMulLimit2 = 52;
            emptySpawnMulLimit3 = 53;
            emptySpawnMulLimit4 = 54;

            maxInSet = Game1.currGameConstantsSetting.MaxInSet;
            maxInSingleSet = Game1.currGameConstantsSetting.MaxInSingleSet;
            maxInGroupSet = Game1.currGameConstantsSetting.MaxInGroupSet;
            maxInWaveSetHorizontal = Game1.currGameConstantsSetting.MaxInWaveSetHorizontal;
            maxInWaveSetVertical = Game1.currGameConstantsSetting.MaxInWaveSetVertical;
            maxInCornerSet = Game1.currGameConstantsSetting.MaxInCornerSet;
            maxInContinuousSet = Game1.currGameConstantsSetting.MaxInContinuousSet;

            maxApathyInGroupSet = Game1.currGameConstantsSetting.MaxApathyInGroupSet;
            maxDoubtInGroupSet = Game1.currGameConstantsSetting.MaxDoubtInGroupSet;
            maxDespairInGroupSet = Game1.currGameConstantsSetting.MaxDespairInGroupSet;
            minInGroupSet = Game1.currGameConstantsSetting.MinInGroupSet;
            minInWaveSetHorizontal = Game1.currGameConstantsSetting.MinInWaveSetHorizontal;
            minInWaveSetVertical = Game1.currGameConstantsSetting.MinInWaveSetVertical;
            minInCornerSet = Game1.currGameConstantsSetting.MinInCornerSet;
            minApathyInGroupSet = Game1.currGameConstantsSetting.MinApathyInGroupSet;

            // SETUP TOGGLE OBJECTS
            singleSpawnModeTrigger = Game1.currGameConstantsSetting.SingleSpawnMode;
            groupSpawnModeTrigger = Game1.currGameConstantsSetting.GroupSpawnMode;
            waveSpawnModeTrigger = Game1.currGameConstantsSetting.WaveSpawnMode;
            cornerSpawnModeTrigger = Game1.currGameConstantsSetting.CornerSpawnMode;
            circleSpawnModeTrigger = Game1.currGameConstantsSetting.CircleSpawnMode;
            apathySpawnModeTrigger = Game1.currGameConstantsSetting.ApathySpawnMode;
            denialSpawnModeTrigger = Game1.currGameConstantsSetting.DenialSpawnMode;
            rageSpawnModeTrigger = Game1.currGameConstantsSetting.RageSpawnMode;
            emptySpawnModeTrigger = true;
            continuousSpawnModeTrigger = Game1.currGameConstantsSetting.ContinuousSpawnMode;
            centralSpawnMode = false;

            // The live timers are copied here, before the difficulty overrides below. Overrides of
            // …Initial fields therefore take effect only when each timer is reloaded after its
            // first expiry.
            timeToSpawn = timeToSpawnInitial;
            timeToSingleSpawn = timeToSingleSpawnInitial;
            timeToSingleSpawn2 = timeToSingleSpawnInitial2;
            timeToGroupSpawn = timeToGroupSpawnInitial;
            timeToGroupSpawn2 = timeToGroupSpawnInitial2;
            timeToWaveSpawn = timeToWaveSpawnInitial;
            timeToCircleSpawn = timeToCircleSpawnInitial;
            timeToCornerSpawn = timeToCornerSpawnInitial;
            timeToCornerSpawnNext = timeToCornerSpawnNextInitial;
            timeToContinuousSpawn = timeToContinuousSpawnInitial;

            timeToApathySpawn = timeToApathySpawnInitial;
            timeToApathySpawn2 = timeToApathySpawnInitial2;
            timeToApathySpawn3 = timeToApathySpawnInitial3;
            timeToApathySpawn4 = timeToApathySpawnInitial4;
            timeToDenialSpawn = timeToDenialSpawnInitial;
            timeToDenialSpawn2 = timeToDenialSpawnInitial2;
            timeToRageSpawn = timeToRageSpawnInitial;
            timeToEmptySpawn = timeToEmptySpawnInitial;
            timeToEmptySpawn2 = timeToEmptySpawnInitial2;
            timeToCentralSpawn = timeToCentralSpawnInitial;
            timeToCentralSpawn2 = timeToCentralSpawnInitial2;
            timeToCentralSpawn3 = timeToCentralSpawnInitial3;

            spawnCounter = 0;
            cornerSpawnCounter = 0;
            circleSpawnCounter = 0;

            // These are the starting values only. The trigger blocks in GameModeUpdate reload them
            // to 3, 15, 10 and 30 seconds after each firing.
            timeSingleSpawnStart = 3.0f;    // when start to spawn single
            timeGroupSpawnStart = 15.0f;     // start group spawn
            timeWaveSpawnStart = 10.0f;     // start wave spawn
            timeCornerSpawnStart = 30.0f;    // start corner spawn

            singleSpawnMode = false;
            groupSpawnMode = false;
            waveSpawnMode = false;
            cornerSpawnMode = false;
            circleSpawnMode = false;
            apathySpawnMode = false;
            denialSpawnMode = false;
            rageSpawnMode = false;
            emptySpawnMode = false;
            continuousSpawnMode = false;
            centralSpawnMode = false;

            // The per-kind and total counts start at zero, matching the pool reset at the end of
            // this method.
            angerInGame = 0;
            anxietyInGame = 0;
            ambInGame = 0;
            despairInGame = 0;
            apathyInGame = 0;
            denialInGame = 0;
                doubtInGame = 0;
                rageInGame = 0;
                fearInGame = 0;
                emptyInGame = 0;

            inGameEnemiesCount = 0;
            

            // Tutorial stages wait half the single-spawn interval before their first spawn. Later
            // reloads are computed from timeToSingleSpawnInitial.
            tutorialModeEnemySpawnTime = timeToSingleSpawn / 2;

            // Difficulty overrides. Normal narrows every list to at most Anger, Ambivalence and
            // Anxiety. Middle and hard restore the wider lists and shorten the apathy intervals.
            // Any other game type keeps the field initial values, or whatever an earlier call
            // left.
            if (Game1.gametype == _GAMETYPE_.GAME_MODE_NORMAL)
            {
                enemyCapNumber = 100;

                veryFirstSpawnAnger = false;
                singleSpawnGroup = new[]{ ENEMY_GROUP.ANGER, ENEMY_GROUP.AMBIVALENCE,
                                        ENEMY_GROUP.ANXIETY};

                groupSpawnGroup = new ENEMY_GROUP[] 
                {
                    ENEMY_GROUP.ANGER, ENEMY_GROUP.ANXIETY
                };
                cornerSpawnGroup = new ENEMY_GROUP[] 
                {
                    ENEMY_GROUP.ANGER
                };
                circleSpawnGroup = new ENEMY_GROUP[] 
                {
                    ENEMY_GROUP.ANGER, ENEMY_GROUP.ANXIETY
                };
                continuousSpawnGroup = new ENEMY_GROUP[]
                {
                    ENEMY_GROUP.ANGER, ENEMY_GROUP.AMBIVALENCE, ENEMY_GROUP.ANXIETY
                };
            }
            else if (Game1.gametype == _GAMETYPE_.GAME_MODE_MIDDLE)
            {
                // Middle: the apathy intervals drop to 30, 25, 20 and 40 seconds, and apathy bands
                // 4 and 5 move to multipliers 13 and 21. The wave trigger's first countdown drops
                // from 10 to 5 seconds.
                timeToApathySpawnInitial = 30f;
                timeToApathySpawnInitial2 = 25f;
                timeToApathySpawnInitial3 = 20f;
                timeToApathySpawnInitial4 = 40f;
                timeWaveSpawnStart = 5f;
                apathySpawnMulLimit4 = 13;
                apathySpawnMulLimit5 = 21;

                enemyCapNumber = 100;

                veryFirstSpawnAnger = false;
                timeToSingleSpawnInitial = 3f;
                singleSpawnGroup = new[]{ ENEMY_GROUP.AMBIVALENCE,
                                        ENEMY_GROUP.ANGER,  ENEMY_GROUP.ANXIETY, 
                                        ENEMY_GROUP.FEAR,ENEMY_GROUP.DOUBT, ENEMY_GROUP.DESPAIR};
                groupSpawnGroup = new ENEMY_GROUP[] 
                {
                    ENEMY_GROUP.ANGER, ENEMY_GROUP.ANXIETY, ENEMY_GROUP.FEAR, ENEMY_GROUP.DOUBT, ENEMY_GROUP.DESPAIR
                };
                cornerSpawnGroup = new ENEMY_GROUP[] 
                {
                    ENEMY_GROUP.ANGER, ENEMY_GROUP.FEAR, ENEMY_GROUP.DESPAIR
                };
                circleSpawnGroup = new ENEMY_GROUP[] 
                {
                    ENEMY_GROUP.ANGER, ENEMY_GROUP.ANXIETY, ENEMY_GROUP.FEAR, ENEMY_GROUP.DOUBT
                };
                continuousSpawnGroup = new ENEMY_GROUP[] 
                {
                    ENEMY_GROUP.ANGER, ENEMY_GROUP.AMBIVALENCE, ENEMY_GROUP.ANXIETY, ENEMY_GROUP.FEAR, ENEMY_GROUP.DOUBT, ENEMY_GROUP.DESPAIR, ENEMY_GROUP.APATHY, ENEMY_GROUP.AMBIVALENCE
                };

                centralSpawnGroup = new SPAWN_PATTERN[] 
                {
                    SPAWN_PATTERN.SINGLE, SPAWN_PATTERN.GROUP, SPAWN_PATTERN.WAVE, SPAWN_PATTERN.CORNER, SPAWN_PATTERN.CIRCLE, SPAWN_PATTERN.CONTINUOUS,                     
                };
                circleGroupGroup = new SPAWN_PATTERN[] 
                {
                    SPAWN_PATTERN.GROUP, SPAWN_PATTERN.CIRCLE
                };
            }
            else if (Game1.gametype == _GAMETYPE_.GAME_MODE_HARD)
            {
                // Hard: the same apathy intervals as middle, but every apathy band starts lower (8
                // up to 20). The very first single spawn is forced to Anger.
                timeToApathySpawnInitial = 30f;
                timeToApathySpawnInitial2 = 25f;
                timeToApathySpawnInitial3 = 20f;
                timeToApathySpawnInitial4 = 40f;
                apathySpawnMulLimit = 8;
                apathySpawnMulLimit2 = 9;
                apathySpawnMulLimit3 = 10;
                apathySpawnMulLimit4 = 11;
                apathySpawnMulLimit5 = 15;
                apathySpawnMulLimit6 = 20;
                timeWaveSpawnStart = 5f;

                enemyCapNumber = 100;

                veryFirstSpawnAnger = true;
                timeToSingleSpawnInitial = 3f;
                singleSpawnGroup = new[]{ ENEMY_GROUP.AMBIVALENCE, 
                                        ENEMY_GROUP.ANGER,  ENEMY_GROUP.ANXIETY, 
                                        ENEMY_GROUP.FEAR,ENEMY_GROUP.DOUBT, ENEMY_GROUP.DESPAIR};
                groupSpawnGroup = new ENEMY_GROUP[] 
                {
                    ENEMY_GROUP.ANGER, ENEMY_GROUP.ANXIETY, ENEMY_GROUP.FEAR, ENEMY_GROUP.DOUBT, ENEMY_GROUP.DESPAIR
                };
                cornerSpawnGroup = new ENEMY_GROUP[] 
                {
                    ENEMY_GROUP.ANGER, ENEMY_GROUP.FEAR, ENEMY_GROUP.DESPAIR
                };
                circleSpawnGroup = new ENEMY_GROUP[] 
                {
                    ENEMY_GROUP.ANGER, ENEMY_GROUP.ANXIETY, ENEMY_GROUP.FEAR, ENEMY_GROUP.DOUBT
                };
                continuousSpawnGroup = new ENEMY_GROUP[] 
                {
                    ENEMY_GROUP.ANGER, ENEMY_GROUP.AMBIVALENCE, ENEMY_GROUP.ANXIETY, ENEMY_GROUP.FEAR, ENEMY_GROUP.DOUBT, ENEMY_GROUP.DESPAIR, ENEMY_GROUP.APATHY, ENEMY_GROUP.AMBIVALENCE
                };

                centralSpawnGroup = new SPAWN_PATTERN[] 
                {
                    SPAWN_PATTERN.SINGLE, SPAWN_PATTERN.GROUP, SPAWN_PATTERN.WAVE, SPAWN_PATTERN.CORNER, SPAWN_PATTERN.CIRCLE, SPAWN_PATTERN.CONTINUOUS,                     
                };
                circleGroupGroup = new SPAWN_PATTERN[] 
                {
                    SPAWN_PATTERN.GROUP, SPAWN_PATTERN.CIRCLE
                };
            }

            {
                // Returns every pooled enemy to the idle state: meInGame is set false and
                // initialise() runs again. Each cursor goes back to slot 0, so handing out
                // restarts from the start of each pool.
                preAngerCounter = 0;
                for (int i = 0; i < preAngerNumber; i++)
                {
                    preAngerList[i].meInGame = false;
                    preAngerList[i].initialise();
                }
                preAngerCounter = 0;
                preAmbCounter = 0;
                for (int i = 0; i < preAmbNumber; i++)
                {
                    preAmbList[i].meInGame = false;
                    preAmbList[i].initialise();
                }
                preAmbCounter = 0;
                preAnxietyCounter = 0;
                for (int i = 0; i < preAnxietyNumber; i++)
                {
                    preAnxietyList[i].meInGame = false;
                    preAnxietyList[i].initialise();
                }
                preAnxietyCounter = 0;
                preDoubtCounter = 0;
                for (int i = 0; i < preDoubtNumber; i++)
                {
                    preDoubtList[i].meInGame = false;
                    preDoubtList[i].initialise();
                }
                preDoubtCounter = 0;
                preDespairCounter = 0;
                for (int i = 0; i < preDespairNumber; i++)
                {
                    preDespairList[i].meInGame = false;
                    preDespairList[i].initialise();
                }
                preDespairCounter = 0;
                preDenialCounter = 0;
                for (int i = 0; i < preDenialNumber; i++)
                {
                    preDenialList[i].meInGame = false;
                    preDenialList[i].initialise();
                }
                preDenialCounter = 0;
                preApathyCounter = 0;
                for (int i = 0; i < preApathyNumber; i++)
                {
                    preApathyList[i].meInGame = false;
                    preApathyList[i].initialise();
                }
                preApathyCounter = 0;
                preFearCounter = 0;
                for (int i = 0; i < preFearNumber; i++)
                {
                    preFearList[i].meInGame = false;
                    preFearList[i].initialise();
                }
                preFearCounter = 0;
                preRageCounter = 0;
                for (int i = 0; i < preRageNumber; i++)
                {
                    preRageList[i].meInGame = false;
                    preRageList[i].initialise();
                }
                preRageCounter = 0;

            }
        }


        /// <summary>
        /// Framework hook. All setup happens in the constructor and in initialize(), so this only
        /// forwards to the base class.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();
        }


        /// <summary>
        /// Builds one Ambivalence for the pool, stores it at preAmbCounter and advances the
        /// counter. Within this class it is called only from the constructor's preload loop, which
        /// sizes the array and resets the counter around it.
        /// </summary>
        public void addOneAmbivalencePre()
        {
            Ambivalence tempAmb = new Ambivalence(Game, "models\\enemy\\Ambivalence\\Ambivalence_04_CT");
            tempAmb.mesh = meshAmbivalence;
            // Per-instance bone matrix array, sized to the shared model's bone count and filled
            // with its absolute bone transforms.
            tempAmb.transforms = new Matrix[tempAmb.mesh.Bones.Count];
            tempAmb.mesh.CopyAbsoluteBoneTransformsTo(tempAmb.transforms);
            // Sets default per-pixel lighting on every effect of the shared model. The cast
            // requires each effect to be a BasicEffect, and throws InvalidCastException otherwise.
            // Because the model is shared, all 100 preload calls apply the same settings to the
            // same effects.
            foreach (ModelMesh tempMesh in tempAmb.mesh.Meshes)
            {
                foreach (Effect currentEffect in tempMesh.Effects)
                {
                    BasicEffect tempEffect = (BasicEffect)currentEffect;
                    tempEffect.EnableDefaultLighting();
                    tempEffect.PreferPerPixelLighting = true;
                }
            }

            tempAmb.updateMatrix();
            preAmbList[preAmbCounter] = tempAmb;
            preAmbCounter++;
        }

        /// <summary>
        /// Hands out the next pooled Ambivalence if fewer than preAmbNumber are live, and silently
        /// does nothing otherwise. It takes the slot at the cursor, advances and wraps the cursor,
        /// and resets the enemy with initialise(). It then marks the enemy in game, files it in the
        /// grid cell for its position, adds it to enemyList and bumps the per-kind and total
        /// counts.
        /// </summary>
        public void addOneAmbivalence()
        {
            if (ambInGame < preAmbNumber)
            {
                Ambivalence tempAmb;
                tempAmb = (Ambivalence)preAmbList[preAmbCounter];
                preAmbCounter++;
                if (preAmbCounter >= preAmbNumber)
                {
                    preAmbCounter = 0;
                }

                // initialise() runs before the position-dependent steps, because the grid cell
                // below is computed from the position the enemy has at that point.
                tempAmb.initialise();

                tempAmb.meInGame = true;
                // The row comes from Z and the column from X; the grid is indexed [row, col] over
                // the ground plane.
                tempAmb.gridRow = Game1.qt.getGridRowFromPos(tempAmb.position.Z);
                tempAmb.gridCol = Game1.qt.getGridColFromPos(tempAmb.position.X);
                tempAmb.updateMatrix();
                Game1.qt.grid[tempAmb.gridRow, tempAmb.gridCol].Add(tempAmb);
                enemyList.Add(tempAmb);

                ambInGame++;
                inGameEnemiesCount++;
            }
        }

        /// <summary>
        /// Same as addOneAmbivalence(), but at a given position and with a movement direction. The
        /// direction sets the rotation fields after initialise(), so initialise() does not
        /// overwrite them.
        /// </summary>
        public void addOneAmbivalence(Vector3 pos, string movtDir)
        {
            if (ambInGame < preAmbNumber)
            {
                Ambivalence tempAmb;
                tempAmb = (Ambivalence)preAmbList[preAmbCounter];
                preAmbCounter++;
                if (preAmbCounter >= preAmbNumber)
                {
                    preAmbCounter = 0;
                }

                tempAmb.initialise();
                tempAmb.meInGame = true;
                tempAmb.position = pos;
                tempAmb.chargeDir = movtDir;
                // Only the exact strings D, U, L and R are handled; any other value keeps the
                // rotation that initialise() left. The wave spawner passes L for the +x side, R
                // for the -x side, D for +z and U for -z.
                if (tempAmb.chargeDir.Equals("D"))
                {
                    tempAmb.ambRotationY = 0f;
                    tempAmb.ambRotationZ = 0f;
                }
                else if (tempAmb.chargeDir.Equals("U"))
                {
                    tempAmb.ambRotationY = tempAmb.ambRotationYInit;
                    tempAmb.ambRotationZ = tempAmb.ambRotationZ180;
                }
                else if (tempAmb.chargeDir.Equals("L"))
                {
                    tempAmb.ambRotationY = tempAmb.ambRotationYInit;
                    tempAmb.ambRotationZ = -tempAmb.ambRotationZ90;
                }
                else if (tempAmb.chargeDir.Equals("R"))
                {
                    tempAmb.ambRotationY = 0f;
                    tempAmb.ambRotationZ = -tempAmb.ambRotationZ90;
                }
                tempAmb.gridRow = Game1.qt.getGridRowFromPos(tempAmb.position.Z);
                tempAmb.gridCol = Game1.qt.getGridColFromPos(tempAmb.position.X);
                tempAmb.updateMatrix();
                Game1.qt.grid[tempAmb.gridRow, tempAmb.gridCol].Add(tempAmb);
                enemyList.Add(tempAmb);

                ambInGame++;
                inGameEnemiesCount++;
            }
        }

        /// <summary>
        /// Preload for a skinned mesh. After copying the bone transforms it marks the mesh
        /// animated, sets up animation and sizes myTranslation to match the skin transforms. Unlike
        /// the Ambivalence preload, it sets no effect lighting.
        /// </summary>
        public void addOneDenialPre()
        {
            Denial tempDenial = new Denial(Game, "models\\enemy\\Denial\\Denial_06_CT");
            tempDenial.mesh = meshDenial;
            tempDenial.transforms = new Matrix[tempDenial.mesh.Bones.Count];
            tempDenial.mesh.CopyAbsoluteBoneTransformsTo(tempDenial.transforms);
            tempDenial.updateMatrix();
            tempDenial.isAnimatedMesh = true;
            tempDenial.animationSetup();
            // myBones holds the array returned by the animation player, and myTranslation is a
            // same-length array. animationSetup() runs first, so animationPlayer is in place
            // before this call.
            tempDenial.myBones = tempDenial.animationPlayer.GetSkinTransforms();
            tempDenial.myTranslation = new Matrix[tempDenial.myBones.Length];
            preDenialList[preDenialCounter] = tempDenial;
            preDenialCounter++;
        }

        /// <summary>
        /// Pooled hand-out like the other addOne… methods. In addition, it turns off collision with
        /// other enemies for this Denial.
        /// </summary>
        public void addOneDenial()
        {
            if (denialInGame < preDenialNumber)
            {
                Denial tempDenial;
                tempDenial = (Denial)preDenialList[preDenialCounter];
                preDenialCounter++;

                if (preDenialCounter >= preDenialNumber)
                {
                    preDenialCounter = 0;
                }

                tempDenial.initialise();
                tempDenial.meInGame = true;
                // Denial is the only kind whose shouldCollideWithOtherEnemy is set on spawn; both
                // Denial overloads set it to false.
                tempDenial.shouldCollideWithOtherEnemy = false;
                tempDenial.gridRow = Game1.qt.getGridRowFromPos(tempDenial.position.Z);
                tempDenial.gridCol = Game1.qt.getGridColFromPos(tempDenial.position.X);
                tempDenial.updateMatrix();
                Game1.qt.grid[tempDenial.gridRow, tempDenial.gridCol].Add(tempDenial);
                enemyList.Add(tempDenial);

                denialInGame++;
                inGameEnemiesCount++;
            }
        }

        /// <summary>
        /// Variant used by the denial pattern, which passes indices 0–3. positionIndex is assigned
        /// before initialise(), unlike the fields the other variants set afterwards, so
        /// initialise() runs with the chosen index already in place.
        /// </summary>
        public void addOneDenial(int posIndex)
        {
            if (denialInGame < preDenialNumber)
            {
                Denial tempDenial;
                tempDenial = (Denial)preDenialList[preDenialCounter];
                preDenialCounter++;
                if (preDenialCounter >= preDenialNumber)
                {
                    preDenialCounter = 0;
                }

                tempDenial.positionIndex = posIndex;
                tempDenial.initialise();
                tempDenial.meInGame = true;
                tempDenial.shouldCollideWithOtherEnemy = false;
                tempDenial.gridRow = Game1.qt.getGridRowFromPos(tempDenial.position.Z);
                tempDenial.gridCol = Game1.qt.getGridColFromPos(tempDenial.position.X);
                tempDenial.updateMatrix();
                Game1.qt.grid[tempDenial.gridRow, tempDenial.gridCol].Add(tempDenial);
                enemyList.Add(tempDenial);

                denialInGame++;
                inGameEnemiesCount++;
            }
        }

        public void addOneAnxietyPre()
        {
            Anxiety tempAnx = new Anxiety(Game, "models\\enemy\\Anxiety\\Anxiety");
            tempAnx.mesh = meshAnxiety;
            tempAnx.transforms = new Matrix[tempAnx.mesh.Bones.Count];
            tempAnx.mesh.CopyAbsoluteBoneTransformsTo(tempAnx.transforms);
            tempAnx.updateMatrix();
            tempAnx.isAnimatedMesh = true;
            tempAnx.animationSetup();
            tempAnx.myBones = tempAnx.animationPlayer.GetSkinTransforms();
            tempAnx.myTranslation = new Matrix[tempAnx.myBones.Length];
            preAnxietyList[preAnxietyCounter] = tempAnx;
            preAnxietyCounter++;
        }

        /// <summary>
        /// Hands out a pooled Anxiety placed at one of 20 preset start points at height 50 and
        /// aimed at the player's current position. The bounce count and stopping time are reloaded
        /// from the Anxiety's tweak values on every spawn.
        /// </summary>
        public void addOneAnxiety()
        {
            if (anxietyInGame < preAnxietyNumber)
            {
                Anxiety tempAnx;
                tempAnx = (Anxiety)preAnxietyList[preAnxietyCounter];
                preAnxietyCounter++;
                if (preAnxietyCounter >= preAnxietyNumber)
                {
                    preAnxietyCounter = 0;
                }
                tempAnx.initialise();
                tempAnx.meInGame = true;
                tempAnx.reScale(tempAnx.anxietyAnimScale);
                // Random.Next(20) yields 0–19, so anxietyStartPos needs at least 20 entries.
                tempAnx.positionIndex = Game1.random.Next(20);
                
                // Only X and Z are taken from the preset point; the height is always 50.
                tempAnx.position = new Vector3(tempAnx.anxietyStartPos[tempAnx.positionIndex].X, 50, tempAnx.anxietyStartPos[tempAnx.positionIndex].Z);

                tempAnx.origNumBounces = tempAnx.bounceTweakAnxiety;
                tempAnx.numBounces = tempAnx.origNumBounces;
                tempAnx.origStoppingTime = tempAnx.stopTimeTweakAnxiety;
                tempAnx.stoppingTime = tempAnx.origStoppingTime;
                // The direction is fixed at spawn time: the normalised vector from the Anxiety to
                // where the player is now. For example, an Anxiety at (0, 50, 0) and the player at
                // (300, 50, 400) give (0.6, 0, 0.8).
                tempAnx.chargeDir = Game1.pc.getPlayerPosition() - tempAnx.position;
                tempAnx.chargeDir.Normalize();
                tempAnx.gridRow = Game1.qt.getGridRowFromPos(tempAnx.position.Z);
                tempAnx.gridCol = Game1.qt.getGridColFromPos(tempAnx.position.X);
                tempAnx.updateMatrix();
                Game1.qt.grid[tempAnx.gridRow, tempAnx.gridCol].Add(tempAnx);
                enemyList.Add(tempAnx);

                anxietyInGame++;
                inGameEnemiesCount++;
            }
        }

        /// <summary>
        /// Same as addOneAnxiety(), but at a given (x, z) instead of a random preset point. The
        /// circle pattern uses this overload.
        /// </summary>
        public void addOneAnxiety(Vector2 pos)
        {
            if (anxietyInGame < preAnxietyNumber)
            {
                Anxiety tempAnx;
                tempAnx = (Anxiety)preAnxietyList[preAnxietyCounter];
                preAnxietyCounter++;
                if (preAnxietyCounter >= preAnxietyNumber)
                {
                    preAnxietyCounter = 0;
                }
                tempAnx.initialise();
                tempAnx.meInGame = true;
                tempAnx.reScale(tempAnx.anxietyAnimScale);
                tempAnx.position = new Vector3(pos.X, 50, pos.Y);

                tempAnx.origNumBounces = tempAnx.bounceTweakAnxiety;
                tempAnx.numBounces = tempAnx.origNumBounces;
                tempAnx.origStoppingTime = tempAnx.stopTimeTweakAnxiety;
                tempAnx.stoppingTime = tempAnx.origStoppingTime;
                tempAnx.chargeDir = Game1.pc.getPlayerPosition() - tempAnx.position;
                tempAnx.chargeDir.Normalize();
                tempAnx.gridRow = Game1.qt.getGridRowFromPos(tempAnx.position.Z);
                tempAnx.gridCol = Game1.qt.getGridColFromPos(tempAnx.position.X);
                tempAnx.updateMatrix();
                Game1.qt.grid[tempAnx.gridRow, tempAnx.gridCol].Add(tempAnx);
                enemyList.Add(tempAnx);

                anxietyInGame++;
                inGameEnemiesCount++;
            }
        }

        /// <summary>
        /// Skinned-mesh preload, following the same steps as the Denial preload.
        /// </summary>
        public void addOneApathyPre()
        {
            Apathy tempApathy = new Apathy(Game, "models\\enemy\\Apathy\\Apathy_09_Corrected");
            tempApathy.mesh = meshApathy;
            tempApathy.transforms = new Matrix[tempApathy.mesh.Bones.Count];
            tempApathy.mesh.CopyAbsoluteBoneTransformsTo(tempApathy.transforms);
            tempApathy.updateMatrix();
            tempApathy.isAnimatedMesh = true;
            tempApathy.animationSetup();
            tempApathy.myBones = tempApathy.animationPlayer.GetSkinTransforms();
            tempApathy.myTranslation = new Matrix[tempApathy.myBones.Length];
            preApathyList[preApathyCounter] = tempApathy;
            preApathyCounter++;
        }

        /// <summary>
        /// Pooled spawn at whatever position initialise() leaves. The circle layout in spawnApathy
        /// uses the positioned overload instead.
        /// </summary>
        public void addOneApathy()
        {
            if (apathyInGame < preApathyNumber)
            {
                Apathy tempApathy;
                tempApathy = (Apathy)preApathyList[preApathyCounter];
                preApathyCounter++;
                if (preApathyCounter >= preApathyNumber)
                {
                    preApathyCounter = 0;
                }
                tempApathy.initialise();
                tempApathy.meInGame = true;
                tempApathy.gridRow = Game1.qt.getGridRowFromPos(tempApathy.position.Z);
                tempApathy.gridCol = Game1.qt.getGridColFromPos(tempApathy.position.X);
                tempApathy.updateMatrix();
                Game1.qt.grid[tempApathy.gridRow, tempApathy.gridCol].Add(tempApathy);
                enemyList.Add(tempApathy);

                apathyInGame++;
                inGameEnemiesCount++;
            }
        }

        /// <summary>
        /// Positioned variant: (x, z) becomes (x, 50, z) after initialise(), and the grid cell is
        /// then taken from the new position.
        /// </summary>
        public void addOneApathy(Vector2 pos)
        {
            if (apathyInGame < preApathyNumber)
            {
                Apathy tempApathy;
                tempApathy = (Apathy)preApathyList[preApathyCounter];
                preApathyCounter++;
                if (preApathyCounter >= preApathyNumber)
                {
                    preApathyCounter = 0;
                }
                tempApathy.initialise();
                tempApathy.meInGame = true;
                tempApathy.position = new Vector3(pos.X, 50, pos.Y);
                tempApathy.gridRow = Game1.qt.getGridRowFromPos(tempApathy.position.Z);
                tempApathy.gridCol = Game1.qt.getGridColFromPos(tempApathy.position.X);
                tempApathy.updateMatrix();
                Game1.qt.grid[tempApathy.gridRow, tempApathy.gridCol].Add(tempApathy);

                enemyList.Add(tempApathy);
                apathyInGame++;
                inGameEnemiesCount++;
            }
        }

        /// <summary>
        /// Skinned-mesh preload for a pool of only 5 Rage, so at most five are handed out before
        /// the per-kind check stops further adds.
        /// </summary>
        public void addOneRagePre()
        {
            Rage tempRage = new Rage(Game, "models\\enemy\\Rage\\Rage_01");
            tempRage.mesh = meshRage;
            tempRage.transforms = new Matrix[tempRage.mesh.Bones.Count];
            tempRage.mesh.CopyAbsoluteBoneTransformsTo(tempRage.transforms);
            tempRage.updateMatrix();
            tempRage.isAnimatedMesh = true;
            tempRage.animationSetup();
            tempRage.myBones = tempRage.animationPlayer.GetSkinTransforms();
            tempRage.myTranslation = new Matrix[tempRage.myBones.Length];
            preRageList[preRageCounter] = tempRage;
            preRageCounter++;
        }

        /// <summary>
        /// Hands out a pooled Rage aimed at the player's position at spawn time. dirRage is the raw
        /// difference and is not normalised, so its length is the distance to that point.
        /// </summary>
        public void addOneRage()
        {
            if (rageInGame < preRageNumber)
            {
                Rage tempRage;
                tempRage = (Rage)preRageList[preRageCounter];
                preRageCounter++;
                if (preRageCounter >= preRageNumber)
                {
                    preRageCounter = 0;
                }
                tempRage.initialise();
                tempRage.meInGame = true;
                tempRage.targetPos = Game1.pc.getPlayerPosition();
                tempRage.dirRage = tempRage.targetPos - tempRage.position;
                tempRage.gridRow = Game1.qt.getGridRowFromPos(tempRage.position.Z);
                tempRage.gridCol = Game1.qt.getGridColFromPos(tempRage.position.X);
                tempRage.updateMatrix();
                Game1.qt.grid[tempRage.gridRow, tempRage.gridCol].Add(tempRage);
                enemyList.Add(tempRage);

                rageInGame++;
                inGameEnemiesCount++;
            }
        }

        /// <summary>
        /// Positioned variant. The target and direction are computed after the position is set, so
        /// they point from the new position.
        /// </summary>
        public void addOneRage(Vector2 pos)
        {
            if (rageInGame < preRageNumber)
            {
                Rage tempRage;
                tempRage = (Rage)preRageList[preRageCounter];
                preRageCounter++;

                if (preRageCounter >= preRageNumber)
                {
                    preRageCounter = 0;
                }

                tempRage.initialise();
                tempRage.meInGame = true;
                tempRage.position = new Vector3(pos.X, 50, pos.Y);
                tempRage.targetPos = Game1.pc.getPlayerPosition();
                tempRage.dirRage = tempRage.targetPos - tempRage.position;
                tempRage.gridRow = Game1.qt.getGridRowFromPos(tempRage.position.Z);
                tempRage.gridCol = Game1.qt.getGridColFromPos(tempRage.position.X);
                tempRage.updateMatrix();
                Game1.qt.grid[tempRage.gridRow, tempRage.gridCol].Add(tempRage);

                enemyList.Add(tempRage);
                rageInGame++;
                inGameEnemiesCount++;
            }
        }

        /// <summary>
        /// Skinned-mesh preload, following the same sequence as the other animated kinds.
        /// </summary>
        public void addOneDoubtPre()
        {
            Doubt tempDoubt = new Doubt(Game, "models\\enemy\\Doubt\\doubt_03_CT");
            tempDoubt.mesh = meshDoubt;
            tempDoubt.transforms = new Matrix[tempDoubt.mesh.Bones.Count];
            tempDoubt.mesh.CopyAbsoluteBoneTransformsTo(tempDoubt.transforms);
            tempDoubt.updateMatrix();
            tempDoubt.isAnimatedMesh = true;
            tempDoubt.animationSetup();
            tempDoubt.myBones = tempDoubt.animationPlayer.GetSkinTransforms();
            tempDoubt.myTranslation = new Matrix[tempDoubt.myBones.Length];
            preDoubtList[preDoubtCounter] = tempDoubt;
            preDoubtCounter++;
        }

        /// <summary>
        /// Pooled Doubt placed at its initialise() position. It counts toward doubtInGame, which
        /// the pool size of 40 limits.
        /// </summary>
        public void addOneDoubt()
        {
            if (doubtInGame < preDoubtNumber)
            {
                Doubt tempDoubt;
                tempDoubt = (Doubt)preDoubtList[preDoubtCounter];
                preDoubtCounter++;
                if (preDoubtCounter >= preDoubtNumber)
                {
                    preDoubtCounter = 0;
                }
                tempDoubt.initialise();
                tempDoubt.meInGame = true;
                tempDoubt.gridRow = Game1.qt.getGridRowFromPos(tempDoubt.position.Z);
                tempDoubt.gridCol = Game1.qt.getGridColFromPos(tempDoubt.position.X);
                tempDoubt.updateMatrix();
                Game1.qt.grid[tempDoubt.gridRow, tempDoubt.gridCol].Add(tempDoubt);

                enemyList.Add(tempDoubt);
                doubtInGame++;
                inGameEnemiesCount++;
            }
        }

        /// <summary>
        /// Positioned variant, used by the circle pattern.
        /// </summary>
        public void addOneDoubt(Vector2 pos)
        {
            if (doubtInGame < preDoubtNumber)
            {

                Doubt tempDoubt;
                tempDoubt = (Doubt)preDoubtList[preDoubtCounter];
                preDoubtCounter++;
                if (preDoubtCounter >= preDoubtNumber)
                {
                    preDoubtCounter = 0;
                }
                tempDoubt.initialise();
                tempDoubt.meInGame = true;
                tempDoubt.position = new Vector3(pos.X, 50, pos.Y);
                tempDoubt.gridRow = Game1.qt.getGridRowFromPos(tempDoubt.position.Z);
                tempDoubt.gridCol = Game1.qt.getGridColFromPos(tempDoubt.position.X);
                tempDoubt.updateMatrix();
                Game1.qt.grid[tempDoubt.gridRow, tempDoubt.gridCol].Add(tempDoubt);

                enemyList.Add(tempDoubt);
                doubtInGame++;
                inGameEnemiesCount++;
            }
        }

        /// <summary>
        /// Not pooled: builds a new Emptiness on every call, without checking the per-kind or total
        /// count and without copying bone transforms.
        /// </summary>
        public void addOneEmptiness()
        {
            Emptiness tempEmpty = new Emptiness(Game, "models\\enemy\\Emptiness\\Emptiness_04_CT");
            tempEmpty.mesh = meshEmptiness;
            // The grid cell comes from the position the constructor set, read before
            // updateMatrix().
            tempEmpty.gridRow = Game1.qt.getGridRowFromPos(tempEmpty.position.Z);
            tempEmpty.gridCol = Game1.qt.getGridColFromPos(tempEmpty.position.X);
            tempEmpty.updateMatrix();
            tempEmpty.isAnimatedMesh = true;
            tempEmpty.animationSetup();
            Game1.qt.grid[tempEmpty.gridRow, tempEmpty.gridCol].Add(tempEmpty);

            enemyList.Add(tempEmpty);
            emptyInGame++;
            inGameEnemiesCount++;
        }

        /// <summary>
        /// Same as above, but the (x, z) position is passed to the constructor.
        /// </summary>
        public void addOneEmptiness(Vector2 pos)
        {
            Emptiness tempEmpty = new Emptiness(Game, "models\\enemy\\Emptiness\\Emptiness_04_CT", pos);
            tempEmpty.mesh = meshEmptiness;
            tempEmpty.gridRow = Game1.qt.getGridRowFromPos(tempEmpty.position.Z);
            tempEmpty.gridCol = Game1.qt.getGridColFromPos(tempEmpty.position.X);
            tempEmpty.updateMatrix();
            tempEmpty.isAnimatedMesh = true;
            tempEmpty.animationSetup();
            Game1.qt.grid[tempEmpty.gridRow, tempEmpty.gridCol].Add(tempEmpty);

            enemyList.Add(tempEmpty);
            emptyInGame++;
            inGameEnemiesCount++;
        }

                /// <summary>
                /// Skinned-mesh preload for Anger; the constructor calls it preAngerNumber (100)
                /// times.
                /// </summary>
                public void addOneAngerPre()
        {
            Anger tempAnger = new Anger(Game, "models\\enemy\\Anger\\Anger_07_CT");
            tempAnger.mesh = meshAnger;
            tempAnger.transforms = new Matrix[tempAnger.mesh.Bones.Count];
            tempAnger.mesh.CopyAbsoluteBoneTransformsTo(tempAnger.transforms);
            tempAnger.updateMatrix();
            tempAnger.isAnimatedMesh = true;
            tempAnger.animationSetup();
            tempAnger.myBones = tempAnger.animationPlayer.GetSkinTransforms();
            tempAnger.myTranslation = new Matrix[tempAnger.myBones.Length];
            preAngerList[preAngerCounter] = tempAnger;
            preAngerCounter++;
        }

        /// <summary>
        /// The kind spawned most: single, group, continuous, corner, circle and every tutorial
        /// stage call it. angerInGame is checked against the pool of 100 before each hand-out.
        /// </summary>
        public void addOneAnger()
        {
            if (angerInGame < preAngerNumber)
            {
                Anger tempAnger;
                tempAnger = (Anger)preAngerList[preAngerCounter];
                preAngerCounter++;
                if (preAngerCounter >= preAngerNumber)
                {
                    preAngerCounter = 0;
                }
                tempAnger.initialise();
                tempAnger.meInGame = true;
                tempAnger.gridRow = Game1.qt.getGridRowFromPos(tempAnger.position.Z);
                tempAnger.gridCol = Game1.qt.getGridColFromPos(tempAnger.position.X);
                tempAnger.updateMatrix();
                Game1.qt.grid[tempAnger.gridRow, tempAnger.gridCol].Add(tempAnger);

                enemyList.Add(tempAnger);
                angerInGame++;
                inGameEnemiesCount++;
            }
        }

        /// <summary>
        /// Positioned variant, used by the corner and circle patterns.
        /// </summary>
        public void addOneAnger(Vector2 pos)
        {
            if (angerInGame < preAngerNumber)
            {
                Anger tempAnger;
                tempAnger = (Anger)preAngerList[preAngerCounter];
                preAngerCounter++;
                if (preAngerCounter >= preAngerNumber)
                {
                    preAngerCounter = 0;
                }
                tempAnger.initialise();
                tempAnger.meInGame = true;
                tempAnger.position = new Vector3(pos.X, 50, pos.Y);
                tempAnger.gridRow = Game1.qt.getGridRowFromPos(tempAnger.position.Z);
                tempAnger.gridCol = Game1.qt.getGridColFromPos(tempAnger.position.X);
                tempAnger.updateMatrix();
                Game1.qt.grid[tempAnger.gridRow, tempAnger.gridCol].Add(tempAnger);

                enemyList.Add(tempAnger);
                angerInGame++;
                inGameEnemiesCount++;

            }
        }

        /// <summary>
        /// Skinned-mesh preload for Despair, whose pool holds 12.
        /// </summary>
        public void addOneDespairPre()
        {
            Despair tempDespair = new Despair(Game, "models\\enemy\\Despair\\despair_16_CT");
            tempDespair.mesh = meshDespair;
            tempDespair.transforms = new Matrix[tempDespair.mesh.Bones.Count];
            tempDespair.mesh.CopyAbsoluteBoneTransformsTo(tempDespair.transforms);
            tempDespair.updateMatrix();
            tempDespair.isAnimatedMesh = true;
            tempDespair.animationSetup();
            tempDespair.myBones = tempDespair.animationPlayer.GetSkinTransforms();
            tempDespair.myTranslation = new Matrix[tempDespair.myBones.Length];
            preDespairList[preDespairCounter] = tempDespair;
            preDespairCounter++;
        }

        /// <summary>
        /// Pooled Despair. Beyond this pool check, the group pattern trims its Despair count so
        /// that live Despair stay at or below 8 in middle and 12 otherwise.
        /// </summary>
        public void addOneDespair()
        {
            if (despairInGame < preDespairNumber)
            {
                Despair tempDespair;
                tempDespair = (Despair)preDespairList[preDespairCounter];
                preDespairCounter++;
                if (preDespairCounter >= preDespairNumber)
                {
                    preDespairCounter = 0;
                }
                tempDespair.initialise();
                tempDespair.meInGame = true;
                tempDespair.gridRow = Game1.qt.getGridRowFromPos(tempDespair.position.Z);
                tempDespair.gridCol = Game1.qt.getGridColFromPos(tempDespair.position.X);
                tempDespair.updateMatrix();
                Game1.qt.grid[tempDespair.gridRow, tempDespair.gridCol].Add(tempDespair);

                enemyList.Add(tempDespair);
                despairInGame++;
                inGameEnemiesCount++;
            }
        }

        /// <summary>
        /// Positioned variant. The height is 50 offset by despairOnAir, unlike the fixed 50 used by
        /// the other kinds.
        /// </summary>
        public void addOneDespair(Vector2 pos)
        {
            if (despairInGame < preDespairNumber)
            {
                Despair tempDespair;
                tempDespair = (Despair)preDespairList[preDespairCounter];
                preDespairCounter++;
                if (preDespairCounter >= preDespairNumber)
                {
                    preDespairCounter = 0;
                }
                tempDespair.initialise();
                tempDespair.meInGame = true;
                tempDespair.position = new Vector3(pos.X, 50 + tempDespair.despairOnAir, pos.Y);
                tempDespair.gridRow = Game1.qt.getGridRowFromPos(tempDespair.position.Z);
                tempDespair.gridCol = Game1.qt.getGridColFromPos(tempDespair.position.X);
                tempDespair.updateMatrix();
                Game1.qt.grid[tempDespair.gridRow, tempDespair.gridCol].Add(tempDespair);

                enemyList.Add(tempDespair);
                despairInGame++;
                inGameEnemiesCount++;
            }
        }

        /// <summary>
        /// meshFear is not assigned here. mesh is read right after LoadContent(), so that call or
        /// the constructor must set it.
        /// </summary>
        public void addOneFearPre()
        {
            Fear tempFear = new Fear(Game, "models\\enemy\\Fear\\Fear_03_CT");
            // Fear is the only preload that calls LoadContent() on the enemy itself.
            tempFear.LoadContent();
            tempFear.transforms = new Matrix[tempFear.mesh.Bones.Count];
            tempFear.mesh.CopyAbsoluteBoneTransformsTo(tempFear.transforms);
            tempFear.updateMatrix();
            tempFear.isAnimatedMesh = true;
            tempFear.animationSetup();
            tempFear.myBones = tempFear.animationPlayer.GetSkinTransforms();
            tempFear.myTranslation = new Matrix[tempFear.myBones.Length];
            preFearList[preFearCounter] = tempFear;
            preFearCounter++;
        }

        /// <summary>
        /// Besides the pooled steps, this resets the Fear's shadow and passes the Fear's position
        /// as both setProperty arguments.
        /// </summary>
        public void addOneFear()
        {
            if (fearInGame < preFearNumber)
            {
                Fear tempFear;
                tempFear = (Fear)preFearList[preFearCounter];
                preFearCounter++;
                if (preFearCounter >= preFearNumber)
                {
                    preFearCounter = 0;
                }
                tempFear.initialise();
                tempFear.meInGame = true;
                // The shadow is reset after initialise(), so it takes the position initialise()
                // left.
                tempFear.fearShadow.initialise();
                tempFear.fearShadow.setProperty(tempFear.position, tempFear.position);
                tempFear.gridRow = Game1.qt.getGridRowFromPos(tempFear.position.Z);
                tempFear.gridCol = Game1.qt.getGridColFromPos(tempFear.position.X);
                tempFear.updateMatrix();
                Game1.qt.grid[tempFear.gridRow, tempFear.gridCol].Add(tempFear);

                enemyList.Add(tempFear);
                fearInGame++;
                inGameEnemiesCount++;
            }
        }

        /// <summary>
        /// Positioned variant. The shadow is set after the new position is assigned, so it gets
        /// that position.
        /// </summary>
        public void addOneFear(Vector2 pos)
        {
            if (fearInGame < preFearNumber)
            {
                Fear tempFear;
                tempFear = (Fear)preFearList[preFearCounter];
                preFearCounter++;
                if (preFearCounter >= preFearNumber)
                {
                    preFearCounter = 0;
                }
                tempFear.initialise();
                tempFear.meInGame = true;
                tempFear.position = new Vector3(pos.X, 50, pos.Y);
                tempFear.fearShadow.initialise();
                tempFear.fearShadow.setProperty(tempFear.position, tempFear.position);
                tempFear.gridRow = Game1.qt.getGridRowFromPos(tempFear.position.Z);
                tempFear.gridCol = Game1.qt.getGridColFromPos(tempFear.position.X);
                tempFear.updateMatrix();
                Game1.qt.grid[tempFear.gridRow, tempFear.gridCol].Add(tempFear);

                enemyList.Add(tempFear);
                fearInGame++;
                inGameEnemiesCount++;
            }
        }

        /// <summary>
        /// Draws each enemy with an identity parent transform, then hands the current view and
        /// projection from Game1.cam to the three particle systems.
        /// </summary>
        public void Draw(GameTime gameTime)
        {
            foreach (Enemy tempEnemy in enemyList)
            {
                tempEnemy.Draw(gameTime, Matrix.Identity);
            }
            // The cameras are passed after the enemies are drawn, on every call.
            enNormalDeadExplosionParticles.SetCamera(Game1.cam.view,Game1.cam.proj);
            enWeakDeadExplosionParticles.SetCamera(Game1.cam.view, Game1.cam.proj);
            enWeaknessDeadExplosionExtraParticles.SetCamera(Game1.cam.view, Game1.cam.proj);
        }

        /// <summary>
        /// Routes by game type. Normal, middle and hard run GameModeUpdate, which also updates the
        /// enemies. Town mode spawns and updates nothing. Every other type goes to the tutorial
        /// path, which spawns and then updates and re-files the enemies itself.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            if (Game1.gametype == _GAMETYPE_.GAME_MODE_NORMAL)
            {
                GameModeUpdate(gameTime);
            }
            else if (Game1.gametype == _GAMETYPE_.GAME_MODE_MIDDLE || Game1.gametype == _GAMETYPE_.GAME_MODE_HARD)
            {
                GameModeUpdate(gameTime);
            }
            else if (Game1.gametype == _GAMETYPE_.TOWN_MODE)
            {

            }
            else
            {
                // Default branch: every game type not matched above, including all tutorial
                // stages, uses the tutorial spawner.
                TutorialModeEnemySpawning(gameTime);

                foreach (Enemy tempEnemy in enemyList)
                {
                    tempEnemy.Update(gameTime);
                }
                // Rebuild order: update every enemy first, then empty the grid, drop the enemies
                // flagged dead, and re-file the survivors by their new positions. Clearing before
                // re-adding keeps cells from holding stale entries, and removing dead enemies
                // first keeps them out of the grid.
                Game1.qt.clearGrid();
                enemyList.RemoveAll(en => en.isDead == true);
                foreach (Enemy tempEnemy in enemyList)
                {
                    tempEnemy.gridRow = Game1.qt.getGridRowFromPos(tempEnemy.position.Z);
                    tempEnemy.gridCol = Game1.qt.getGridColFromPos(tempEnemy.position.X);
                    Game1.qt.grid[tempEnemy.gridRow, tempEnemy.gridCol].Add(tempEnemy);
                }
            }
            base.Update(gameTime);
        }

        /// <summary>
        /// Called once per frame in the scored modes. It runs each active pattern's timers and
        /// spawns, then the triggers that switch patterns by multiplier, then the central pattern
        /// selection, and finally updates all enemies and rebuilds the grid. Pattern blocks run
        /// before the triggers, so a mode switched on in one frame first spawns in the next.
        /// </summary>
        public void GameModeUpdate(GameTime gameTime)
        {
            if (singleSpawnMode)
            {
                // First single spawn. Its delay is 0 seconds after initialize(), but it only
                // counts down while the multiplier is below singleSpawnMulLimit.
                if (timeToSingleSpawnFirstBool)
                {
                    if (Game1.pc.multiplier < singleSpawnMulLimit)
                    {
                        timeToSingleSpawnFirst -= (float)gameTime.ElapsedGameTime.TotalSeconds;
                        if (timeToSingleSpawnFirst <= 0)
                        {
                            spawnEnemiesSingle();
                            timeToSingleSpawnFirstBool = false;
                        }
                    }
                }
                else
                {
                    // Two cadences. Below singleSpawnMulLimit the main timer runs; at or above it,
                    // the second timer runs instead. Each spawn reloads both, so a change of band
                    // starts the other timer from its full value.
                    if(Game1.pc.multiplier < singleSpawnMulLimit)
                    {
                        timeToSingleSpawn -= (float)gameTime.ElapsedGameTime.TotalSeconds;
                        if (timeToSingleSpawn <= 0)
                        {
                            spawnEnemiesSingle();
                            timeToSingleSpawn = timeToSingleSpawnInitial;
                            timeToSingleSpawn2 = timeToSingleSpawnInitial2;
                        }
                    }
                    else
                    {
                        timeToSingleSpawn2 -= (float)gameTime.ElapsedGameTime.TotalSeconds;
                        if (timeToSingleSpawn2 <= 0)
                        {
                            spawnEnemiesSingle();
                            timeToSingleSpawn = timeToSingleSpawnInitial;
                            // The second timer's reload grows with the multiplier. Up to 10 it is
                            // timeToSingleSpawnInitial2, from 11 to 20 it is 20 seconds, and above
                            // 20 it is 30 seconds.
                            if (Game1.pc.multiplier <= 10)
                            {
                                timeToSingleSpawn2 = timeToSingleSpawnInitial2;
                            }
                            else if (Game1.pc.multiplier <= 20)
                            {
                                timeToSingleSpawn2 = 20f;
                            }
                            else
                            {
                                timeToSingleSpawn2 = 30f;
                            }
                        }
                    }
                }
            }

            if (groupSpawnMode)
            {
                // The first group spawn comes after 5–9 seconds, again counting only while the
                // multiplier is below groupSpawnMulLimit.
                if (timeToGroupSpawnFirstBool)
                {
                    if (Game1.pc.multiplier < groupSpawnMulLimit)
                    {
                        timeToGroupSpawnFirst -= (float)gameTime.ElapsedGameTime.TotalSeconds;
                        if (timeToGroupSpawnFirst <= 0)
                        {
                            spawnEnemiesGroup();
                            timeToGroupSpawnFirstBool = false;
                        }
                    }
                }
                else
                {
                    if (Game1.pc.multiplier < groupSpawnMulLimit)
                    {
                        timeToGroupSpawn -= (float)gameTime.ElapsedGameTime.TotalSeconds;
                        if (timeToGroupSpawn <= 0)
                        {
                            spawnEnemiesGroup();
                            // The reload adds a pause that grows with the multiplier: 11–15 adds
                            // 10 s, 16–20 adds 15 s and 21–30 adds 20 s; any other multiplier uses
                            // the base value. For example, a base of 20 at multiplier 17 gives 35
                            // s.
                            if (Game1.pc.multiplier >= 11 && Game1.pc.multiplier <= 15)
                            {
                                timeToGroupSpawn = timeToGroupSpawnInitial + 10f;
                            }
                            else if (Game1.pc.multiplier >= 16 && Game1.pc.multiplier <= 20)
                            {
                                timeToGroupSpawn = timeToGroupSpawnInitial + 15f;
                            }
                            else if (Game1.pc.multiplier >= 21 && Game1.pc.multiplier <= preApathyNumber)
                            {
                                timeToGroupSpawn = timeToGroupSpawnInitial + 20f;
                            }
                            else
                            {
                                timeToGroupSpawn = timeToGroupSpawnInitial;
                            }
                            timeToGroupSpawn2 = timeToGroupSpawnInitial2;
                        }
                    }
                    else
                    {
                        // At or above groupSpawnMulLimit only the second timer runs, and both
                        // timers reload without any multiplier bonus.
                        timeToGroupSpawn2 -= (float)gameTime.ElapsedGameTime.TotalSeconds;
                        if (timeToGroupSpawn2 <= 0)
                        {
                            spawnEnemiesGroup();
                            timeToGroupSpawn = timeToGroupSpawnInitial;
                            timeToGroupSpawn2 = timeToGroupSpawnInitial2;
                        }
                    }
                }
            }

            if (waveSpawnMode)
            {
                // The first wave spawns without checking enemyCapNumber. In normal mode it doubles
                // the multiplier before clamping the count.
                if (timeToWaveSpawnFirstBool)
                {
                    timeToWaveSpawnFirst -= (float)gameTime.ElapsedGameTime.TotalSeconds;
                    if (timeToWaveSpawnFirst <= 0)
                    {
                        // Picks one of the four sides; the same index selects the span in
                        // waveStartEndPoints.
                        int tempChooseSide = Game1.random.Next(waveChosenSide.Length);
                        Vector2 tempChosenSide = waveChosenSide[(tempChooseSide)];
                        float startPoint = 0, distanceDiff = 0;
                        int temp = Game1.pc.multiplier;
                        if (Game1.gametype == _GAMETYPE_.GAME_MODE_NORMAL)
                        {
                            temp = Game1.pc.multiplier * 2;
                        }
                        // A non-zero X means the left or right side. The enemies line up along z,
                        // and the horizontal min and max bound their number.
                        if (tempChosenSide.X != 0)
                        {
                            if (temp < minInWaveSetHorizontal)
                            {
                                temp = minInWaveSetHorizontal;
                            }
                            else if (temp > maxInWaveSetHorizontal)
                            {
                                temp = maxInWaveSetHorizontal;
                            }
                            // Random start anywhere in the span: start = X + r * (|Y| + |X|), with
                            // r in [0, 1). For sides 0 and 1 that is -4550 + r * 8900, which runs
                            // from -4550 up to 4350. The sum of absolute values equals the span
                            // length because every entry has a negative X and a positive Y.
                            startPoint = waveStartEndPoints[(tempChooseSide)].X + (float)(Game1.random.NextDouble() * (Math.Abs(waveStartEndPoints[(tempChooseSide)].Y) + Math.Abs(waveStartEndPoints[(tempChooseSide)].X)));
                            // The line is laid toward whichever end is farther from the start, so
                            // the enemies cover the longer stretch. Example: with temp 5 and start
                            // 0 on side 0, the distance to 4350 is 4350 and to -4550 is 4550. The
                            // else branch therefore steps by 910, placing enemies at -910, -1820
                            // and so on down to -4550.
                            if (Math.Abs(waveStartEndPoints[(tempChooseSide)].Y - startPoint) > Math.Abs(startPoint - waveStartEndPoints[(tempChooseSide)].X))
                            {
                                // The step is chosen so the last enemy (i = temp) lands exactly on
                                // the end. Since i starts at 1, no enemy sits on the start point
                                // itself.
                                distanceDiff = (waveStartEndPoints[(tempChooseSide)].Y - startPoint) / temp;
                                for (int i = 1; i <= temp; i++)
                                {
                                    float z = startPoint + distanceDiff * i;
                                    Vector2 zw = new Vector2(tempChosenSide.X, z);
                                    string movDir;
                                    // Enemies on the right side (x > 0) move L and those on the
                                    // left move R, so each one heads toward the opposite side.
                                    if (zw.X > 0)
                                    {
                                        movDir = "L";
                                    }
                                    else
                                    {
                                        movDir = "R";
                                    }
                                    addOneAmbivalence(new Vector3(zw.X, 50, zw.Y), movDir);
                                }
                            }
                            else
                            {
                                distanceDiff = (startPoint - waveStartEndPoints[(tempChooseSide)].X) / temp;
                                for (int i = 1; i <= temp; i++)
                                {
                                    float z = startPoint - distanceDiff * i;
                                    Vector2 zw = new Vector2(tempChosenSide.X, z);
                                    string movDir;
                                    if (zw.X > 0)
                                    {
                                        movDir = "L";
                                    }
                                    else
                                    {
                                        movDir = "R";
                                    }
                                    addOneAmbivalence(new Vector3(zw.X, 50, zw.Y), movDir);
                                }
                            }
                        }
                        else
                        {
                            // Top and bottom sides use the same layout along x, bounded by the
                            // vertical min and max; enemies at z > 0 move D and those at z < 0
                            // move U.
                            if (temp < minInWaveSetVertical)
                            {
                                temp = minInWaveSetVertical;
                            }
                            else if (temp > maxInWaveSetVertical)
                            {
                                temp = maxInWaveSetVertical;
                            }
                            startPoint = waveStartEndPoints[(tempChooseSide)].X + (float)(Game1.random.NextDouble() * (Math.Abs(waveStartEndPoints[(tempChooseSide)].Y) + Math.Abs(waveStartEndPoints[(tempChooseSide)].X)));
                            if (Math.Abs(waveStartEndPoints[(tempChooseSide)].Y - startPoint) > Math.Abs(startPoint - waveStartEndPoints[(tempChooseSide)].X))
                            {
                                distanceDiff = (waveStartEndPoints[(tempChooseSide)].Y - startPoint) / temp;
                                for (int i = 1; i <= temp; i++)
                                {
                                    float x = startPoint + distanceDiff * i;
                                    Vector2 xy = new Vector2(x, tempChosenSide.Y);
                                    string movDir;
                                    if (xy.Y > 0)
                                    {
                                        movDir = "D";
                                    }
                                    else
                                    {
                                        movDir = "U";
                                    }
                                    addOneAmbivalence(new Vector3(xy.X, 50, xy.Y), movDir);
                                }
                            }
                            else
                            {
                                distanceDiff = (startPoint - waveStartEndPoints[(tempChooseSide)].X) / temp;
                                for (int i = 1; i <= temp; i++)
                                {
                                    float x = startPoint - distanceDiff * i;
                                    Vector2 xy = new Vector2(x, tempChosenSide.Y);
                                    string movDir;
                                    if (xy.Y > 0)
                                    {
                                        movDir = "D";
                                    }
                                    else
                                    {
                                        movDir = "U";
                                    }
                                    addOneAmbivalence(new Vector3(xy.X, 50, xy.Y), movDir);
                                }
                            }
                        }
                        // Clearing the flag hands later waves to the timer below, which starts
                        // from the value initialize() gave timeToWaveSpawn.
                        timeToWaveSpawnFirstBool = false;
                    }
                }
                else
                {
                    timeToWaveSpawn -= (float)gameTime.ElapsedGameTime.TotalSeconds;
                    if (timeToWaveSpawn <= 0)
                    {
                        // Later waves check the cap once up front. The whole line is then added,
                        // limited only by the Ambivalence pool. The multiplier is not doubled
                        // here, even in normal mode.
                        if (inGameEnemiesCount < enemyCapNumber)
                        {
                            int tempChooseSide = Game1.random.Next(waveChosenSide.Length);
                            Vector2 tempChosenSide = waveChosenSide[(tempChooseSide)];
                            float startPoint = 0, distanceDiff = 0;
                            int temp = Game1.pc.multiplier;
                            if (tempChosenSide.X != 0)
                            {
                                if (temp < minInWaveSetHorizontal)
                                {
                                    temp = minInWaveSetHorizontal;
                                }
                                else if (temp > maxInWaveSetHorizontal)
                                {
                                    temp = maxInWaveSetHorizontal;
                                }
                                startPoint = waveStartEndPoints[(tempChooseSide)].X + (float)(Game1.random.NextDouble() * (Math.Abs(waveStartEndPoints[(tempChooseSide)].Y) + Math.Abs(waveStartEndPoints[(tempChooseSide)].X)));
                                if (Math.Abs(waveStartEndPoints[(tempChooseSide)].Y - startPoint) > Math.Abs(startPoint - waveStartEndPoints[(tempChooseSide)].X))
                                {
                                    distanceDiff = (waveStartEndPoints[(tempChooseSide)].Y - startPoint) / temp;
                                    for (int i = 1; i <= temp; i++)
                                    {
                                        float z = startPoint + distanceDiff * i;
                                        Vector2 zw = new Vector2(tempChosenSide.X, z);
                                        string movDir;
                                        if (zw.X > 0)
                                        {
                                            movDir = "L";
                                        }
                                        else
                                        {
                                            movDir = "R";
                                        }
                                        addOneAmbivalence(new Vector3(zw.X, 50, zw.Y), movDir);
                                    }
                                }
                                else
                                {
                                    distanceDiff = (startPoint - waveStartEndPoints[(tempChooseSide)].X) / temp;
                                    for (int i = 1; i <= temp; i++)
                                    {
                                        float z = startPoint - distanceDiff * i;
                                        Vector2 zw = new Vector2(tempChosenSide.X, z);
                                        string movDir;
                                        if (zw.X > 0)
                                        {
                                            movDir = "L";
                                        }
                                        else
                                        {
                                            movDir = "R";
                                        }
                                        addOneAmbivalence(new Vector3(zw.X, 50, zw.Y), movDir);
                                    }
                                }
                            }
                            else
                            {
                                if (temp < minInWaveSetVertical)
                                {
                                    temp = minInWaveSetVertical;
                                }
                                else if (temp > maxInWaveSetVertical)
                                {
                                    temp = maxInWaveSetVertical;
                                }
                                startPoint = waveStartEndPoints[(tempChooseSide)].X + (float)(Game1.random.NextDouble() * (Math.Abs(waveStartEndPoints[(tempChooseSide)].Y) + Math.Abs(waveStartEndPoints[(tempChooseSide)].X)));
                                if (Math.Abs(waveStartEndPoints[(tempChooseSide)].Y - startPoint) > Math.Abs(startPoint - waveStartEndPoints[(tempChooseSide)].X))
                                {
                                    distanceDiff = (waveStartEndPoints[(tempChooseSide)].Y - startPoint) / temp;
                                    for (int i = 1; i <= temp; i++)
                                    {
                                        float x = startPoint + distanceDiff * i;
                                        Vector2 xy = new Vector2(x, tempChosenSide.Y);
                                        string movDir;
                                        if (xy.Y > 0)
                                        {
                                            movDir = "D";
                                        }
                                        else
                                        {
                                            movDir = "U";
                                        }
                                        addOneAmbivalence(new Vector3(xy.X, 50, xy.Y), movDir);
                                    }
                                }
                                else
                                {
                                    distanceDiff = (startPoint - waveStartEndPoints[(tempChooseSide)].X) / temp;
                                    for (int i = 1; i <= temp; i++)
                                    {
                                        float x = startPoint - distanceDiff * i;
                                        Vector2 xy = new Vector2(x, tempChosenSide.Y);
                                        string movDir;
                                        if (xy.Y > 0)
                                        {
                                            movDir = "D";
                                        }
                                        else
                                        {
                                            movDir = "U";
                                        }
                                        addOneAmbivalence(new Vector3(xy.X, 50, xy.Y), movDir);
                                    }
                                }
                            }
                        }
                        // Reload bonus by multiplier: 11–15 adds 10 s, 16–20 adds 15 s and 21–30
                        // adds 20 s. The timer reloads whether or not the cap blocked this wave.
                        if (Game1.pc.multiplier <= 15 && Game1.pc.multiplier > 10)
                        {
                            timeToWaveSpawn = timeToWaveSpawnInitial + 10f;
                        }
                        else if (Game1.pc.multiplier <= 20 && Game1.pc.multiplier > 15)
                        {
                            timeToWaveSpawn = timeToWaveSpawnInitial + 15f;
                        }
                        else if (Game1.pc.multiplier <= preApathyNumber && Game1.pc.multiplier > 20)
                        {
                            timeToWaveSpawn = timeToWaveSpawnInitial + 20f;
                        }
                        else
                        {
                            timeToWaveSpawn = timeToWaveSpawnInitial;
                        }
                    }
                }
            }

            if (cornerSpawnMode)
            {
                // Burst phase. While bursts remain, timeToCornerSpawnNext counts down on frames
                // when it is positive. On a frame when it is at or below zero, a burst fires if
                // under the cap, one burst is used up and the delay is reloaded. Counting down and
                // firing therefore happen on separate frames.
                if (cornerSpawnCounter > 0)
                {
                    if (timeToCornerSpawnNext <= 0)
                    {
                        // The burst counts as used even when the cap check below skips it.
                        cornerSpawnCounter--;
                        timeToCornerSpawnNext = timeToCornerSpawnNextInitial;
                        if (inGameEnemiesCount < enemyCapNumber)
                        {
                            // Announcement sound: only the first burst after the corner trigger
                            // fires plays it, because playCorner is cleared straight after.
                            if(playCorner == true)
                            {
                                switch (typeCornerSpawners)
                                {
                                    //anger
                                    case (int)ENEMY_GROUP.ANGER:
                                        cue = AudioManager.GetCue("anger");
                                        cue.Play();
                                        break;
                                    //fear
                                    case (int)ENEMY_GROUP.FEAR:
                                        cue = AudioManager.GetCue("fear");
                                        cue.Play();
                                        break;
                                    //despair
                                    case (int)ENEMY_GROUP.DESPAIR:
                                        cue = AudioManager.GetCue("despair");
                                        cue.Play();
                                        break;
                                }
                                playCorner = false;
                            }

                            // Four enemies per burst at the corners; Despair above multiplier 25
                            // uses all eight positions. Example: a set of 6 Fear bursts adds 24
                            // Fear, subject to the Fear pool of 130.
                            switch (typeCornerSpawners)
                            {
                                case (int)ENEMY_GROUP.ANGER:
                                    addOneAnger(cornerStartPos[0]);
                                    addOneAnger(cornerStartPos[1]);
                                    addOneAnger(cornerStartPos[2]);
                                    addOneAnger(cornerStartPos[3]);
                                    break;
                                case (int)ENEMY_GROUP.FEAR:
                                    addOneFear(cornerStartPos[0]);
                                    addOneFear(cornerStartPos[1]);
                                    addOneFear(cornerStartPos[2]);
                                    addOneFear(cornerStartPos[3]);
                                    break;
                                case (int)ENEMY_GROUP.DESPAIR:
                                    if (Game1.pc.multiplier <= 25)
                                    {
                                        addOneDespair(cornerStartPos[0]);
                                        addOneDespair(cornerStartPos[1]);
                                        addOneDespair(cornerStartPos[2]);
                                        addOneDespair(cornerStartPos[3]);
                                    }
                                    else
                                    {
                                        addOneDespair(cornerStartPos[0]);
                                        addOneDespair(cornerStartPos[1]);
                                        addOneDespair(cornerStartPos[2]);
                                        addOneDespair(cornerStartPos[3]);
                                        addOneDespair(cornerStartPos[4]);
                                        addOneDespair(cornerStartPos[5]);
                                        addOneDespair(cornerStartPos[6]);
                                        addOneDespair(cornerStartPos[7]);
                                    }
                                    break;
                            }
                        }
                    }
                    else
                    {
                        timeToCornerSpawnNext -= (float)gameTime.ElapsedGameTime.TotalSeconds;
                    }
                }
                else
                {
                    // Planning phase. When no bursts remain, timeToCornerSpawn counts down and
                    // then chooses the kind and the number of bursts for the next set.
                    timeToCornerSpawn -= (float)gameTime.ElapsedGameTime.TotalSeconds;
                    if (timeToCornerSpawn <= 0)
                    {
                        // The number of bursts starts as the multiplier clamped to
                        // [minInCornerSet, maxInCornerSet].
                        int tempTypeCornerSpawners = Game1.pc.multiplier;
                        if (tempTypeCornerSpawners > maxInCornerSet)
                        {
                            tempTypeCornerSpawners = maxInCornerSet;
                        }
                        else if (tempTypeCornerSpawners < minInCornerSet)
                        {
                            tempTypeCornerSpawners = minInCornerSet;
                        }
                        // How many entries of cornerSpawnGroup may be drawn. Normal below 11: only
                        // the first. Middle: 1 up to 6, 2 from 7 to 19, all from 20. Hard: 1 up to
                        // 5, 2 from 6 to 17, all from 18. With the middle/hard list of Anger, Fear
                        // and Despair, Despair is drawn only once the whole list is allowed.
                        int temp = cornerSpawnGroup.Length;
                        if (Game1.gametype == _GAMETYPE_.GAME_MODE_NORMAL)
                        {
                            if (Game1.pc.multiplier < 11)
                            {
                                temp = 1;
                            }
                        }
                        else if (Game1.gametype == _GAMETYPE_.GAME_MODE_MIDDLE)
                        {
                            if (Game1.pc.multiplier <= 6)
                            {
                                temp = 1;
                            }
                            else if (Game1.pc.multiplier >= 7 && Game1.pc.multiplier < 20)
                            {
                                temp = 2;
                            }
                            else
                            {
                                temp = cornerSpawnGroup.Length;
                            }
                        }
                        else
                        {
                            if (Game1.pc.multiplier <= 5)
                            {
                                temp = 1;
                            }
                            else if (Game1.pc.multiplier >= 6 && Game1.pc.multiplier <= 17)
                            {
                                temp = 2;
                            }
                            else
                            {
                                temp = cornerSpawnGroup.Length;
                            }
                        }
                        typeCornerSpawners = (int)cornerSpawnGroup[Game1.random.Next(temp)];
                        // Fear halves the burst count using integer division, so 7 becomes 3.
                        // Despair is set to a single burst.
                        if (typeCornerSpawners == (int)ENEMY_GROUP.FEAR)
                        {
                            tempTypeCornerSpawners = tempTypeCornerSpawners / 2;
                        }
                        else if (typeCornerSpawners == (int)ENEMY_GROUP.DESPAIR)
                        {
                            tempTypeCornerSpawners = 1;
                            if (despairInGame > preDespairNumber)
                            {
                                tempTypeCornerSpawners = 0;
                                spawnEnemiesGroup();
                           }
                        }
                        cornerSpawnCounter = tempTypeCornerSpawners;
                        // Reload bonus: 21–25 adds 10 s and 26–30 adds 15 s; otherwise the base
                        // delay is used.
                        if (Game1.pc.multiplier <= 25 && Game1.pc.multiplier > 20)
                        {
                            timeToCornerSpawn = timeToCornerSpawnInitial + 10f;
                        }
                        else if (Game1.pc.multiplier <= preApathyNumber && Game1.pc.multiplier > 25)
                        {
                            timeToCornerSpawn = timeToCornerSpawnInitial + 15f;
                        }
                        else
                        {
                            timeToCornerSpawn = timeToCornerSpawnInitial;
                        }
                    }
                }
            }

            if (circleSpawnMode)
            {
                // Circle pattern with a single timer. Each expiry positions a new set of rings
                // around the player and, if under the cap, spawns the whole set at once.
                timeToCircleSpawn -= (float)gameTime.ElapsedGameTime.TotalSeconds;
                if (timeToCircleSpawn <= 0)
                {
                    // Recomputes circleDynamicPos from the player's current position before any
                    // counts are chosen.
                    spawnCirclePos();
                    // Number of rings, from 1 to 3. Each ring holds 8 enemies, so a set is 8, 16
                    // or 24 and never reads past the 24 entries of circleDynamicPos.
                    int tempTypeCircleSpawners = 1;
                    // How many circleSpawnGroup entries may be drawn. Normal: 1 up to 4, otherwise
                    // all. Middle: 1 up to 8, 2 for 9–12, 3 for 13–16, all above that. Hard and
                    // any other type: 1 up to 6, 2 for 7–10, 3 for 11–16, all above that.
                    int temp = circleSpawnGroup.Length;
                    if (Game1.gametype == _GAMETYPE_.GAME_MODE_NORMAL)
                    {
                        if (Game1.pc.multiplier <= 4)
                        {
                            temp = 1;
                        }
                        else
                        {
                            temp = circleSpawnGroup.Length;
                        }
                    }
                    else if (Game1.gametype == _GAMETYPE_.GAME_MODE_MIDDLE)
                    {
                        if (Game1.pc.multiplier <= 8)
                        {
                            temp = 1;
                        }
                        else if (Game1.pc.multiplier >= 9 && Game1.pc.multiplier <= preDespairNumber)
                        {
                            temp = 2;
                        }
                        else if (Game1.pc.multiplier >= 13 && Game1.pc.multiplier <= 16)
                        {
                            temp = 3;
                        }
                        else
                        {
                            temp = circleSpawnGroup.Length;
                        }
                    }
                    else if (Game1.gametype == _GAMETYPE_.GAME_MODE_HARD)
                    {
                        if (Game1.pc.multiplier <= 6)
                        {
                            temp = 1;
                        }
                        else if (Game1.pc.multiplier >= 7 && Game1.pc.multiplier <= 10)
                        {
                            temp = 2;
                        }
                        else if (Game1.pc.multiplier >= 11 && Game1.pc.multiplier <= 16)
                        {
                            temp = 3;
                        }
                        else
                        {
                            temp = circleSpawnGroup.Length;
                        }
                    }
                    else
                    {
                        if (Game1.pc.multiplier <= 6)
                        {
                            temp = 1;
                        }
                        else if (Game1.pc.multiplier >= 7 && Game1.pc.multiplier <= 10)
                        {
                            temp = 2;
                        }
                        else if (Game1.pc.multiplier >= 11 && Game1.pc.multiplier <= 16)
                        {
                            temp = 3;
                        }
                        else
                        {
                            temp = circleSpawnGroup.Length;
                        }
                    }
                    // Ring count by kind and mode. The drawable window grows with the multiplier,
                    // so each later kind is only drawn past its unlock point. In middle, for
                    // example, Fear (index 2) is drawn only from 13, inside its 11–19 one-ring
                    // band, and Doubt (index 3) only from 17.
                    typeCircleSpawners = (int)circleSpawnGroup[Game1.random.Next(temp)];
                    if (Game1.gametype == _GAMETYPE_.GAME_MODE_NORMAL)
                    {
                        if (typeCircleSpawners == (int)ENEMY_GROUP.ANGER)
                        {
                            if (Game1.pc.multiplier <= 8)
                            {
                                tempTypeCircleSpawners = 1;
                            }
                            else
                            {
                                tempTypeCircleSpawners = 2;
                            }
                        }
                        else if (typeCircleSpawners == (int)ENEMY_GROUP.ANXIETY)
                        {
                            // Normal Anxiety keeps one ring at any multiplier, since the default
                            // is already 1.
                            if (Game1.pc.multiplier <= 10)
                            {
                                tempTypeCircleSpawners = 1;
                            }
                        }
                    }
                    else if (Game1.gametype == _GAMETYPE_.GAME_MODE_MIDDLE)
                    {
                        if (typeCircleSpawners == (int)ENEMY_GROUP.ANGER)
                        {
                            if (Game1.pc.multiplier <= 15)
                            {
                                tempTypeCircleSpawners = 1;
                            }
                            else if (Game1.pc.multiplier >= 16 && Game1.pc.multiplier < 32)
                            {
                                tempTypeCircleSpawners = 2;
                            }
                            else
                            {
                                tempTypeCircleSpawners = 3;
                            }
                        }
                        else if (typeCircleSpawners == (int)ENEMY_GROUP.FEAR)
                        {
                            if (Game1.pc.multiplier >= 11 && Game1.pc.multiplier < 20)
                            {
                                tempTypeCircleSpawners = 1;
                            }
                            else if (Game1.pc.multiplier >= 20 && Game1.pc.multiplier < 48)
                            {
                                tempTypeCircleSpawners = 2;
                            }
                            else
                            {
                                tempTypeCircleSpawners = 3;
                            }
                        }
                        else if (typeCircleSpawners == (int)ENEMY_GROUP.ANXIETY)
                        {
                            if (Game1.pc.multiplier >= 5 && Game1.pc.multiplier < 20)
                            {
                                tempTypeCircleSpawners = 1;
                            }
                            else if (Game1.pc.multiplier >= 20 && Game1.pc.multiplier < 41)
                            {
                                tempTypeCircleSpawners = 2;
                            }
                            else
                            {
                                tempTypeCircleSpawners = 3;
                            }
                        }
                        else if (typeCircleSpawners == (int)ENEMY_GROUP.DOUBT)
                        {
                            if (Game1.pc.multiplier >= 16 && Game1.pc.multiplier < 32)
                            {
                                tempTypeCircleSpawners = 1;
                            }
                            else if (Game1.pc.multiplier >= 32 && Game1.pc.multiplier < 48)
                            {
                                tempTypeCircleSpawners = 2;
                            }
                            else
                            {
                                tempTypeCircleSpawners = 3;
                            }
                        }
                    }
                    else if (Game1.gametype == _GAMETYPE_.GAME_MODE_HARD)
                    {
                        if (typeCircleSpawners == (int)ENEMY_GROUP.ANGER)
                        {
                            if (Game1.pc.multiplier <= 10)
                            {
                                tempTypeCircleSpawners = 1;
                            }
                            else if (Game1.pc.multiplier >= 11 && Game1.pc.multiplier <= 20)
                            {
                                tempTypeCircleSpawners = 2;
                            }
                            else
                            {
                                tempTypeCircleSpawners = 3;
                            }
                        }
                        else if (typeCircleSpawners == (int)ENEMY_GROUP.FEAR)
                        {
                            if (Game1.pc.multiplier >= 11 && Game1.pc.multiplier < 20)
                            {
                                tempTypeCircleSpawners = 1;
                            }
                            else if (Game1.pc.multiplier >= 20 && Game1.pc.multiplier < 29)
                            {
                                tempTypeCircleSpawners = 2;
                            }
                            else
                            {
                                tempTypeCircleSpawners = 3;
                            }
                        }
                        else if (typeCircleSpawners == (int)ENEMY_GROUP.ANXIETY)
                        {
                            if (Game1.pc.multiplier >= 6 && Game1.pc.multiplier < 16)
                            {
                                tempTypeCircleSpawners = 1;
                            }
                            else if (Game1.pc.multiplier >= 16 && Game1.pc.multiplier < 26)
                            {
                                tempTypeCircleSpawners = 2;
                            }
                            else
                            {
                                tempTypeCircleSpawners = 3;
                            }
                        }
                        else if (typeCircleSpawners == (int)ENEMY_GROUP.DOUBT)
                        {
                            if (Game1.pc.multiplier >= 15 && Game1.pc.multiplier < 21)
                            {
                                tempTypeCircleSpawners = 1;
                            }
                            else if (Game1.pc.multiplier >= 21 && Game1.pc.multiplier < preApathyNumber)
                            {
                                tempTypeCircleSpawners = 2;
                            }
                            else
                            {
                                tempTypeCircleSpawners = 3;
                            }
                        }
                    }
                    else
                    {
                        if (typeCircleSpawners == (int)ENEMY_GROUP.ANGER)
                        {
                            if (Game1.pc.multiplier <= 10)
                            {
                                tempTypeCircleSpawners = 1;
                            }
                            else if (Game1.pc.multiplier >= 11 && Game1.pc.multiplier <= 20)
                            {
                                tempTypeCircleSpawners = 2;
                            }
                            else
                            {
                                tempTypeCircleSpawners = 3;
                            }
                        }
                        else if (typeCircleSpawners == (int)ENEMY_GROUP.FEAR)
                        {
                            if (Game1.pc.multiplier >= 11 && Game1.pc.multiplier < 20)
                            {
                                tempTypeCircleSpawners = 1;
                            }
                            else if (Game1.pc.multiplier >= 20 && Game1.pc.multiplier < 29)
                            {
                                tempTypeCircleSpawners = 2;
                            }
                            else
                            {
                                tempTypeCircleSpawners = 3;
                            }
                        }
                        else if (typeCircleSpawners == (int)ENEMY_GROUP.ANXIETY)
                        {
                            if (Game1.pc.multiplier >= 6 && Game1.pc.multiplier < 16)
                            {
                                tempTypeCircleSpawners = 1;
                            }
                            else if (Game1.pc.multiplier >= 16 && Game1.pc.multiplier < 26)
                            {
                                tempTypeCircleSpawners = 2;
                            }
                            else
                            {
                                tempTypeCircleSpawners = 3;
                            }
                        }
                        else if (typeCircleSpawners == (int)ENEMY_GROUP.DOUBT)
                        {
                            if (Game1.pc.multiplier >= 15 && Game1.pc.multiplier < 21)
                            {
                                tempTypeCircleSpawners = 1;
                            }
                            else if (Game1.pc.multiplier >= 21 && Game1.pc.multiplier < preApathyNumber)
                            {
                                tempTypeCircleSpawners = 2;
                            }
                            else
                            {
                                tempTypeCircleSpawners = 3;
                            }
                        }
                    }
                    // Converts rings to enemies. For example, 2 rings give circleSpawnCounter 16,
                    // which uses circleDynamicPos[0..15], the two inner rings.
                    circleSpawnCounter = tempTypeCircleSpawners;
                    circleSpawnCounter = circleSpawnCounter * 8;
                    // Reload bonus: 21–25 adds 10 s and 26–30 adds 15 s; otherwise the base delay
                    // is used.
                    if (Game1.pc.multiplier <= 25 && Game1.pc.multiplier > 20)
                    {
                        timeToCircleSpawn = timeToCircleSpawnInitial + 10f;
                    }
                    else if (Game1.pc.multiplier <= preApathyNumber && Game1.pc.multiplier > 25)
                    {
                        timeToCircleSpawn = timeToCircleSpawnInitial + 15f;
                    }
                    else
                    {
                        timeToCircleSpawn = timeToCircleSpawnInitial;
                    }
                    // One cap check covers the whole set; each add is still limited by its kind's
                    // pool.
                    if (inGameEnemiesCount < enemyCapNumber)
                    {
                        switch (typeCircleSpawners)
                        {
                            //anger
                            case (int)ENEMY_GROUP.ANGER:
                                cue = AudioManager.GetCue("anger");
                                cue.Play();
                                break;
                            //fear
                            case (int)ENEMY_GROUP.FEAR:
                                cue = AudioManager.GetCue("fear");
                                cue.Play();
                                break;
                            //anxiety
                            case (int)ENEMY_GROUP.ANXIETY:
                                cue = AudioManager.GetCue("anxiety");
                                cue.Play();
                                break;
                            //doubt
                            case (int)ENEMY_GROUP.DOUBT:
                                cue = AudioManager.GetCue("doubt");
                                cue.Play();
                                break;
                        }
                        for (int i = 0; i < circleSpawnCounter; i++)
                        {
                            switch (typeCircleSpawners)
                            {
                                //anger
                                case (int)ENEMY_GROUP.ANGER:
                                    addOneAnger(circleDynamicPos[i]);
                                    break;
                                //fear
                                case (int)ENEMY_GROUP.FEAR:
                                    addOneFear(circleDynamicPos[i]);
                                    break;
                                //anxiety
                                case (int)ENEMY_GROUP.ANXIETY:
                                    addOneAnxiety(circleDynamicPos[i]);
                                    break;
                                //doubt
                                case (int)ENEMY_GROUP.DOUBT:
                                    addOneDoubt(circleDynamicPos[i]);
                                    break;
                            }
                        }
                    }
                }
            }

            // Apathy, Denial, Rage and the Emptiness early exit only run outside normal mode.
            if (Game1.gametype != _GAMETYPE_.GAME_MODE_NORMAL)
            {
                if (apathySpawnMode)
                {
                    // initialize() sets this flag false, so after it the banded timers below run
                    // directly.
                    if (timeToApathySpawnFirstBool)
                    {
                        timeToApathySpawnFirst -= (float)gameTime.ElapsedGameTime.TotalSeconds;
                        if (timeToApathySpawnFirst <= 0)
                        {
                            spawnApathy();
                            timeToApathySpawnFirstBool = false;
                        }
                    }
                    else
                    {
                        // Below apathySpawnMulLimit no apathy timer runs. From there the
                        // multiplier band picks one of four timers: the first for [limit, limit2],
                        // the second up to limit3, the third up to limit4, and the fourth for
                        // everything above limit4. Any spawn reloads all four, so a new band
                        // starts its timer from full. Example (middle): at multiplier 13 the third
                        // timer runs, reloading to 20 s after its first expiry.
                        if (Game1.pc.multiplier >= apathySpawnMulLimit )
                        {
                            if (Game1.pc.multiplier <= apathySpawnMulLimit2)
                            {
                                timeToApathySpawn -= (float)gameTime.ElapsedGameTime.TotalSeconds;
                                if (timeToApathySpawn <= 0)
                                {
                                    spawnApathy();
                                    timeToApathySpawn = timeToApathySpawnInitial;
                                    timeToApathySpawn2 = timeToApathySpawnInitial2;
                                    timeToApathySpawn3 = timeToApathySpawnInitial3;
                                    timeToApathySpawn4 = timeToApathySpawnInitial4;
                                }
                            }
                            else if (Game1.pc.multiplier <= apathySpawnMulLimit3)
                            {
                                timeToApathySpawn2 -= (float)gameTime.ElapsedGameTime.TotalSeconds;
                                if (timeToApathySpawn2 <= 0)
                                {
                                    spawnApathy();
                                    timeToApathySpawn = timeToApathySpawnInitial;
                                    timeToApathySpawn2 = timeToApathySpawnInitial2;
                                    timeToApathySpawn3 = timeToApathySpawnInitial3;
                                    timeToApathySpawn4 = timeToApathySpawnInitial4;
                                }
                            }
                            else if(Game1.pc.multiplier <= apathySpawnMulLimit4)
                            {
                                timeToApathySpawn3 -= (float)gameTime.ElapsedGameTime.TotalSeconds;
                                if (timeToApathySpawn3 <= 0)
                                {
                                    spawnApathy();
                                    timeToApathySpawn = timeToApathySpawnInitial;
                                    timeToApathySpawn2 = timeToApathySpawnInitial2;
                                    timeToApathySpawn3 = timeToApathySpawnInitial3;
                                    timeToApathySpawn4 = timeToApathySpawnInitial4;
                                }
                            }
                            else if(Game1.pc.multiplier <= apathySpawnMulLimit5)
                            {
                                timeToApathySpawn4 -= (float)gameTime.ElapsedGameTime.TotalSeconds;
                                if (timeToApathySpawn4 <= 0)
                                {
                                    spawnApathy();
                                    timeToApathySpawn = timeToApathySpawnInitial;
                                    timeToApathySpawn2 = timeToApathySpawnInitial2;
                                    timeToApathySpawn3 = timeToApathySpawnInitial3;
                                    timeToApathySpawn4 = timeToApathySpawnInitial4;
                                }
                            }
                            else if(Game1.pc.multiplier <= apathySpawnMulLimit6)
                            {
                                timeToApathySpawn4 -= (float)gameTime.ElapsedGameTime.TotalSeconds;
                                if (timeToApathySpawn4 <= 0)
                                {
                                    spawnApathy();
                                    timeToApathySpawn = timeToApathySpawnInitial;
                                    timeToApathySpawn2 = timeToApathySpawnInitial2;
                                    timeToApathySpawn3 = timeToApathySpawnInitial3;
                                    timeToApathySpawn4 = timeToApathySpawnInitial4;
                                }
                            }
                            else
                                {
                                    timeToApathySpawn4 -= (float)gameTime.ElapsedGameTime.TotalSeconds;
                                    if (timeToApathySpawn4 <= 0)
                                    {
                                        spawnApathy();
                                        timeToApathySpawn = timeToApathySpawnInitial;
                                        timeToApathySpawn2 = timeToApathySpawnInitial2;
                                        timeToApathySpawn3 = timeToApathySpawnInitial3;
                                        timeToApathySpawn4 = timeToApathySpawnInitial4;
                                    }
                                }
                        }
                    }
                }

                // The denial pattern spawns only in hard mode. In middle the mode flag can be on,
                // but nothing happens here.
                if (denialSpawnMode)
                {
                    if (Game1.gametype == _GAMETYPE_.GAME_MODE_HARD)
                    {
                        if (timeToDenialSpawnFirstBool)
                        {
                            timeToDenialSpawnFirst -= (float)gameTime.ElapsedGameTime.TotalSeconds;
                            if (timeToDenialSpawnFirst <= 0)
                            {
                                // The first Denial appears at a random index from 0 to 3, and only
                                // if four or fewer are already live. The flag is cleared either
                                // way.
                                int tempPosi = Game1.random.Next(4);
                                if (denialInGame <= 4)
                                {
                                    addOneDenial(tempPosi);
                                    cue = AudioManager.GetCue("denialShort");
                                    cue.Play();
                                }
                                timeToDenialSpawnFirstBool = false;
                            }
                        }
                        else
                        {
                            int tempPosi = 0;
                            // Banded by the denial limits: up to limit2 one Denial per expiry, up
                            // to limit3 two, up to limit4 three. All go at one random index and
                            // only while at most four are live. Above limit4 the second timer
                            // fills all four indices.
                            if (Game1.pc.multiplier >= denialSpawnMulLimit )
                            {
                                if (Game1.pc.multiplier <= denialSpawnMulLimit2)
                                {
                                    timeToDenialSpawn -= (float)gameTime.ElapsedGameTime.TotalSeconds;
                                    if (timeToDenialSpawn <= 0)
                                    {
                                        if (inGameEnemiesCount < enemyCapNumber)
                                        {
                                            tempPosi = Game1.random.Next(4);
                                            if (denialInGame <= 4)
                                            {
                                                addOneDenial(tempPosi);
                                                cue = AudioManager.GetCue("denialShort");
                                                cue.Play();
                                            }
                                        }
                                        timeToDenialSpawn = timeToDenialSpawnInitial;
                                        timeToDenialSpawn2 = timeToDenialSpawnInitial2;
                                    }
                                }
                                else if (Game1.pc.multiplier <= denialSpawnMulLimit3)
                                {
                                    timeToDenialSpawn -= (float)gameTime.ElapsedGameTime.TotalSeconds;
                                    if (timeToDenialSpawn <= 0)
                                    {
                                        if (inGameEnemiesCount < enemyCapNumber)
                                        {
                                            tempPosi = Game1.random.Next(4);
                                            if (denialInGame <= 4)
                                            {
                                                addOneDenial(tempPosi);
                                                addOneDenial(tempPosi);
                                                cue = AudioManager.GetCue("denialShort");
                                                cue.Play();
                                            }
                                        }
                                        timeToDenialSpawn = timeToDenialSpawnInitial;
                                        timeToDenialSpawn2 = timeToDenialSpawnInitial2;
                                    }
                                }
                                else if (Game1.pc.multiplier <= denialSpawnMulLimit4)
                                {
                                    timeToDenialSpawn -= (float)gameTime.ElapsedGameTime.TotalSeconds;
                                    if (timeToDenialSpawn <= 0)
                                    {
                                        if (inGameEnemiesCount < enemyCapNumber)
                                        {
                                            tempPosi = Game1.random.Next(4);
                                            if (denialInGame <= 4)
                                            {
                                                addOneDenial(tempPosi);
                                                addOneDenial(tempPosi);
                                                addOneDenial(tempPosi);
                                                cue = AudioManager.GetCue("denialShort");
                                                cue.Play();
                                            }
                                        }
                                        timeToDenialSpawn = timeToDenialSpawnInitial;
                                        timeToDenialSpawn2 = timeToDenialSpawnInitial2;
                                    }
                                }
                                else
                                {
                                    timeToDenialSpawn2 -= (float)gameTime.ElapsedGameTime.TotalSeconds;
                                    if (timeToDenialSpawn2 <= 0)
                                    {
                                        // Top band: brings denialInGame to 8, the pool size, using
                                        // each index 0–3 at most once. Four or fewer live adds
                                        // four, 5 adds three, 6 adds two and 7 adds one. tempPosi
                                        // is still 0 in this branch.
                                        if (inGameEnemiesCount < enemyCapNumber && denialInGame < 8)
                                        {
                                            if (denialInGame <= 4)
                                            {
                                                addOneDenial(0);
                                                addOneDenial(1);
                                                addOneDenial(2);
                                                addOneDenial(3);
                                            }
                                            else if (denialInGame == 5)
                                            {
                                                addOneDenial(0);
                                                addOneDenial(1);
                                                addOneDenial(2);
                                            }
                                            else if (denialInGame == 6)
                                            {
                                                addOneDenial(0);
                                                addOneDenial(2);
                                            }
                                            else if (denialInGame == 7)
                                            {
                                                addOneDenial(tempPosi);
                                            }
                                            else
                                            {
                                                timeToDenialSpawn = timeToDenialSpawnInitial;
                                                timeToDenialSpawn2 = timeToDenialSpawnInitial2;
                                                return;
                                            }
                                            cue = AudioManager.GetCue("denial");
                                            cue.Play();
                                        }
                                        timeToDenialSpawn = timeToDenialSpawnInitial;
                                        timeToDenialSpawn2 = timeToDenialSpawnInitial2;
                                    }
                                }
                            }
                        }
                    }
                }

                if (rageSpawnMode)
                {
                    // The first Rage arrives 5–9 seconds after the mode turns on, without a cap
                    // check.
                    if (timeToRageSpawnFirstBool)
                    {
                        timeToRageSpawnFirst -= (float)gameTime.ElapsedGameTime.TotalSeconds;
                        if (timeToRageSpawnFirst <= 0)
                        {
                            addOneRage();
                            cue = AudioManager.GetCue("rageShort");
                            cue.Play();
                            timeToRageSpawnFirstBool = false;
                        }
                    }
                    else
                    {
                        // Rage per expiry by multiplier: 25–34 gives one, 35–44 two, and 45 or
                        // more three; below 25 the timer pauses. The 45 s reload happens even when
                        // the cap blocked the spawn, and the pool of 5 limits live Rage
                        // regardless.
                        if (Game1.pc.multiplier >= 25)
                        {
                            if (Game1.pc.multiplier < 35)
                            {
                                timeToRageSpawn -= (float)gameTime.ElapsedGameTime.TotalSeconds;
                                if (timeToRageSpawn <= 0)
                                {
                                    if (inGameEnemiesCount < enemyCapNumber)
                                    {
                                        addOneRage();
                                        cue = AudioManager.GetCue("rageShort");
                                        cue.Play();
                                    }
                                    timeToRageSpawn = timeToRageSpawnInitial;
                                }
                            }
                            else if (Game1.pc.multiplier < 45)
                            {
                                timeToRageSpawn -= (float)gameTime.ElapsedGameTime.TotalSeconds;
                                if (timeToRageSpawn <= 0)
                                {
                                    if (inGameEnemiesCount < enemyCapNumber)
                                    {
                                        addOneRage();
                                        addOneRage();
                                        cue = AudioManager.GetCue("rage");
                                        cue.Play();
                                    }
                                    timeToRageSpawn = timeToRageSpawnInitial;
                                }
                            }
                            else
                            {
                                timeToRageSpawn -= (float)gameTime.ElapsedGameTime.TotalSeconds;
                                if (timeToRageSpawn <= 0)
                                {
                                    if (inGameEnemiesCount < enemyCapNumber)
                                    {
                                        addOneRage();
                                        addOneRage();
                                        addOneRage();
                                        cue = AudioManager.GetCue("rageShort");
                                        cue.Play();
                                    }
                                    timeToRageSpawn = timeToRageSpawnInitial;
                                }
                            }
                        }
                    }
                }

                // When emptySpawnMode is set, GameModeUpdate returns here. Continuous spawning,
                // all triggers, central selection and the enemy update and grid rebuild are all
                // skipped for that frame.
                if (emptySpawnMode)
                {
                    return;
                }

            }

            // Continuous pattern: one enemy per expiry of timeToContinuousSpawn.
            if (continuousSpawnMode)
            {
                timeToContinuousSpawn -= (float)gameTime.ElapsedGameTime.TotalSeconds;
                if (timeToContinuousSpawn <= 0)
                {
                    spawnEnemiesContinuous();
                    timeToContinuousSpawn = timeToContinuousSpawnInitial;
                }
            }

            // Triggers. Single, group and corner each count a start timer down. When it is below
            // zero and the multiplier is at least 1, the mode turns on and the timer reloads to 3,
            // 15 or 30 s. Because the triggers fire again on that period, they re-enable a mode
            // that spawnPatternRandom switched off.
            if (singleSpawnModeTrigger)
            {
                timeSingleSpawnStart -= (float)gameTime.ElapsedGameTime.TotalSeconds;
                if (timeSingleSpawnStart < 0 && Game1.pc.multiplier >= 1)
                {
                    timeSingleSpawnStart = 3.0f;
                    singleSpawnMode = true;
                }
            }

            if (groupSpawnModeTrigger)
            {
                timeGroupSpawnStart -= (float)gameTime.ElapsedGameTime.TotalSeconds;
                if (timeGroupSpawnStart < 0 && Game1.pc.multiplier >= 1)
                {
                    timeGroupSpawnStart = 15.0f;
                    groupSpawnMode = true;
                }
            }

            // The wave trigger only counts down while the multiplier is at least 2, then reloads
            // to 10 s.
            if (waveSpawnModeTrigger)
            {
                if (Game1.pc.multiplier >= 2)
                {
                    timeWaveSpawnStart -= (float)gameTime.ElapsedGameTime.TotalSeconds;
                    if (timeWaveSpawnStart < 0)
                    {
                        timeWaveSpawnStart = 10.0f;
                        waveSpawnMode = true;
                    }
                }
            }
            if (cornerSpawnModeTrigger)
            {
                timeCornerSpawnStart -= (float)gameTime.ElapsedGameTime.TotalSeconds;
                if (timeCornerSpawnStart < 0 && Game1.pc.multiplier >= 1)
                {
                    timeCornerSpawnStart = 30.0f;
                    cornerSpawnMode = true;
                    // Re-arms the corner announcement sound for the next burst.
                    if (!playCorner)
                    {
                        playCorner = true;
                    }
                }
            }
            // Sets circle mode on every frame once the multiplier reaches 3, in every mode. A
            // central switch that clears it therefore holds only until this block runs again.
            if (circleSpawnModeTrigger)
            {
                if (Game1.gametype == _GAMETYPE_.GAME_MODE_NORMAL)
                {
                    if (Game1.pc.multiplier >= 3)
                    {
                        circleSpawnMode = true;
                    }
                }
                else
                {
                    if (Game1.pc.multiplier >= 3)
                    {
                        circleSpawnMode = true;
                    }
                }
            }

            // This block only clears continuous mode, below 10 in normal or below 25 otherwise.
            // Within this class the mode is switched on only by spawnPatternRandom.
            if (continuousSpawnModeTrigger)
            {
                if (Game1.gametype == _GAMETYPE_.GAME_MODE_NORMAL)
                {
                    if (Game1.pc.multiplier < 10)
                    {
                        continuousSpawnMode = false;
                    }
                }
                else
                {
                    if (Game1.pc.multiplier < 25)
                    {
                        continuousSpawnMode = false;
                    }
                }
            }

            // Apathy mode turns on at multiplier 10 in middle and 8 in hard; nothing here turns it
            // off.
            if (apathySpawnModeTrigger)
            {
                if (Game1.pc.multiplier >= 10 && Game1.gametype == _GAMETYPE_.GAME_MODE_MIDDLE)
                {
                    apathySpawnMode = true;
                }
                else if (Game1.pc.multiplier >= 8 && Game1.gametype == _GAMETYPE_.GAME_MODE_HARD)
                {
                    apathySpawnMode = true;
                }
            }

            // Denial mode turns on from multiplier 20, and rage mode, next, from 30.
            if (denialSpawnModeTrigger)
            {
                if (Game1.pc.multiplier >= 20)
                {
                    denialSpawnMode = true;
                }
            }

            if (rageSpawnModeTrigger)
            {
                if (Game1.pc.multiplier >= preApathyNumber)
                {
                    rageSpawnMode = true;
                }
            }

            // Central mode turns on at 31 and stays on until the multiplier falls to 20 or below,
            // where the block below turns it off. The 21–25 and 26–30 bands therefore apply only
            // after the multiplier has reached 31 and come back down.
            if (Game1.pc.multiplier >= 31)
            {
                centralSpawnMode = true;
            }

            if (centralSpawnMode)
            {
                // The switch interval shortens as the multiplier rises: every 10 s for 21–25,
                // every 8 s for 26–30 and every 5 s above 30, using the initial values. Every
                // switch reloads all three timers.
                if (Game1.pc.multiplier >= 21 && Game1.pc.multiplier <= 25)
                {
                    timeToCentralSpawn -= (float)gameTime.ElapsedGameTime.TotalSeconds;
                    if (timeToCentralSpawn <= 0)
                    {
                        spawnPatternRandom();
                        timeToCentralSpawn = timeToCentralSpawnInitial;
                        timeToCentralSpawn2 = timeToCentralSpawnInitial2;
                        timeToCentralSpawn3 = timeToCentralSpawnInitial3;
                    }
                }
                else if (Game1.pc.multiplier >= 26 && Game1.pc.multiplier <= preApathyNumber)
                {
                    timeToCentralSpawn2 -= (float)gameTime.ElapsedGameTime.TotalSeconds;
                    if (timeToCentralSpawn2 <= 0)
                    {
                        spawnPatternRandom();
                        timeToCentralSpawn = timeToCentralSpawnInitial;
                        timeToCentralSpawn2 = timeToCentralSpawnInitial2;
                        timeToCentralSpawn3 = timeToCentralSpawnInitial3;
                    }
                }
                else if (Game1.pc.multiplier > preApathyNumber)
                {
                    timeToCentralSpawn3 -= (float)gameTime.ElapsedGameTime.TotalSeconds;
                    if (timeToCentralSpawn3 <= 0)
                    {
                        spawnPatternRandom();
                        timeToCentralSpawn = timeToCentralSpawnInitial;
                        timeToCentralSpawn2 = timeToCentralSpawnInitial2;
                        timeToCentralSpawn3 = timeToCentralSpawnInitial3;
                    }
                }
                else
                {
                    // At multiplier 20 or below, central mode switches off and its three timers
                    // reload, so the next activation at 31 starts fresh.
                    centralSpawnMode = false;
                    timeToCentralSpawn = timeToCentralSpawnInitial;
                    timeToCentralSpawn2 = timeToCentralSpawnInitial2;
                    timeToCentralSpawn3 = timeToCentralSpawnInitial3;
                }
            }


            // The same update, clear, remove-dead and re-file sequence as the tutorial branch of
            // Update.
            foreach (Enemy tempEnemy in enemyList)
            {
                tempEnemy.Update(gameTime);
            }
            Game1.qt.clearGrid();
            enemyList.RemoveAll(en => en.isDead == true);
            foreach (Enemy tempEnemy in enemyList)
            {
                tempEnemy.gridRow = Game1.qt.getGridRowFromPos(tempEnemy.position.Z);
                tempEnemy.gridCol = Game1.qt.getGridColFromPos(tempEnemy.position.X);
                Game1.qt.grid[tempEnemy.gridRow, tempEnemy.gridCol].Add(tempEnemy);
            }
        }

        /// <summary>
        /// Spawns only Anger, on a repeating countdown whose length depends on the stage; stages
        /// not listed spawn nothing. Example with timeToSingleSpawnInitial 6: stages 1–6, 8 and 10
        /// add one every 3 s, stages 7 and 11–16 add five every 1.5 s, and stage 9 adds thirty
        /// every 4.5 s.
        /// </summary>
        public void TutorialModeEnemySpawning(GameTime gameTime)
        {
            switch (Game1.gametype)
            {
                case _GAMETYPE_.TUTORIAL_MODE_1:
                case _GAMETYPE_.TUTORIAL_MODE_2:
                case _GAMETYPE_.TUTORIAL_MODE_3:
                case _GAMETYPE_.TUTORIAL_MODE_4:
                case _GAMETYPE_.TUTORIAL_MODE_5:
                case _GAMETYPE_.TUTORIAL_MODE_6:
                case _GAMETYPE_.TUTORIAL_MODE_8:
                case _GAMETYPE_.TUTORIAL_MODE_10:
                    tutorialModeEnemySpawnTime -= (float)gameTime.ElapsedGameTime.TotalSeconds;
                    if (tutorialModeEnemySpawnTime <= 0)
                    {
                        cue = AudioManager.GetCue("angerShort");
                        cue.Play();
                        addOneAnger();

                        tutorialModeEnemySpawnTime = timeToSingleSpawnInitial / 2;
                    }
                    break;
                case _GAMETYPE_.TUTORIAL_MODE_7:
                case _GAMETYPE_.TUTORIAL_MODE_11:
                case _GAMETYPE_.TUTORIAL_MODE_12:
                case _GAMETYPE_.TUTORIAL_MODE_13:
                case _GAMETYPE_.TUTORIAL_MODE_14:
                case _GAMETYPE_.TUTORIAL_MODE_15:
                case _GAMETYPE_.TUTORIAL_MODE_16:
                    tutorialModeEnemySpawnTime -= (float)gameTime.ElapsedGameTime.TotalSeconds;
                    if (tutorialModeEnemySpawnTime <= 0)
                    {
                        cue = AudioManager.GetCue("anger");
                        cue.Play();
                        for (int i = 0; i < 5; i++)
                        {
                            addOneAnger();
                        }

                        tutorialModeEnemySpawnTime = timeToSingleSpawnInitial / 4;
                    }
                    break;
                case _GAMETYPE_.TUTORIAL_MODE_9:
                    tutorialModeEnemySpawnTime -= (float)gameTime.ElapsedGameTime.TotalSeconds;
                    if (tutorialModeEnemySpawnTime <= 0)
                    {
                        cue = AudioManager.GetCue("anger");
                        cue.Play();
                        // preApathyNumber is used here as the count 30. The Anger pool of 100,
                        // checked through angerInGame, still limits how many appear.
                        for (int i = 0; i < preApathyNumber; i++)
                        {
                            addOneAnger();
                        }

                        tutorialModeEnemySpawnTime = timeToSingleSpawnInitial / 2 * 1.5f;
                    }
                    break;
            }
        }

        /// <summary>
        /// Spawns numEnemies of one kind at their default positions, with one group sound. Doubt
        /// and Despair counts are first clamped to their group maxima. There is no enemyCapNumber
        /// check; only each kind's pool limits the adds. Kinds without a case here play no sound
        /// and add nothing.
        /// </summary>
        public void spawnEnemiesRandom(int numEnemies, int typeEnemy)
        {
            switch ((ENEMY_GROUP)typeEnemy)
            {
                case ENEMY_GROUP.DOUBT:
                    if (numEnemies >= maxDoubtInGroupSet)
                    {
                        numEnemies = maxDoubtInGroupSet;
                    }
                    break;
                case ENEMY_GROUP.DESPAIR:
                    if (numEnemies >= maxDespairInGroupSet)
                    {
                        numEnemies = maxDespairInGroupSet;
                    }
                    break;
            }

            switch ((ENEMY_GROUP)typeEnemy)
            {
                case ENEMY_GROUP.AMBIVALENCE:
                    cue = AudioManager.GetCue("ambivalence");
                    cue.Play();
                    break;
                //anger
                case ENEMY_GROUP.ANGER:
                    cue = AudioManager.GetCue("anger");
                    cue.Play();
                    break;
                //fear
                case ENEMY_GROUP.FEAR:
                    cue = AudioManager.GetCue("fear");
                    cue.Play();
                    break;
                //anxiety
                case ENEMY_GROUP.ANXIETY:
                    cue = AudioManager.GetCue("anxiety");
                    cue.Play();
                    break;
                //doubt
                case ENEMY_GROUP.DOUBT:
                    cue = AudioManager.GetCue("doubt");
                    cue.Play();
                    break;
                //despair
                case ENEMY_GROUP.DESPAIR:
                    cue = AudioManager.GetCue("despair");
                    cue.Play();
                    break;
            }

            for (int enemies = 0; enemies < numEnemies; enemies++)
            {
                switch ((ENEMY_GROUP)typeEnemy)
                {
                    //Ambivalence
                    case ENEMY_GROUP.AMBIVALENCE:
                        addOneAmbivalence();
                        break;
                    //anger
                    case ENEMY_GROUP.ANGER:
                        addOneAnger();
                        break;
                    //fear
                    case ENEMY_GROUP.FEAR:
                        addOneFear();
                        break;
                    //anxiety
                    case ENEMY_GROUP.ANXIETY:                        
                        addOneAnxiety(); 
                        break;
                    //doubt
                    case ENEMY_GROUP.DOUBT:
                        addOneDoubt();
                        break;
                    //despair
                    case ENEMY_GROUP.DESPAIR:
                        addOneDespair();
                        break;
                }
            }
        }

        /// <summary>
        /// Adds a random number of enemies, from 0 to maxInSingleSet via Random.Next(max + 1). Each
        /// enemy's kind is drawn independently and plays its own short sound. The drawable part of
        /// singleSpawnGroup grows with the multiplier.
        /// </summary>
        public void spawnEnemiesSingle()
        {
            int tempChooseAmountEnemy = Game1.random.Next(maxInSingleSet + 1);
            int tempChooseTypeEnemy = singleSpawnGroup.Length;
            int maxNumEnemies = tempChooseAmountEnemy;
            // The first single spawn after the flag is set is a full set of Anger only.
            if (veryFirstSpawnAnger == true)
            {
                maxNumEnemies = maxInSingleSet; // right at start only anger enemies
            }
            for (int enemies = 0; enemies < maxNumEnemies; enemies++)
            {
                // Window of singleSpawnGroup to draw from. Normal: the whole list. Middle: 3 up to
                // multiplier 3, 4 for 4–14, 5 for 15–17, 6 above. Hard and others: 3 up to 3, 4
                // for 4–12, 5 for 13–16, 6 above. With the middle/hard list this unlocks Fear,
                // then Doubt, then Despair.
                if (Game1.gametype == _GAMETYPE_.GAME_MODE_NORMAL)
                {
                    tempChooseTypeEnemy = singleSpawnGroup.Length;
                }
                else if (Game1.gametype == _GAMETYPE_.GAME_MODE_MIDDLE)
                {
                    if (Game1.pc.multiplier <= 3)
                    {
                        tempChooseTypeEnemy = 3;
                    }
                    else if (Game1.pc.multiplier <= 14 && Game1.pc.multiplier > 3)
                    {
                        tempChooseTypeEnemy = 4;
                    }
                    else if (Game1.pc.multiplier <= 17 && Game1.pc.multiplier > 14)
                    {
                        tempChooseTypeEnemy = 5;
                    }
                    else
                    {
                        tempChooseTypeEnemy = 6;
                    }
                }
                else
                {
                    if (Game1.pc.multiplier <= 3)
                    {
                        tempChooseTypeEnemy = 3;
                    }
                    else if (Game1.pc.multiplier <= preDespairNumber && Game1.pc.multiplier > 3)
                    {
                        tempChooseTypeEnemy = 4;
                    }
                    else if (Game1.pc.multiplier <= 16 && Game1.pc.multiplier > preDespairNumber)
                    {
                        tempChooseTypeEnemy = 5;
                    }
                    else
                    {
                        tempChooseTypeEnemy = 6;
                    }
                }

                // Draws uniformly from the first tempChooseTypeEnemy entries; the Anger override
                // that follows ignores the draw but still consumes a random number.
                ENEMY_GROUP typeEnemy = singleSpawnGroup[Game1.random.Next(tempChooseTypeEnemy)];
                if (veryFirstSpawnAnger == true)
                {
                    typeEnemy = ENEMY_GROUP.ANGER; // Right at start
                }
                switch (typeEnemy)
                {
                    //Ambivalence
                    case ENEMY_GROUP.AMBIVALENCE:
                        cue = AudioManager.GetCue("ambivalenceShort");
                        cue.Play();
                        break;
                    //anger
                    case ENEMY_GROUP.ANGER:
                        cue = AudioManager.GetCue("angerShort");
                        cue.Play();
                        break;
                    //fear
                    case ENEMY_GROUP.FEAR:
                        cue = AudioManager.GetCue("fearShort");
                        cue.Play();                                      
                        break;
                    //anxiety
                    case ENEMY_GROUP.ANXIETY:
                        cue = AudioManager.GetCue("anxietyShort");
                        cue.Play(); 
                        break;
                    //doubt
                    case ENEMY_GROUP.DOUBT:
                        cue = AudioManager.GetCue("doubtShort");
                        cue.Play();                                      
                        break;
                    //despair
                    case ENEMY_GROUP.DESPAIR:
                        cue = AudioManager.GetCue("despairShort");
                        cue.Play(); 
                        break;
                }
                // The sound for this enemy has already played by the time the cap stops the loop.
                if (inGameEnemiesCount >= enemyCapNumber)
                {
                    break;
                }
                else
                {
                    switch (typeEnemy)
                    {
                        //ambivalence
                        case ENEMY_GROUP.AMBIVALENCE:
                            addOneAmbivalence();
                            break;
                        //anger
                        case ENEMY_GROUP.ANGER:
                            addOneAnger();
                            break;
                        //fear
                        case ENEMY_GROUP.FEAR:
                            addOneFear();
                            break;
                        //anxiety
                        case ENEMY_GROUP.ANXIETY:
                            addOneAnxiety(); ;
                            break;
                        //doubt
                        case ENEMY_GROUP.DOUBT:
                            addOneDoubt();
                            break;
                        //despair
                        case ENEMY_GROUP.DESPAIR:
                            addOneDespair();
                            break;
                    }
                }
            }
            // Cleared after the first set, so the Anger-only rule applies once per initialize()
            // that sets it.
            if (veryFirstSpawnAnger == true)
            {
                veryFirstSpawnAnger = false;
            }
        }

        /// <summary>
        /// Adds a batch of one kind, sized from the multiplier and then adjusted per kind, with one
        /// group sound. Each add checks the cap and the loop stops once the cap is reached.
        /// </summary>
        public void spawnEnemiesGroup()
        {
            // Starts from the multiplier clamped to [minInGroupSet, maxInGroupSet]; the per-kind
            // rules below may replace this value.
            int tempChooseAmountEnemy = Game1.pc.multiplier;
            if (tempChooseAmountEnemy < minInGroupSet)
            {
                tempChooseAmountEnemy = minInGroupSet;
            }
            if (tempChooseAmountEnemy > maxInGroupSet)
            {
                tempChooseAmountEnemy = maxInGroupSet;
            }
            // Window of groupSpawnGroup. Normal: Anger alone below 4, then Anxiety as well from 4.
            // Middle: 1 up to 2, 2 for 3–5, 3 for 6–15, 4 for 16–19, 5 from 20. Hard and others:
            // the same, except 3 for 6–13 and 4 for 14–16.
            int tempChooseTypeEnemy = groupSpawnGroup.Length;
            if (Game1.gametype == _GAMETYPE_.GAME_MODE_NORMAL)
            {
                if (Game1.pc.multiplier < 4)
                {
                    tempChooseTypeEnemy = 1;
                }
                else
                {
                    tempChooseTypeEnemy = 2;
                }
            }
            else if (Game1.gametype == _GAMETYPE_.GAME_MODE_MIDDLE)
            {
                if (Game1.pc.multiplier <= 2)
                {
                    tempChooseTypeEnemy = 1;
                }
                else if (Game1.pc.multiplier <= 5 && Game1.pc.multiplier > 2)
                {
                    tempChooseTypeEnemy = 2;
                }
                else if (Game1.pc.multiplier <= 15 && Game1.pc.multiplier > 5)
                {
                    tempChooseTypeEnemy = 3;
                }
                else if (Game1.pc.multiplier < 20 && Game1.pc.multiplier > 15)
                {
                    tempChooseTypeEnemy = 4;
                }
                else
                {
                    tempChooseTypeEnemy = 5;
                }
            }
            else
            {
                if (Game1.pc.multiplier <= 2)
                {
                    tempChooseTypeEnemy = 1;
                }
                else if (Game1.pc.multiplier <= 5 && Game1.pc.multiplier > 2)
                {
                    tempChooseTypeEnemy = 2;
                }
                else if (Game1.pc.multiplier <= 13 && Game1.pc.multiplier > 5)
                {
                    tempChooseTypeEnemy = 3;
                }
                else if (Game1.pc.multiplier <= 16 && Game1.pc.multiplier > 13)
                {
                    tempChooseTypeEnemy = 4;
                }
                else
                {
                    tempChooseTypeEnemy = 5;
                }
            }
            // The kind is drawn uniformly from the first tempChooseTypeEnemy entries;
            // Random.Next(n) returns 0 to n-1.
            int typeEnemy = (int)groupSpawnGroup[Game1.random.Next(tempChooseTypeEnemy)];
            if (Game1.gametype == _GAMETYPE_.GAME_MODE_NORMAL)
            {
                // Normal: Anxiety is capped at 15, and Anger ignores the clamp and uses twice the
                // multiplier, so 12 gives 24.
                if (typeEnemy == (int)ENEMY_GROUP.ANXIETY && tempChooseAmountEnemy >= 15)
                {
                    tempChooseAmountEnemy = 15; //cap anxiety only
                }
                else if (typeEnemy == (int)ENEMY_GROUP.ANGER)
                {
                    tempChooseAmountEnemy = Game1.pc.multiplier * 2; //cap anger only
                }
            }
            else if (Game1.gametype == _GAMETYPE_.GAME_MODE_MIDDLE)
            {
                // Middle Anxiety: a count of 20 or more becomes 15 at multiplier 20 or below, and
                // 20 above it.
                if (typeEnemy == (int)ENEMY_GROUP.ANXIETY)
                {
                    if (tempChooseAmountEnemy >= 20)
                    {
                        if (Game1.pc.multiplier <= 20)
                        {
                            tempChooseAmountEnemy = 15; //cap anxiety only
                        }
                        else
                        {
                            tempChooseAmountEnemy = 20; //cap anxiety only
                        }
                    }
                }
                else if (typeEnemy == (int)ENEMY_GROUP.FEAR)
                {
                    // No Fear group is added while more than 125 Fear are live (the pool holds
                    // 130).
                    if (fearInGame > 125)
                    {
                        tempChooseAmountEnemy = 0;
                    }
                }
                else if (typeEnemy == (int)ENEMY_GROUP.ANGER)
                {
                    tempChooseAmountEnemy = Game1.pc.multiplier * 2; //cap anger only
                }
                else if (typeEnemy == (int)ENEMY_GROUP.DOUBT)
                {
                    if (Game1.gametype == _GAMETYPE_.GAME_MODE_MIDDLE && Game1.pc.multiplier < 20)
                    {
                        tempChooseAmountEnemy = tempChooseAmountEnemy / 2;
                    }
                }
                else if (typeEnemy == (int)ENEMY_GROUP.DESPAIR)
                {
                    // Middle Despair: four per group, trimmed so that no more than 8 are live; for
                    // example, 6 live gives 2. With more than 8 live it adds none here and calls
                    // spawnEnemiesGroup again to roll a fresh batch. That roll can pick Despair
                    // again and recurse.
                    tempChooseAmountEnemy = 4;
                    if (despairInGame > 8)
                    {
                        tempChooseAmountEnemy = 0;
                        spawnEnemiesGroup();
                    }
                    else if (despairInGame + tempChooseAmountEnemy > 8)
                    {
                        tempChooseAmountEnemy = 8 - despairInGame;
                    }
                }
            }
            else
            {
                if (typeEnemy == (int)ENEMY_GROUP.ANXIETY)
                {
                    if (tempChooseAmountEnemy >= 20)
                    {
                        if (Game1.pc.multiplier <= 20)
                        {
                            tempChooseAmountEnemy = 15; //cap anxiety only
                        }
                        else
                        {
                            tempChooseAmountEnemy = 20; //cap anxiety only
                        }
                    }
                }
                else if (typeEnemy == (int)ENEMY_GROUP.FEAR)
                {
                    if (fearInGame > 125)
                    {
                        tempChooseAmountEnemy = 0;
                    }
                }
                else if (typeEnemy == (int)ENEMY_GROUP.ANGER)
                {
                    // Hard Anger: twice the multiplier, capped at 50 (preAnxietyNumber used as a
                    // number).
                    tempChooseAmountEnemy = Game1.pc.multiplier * 2; //cap anger only
                    if (tempChooseAmountEnemy >= preAnxietyNumber)
                    {
                        tempChooseAmountEnemy = preAnxietyNumber;
                    }
                }
                else if (typeEnemy == (int)ENEMY_GROUP.DOUBT)
                {
                    if (Game1.gametype == _GAMETYPE_.GAME_MODE_MIDDLE && Game1.pc.multiplier < 20)
                    {
                        tempChooseAmountEnemy = tempChooseAmountEnemy / 2;
                    }
                }
                else if (typeEnemy == (int)ENEMY_GROUP.DESPAIR)
                {
                    // Hard Despair: a third of the clamped count, using integer division, trimmed
                    // so live Despair stay at or below 12. Example: a count of 20 gives 6, which
                    // becomes 3 when 9 are already live.
                    tempChooseAmountEnemy = tempChooseAmountEnemy / 3;
                    if (despairInGame > preDespairNumber)
                    {
                        tempChooseAmountEnemy = 0;
                    }
                    else if (despairInGame + tempChooseAmountEnemy > preDespairNumber)
                    {
                        tempChooseAmountEnemy = preDespairNumber - despairInGame;
                    }
                }
            }
            // One sound per batch, played before the loop even when the adjusted count is 0.
            switch ((ENEMY_GROUP)typeEnemy)
            {
                //anger
                case ENEMY_GROUP.ANGER:
                    cue = AudioManager.GetCue("anger");
                    cue.Play();
                    break;
                //fear
                case ENEMY_GROUP.FEAR:
                    cue = AudioManager.GetCue("fear");
                    cue.Play();                                      
                    break;
                //anxiety
                case ENEMY_GROUP.ANXIETY:
                    cue = AudioManager.GetCue("anxiety");
                    cue.Play(); 
                    break;
                //doubt
                case ENEMY_GROUP.DOUBT:
                    cue = AudioManager.GetCue("doubt");
                    cue.Play();                                      
                    break;
                //despair
                case ENEMY_GROUP.DESPAIR:
                    cue = AudioManager.GetCue("despair");
                    cue.Play(); 
                    break;
            }
            // The cap is checked before every add, so a batch stops part way once the total
            // reaches enemyCapNumber.
            for (int enemies = 0; enemies < tempChooseAmountEnemy; enemies++)
            {
                if (inGameEnemiesCount >= enemyCapNumber)
                {
                    break;
                }
                else
                {
                    switch ((ENEMY_GROUP)typeEnemy)
                    {
                        //anger
                        case ENEMY_GROUP.ANGER:
                            addOneAnger();
                            break;
                        //fear
                        case ENEMY_GROUP.FEAR:
                            addOneFear();
                            break;
                        //anxiety
                        case ENEMY_GROUP.ANXIETY:
                            addOneAnxiety();
                            break;
                        //doubt
                        case ENEMY_GROUP.DOUBT:
                            addOneDoubt();
                            break;
                        //despair
                        case ENEMY_GROUP.DESPAIR:
                            addOneDespair();
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Adds a single enemy of a random kind from continuousSpawnGroup, checking the cap first.
        /// The kind is drawn before the check, so the random sequence advances even when nothing
        /// spawns.
        /// </summary>
        public void spawnEnemiesContinuous()
        {
            int tempChooseTypeEnemy = continuousSpawnGroup.Length;
            ENEMY_GROUP typeEnemy = continuousSpawnGroup[Game1.random.Next(tempChooseTypeEnemy)];
            if (inGameEnemiesCount >= enemyCapNumber)
            {
                return;
            }
            switch (typeEnemy)
            {
                //anger
                case ENEMY_GROUP.ANGER:
                    addOneAnger();
                    cue = AudioManager.GetCue("angerShort");
                    cue.Play(); 
                    break;
                //fear
                case ENEMY_GROUP.FEAR:
                    addOneFear();
                    cue = AudioManager.GetCue("fearShort");
                    cue.Play();
                    break;
                //ambivalence
                case ENEMY_GROUP.AMBIVALENCE:
                    addOneAmbivalence();
                    cue = AudioManager.GetCue("ambivalenceShort");
                    cue.Play(); 
                    break;
                //anxiety
                case ENEMY_GROUP.ANXIETY:
                    addOneAnxiety();
                    cue = AudioManager.GetCue("anxietyShort");
                    cue.Play(); 
                    break;
                //doubt
                case ENEMY_GROUP.DOUBT:
                    addOneDoubt();
                    cue = AudioManager.GetCue("doubtShort");
                    cue.Play();
                    break;
                //despair
                case ENEMY_GROUP.DESPAIR:
                    addOneDespair();
                    cue = AudioManager.GetCue("despairShort");
                    cue.Play();
                    break;
                //Apathy
                case ENEMY_GROUP.APATHY:
                    addOneApathy();
                    cue = AudioManager.GetCue("apathyShort");
                    cue.Play();
                    break;
            }
        }

        /// <summary>
        /// Switches the six general patterns off and one randomly chosen pattern on. Apathy, Denial
        /// and Rage modes are left as they are, and the triggers in GameModeUpdate can switch other
        /// patterns back on later.
        /// </summary>
        public void spawnPatternRandom()
        {
            int tempChooseTypeEnemy = centralSpawnGroup.Length;
            SPAWN_PATTERN typeEnemy = centralSpawnGroup[Game1.random.Next(tempChooseTypeEnemy)];
            singleSpawnMode = false;
            groupSpawnMode = false;
            waveSpawnMode = false;
            cornerSpawnMode = false;
            circleSpawnMode = false;
            continuousSpawnMode = false;

            switch (typeEnemy)
            {
                //single
                case SPAWN_PATTERN.SINGLE:
                    singleSpawnMode = true;
                    break;
                //group
                case SPAWN_PATTERN.GROUP:
                    groupSpawnMode = true;
                    break;
                //wave
                case SPAWN_PATTERN.WAVE:
                    waveSpawnMode = true;
                    break;
                //corner
                case SPAWN_PATTERN.CORNER:
                    cornerSpawnMode = true;
                    break;
                //circle
                case SPAWN_PATTERN.CIRCLE:
                    circleSpawnMode = true;
                    break;
                //continuous
                case SPAWN_PATTERN.CONTINUOUS:
                    continuousSpawnMode = true;
                    break;                    
            }
        }

        /// <summary>
        /// Spawns Apathy sized by multiplier band. In [limit, limit4] it adds one at its default
        /// position with a short sound. In (limit4, limit5] it adds four, in (limit5, limit6] six,
        /// and otherwise eight; these larger sets are laid out as a GROUP or a CIRCLE chosen at
        /// random.
        /// </summary>
        public void spawnApathy()
        {
            int temp = 1;
            int specialCircle = -1;
            if (Game1.pc.multiplier >= apathySpawnMulLimit && Game1.pc.multiplier <= apathySpawnMulLimit4)
            {
                temp = 1;
            }
            else if(Game1.pc.multiplier > apathySpawnMulLimit4 && Game1.pc.multiplier <= apathySpawnMulLimit5)
            {
                temp = 4;
                specialCircle = (int)circleGroupGroup[Game1.random.Next(circleGroupGroup.Length)];
            }
            else if (Game1.pc.multiplier > apathySpawnMulLimit5 && Game1.pc.multiplier <= apathySpawnMulLimit6)
            {
                temp = 6;
                specialCircle = (int)circleGroupGroup[Game1.random.Next(circleGroupGroup.Length)];
            }
            else
            {
                temp = 8;
                specialCircle = (int)circleGroupGroup[Game1.random.Next(circleGroupGroup.Length)];
            }

            // At 10 or more live Apathy the amount is set to zero, which skips every spawn branch
            // below.
            if (Game1.enemyMgr.apathyInGame >= 10)
            {
                temp = 0;
            }
            int tempChooseAmountEnemy = temp;
            // The amount is settled before the cap test, but at the cap nothing spawns and no
            // sound plays.
            if (inGameEnemiesCount >= enemyCapNumber)
            {
                return;
            }
            if (specialCircle == -1 && tempChooseAmountEnemy > 0)
            {
                addOneApathy();
                cue = AudioManager.GetCue("apathyShort");
                cue.Play();
            }
            else if (specialCircle == (int)SPAWN_PATTERN.GROUP && tempChooseAmountEnemy > 0)
            {
                cue = AudioManager.GetCue("apathy");
                cue.Play();

                for (int enemies = 0; enemies < tempChooseAmountEnemy; enemies++)
                {
                    addOneApathy();
                }
            }
            else if (specialCircle == (int)SPAWN_PATTERN.CIRCLE && tempChooseAmountEnemy > 0)
            {
                cue = AudioManager.GetCue("apathy");
                cue.Play();

                // The circle layout uses the inner ring of circleStartPos as absolute (x, z)
                // positions around the world origin, not around the player. A set of 4 takes the
                // axis points 0, 2, 4 and 6; a set of 6 skips entries 2 and 5; a set of 8 takes
                // all of them.
                switch (tempChooseAmountEnemy)
                {
                    case 4:
                        addOneApathy(circleStartPos[0]);
                        addOneApathy(circleStartPos[2]);
                        addOneApathy(circleStartPos[4]);
                        addOneApathy(circleStartPos[6]);
                        break;
                    case 6:
                        addOneApathy(circleStartPos[0]);
                        addOneApathy(circleStartPos[1]);
                        addOneApathy(circleStartPos[3]);
                        addOneApathy(circleStartPos[4]);
                        addOneApathy(circleStartPos[6]);
                        addOneApathy(circleStartPos[7]);
                        break;
                    case 8:
                        addOneApathy(circleStartPos[0]);
                        addOneApathy(circleStartPos[1]);
                        addOneApathy(circleStartPos[2]);
                        addOneApathy(circleStartPos[3]);
                        addOneApathy(circleStartPos[4]);
                        addOneApathy(circleStartPos[5]);
                        addOneApathy(circleStartPos[6]);
                        addOneApathy(circleStartPos[7]);
                        break;
                }

            }
        }


        public void spawnEmptiness()
        {
        }

        /// <summary>
        /// Builds each of the 24 circleDynamicPos entries as the player's (x, z) plus the matching
        /// circleStartPos offset, clamped into Level.min and Level.max. Level's Y bounds are
        /// applied to the z coordinate. Example: player x 8000 plus offset 3500 gives 11500, which
        /// is clamped to Level.max.X when that is smaller.
        /// </summary>
        public void spawnCirclePos()
        {
            Vector2 tempPosition;
            for (int i = 0; i < 24; i++)
            {
                tempPosition = new Vector2(Game1.pc.position.X, Game1.pc.position.Z);
                tempPosition.X += circleStartPos[i].X;
                circleDynamicPos[i].X = tempPosition.X;
                // X and z are clamped separately, so a position beyond a corner of the level lands
                // on that corner, and rings near an edge flatten against it.
                if (circleDynamicPos[i].X <= Level.min.X)
                {
                    circleDynamicPos[i].X = Level.min.X;
                }
                if (circleDynamicPos[i].X >= Level.max.X)
                {
                    circleDynamicPos[i].X = Level.max.X;
                }
                tempPosition.Y += circleStartPos[i].Y;
                circleDynamicPos[i].Y = tempPosition.Y;
                if (circleDynamicPos[i].Y <= Level.min.Y)
                {
                    circleDynamicPos[i].Y = Level.min.Y;
                }
                if (circleDynamicPos[i].Y >= Level.max.Y)
                {
                    circleDynamicPos[i].Y = Level.max.Y;
                }
            }
        }
    }
}
