using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;
using SkinnedModel;

namespace Avalon {
    /// <summary>
    /// Selects the current companion knight and is also the index into knights,
    /// knightMeshNameDefense and knightMeshNameAttack, so the values must stay within 0 to
    /// NUM_KNIGHT − 1. LoadContent pairs index 0 with the Kay mesh paths, 1 (FLAME) with the
    /// Guenivere paths, 2 (TURRET) with the Lancelot paths and 3 (TELEPORT) with the Merlin paths.
    /// </summary>
    public enum KNIGHT {
        DEFENCE = 0,
        /// <summary>
        /// KAY has the same value 0 as DEFENCE, so a switch over KNIGHT can use only one of the two
        /// names as a case label.
        /// </summary>
        KAY = DEFENCE,
        FLAME = 1,
        TURRET = 2,
        TELEPORT = 3,
    };
    /// <summary>
    /// Members that are used here but not declared, such as position, orientAngle, scale,
    /// scAndTrans, mesh, isAnimatedMesh and animationPlayer, come from GameObjectBase because the
    /// class is not partial. Several methods read and write Game1.pc instead of this, so those
    /// steps act on this object only when it is the instance stored there.
    /// </summary>
    public class PlayerChar : GameObjectBase {
        /// <summary>
        /// Input snapshots for edge detection. A handler acts on a button or key when the previous
        /// snapshot has it down and the current one has it up, so most actions fire on release.
        /// Update fills the curr fields first and copies them into prev only after input handling,
        /// so each comparison spans exactly one frame.
        /// </summary>
        public KeyboardState prevKBS;
        public KeyboardState currKBS;
        public GamePadState prevGPS;
        public GamePadState currGPS;
        /// <summary>
        /// Cell of the Game1.qt grid that holds the player. The row comes from position.Z and the
        /// column from position.X. Both are set in initialise and recomputed every normal Update
        /// before the neighbour search indexes grid[row, col] with them.
        /// </summary>
        public int gridRow;
        public int gridCol;
        /// <summary>
        /// Distance in world units between the player and a knight in defence mode. FRONT points
        /// along −Z, which is where pushing either stick up moves things, because the input code
        /// subtracts stick Y from Z. BACK, LEFT and RIGHT are the other three offsets of the same
        /// length.
        /// </summary>
        public static float __OFF = 500.0f;
        public static Vector3 FRONT = new Vector3(0, 0, -__OFF);
        public static Vector3 BACK = new Vector3(0, 0, __OFF);
        public static Vector3 LEFT = new Vector3(-__OFF, 0, 0);
        public static Vector3 RIGHT = new Vector3(__OFF, 0, 0);
        /// <summary>
        /// Offset from the player to the knights, shared by every PlayerChar because it is static.
        /// Mode changes snap it to one of the four 500-unit offsets, and defence-mode right-stick
        /// input recomputes it from the current knight's position. The no-input branch of
        /// HandleGamePadInput keeps the knights at position + knightPos.
        /// RandomPointOnCircleAroundKnight, fWhip.initTrail and the FlameWave constructor also read
        /// it.
        /// </summary>
        public static Vector3 knightPos = FRONT;
        /// <summary>
        /// Scratch lists that one normal Update fills from the player's grid cell and its
        /// neighbours, scans for contacts and then clears before it returns. Keeping them as fields
        /// avoids allocating new lists each frame.
        /// </summary>
        public System.Collections.Generic.List<Enemy> neighbourEnList;
        public System.Collections.Generic.List<GameResource> neighbourGResourceList;
        /// <summary>
        /// Cue handles are kept so a later frame can test or stop the same sound. lifeCue plays the
        /// low-health warning and chargeCue the sword charge. crystalsCue stops a new pickup sound
        /// from starting while one is still playing, and cue holds the most recent one-shot.
        /// </summary>
        public Cue chargeCue, lifeCue, crystalsCue, cue, timeCue;
        /// <summary>
        /// Every particle system below follows one life cycle. initialise creates it only while the
        /// field is null and enables drawing, and LoadContent adds it to Game.Components once. Draw
        /// hands it a camera each frame, either world space or a frame tied to the player or to
        /// knights[0], and Update or the input handlers add the particles. startDrawingAllParticles
        /// and stopDrawingAllParticles switch all of them at once.
        /// </summary>
        public ParticleSystem chargedAttackEffectFire;
        public ParticleSystem chargedAttackEffectSmoke;
        public ParticleSystem collectCrystalParticles;
        public ParticleSystem collectHeartParticles;
        public ParticleSystem arthurRunningMotionTrailKay;
        public ParticleSystem arthurRunningMotionTrailLancelot;
        public ParticleSystem arthurRunningMotionTrailGuinevere;
        public ParticleSystem arthurRunningMotionTrailMerlin;
        public ParticleSystem swordChargedAttackReleaseParticles;
        public ParticleSystem kayAttackModeMotionTrail;
        public ParticleSystem ArthurPositionShowingParticles;
        public ParticleSystem kayDefenseModeRingParticles;
        public ParticleSystem kayModeSwitchingParticles;
        public ParticleSystem kaySpecialActivateParticles;
        public ParticleSystem kayAttackSpecialActivateShockwaveParticle;
        public ParticleSystem kayDefenseToAttackRingBreakParticle;
        public ParticleSystem kayAttackToDefenseRingFormParticle;
        public ParticleSystem kayReflectBulletEffectParticles;
        public ParticleSystem kayAttackEyeMotionTrail;
        public ParticleSystem swordSwingTrailParticle;
        public ParticleSystem lancelotAttackModeMotionTrail;
        public ParticleSystem lancelotDefenseSpecialParticles;
        public ParticleSystem lancelotDefenseModeRingParticles;
        public ParticleSystem lancelotDefenseToAttackRingBreakParticle;
        public ParticleSystem lancelotAttackToDefenseRingFormParticle;
        public ParticleSystem lancelotOnArthurAttackModeSpecialParticle;
        public ParticleSystem lancelotOnLancelotAttackModeSpecialParticle;
        public ParticleSystem lancelotAttackSpecActivateParticle;
        public ParticleSystem guinevereAttackModeMotionTrail;
        public ParticleSystem guinevereDefenseModeRingParticles;
        public ParticleSystem guinevereDefenseToAttackRingBreakParticle;
        public ParticleSystem guinevereAttackToDefenseRingFormParticle;
        public ParticleSystem guinevereAttackModeSpecialParticle;
        public ParticleSystem guinevereDefenceModeNozzleParticles;
        public ParticleSystem merlinAttackModeMotionTrail;
        public ParticleSystem merlinDefenseModeRingParticles;
        public ParticleSystem merlinDefenseToAttackRingBreakParticle;
        public ParticleSystem merlinAttackToDefenseRingFormParticle;
        /// <summary>
        /// Per-frame step sizes that are not scaled by elapsed time. Keyboard movement and
        /// attack-mode knight movement use transAmt (90). The gamepad multiplies the left stick,
        /// whose length is at most about 1, by transAmtArthurDef (60) in defence mode or
        /// transAmtArthurAtt (90) in attack mode. A full push up in defence mode therefore moves
        /// the player 60 units toward −Z per frame.
        /// </summary>
        public float transAmt = 90.0f;
        public float transAmtArthurDef = 60.0f;
        public float transAmtArthurAtt = 90.0f;
        /// <summary>
        /// Dead zone on stick length. A stick shorter than 0.05 counts as centred and is zeroed, so
        /// a slightly off-centre stick neither moves nor turns anything.
        /// </summary>
        public float analogStickTolerance = 0.05f;
        public const float whiteFlashDuration = 0.1f;
        public bool lowOnHealth;
        public float arthurRotationAttInit = 0.3f;
        public bool isLeftTriggerEnabled = true;
        public bool isRightTriggerEnabled = true;
        public bool isLeftShoulderButtonEnabled = true;
        public bool isRightShoulderButtonEnabled = true;
        public bool isAButtonEnabled = true;
        public bool isBButtonEnabled = true;
        public bool isXButtonEnabled = true;
        public bool isYButtonEnabled = true;
        /// <summary>
        /// Seconds to wait before a hidden defence-mode ring particle system is shown again. Update
        /// counts it down only in defence mode while a ring system has toDraw false. When it runs
        /// out, Update resets it to 0.6 and enables that ring.
        /// </summary>
        public float timeLeftToDrawDefenseModeRingAfterModeChange = 0.4f;
        /// <summary>
        /// One-shot latches. playLife is cleared when the low-health cue starts and set again when
        /// health recovers. playCharge is cleared when the charge cue starts and set again when the
        /// charge button is released. Each cue therefore starts once per episode.
        /// </summary>
        public bool playLife = true, playCharge = true;
        /// <summary>
        /// Set by the gamepad handler on frames when the left stick moved the player. Update
        /// consumes it by emitting one running-trail particle in the current knight's colour, then
        /// clears it.
        /// </summary>
        public bool gotMovePC;
        public bool gotMoveKnight;
        /// <summary>
        /// Sword swing trail timing. Update sweeps the trail angle from orientAngle − 1.0 to
        /// orientAngle + 0.7 radians while cumuDurationOfSwordSlash goes from 0 to 0.256 seconds;
        /// at 0.128 s the trail points at orientAngle − 0.15. A gamepad slash resets the
        /// accumulator to 0 when it starts.
        /// </summary>
        public float swordSlashDuration = 0.256f;
        public float cumuDurationOfSwordSlash;
        /// <summary>
        /// Seconds of screen tint shown during the TELEPORT attack-mode special. Draw adds each
        /// frame's time while the tint shows, and leaving attack mode sets it back to 0.
        /// </summary>
        public float currWhiteFlashDuration = 0.2f;
        /// <summary>
        /// Health below which Draw starts the lowLife cue once. Below it Draw also computes a
        /// pulsing red level, which the non-animated drawing path uses as emissive colour.
        /// </summary>
        public float lowHealthWarningLevel = 30.0f;
        public Texture2D ScreenFlashTexture;
        public Effect screenWhiteFlashEffect;
        /// <summary>
        /// Unit XZ direction of the last frame in which the player's position changed; it starts as
        /// −Z. Sword slashes and the strafe effect aim along this vector, while the charged sword
        /// projectile aims along orientAngle.
        /// </summary>
        public Vector3 facingDirectionVector3 = -1f * Vector3.UnitZ;
        public const float htAbvGrd = 50.0f;
        public const int NUM_KNIGHT = 4;
        /// <summary>
        /// Health runs on a 0–100 scale. Regeneration in Update stops at reducedMaxHealth, not
        /// maxHealth, and handleGameOver acts once currHealth reaches 0 or below.
        /// </summary>
        public float currHealth;
        public float maxHealth;
        public float reducedMaxHealth;
        public int currMana;
        public int maxMana;
        /// <summary>
        /// Remaining special uses. A special starts only while this is above 0 and no special is
        /// active, and each start subtracts one. initialise and resetPlayCharStats reload it from
        /// StartingSpecials.
        /// </summary>
        public int specialMoves;
        /// <summary>
        /// Score multiplier and the chain count toward its next step. updateMultiplier raises
        /// multiplier by one and clears multiplierChains once the chains reach multiplierLimit ×
        /// multiplier. updateScore multiplies every award by multiplier.
        /// </summary>
        public int multiplier;
        public int multiplierChains;
        public int killCounter;
        /// <summary>
        /// Seconds left until the next defence-mode health tick. It is reset to defRecoveryTimeInit
        /// after each tick and held there while in attack mode.
        /// </summary>
        public float defRecoveryTime;
        public int currScore;
        public bool usingSpecial;
        /// <summary>
        /// usingKayReflect starts true. While it is set, Update counts usingKayReflectTime down in
        /// seconds; initialise loads that time from UsingKayReflectTime.
        /// </summary>
        public bool usingKayReflect;
        public float usingKayReflectTime;
        public float absorbBulletEffectTime = 0.3f;
        public float absorbBulletCurrTime = 0.5f;
        public float reflectBulletEffectTime = 0.3f;
        public float reflectBulletCurrTime = 0.5f;
        /// <summary>
        /// Cooldown for the player's own shots during the TURRET attack-mode special. Update adds
        /// elapsed milliseconds to the current counter and sets the ready flag once the counter
        /// exceeds the configured frequency. Firing clears the flag.
        /// </summary>
        public bool turretSpecialPlayerReadyToShoot;
        public int turretSpecialPlayerShootingFrequency;
        public int turretSpecialPlayerCurrentShootingFrequency;
        /// <summary>
        /// Teleport shadow state. shadowPosition stores where the player stood when a TELEPORT
        /// special or dash began. getPlayerPosition returns it instead of position while the
        /// TELEPORT knight is in defence mode with usingShadowPosition set. prevPosition holds the
        /// position at the start of the current input frame and is used to compute the facing
        /// direction.
        /// </summary>
        public bool usingShadowPosition;
        public Vector3 shadowPosition;
        public Vector3 prevPosition;
        /// <summary>
        /// After a contact with any enemy that is not in the Anxiety group, isInvincibility is set
        /// and currentInvinceTime counts milliseconds up to maxInvinceTime. While the flag is set,
        /// contacts are ignored and Draw makes the model flicker.
        /// </summary>
        public bool isInvincibility;
        public int currentInvinceTime;
        public int maxInvinceTime;
        
        /// <summary>
        /// Names of the player's current and previous action clips. The gamepad handler calls
        /// SetActionClip only when the name changes, so a continuing action keeps playing instead
        /// of restarting from its first keyframe.
        /// </summary>
        string prevAnimationAction = "Idle";
        string currAnimationAction = "Idle";
        /// <summary>
        /// Melee slash and charged-shot effects. They are not added to Game.Components, so Update
        /// and Draw call them directly. Their isAnimationStarted flags stop a second slash from
        /// starting, stop the strafe from following the player and drive the player's animation
        /// choice.
        /// </summary>
        public SwordSlash swordSlash;
        public AvalonStrafe avalonStrafe;
        /// <summary>
        /// Milliseconds the charge button has been held, capped at maxChargeDuration. Above
        /// startChargeDuration, a release fires a sword projectile instead of a slash.
        /// </summary>
        public float chargedDuration;
        /// <summary>
        /// Set by a charged release and consumed by the next Draw. Draw clears it and starts a
        /// controller vibration whose second intensity argument is chargedAttackStrength, a value
        /// from 0 to 1.
        /// </summary>
        public bool releaseChargeAttack;
        public bool performSwordMelee;
        public float chargedAttackStrength;
        /// <summary>
        /// Keyframe index of the player's clip at the end of the previous Update. If the index is
        /// smaller on the next frame while the Attack clip plays, the clip has wrapped around, and
        /// that ends the sword slash.
        /// </summary>
        public int arthurPrevFrame;

        /* Knight Stuff */
        public string[] knightMeshNameDefense = new string[NUM_KNIGHT];
        /// <summary>
        /// Attack-mode mesh paths, indexed by KNIGHT value like the defence paths above.
        /// LoadContent passes both paths to each Knight.
        /// </summary>
        public string[] knightMeshNameAttack = new string[NUM_KNIGHT];
        /// <summary>
        /// LoadContent creates all four knights, and they are kept for the whole run. Only
        /// knights[(int)currKnight] is active and drawn. Movement code moves every entry together
        /// so their positions stay equal, which lets Draw and Update use knights[0].position as the
        /// position of whichever knight is current.
        /// </summary>
        public Knight[] knights = new Knight[NUM_KNIGHT];
        public FlameSword fSword;
        public TeleportShadow teleportShadow;
        /// <summary>
        /// Static effect objects, created once in LoadContent and added to Game.Components. Being
        /// static, they are shared across PlayerChar instances. tShot only holds each projectile
        /// briefly while resetPlayCharStats empties the projectile list.
        /// </summary>
        public static FlameWhip fWhip;
        public static FlameWave fWave;
        public static ShotProjectile tShot;
        public static GreenAttackShield attShield;
        public static GreenMegaShield defShield;
        /// <summary>
        /// True while the DEFENCE knight's defence-mode shield special runs. While it is set,
        /// HandleGamePadInput skips knight switching, charging, slashing, movement and knight
        /// placement. A gamepad or keyboard mode change clears it.
        /// </summary>
        public bool defShieldOn;

        /// <summary>
        /// Current knight and mode. Together they decide which particles spawn, which special
        /// starts, how the sticks act and which knight Draw renders.
        /// </summary>
        public KNIGHT currKnight;
        public bool inAttackMode;

        // Game Over
        public bool playGameOverAnimation;
        /// <summary>
        /// Milliseconds into the game-over animation. initialise sets it to 100 and Update ends the
        /// animation at 1000, so the Death clip plays for about 900 ms.
        /// </summary>
        private int gameOverAnimationTimer;

        /// <summary>
        /// Tuning values that initialise copies from Game1.currGameConstantsSetting. A change to
        /// the settings object takes effect at the next initialise.
        /// </summary>
        public float defRecoveryRate;
        public float defRecoveryTimeInit;
        public int maxSpecials;
        public int multiplierLimit;
        public int currHighScore;
        public bool godMode;

        /// <summary>
        /// Charge thresholds in milliseconds. Holding the charge button past startChargeDuration
        /// arms a charged shot, and the shot's strength rises linearly until maxChargeDuration.
        /// </summary>
        public float maxChargeDuration;
        public float startChargeDuration;
        public float chargeAttackVibrationDuration;
        public float existTimeTweakSpecials;
        public int manaForSpecialCount;

        /// <summary>
        /// Uniform scale that Draw applies to the skinned player model. initialise overwrites this
        /// default with ArthurModelScale.
        /// </summary>
        public float arthurModelScale = 1.0f;

        /// <summary>
        /// Facing angle of the knights, computed from the right stick with the same rule as
        /// orientAngle. prevknightOrientAngle keeps the value from before the latest stick change.
        /// </summary>
        public float prevknightOrientAngle;
        public float knightOrientAngle;

        // Country Enemy Killed
        public int numAmbivalenceKilled,
            numAmbivalenceKilledByWeakness,
            numAmbivalenceKilledBySword,
            numAmbivalenceKilledBySwordShot,
            numAmbivalenceKilledByKayKnightDefenseMode,
            numAmbivalenceKilledByKayKnightDefenseModeSpecial,
            numAmbivalenceKilledByKayKnightAttackMode,
            numAmbivalenceKilledByKayKnightAttackModeSpecial,
            numAmbivalenceKilledByLancelotKnightDefenseMode,
            numAmbivalenceKilledByLancelotKnightDefenseModeSpecial,
            numAmbivalenceKilledByLancelotKnightAttackMode,
            numAmbivalenceKilledByLancelotKnightAttackModeSpecial,
            numAmbivalenceKilledByMerlinKnightDefenseMode,
            numAmbivalenceKilledByMerlinKnightDefenseModeSpecial,
            numAmbivalenceKilledByMerlinKnightAttackMode,
            numAmbivalenceKilledByMerlinKnightAttackModeSpecial,
            numAmbivalenceKilledByGuinevereKnightDefenseMode,
            numAmbivalenceKilledByGuinevereKnightDefenseModeSpecial,
            numAmbivalenceKilledByGuinevereKnightAttackMode,
            numAmbivalenceKilledByGuinevereKnightAttackModeSpecial;

        /// <summary>
        /// Each enemy group (Ambivalence, Anger, Anxiety, Apathy, Denial, Despair, Doubt,
        /// Emptiness, Fear, Rage) has the same twenty counters: total, by weakness, by sword, by
        /// sword shot, and, for each of four knights, by attack or defence mode with and without
        /// the special. Nothing in this class increments them. Update only sums them into the
        /// totalEnemy fields, and resetPlayCharStats sets them to zero.
        /// </summary>
        public int numAngerKilled,
            numAngerKilledByWeakness,
            numAngerKilledBySword,
            numAngerKilledBySwordShot,
            numAngerKilledByKayKnightDefenseMode,
            numAngerKilledByKayKnightDefenseModeSpecial,
            numAngerKilledByKayKnightAttackMode,
            numAngerKilledByKayKnightAttackModeSpecial,
            numAngerKilledByLancelotKnightDefenseMode,
            numAngerKilledByLancelotKnightDefenseModeSpecial,
            numAngerKilledByLancelotKnightAttackMode,
            numAngerKilledByLancelotKnightAttackModeSpecial,
            numAngerKilledByMerlinKnightDefenseMode,
            numAngerKilledByMerlinKnightDefenseModeSpecial,
            numAngerKilledByMerlinKnightAttackMode,
            numAngerKilledByMerlinKnightAttackModeSpecial,
            numAngerKilledByGuinevereKnightDefenseMode,
            numAngerKilledByGuinevereKnightDefenseModeSpecial,
            numAngerKilledByGuinevereKnightAttackMode,
            numAngerKilledByGuinevereKnightAttackModeSpecial;

        public int numAnxietyKilled,
            numAnxietyKilledByWeakness,
            numAnxietyKilledBySword,
            numAnxietyKilledBySwordShot,
            numAnxietyKilledByKayKnightDefenseMode,
            numAnxietyKilledByKayKnightDefenseModeSpecial,
            numAnxietyKilledByKayKnightAttackMode,
            numAnxietyKilledByKayKnightAttackModeSpecial,
            numAnxietyKilledByLancelotKnightDefenseMode,
            numAnxietyKilledByLancelotKnightDefenseModeSpecial,
            numAnxietyKilledByLancelotKnightAttackMode,
            numAnxietyKilledByLancelotKnightAttackModeSpecial,
            numAnxietyKilledByMerlinKnightDefenseMode,
            numAnxietyKilledByMerlinKnightDefenseModeSpecial,
            numAnxietyKilledByMerlinKnightAttackMode,
            numAnxietyKilledByMerlinKnightAttackModeSpecial,
            numAnxietyKilledByGuinevereKnightDefenseMode,
            numAnxietyKilledByGuinevereKnightDefenseModeSpecial,
            numAnxietyKilledByGuinevereKnightAttackMode,
            numAnxietyKilledByGuinevereKnightAttackModeSpecial;

        public int numApathyKilled,
            numApathyKilledByWeakness,
            numApathyKilledBySword,
            numApathyKilledBySwordShot,
            numApathyKilledByKayKnightDefenseMode,
            numApathyKilledByKayKnightDefenseModeSpecial,
            numApathyKilledByKayKnightAttackMode,
            numApathyKilledByKayKnightAttackModeSpecial,
            numApathyKilledByLancelotKnightDefenseMode,
            numApathyKilledByLancelotKnightDefenseModeSpecial,
            numApathyKilledByLancelotKnightAttackMode,
            numApathyKilledByLancelotKnightAttackModeSpecial,
            numApathyKilledByMerlinKnightDefenseMode,
            numApathyKilledByMerlinKnightDefenseModeSpecial,
            numApathyKilledByMerlinKnightAttackMode,
            numApathyKilledByMerlinKnightAttackModeSpecial,
            numApathyKilledByGuinevereKnightDefenseMode,
            numApathyKilledByGuinevereKnightDefenseModeSpecial,
            numApathyKilledByGuinevereKnightAttackMode,
            numApathyKilledByGuinevereKnightAttackModeSpecial;

        public int numDenialKilled,
            numDenialKilledByWeakness,
            numDenialKilledBySword,
            numDenialKilledBySwordShot,
            numDenialKilledByKayKnightDefenseMode,
            numDenialKilledByKayKnightDefenseModeSpecial,
            numDenialKilledByKayKnightAttackMode,
            numDenialKilledByKayKnightAttackModeSpecial,
            numDenialKilledByLancelotKnightDefenseMode,
            numDenialKilledByLancelotKnightDefenseModeSpecial,
            numDenialKilledByLancelotKnightAttackMode,
            numDenialKilledByLancelotKnightAttackModeSpecial,
            numDenialKilledByMerlinKnightDefenseMode,
            numDenialKilledByMerlinKnightDefenseModeSpecial,
            numDenialKilledByMerlinKnightAttackMode,
            numDenialKilledByMerlinKnightAttackModeSpecial,
            numDenialKilledByGuinevereKnightDefenseMode,
            numDenialKilledByGuinevereKnightDefenseModeSpecial,
            numDenialKilledByGuinevereKnightAttackMode,
            numDenialKilledByGuinevereKnightAttackModeSpecial;

        public int numDespairKilled,
            numDespairKilledByWeakness,
            numDespairKilledBySword,
            numDespairKilledBySwordShot,
            numDespairKilledByKayKnightDefenseMode,
            numDespairKilledByKayKnightDefenseModeSpecial,
            numDespairKilledByKayKnightAttackMode,
            numDespairKilledByKayKnightAttackModeSpecial,
            numDespairKilledByLancelotKnightDefenseMode,
            numDespairKilledByLancelotKnightDefenseModeSpecial,
            numDespairKilledByLancelotKnightAttackMode,
            numDespairKilledByLancelotKnightAttackModeSpecial,
            numDespairKilledByMerlinKnightDefenseMode,
            numDespairKilledByMerlinKnightDefenseModeSpecial,
            numDespairKilledByMerlinKnightAttackMode,
            numDespairKilledByMerlinKnightAttackModeSpecial,
            numDespairKilledByGuinevereKnightDefenseMode,
            numDespairKilledByGuinevereKnightDefenseModeSpecial,
            numDespairKilledByGuinevereKnightAttackMode,
            numDespairKilledByGuinevereKnightAttackModeSpecial;

        public int numDoubtKilled,
            numDoubtKilledByWeakness,
            numDoubtKilledBySword,
            numDoubtKilledBySwordShot,
            numDoubtKilledByKayKnightDefenseMode,
            numDoubtKilledByKayKnightDefenseModeSpecial,
            numDoubtKilledByKayKnightAttackMode,
            numDoubtKilledByKayKnightAttackModeSpecial,
            numDoubtKilledByLancelotKnightDefenseMode,
            numDoubtKilledByLancelotKnightDefenseModeSpecial,
            numDoubtKilledByLancelotKnightAttackMode,
            numDoubtKilledByLancelotKnightAttackModeSpecial,
            numDoubtKilledByMerlinKnightDefenseMode,
            numDoubtKilledByMerlinKnightDefenseModeSpecial,
            numDoubtKilledByMerlinKnightAttackMode,
            numDoubtKilledByMerlinKnightAttackModeSpecial,
            numDoubtKilledByGuinevereKnightDefenseMode,
            numDoubtKilledByGuinevereKnightDefenseModeSpecial,
            numDoubtKilledByGuinevereKnightAttackMode,
            numDoubtKilledByGuinevereKnightAttackModeSpecial;

        public int numEmptinessKilled,
            numEmptinessKilledByWeakness,
            numEmptinessKilledBySword,
            numEmptinessKilledBySwordShot,
            numEmptinessKilledByKayKnightDefenseMode,
            numEmptinessKilledByKayKnightDefenseModeSpecial,
            numEmptinessKilledByKayKnightAttackMode,
            numEmptinessKilledByKayKnightAttackModeSpecial,
            numEmptinessKilledByLancelotKnightDefenseMode,
            numEmptinessKilledByLancelotKnightDefenseModeSpecial,
            numEmptinessKilledByLancelotKnightAttackMode,
            numEmptinessKilledByLancelotKnightAttackModeSpecial,
            numEmptinessKilledByMerlinKnightDefenseMode,
            numEmptinessKilledByMerlinKnightDefenseModeSpecial,
            numEmptinessKilledByMerlinKnightAttackMode,
            numEmptinessKilledByMerlinKnightAttackModeSpecial,
            numEmptinessKilledByGuinevereKnightDefenseMode,
            numEmptinessKilledByGuinevereKnightDefenseModeSpecial,
            numEmptinessKilledByGuinevereKnightAttackMode,
            numEmptinessKilledByGuinevereKnightAttackModeSpecial;

        public int numFearKilled,
            numFearKilledByWeakness,
            numFearKilledBySword,
            numFearKilledBySwordShot,
            numFearKilledByKayKnightDefenseMode,
            numFearKilledByKayKnightDefenseModeSpecial,
            numFearKilledByKayKnightAttackMode,
            numFearKilledByKayKnightAttackModeSpecial,
            numFearKilledByLancelotKnightDefenseMode,
            numFearKilledByLancelotKnightDefenseModeSpecial,
            numFearKilledByLancelotKnightAttackMode,
            numFearKilledByLancelotKnightAttackModeSpecial,
            numFearKilledByMerlinKnightDefenseMode,
            numFearKilledByMerlinKnightDefenseModeSpecial,
            numFearKilledByMerlinKnightAttackMode,
            numFearKilledByMerlinKnightAttackModeSpecial,
            numFearKilledByGuinevereKnightDefenseMode,
            numFearKilledByGuinevereKnightDefenseModeSpecial,
            numFearKilledByGuinevereKnightAttackMode,
            numFearKilledByGuinevereKnightAttackModeSpecial;

        public int numRageKilled,
            numRageKilledByWeakness,
            numRageKilledBySword,
            numRageKilledBySwordShot,
            numRageKilledByKayKnightDefenseMode,
            numRageKilledByKayKnightDefenseModeSpecial,
            numRageKilledByKayKnightAttackMode,
            numRageKilledByKayKnightAttackModeSpecial,
            numRageKilledByLancelotKnightDefenseMode,
            numRageKilledByLancelotKnightDefenseModeSpecial,
            numRageKilledByLancelotKnightAttackMode,
            numRageKilledByLancelotKnightAttackModeSpecial,
            numRageKilledByMerlinKnightDefenseMode,
            numRageKilledByMerlinKnightDefenseModeSpecial,
            numRageKilledByMerlinKnightAttackMode,
            numRageKilledByMerlinKnightAttackModeSpecial,
            numRageKilledByGuinevereKnightDefenseMode,
            numRageKilledByGuinevereKnightDefenseModeSpecial,
            numRageKilledByGuinevereKnightAttackMode,
            numRageKilledByGuinevereKnightAttackModeSpecial;

        /// <summary>
        /// Recomputed every normal Update as the sum of the matching field across all ten group
        /// blocks. A value written here directly is overwritten on the next frame.
        /// </summary>
        public int totalEnemyKilled,
            totalEnemyKilledByWeakness,
            totalEnemyKilledBySword,
            totalEnemyKilledBySwordShot,
            totalEnemyKilledByKayKnightDefenseMode,
            totalEnemyKilledByKayKnightDefenseModeSpecial,
            totalEnemyKilledByKayKnightAttackMode,
            totalEnemyKilledByKayKnightAttackModeSpecial,
            totalEnemyKilledByLancelotKnightDefenseMode,
            totalEnemyKilledByLancelotKnightDefenseModeSpecial,
            totalEnemyKilledByLancelotKnightAttackMode,
            totalEnemyKilledByLancelotKnightAttackModeSpecial,
            totalEnemyKilledByMerlinKnightDefenseMode,
            totalEnemyKilledByMerlinKnightDefenseModeSpecial,
            totalEnemyKilledByMerlinKnightAttackMode,
            totalEnemyKilledByMerlinKnightAttackModeSpecial,
            totalEnemyKilledByGuinevereKnightDefenseMode,
            totalEnemyKilledByGuinevereKnightDefenseModeSpecial,
            totalEnemyKilledByGuinevereKnightAttackMode,
            totalEnemyKilledByGuinevereKnightAttackModeSpecial;

        /// <summary>
        /// Session statistics. Each continuous-time pair holds the current stretch in a mode and
        /// the longest finished stretch; a mode switch updates the longest before zeroing the
        /// current one. totalPlaytime adds each normal frame's seconds.
        /// </summary>
        public int totalCrystalCollected;
        public int totalHeartCollected;
        public float currContinuousTimeInDefenceMode;
        public float highestContinuousTimeInDefenceMode;
        public float currContinuousTimeInAttackMode;
        public float highestContinuousTimeInAttackMode;
        public float totalPlaytime = 0;

        /// <summary>
        /// initialise runs here, before LoadContent, so the knights, teleportShadow and
        /// animationPlayer are still null on this first call. Game1.currGameConstantsSetting,
        /// Game1.qt, Game1.comboMgr and Game1.titleMgr must already exist when the object is
        /// constructed.
        /// </summary>
        public PlayerChar(Game game) : base(game) {
            initialise();
        }

        ~PlayerChar()
        {
        }

        /// <summary>
        /// Puts the player back at the start of a run: position, input snapshots, settings, health,
        /// score, specials, knights and timers. It is called from the constructor, after the
        /// game-over animation and from resetPlayCharStats. Repeated calls reuse the existing
        /// objects, because objects are created only when missing and existing ones are reset in
        /// place.
        /// </summary>
        public override void initialise() {
            // updateMatrix puts this 1000× scale into scAndTrans. Draw multiplies that by a 0.0002
            // particle scale, so particle coordinates in the player's frame end up at 0.2× in
            // world units.
            scale = Matrix.CreateScale(1000.0f);
            //htAbvGrd remains constant so the player does not sink into the ground
            position = new Vector3(0, htAbvGrd, 0); 
            
            // A run always starts with the DEFENCE knight in defence mode, placed at FRONT.
            currKnight = KNIGHT.DEFENCE;
            knightPos = FRONT;

            // Both snapshots start equal, so the first Update compares against the state read now
            // rather than a state left over from before the reset.
            prevKBS = Keyboard.GetState();
            currKBS = prevKBS;
            prevGPS = GamePad.GetState(Game1.controllingPlayer);
            currGPS = prevGPS;

            //trigger and shoulder settings
            isLeftTriggerEnabled = true;
            // All trigger, shoulder and face-button flags start enabled. The gamepad handler
            // checks the matching flag before acting, and updateMultiplier sets X, B and Y to true
            // again in the middle game mode.
            isRightTriggerEnabled = true;
            isLeftShoulderButtonEnabled = true;
            isRightShoulderButtonEnabled = true;

            //keypad keys enabled
            isAButtonEnabled = true;
            isBButtonEnabled = true;
            isXButtonEnabled = true;
            isYButtonEnabled = true;

            defRecoveryRate = Game1.currGameConstantsSetting.DefRecoveryRate;
            defRecoveryTimeInit = Game1.currGameConstantsSetting.DefRecoveryTime;
            maxSpecials = Game1.currGameConstantsSetting.MaxSpecials;
            multiplierLimit = Game1.currGameConstantsSetting.MultiplierLimit;
            godMode = Game1.currGameConstantsSetting.GodMode;
            maxChargeDuration = Game1.currGameConstantsSetting.MaxChargeDuration;
            startChargeDuration = Game1.currGameConstantsSetting.StartChargeDuration;
            chargeAttackVibrationDuration = Game1.currGameConstantsSetting.ChargeAttackVibrationDuration;
            existTimeTweakSpecials = Game1.currGameConstantsSetting.ExistTimeTweakSpecials;
            usingKayReflectTime = Game1.currGameConstantsSetting.UsingKayReflectTime;
            arthurModelScale = Game1.currGameConstantsSetting.ArthurModelScale;
            maxInvinceTime = Game1.currGameConstantsSetting.MaxInvinceTimeInit;
            manaForSpecialCount = Game1.currGameConstantsSetting.ManaForSpecialCount;
            // currGameSetting may be null here, in which case the best score starts at 0.
            // BestScore is truncated to an int.
            if (Game1.currGameSetting != null)
                currHighScore = (int)Game1.currGameSetting.BestScore;
            else
                currHighScore = 0;

            // Each system is created only when its field is null. Calls after LoadContent
            // therefore keep the instances that LoadContent registered as components; a new
            // instance made here would never be added to Game.Components.
            if (chargedAttackEffectFire == null) {
                chargedAttackEffectFire = new FireParticleSystem(Game, Game.Content);
                chargedAttackEffectFire.Initialize();
                chargedAttackEffectFire.toDraw = true;
            }
            if (chargedAttackEffectSmoke == null) {
                chargedAttackEffectSmoke = new SmokePlumeParticleSystem(Game, Game.Content);
                chargedAttackEffectSmoke.Initialize();
                chargedAttackEffectSmoke.toDraw = true;
            }
            if (collectCrystalParticles == null) {
                collectCrystalParticles = new CollectHeartEffectParticleSystem(Game, Game.Content);
                collectCrystalParticles.Initialize();
                collectCrystalParticles.toDraw = true;
            }
            if (collectHeartParticles == null) {
                collectHeartParticles = new CollectHeartEffectParticleSystem(Game, Game.Content);
                collectHeartParticles.Initialize();
                collectHeartParticles.toDraw = true;
            }
            if (arthurRunningMotionTrailKay == null) {
                arthurRunningMotionTrailKay = new ArthurRunningMotionTrailKayParticleSystem(Game, Game.Content);
                arthurRunningMotionTrailKay.Initialize();
                arthurRunningMotionTrailKay.toDraw = true;
            }
            if (arthurRunningMotionTrailLancelot == null) {
                arthurRunningMotionTrailLancelot = new ArthurRunningMotionTrailLancelotParticleSystem(Game, Game.Content);
                arthurRunningMotionTrailLancelot.Initialize();
                arthurRunningMotionTrailLancelot.toDraw = true;
            }
            if (arthurRunningMotionTrailGuinevere == null) {
                arthurRunningMotionTrailGuinevere = new ArthurRunningMotionTrailGuinevereParticleSystem(Game, Game.Content);
                arthurRunningMotionTrailGuinevere.Initialize();
                arthurRunningMotionTrailGuinevere.toDraw = true;
            }
            if (arthurRunningMotionTrailMerlin == null) {
                arthurRunningMotionTrailMerlin = new ArthurRunningMotionTrailMerlinParticleSystem(Game, Game.Content);
                arthurRunningMotionTrailMerlin.Initialize();
                arthurRunningMotionTrailMerlin.toDraw = true;
            }
            if (swordChargedAttackReleaseParticles == null) {
                swordChargedAttackReleaseParticles = new SwordChargedAttackReleaseParticleSystem(Game, Game.Content);
                swordChargedAttackReleaseParticles.Initialize();
                swordChargedAttackReleaseParticles.toDraw = true;
            }
            if (kayAttackModeMotionTrail == null) {
                kayAttackModeMotionTrail = new KayAttackMotionTrailParticle(Game, Game.Content);
                kayAttackModeMotionTrail.Initialize();
                kayAttackModeMotionTrail.toDraw = true;
            }
            if (ArthurPositionShowingParticles == null) {
                ArthurPositionShowingParticles = new ArthurPositionShowingParticlesSystem(Game, Game.Content);
                ArthurPositionShowingParticles.Initialize();
                ArthurPositionShowingParticles.toDraw = true;
            }
            if (kayDefenseModeRingParticles == null) {
                kayDefenseModeRingParticles = new KayDefenseModeRingParticles(Game, Game.Content);
                kayDefenseModeRingParticles.Initialize();
                kayDefenseModeRingParticles.toDraw = true;
            }
            if (kayModeSwitchingParticles == null) {
                kayModeSwitchingParticles = new KayModeSwitchingParticles(Game, Game.Content);
                kayModeSwitchingParticles.Initialize();
                kayModeSwitchingParticles.toDraw = true;
            }
            if (kaySpecialActivateParticles == null) {
                kaySpecialActivateParticles = new KaySpecialActivateParticle(Game, Game.Content);
                kaySpecialActivateParticles.Initialize();
                kaySpecialActivateParticles.toDraw = true;
            }
            if (kayAttackSpecialActivateShockwaveParticle == null) {
                kayAttackSpecialActivateShockwaveParticle = new KayAttackSpecialActivateShockwaveParticle(Game, Game.Content);
                kayAttackSpecialActivateShockwaveParticle.Initialize();
                kayAttackSpecialActivateShockwaveParticle.toDraw = true;
            }
            if (kayDefenseToAttackRingBreakParticle == null) {
                kayDefenseToAttackRingBreakParticle = new KayDefenseToAttackRingBreakParticle(Game, Game.Content);
                kayDefenseToAttackRingBreakParticle.Initialize();
                kayDefenseToAttackRingBreakParticle.toDraw = true;
            }
            if (kayAttackToDefenseRingFormParticle == null) {
                kayAttackToDefenseRingFormParticle = new KayAttackToDefenseRingFormParticle(Game, Game.Content);
                kayAttackToDefenseRingFormParticle.Initialize();
                kayAttackToDefenseRingFormParticle.toDraw = true;
            }
            if (kayReflectBulletEffectParticles == null) {
                kayReflectBulletEffectParticles = new KayReflectBulletEffectParticles(Game, Game.Content);
                kayReflectBulletEffectParticles.Initialize();
                kayReflectBulletEffectParticles.toDraw = true;
            }
            if (kayAttackEyeMotionTrail == null) {
                kayAttackEyeMotionTrail = new KayAttackEyeMotionTrail(Game, Game.Content);
                kayAttackEyeMotionTrail.Initialize();
                kayAttackEyeMotionTrail.toDraw = true;
            }
            if (swordSwingTrailParticle == null) {
                swordSwingTrailParticle = new SwordSwingTrailParticle(Game, Game.Content);
                swordSwingTrailParticle.Initialize();
                swordSwingTrailParticle.toDraw = true;
            }
            if (lancelotAttackModeMotionTrail == null) {
                lancelotAttackModeMotionTrail = new LancelotAttackMotionTrailParticle(Game, Game.Content);
                lancelotAttackModeMotionTrail.Initialize();
                lancelotAttackModeMotionTrail.toDraw = true;
            }
            if (lancelotDefenseSpecialParticles == null) {
                lancelotDefenseSpecialParticles = new LancelotDefenseSpecialParticles(Game, Game.Content);
                lancelotDefenseSpecialParticles.Initialize();
                lancelotDefenseSpecialParticles.toDraw = true;
            }
            if (lancelotDefenseModeRingParticles == null) {
                lancelotDefenseModeRingParticles = new LancelotDefenseModeRing(Game, Game.Content);
                lancelotDefenseModeRingParticles.Initialize();
                lancelotDefenseModeRingParticles.toDraw = true;
            }
            if (lancelotDefenseToAttackRingBreakParticle == null) {
                lancelotDefenseToAttackRingBreakParticle = new LancelotDefenseToAttackRingBreakParticle(Game, Game.Content);
                lancelotDefenseToAttackRingBreakParticle.Initialize();
                lancelotDefenseToAttackRingBreakParticle.toDraw = true;
            }
            if (lancelotAttackSpecActivateParticle == null) {
                lancelotAttackSpecActivateParticle = new LancelotAttackSpecActivateParticle(Game, Game.Content);
                lancelotAttackSpecActivateParticle.Initialize();
                lancelotAttackSpecActivateParticle.toDraw = true;
            }
            if (lancelotAttackToDefenseRingFormParticle == null) {
                lancelotAttackToDefenseRingFormParticle = new LancelotAttackToDefenseRingFormParticle(Game, Game.Content);
                lancelotAttackToDefenseRingFormParticle.Initialize();
                lancelotAttackToDefenseRingFormParticle.toDraw = true;
            }
            if (guinevereAttackModeMotionTrail == null) {
                guinevereAttackModeMotionTrail = new GuinevereAttackMotionTrailParticle(Game, Game.Content);
                guinevereAttackModeMotionTrail.Initialize();
                guinevereAttackModeMotionTrail.toDraw = true;
            }
            if (guinevereDefenseModeRingParticles == null) {
                guinevereDefenseModeRingParticles = new GuinevereDefenseModeRing(Game, Game.Content);
                guinevereDefenseModeRingParticles.Initialize();
                guinevereDefenseModeRingParticles.toDraw = true;
            }
            if (guinevereDefenseToAttackRingBreakParticle == null) {
                guinevereDefenseToAttackRingBreakParticle = new GuinevereDefenseToAttackRingBreakParticle(Game, Game.Content);
                guinevereDefenseToAttackRingBreakParticle.Initialize();
                guinevereDefenseToAttackRingBreakParticle.toDraw = true;
            }
            if (guinevereAttackToDefenseRingFormParticle == null) {
                guinevereAttackToDefenseRingFormParticle = new GuinevereAttackToDefenseRingFormParticle(Game, Game.Content);
                guinevereAttackToDefenseRingFormParticle.Initialize();
                guinevereAttackToDefenseRingFormParticle.toDraw = true;
            }
            if (this.guinevereAttackModeSpecialParticle == null) {
                this.guinevereAttackModeSpecialParticle = new guinevereAttackModeSpecialParticle(Game, Game.Content);
                this.guinevereAttackModeSpecialParticle.Initialize();
                this.guinevereAttackModeSpecialParticle.toDraw = true;
            }
            if (guinevereDefenceModeNozzleParticles == null) {
                guinevereDefenceModeNozzleParticles = new GuinevereDefenceModeNozzleParticles(Game, Game.Content);
                guinevereDefenceModeNozzleParticles.Initialize();
                guinevereDefenceModeNozzleParticles.toDraw = true;
            }
            if (merlinAttackModeMotionTrail == null) {
                merlinAttackModeMotionTrail = new MerlinAttackMotionTrailParticle(Game, Game.Content);
                merlinAttackModeMotionTrail.Initialize();
                merlinAttackModeMotionTrail.toDraw = true;
            }
            if (merlinDefenseModeRingParticles == null) {
                merlinDefenseModeRingParticles = new MerlinDefenseModeRingParticles(Game, Game.Content);
                merlinDefenseModeRingParticles.Initialize();
                merlinDefenseModeRingParticles.toDraw = true;
            }
            if (merlinDefenseToAttackRingBreakParticle == null) {
                merlinDefenseToAttackRingBreakParticle = new MerlinDefenseToAttackRingBreakParticle(Game, Game.Content);
                merlinDefenseToAttackRingBreakParticle.Initialize();
                merlinDefenseToAttackRingBreakParticle.toDraw = true;
            }
            if (merlinAttackToDefenseRingFormParticle == null) {
                merlinAttackToDefenseRingFormParticle = new MerlinAttackToDefenseRingFormParticle(Game, Game.Content);
                merlinAttackToDefenseRingFormParticle.Initialize();
                merlinAttackToDefenseRingFormParticle.toDraw = true;
            }
            if (lancelotOnArthurAttackModeSpecialParticle == null) {
                lancelotOnArthurAttackModeSpecialParticle = new LancelotOnArthurAttackModeSpecialParticle(Game, Game.Content);
                lancelotOnArthurAttackModeSpecialParticle.Initialize();
                lancelotOnArthurAttackModeSpecialParticle.toDraw = true;
            }
            if (lancelotOnLancelotAttackModeSpecialParticle == null) {
                lancelotOnLancelotAttackModeSpecialParticle = new LancelotOnLancelotAttackModeSpecialParticle(Game, Game.Content);
                lancelotOnLancelotAttackModeSpecialParticle.Initialize();
                lancelotOnLancelotAttackModeSpecialParticle.toDraw = true;
            }
            // Moves the first 100 entries of the shared flame pool, and below the first 20 of the
            // flame wave pool, to the origin and takes them out of play. Both counters go back to
            // 0. Each list must hold at least that many entries.
            if (Game1.preFlamesList != null) {
                for (int i = 0; i < 100; ++i) {
                    Game1.preFlamesList[i].position = new Vector3(0, 0, 0);
                    Game1.preFlamesList[i].updateMatrix();
                    Game1.preFlamesList[i].meInGame = false;
                }
                Game1.preFlamesCounter = 0;
            }
            if (Game1.preFlamesWavesList != null) {
                for (int i = 0; i < 20; ++i) {
                    Game1.preFlamesWavesList[i].position = new Vector3(0, 0, 0);
                    Game1.preFlamesWavesList[i].updateMatrix();
                    Game1.preFlamesWavesList[i].meInGame = false;
                }
                Game1.preFlamesWavesCounter = 0;
            }
            // Grid cell for the starting position. The neighbour lists are then recreated empty.
            gridRow = Game1.qt.getGridRowFromPos(position.Z);
            gridCol = Game1.qt.getGridColFromPos(position.X);
            neighbourEnList = new System.Collections.Generic.List<Enemy>();
            neighbourGResourceList = new System.Collections.Generic.List<GameResource>();

            // Teleport
            usingShadowPosition = false;
            // teleportShadow is null on the call from the constructor; later calls reset it.
            if (teleportShadow != null)
                teleportShadow.initialise();

            // These starting values match the ones resetPlayCharStats writes before it calls
            // initialise.
            currHealth = 100.0f;
            maxHealth = 100.0f;
            reducedMaxHealth = 100.0f;
            currMana = 0;
            maxMana = 100;
            specialMoves = Game1.currGameConstantsSetting.StartingSpecials;
            multiplier = 1;
            multiplierChains = 0;
            defRecoveryTime = defRecoveryTimeInit;
            killCounter = 0;
            currScore = 0;
            usingSpecial = false;
            defShieldOn = false;
            usingKayReflect = true;
            inAttackMode = false;
            isInvincibility = false;

            // The turret special starts ready to fire, with its cooldown counter at 0.
            turretSpecialPlayerReadyToShoot = true;
            turretSpecialPlayerCurrentShootingFrequency = 0;
            turretSpecialPlayerShootingFrequency = Game1.currGameConstantsSetting.TurretShootingRateSpecialInmsecondForArthur;

            // Clears any charge in progress, so a held charge does not carry into the new run.
            chargedDuration = 0.0f;
            releaseChargeAttack = false;
            performSwordMelee = false;
            chargedAttackStrength = 0.0f;

            //Knights
            for (int i = 0; i < NUM_KNIGHT; ++i) {
                // Knights are null on the constructor call. On later calls each knight is reset,
                // faced forward at FRONT of the player and given its defence animation, because
                // inAttackMode was just set to false.
                if (knights[i] != null) {
                    knights[i].initialise();
                    knights[i].orientAngle = 0.0f;
                    knights[i].position = position + FRONT;
                    knights[i].dir = FRONT;
                    knights[i].swapAnimationBetweenAttackAndDefence(inAttackMode);
                }
            }

            // Only the DEFENCE knight is switched on here; the other knights keep whatever active
            // flag they already have.
            if (knights[(int)KNIGHT.DEFENCE] != null)
                knights[(int)KNIGHT.DEFENCE].active = true;

            // Leaves the game-over branch of Update and starts its timer at 100 ms, so the next
            // game over again lasts about 900 ms.
            playGameOverAnimation = false;
            gameOverAnimationTimer = 100;

            // animationPlayer is created in LoadContent and is still null on the first call.
            if (animationPlayer != null) {
                animationPlayer.SetActionClip("Idle");
            }

            updateMatrix();
            // Also resets the shared combo and title managers, then calls the base component's
            // Initialize.
            Game1.comboMgr.initialise();
            Game1.titleMgr.initialise();

            base.Initialize();
        }

        /// <summary>
        /// Loads the player model and everything that depends on content; it must run once after
        /// construction and before the first Update or Draw. It defines named keyframe ranges on
        /// the model's single clip and creates the four knights and the shield, whip, wave, sword
        /// and strafe objects. It also registers the knights, effects and particle systems as game
        /// components.
        /// </summary>
        public void LoadContent() {
            mesh = Game.Content.Load<Model>("models\\arthur\\arthur");
            isAnimatedMesh = true;
            CreateScreenFlashTexture();

            #region XNA Animations
            SkinningData skinningData = mesh.Tag as SkinningData;
            // The skinned-model content pipeline stores SkinningData in the model's Tag. Without
            // it no AnimationPlayer can be built, so loading stops with an exception.
            if (skinningData == null) {
                throw new InvalidOperationException
                    ("This model does not contain a SkinningData tag.");
            }

            animationPlayer = new AnimationPlayer(skinningData);
            // Play back the first animation clip in this model.
            AnimationClip clip = skinningData.AnimationClips["Take 001"];
            animationPlayer.StartClip(clip);

            // Named action clips are keyframe ranges inside the single "Take 001" clip; for
            // example, Running plays keyframes 500 to 1100. Attack and ChargeRelease cover the
            // same range, 5018 to 5396. Every name passed to the player's SetActionClip in this
            // class is defined here.
            animationPlayer.actionClips.Add(new actionClip("BindPose", 1, 376));
            animationPlayer.actionClips.Add(new actionClip("Running", 500, 1100));
            animationPlayer.actionClips.Add(new actionClip("Idle", 1300, 2000));
            animationPlayer.actionClips.Add(new actionClip("Attack", 5018, 5396));

            animationPlayer.actionClips.Add(new actionClip("ChargeRunning", 3052, 3740));
            animationPlayer.actionClips.Add(new actionClip("ChargeIdle", 3741, 5017));
            animationPlayer.actionClips.Add(new actionClip("ChargeRelease", 5018, 5396));
            animationPlayer.actionClips.Add(new actionClip("Death", 5397, 6740));
            animationPlayer.SetActionClip("Idle");
            #endregion

            // The teleport shadow loads the same player model path.
            teleportShadow = new TeleportShadow(Game, "models\\arthur\\arthur", "arthur");
            teleportShadow.LoadContent();

            // Index i of both arrays must match KNIGHT value i, because the loop below builds
            // knight i from these paths and tags it with that KNIGHT value.
            knightMeshNameDefense[0] = "models\\knights\\KayDefence\\Kay_Defence";
            knightMeshNameDefense[1] = "models\\knights\\FlameDefence\\Guenivere_Defence_01";
            knightMeshNameDefense[2] = "models\\knights\\TurretDefence\\Lancelot_Defence_01";
            knightMeshNameDefense[3] = "models\\knights\\TimeDefence\\Merlin_Defence_01";
            knightMeshNameAttack[0] = "models\\knights\\KayAttack\\KayAttack";
            knightMeshNameAttack[1] = "models\\knights\\FlameAttack\\Guenivere_01";
            knightMeshNameAttack[2] = "models\\knights\\TurretAttack\\Lancelot_Attack_Top_01";
            knightMeshNameAttack[3] = "models\\knights\\TimeAttack\\Merlin_Attack_02";
           
            for(int i = 0; i < NUM_KNIGHT; ++i) {
                // Enum.ToObject turns i into the KNIGHT value with the same number, so knights[i]
                // is the knight of that type. Each knight's own starting position is then shifted
                // by the player's position. Adding the knight to Game.Components lets the game's
                // component loop drive it.
                knights[i] = new Knight(Game, knightMeshNameDefense[i], knightMeshNameAttack[i], (KNIGHT)Enum.ToObject(typeof(KNIGHT),i));
                knights[i].LoadContent();
                knights[i].position += position;
                this.Game.Components.Add(knights[i]);
            }

            // Each knight gets its own animation setup; only the DEFENCE knight starts active.
            knights[(int)KNIGHT.DEFENCE].active = true;
            knights[(int)KNIGHT.DEFENCE].isAnimatedMesh = true;
            knights[(int)KNIGHT.DEFENCE].animationSetupKay();

            knights[(int)KNIGHT.TURRET].isAnimatedMesh = true;
            knights[(int)KNIGHT.TURRET].animationSetupTurret();

            knights[(int)KNIGHT.TELEPORT].isAnimatedMesh = true;
            knights[(int)KNIGHT.TELEPORT].animationSetupTime();

            knights[(int)KNIGHT.FLAME].isAnimatedMesh = true;
            knights[(int)KNIGHT.FLAME].animationSetupFire();


            // The whip and the wave load the same joint model. The wave receives knightPos as it
            // stands now, which initialise set to FRONT.
            fWhip = new FlameWhip(Game, "models\\knights\\flamewhip\\whipJoint2");
            fWhip.LoadContent();
            Game.Components.Add(fWhip);

            fWave = new FlameWave(Game, "models\\knights\\flamewhip\\whipJoint2",knightPos);
            fWave.LoadContent();
            Game.Components.Add(fWave);

            // Particles
            Game.Components.Add(chargedAttackEffectFire);
            // Particle systems are added to the component list only here, once per load, which is
            // why initialise never replaces them.
            Game.Components.Add(chargedAttackEffectSmoke);
            Game.Components.Add(collectCrystalParticles);
            Game.Components.Add(collectHeartParticles);
            Game.Components.Add(swordChargedAttackReleaseParticles);

            Game.Components.Add(arthurRunningMotionTrailKay);
            Game.Components.Add(arthurRunningMotionTrailLancelot);
            Game.Components.Add(arthurRunningMotionTrailGuinevere);
            Game.Components.Add(arthurRunningMotionTrailMerlin);
            Game.Components.Add(kayAttackModeMotionTrail);
            Game.Components.Add(ArthurPositionShowingParticles);
            Game.Components.Add(kayDefenseModeRingParticles);
            Game.Components.Add(kayModeSwitchingParticles);
            Game.Components.Add(kaySpecialActivateParticles);
            Game.Components.Add(kayAttackSpecialActivateShockwaveParticle);
            Game.Components.Add(kayDefenseToAttackRingBreakParticle);
            Game.Components.Add(kayAttackToDefenseRingFormParticle);
            Game.Components.Add(kayReflectBulletEffectParticles);
            Game.Components.Add(swordSwingTrailParticle);
            Game.Components.Add(kayAttackEyeMotionTrail);

            // Lancelot
            Game.Components.Add(lancelotAttackModeMotionTrail);
            Game.Components.Add(lancelotDefenseSpecialParticles);
            Game.Components.Add(lancelotDefenseModeRingParticles);
            Game.Components.Add(lancelotDefenseToAttackRingBreakParticle);
            Game.Components.Add(lancelotAttackToDefenseRingFormParticle);
            Game.Components.Add(lancelotOnArthurAttackModeSpecialParticle);
            Game.Components.Add(lancelotOnLancelotAttackModeSpecialParticle);
            Game.Components.Add(lancelotAttackSpecActivateParticle);

            // Guinevere
            Game.Components.Add(guinevereAttackModeMotionTrail);
            Game.Components.Add(guinevereDefenseModeRingParticles);
            Game.Components.Add(guinevereDefenseToAttackRingBreakParticle);
            Game.Components.Add(guinevereAttackToDefenseRingFormParticle);
            Game.Components.Add(this.guinevereAttackModeSpecialParticle);
            Game.Components.Add(guinevereDefenceModeNozzleParticles);

            // Merlin
            Game.Components.Add(merlinAttackModeMotionTrail);
            Game.Components.Add(merlinDefenseModeRingParticles);
            Game.Components.Add(merlinDefenseToAttackRingBreakParticle);
            Game.Components.Add(merlinAttackToDefenseRingFormParticle);

            // The DEFENCE knight's two shields are loaded, animated and registered once. Input
            // code later sets their position, existTime and active flag, and Draw renders them
            // only with that knight during a special.
            defShield = new GreenMegaShield(Game, "models\\knights\\KayDefence\\Kay_Defence_Special");
            defShield.LoadContent();
            defShield.isAnimatedMesh = true;
            defShield.animationSetup();
            Game.Components.Add(defShield);

            attShield = new GreenAttackShield(Game, "models\\knights\\KayAttack\\KayAttack");
            attShield.LoadContent();
            attShield.isAnimatedMesh = true;
            attShield.animationSetup();
            this.Game.Components.Add(attShield);

            // Both effects use a white sphere model and are updated and drawn by this class rather
            // than as components.
            swordSlash = new SwordSlash(Game, "models\\enemy\\whiteSphere", "Sword");
            swordSlash.LoadContent();
            avalonStrafe = new AvalonStrafe(Game, "models\\enemy\\whiteSphere", "Strafe");
            avalonStrafe.LoadContent();
            // Dot((1, 0), (0, −1)) is 0 and acos(0) is π/2, so the strafe starts with orientAngle
            // π/2 until a charged release sets its own angle.
            float perceivedAngle = Vector2.Dot(new Vector2(1, 0), -1f * Vector2.UnitY);
            avalonStrafe.orientAngle = (float)Math.Acos(perceivedAngle);
        }

        /// <summary>
        /// Renders the player and everything attached to it each frame, so it must run after
        /// LoadContent. It reads flags set by input handling (releaseChargeAttack, isInvincibility,
        /// usingSpecial, currHealth) and the shared camera in Game1.cam. Render states are restored
        /// in order: resetRenderstateFor3D follows the sprite drawing for the screen tint, and the
        /// alpha blending enabled for flicker is set back to Opaque before the knights draw. The
        /// combo and title overlays come last.
        /// </summary>
        public override void Draw(GameTime gameTime, Matrix camWorld) {
            // The flag is cleared here so the vibration for a charged release starts only once.
            if (releaseChargeAttack) {
                releaseChargeAttack = false;

                Game1.gamePadVib.setVibration(Game1.controllingPlayer,
                    0.0f,
                    chargedAttackStrength,
                    chargeAttackVibrationDuration);
            }

            // Draw Sword Swing
            if (swordSlash.isAnimationStarted == true) {
                // Drawn only while a slash is running.
                swordSlash.Draw(gameTime, camWorld); 
            }

            // Particle systems given psScale * v live in the player's frame. A particle at local
            // (2500, 0, 0) is scaled by 0.0002 and then by the 1000 in scale to 500 units, rotated
            // by orientAngle and moved to position. Systems given only the camera view use world
            // coordinates. Systems built with Matrix.CreateTranslation(knights[0].position) follow
            // the knights without the player's rotation.
            Matrix psScale = Matrix.CreateScale(0.0002f);
            Matrix v = scAndTrans * Game1.cam.view;
            chargedAttackEffectFire.SetCamera(psScale * v, Game1.cam.proj);
            chargedAttackEffectSmoke.SetCamera(psScale * v, Game1.cam.proj);
            collectCrystalParticles.SetCamera(psScale * v, Game1.cam.proj);
            collectHeartParticles.SetCamera(psScale * v, Game1.cam.proj);
            arthurRunningMotionTrailKay.SetCamera(Game1.cam.view, Game1.cam.proj);
            arthurRunningMotionTrailLancelot.SetCamera(Game1.cam.view, Game1.cam.proj);
            arthurRunningMotionTrailGuinevere.SetCamera(Game1.cam.view, Game1.cam.proj);
            arthurRunningMotionTrailMerlin.SetCamera(Game1.cam.view, Game1.cam.proj);
            swordChargedAttackReleaseParticles.SetCamera(psScale * v, Game1.cam.proj);
            kayAttackModeMotionTrail.SetCamera(Game1.cam.view, Game1.cam.proj);
            ArthurPositionShowingParticles.SetCamera(Game1.cam.view, Game1.cam.proj);
            // knights[0] serves as the anchor for every knight's effects, because movement code
            // keeps all four knight positions equal.
            kayModeSwitchingParticles.SetCamera(psScale * scale * Matrix.CreateTranslation(knights[0].position) * Game1.cam.view, Game1.cam.proj);
            kaySpecialActivateParticles.SetCamera(psScale * scale * Matrix.CreateTranslation(knights[0].position) * Game1.cam.view, Game1.cam.proj);
            kayAttackSpecialActivateShockwaveParticle.SetCamera(psScale * scale * Matrix.CreateTranslation(knights[0].position) * Game1.cam.view, Game1.cam.proj);
            kayDefenseModeRingParticles.SetCamera(psScale * v, Game1.cam.proj);
            kayDefenseToAttackRingBreakParticle.SetCamera(psScale * v, Game1.cam.proj);
            kayAttackToDefenseRingFormParticle.SetCamera(psScale * v, Game1.cam.proj);
            kayReflectBulletEffectParticles.SetCamera(psScale * scale * Matrix.CreateTranslation(knights[0].position) * Game1.cam.view, Game1.cam.proj);
            kayAttackEyeMotionTrail.SetCamera(Game1.cam.view, Game1.cam.proj);
            lancelotAttackModeMotionTrail.SetCamera(Game1.cam.view, Game1.cam.proj);
            lancelotDefenseSpecialParticles.SetCamera(Game1.cam.view, Game1.cam.proj);
            lancelotDefenseModeRingParticles.SetCamera(psScale * v, Game1.cam.proj);
            lancelotDefenseToAttackRingBreakParticle.SetCamera(psScale * v, Game1.cam.proj);
            lancelotAttackToDefenseRingFormParticle.SetCamera(psScale * v, Game1.cam.proj);
            lancelotOnArthurAttackModeSpecialParticle.SetCamera(Game1.cam.view, Game1.cam.proj);
            lancelotOnLancelotAttackModeSpecialParticle.SetCamera(Game1.cam.view, Game1.cam.proj);
            lancelotAttackSpecActivateParticle.SetCamera(psScale * scale * Matrix.CreateTranslation(knights[0].position) * Game1.cam.view, Game1.cam.proj);
            guinevereAttackModeMotionTrail.SetCamera(Game1.cam.view, Game1.cam.proj);
            guinevereDefenseModeRingParticles.SetCamera(psScale * v, Game1.cam.proj);
            guinevereDefenseToAttackRingBreakParticle.SetCamera(psScale * v, Game1.cam.proj);
            guinevereAttackToDefenseRingFormParticle.SetCamera(psScale * v, Game1.cam.proj);
            this.guinevereAttackModeSpecialParticle.SetCamera(psScale * scale * Matrix.CreateTranslation(knights[0].position) * Game1.cam.view, Game1.cam.proj);
            guinevereDefenceModeNozzleParticles.SetCamera(psScale * scale * Matrix.CreateTranslation(knights[0].position) * Game1.cam.view, Game1.cam.proj);
            merlinAttackModeMotionTrail.SetCamera(psScale * scale * Matrix.CreateTranslation(knights[0].position) * Game1.cam.view, Game1.cam.proj);
            merlinDefenseModeRingParticles.SetCamera(psScale * v, Game1.cam.proj);
            merlinDefenseToAttackRingBreakParticle.SetCamera(psScale * v, Game1.cam.proj);
            merlinAttackToDefenseRingFormParticle.SetCamera(psScale * v, Game1.cam.proj);
            // The sword trail uses an unscaled frame moved to the player's position, so Update
            // adds its particles as offsets from the player.
            swordSwingTrailParticle.SetCamera(Matrix.CreateTranslation(position) * Game1.cam.view, Game1.cam.proj);

            // Only the non-animated drawing path below needs these bone transforms.
            Matrix[] bones = new Matrix[mesh.Bones.Count];
            mesh.CopyAbsoluteBoneTransformsTo(bones);
           
            float alphaValue = 1.0f;
            if (isInvincibility == true)
            {
                Game1.device.BlendState = BlendState.AlphaBlend;
                // Flicker phase is floor(currentInvinceTime / maxInvinceTime × 10) mod 2. With
                // maxInvinceTime 2000, a time of 250 ms gives 1 (half transparent) and 450 ms
                // gives 2 (opaque), so the model alternates every tenth of the invincibility
                // period.
                double flicker = Math.Floor((double)currentInvinceTime / (double)maxInvinceTime * 10f) % 2;
                if (flicker != 0)
                    alphaValue = 0.5f;
            }

            float flashAlpha = 0.0f;
            // During the TELEPORT knight's attack-mode special, the 1×1 ScreenFlashTexture is
            // stretched over the whole window as a tinted quad.
            if (inAttackMode == true && currKnight == KNIGHT.TELEPORT && usingSpecial)
            {
                if ( ScreenFlashTexture != null )
                {                    
                    //DISABLE-BELOW-IF-LAGGING
                    Color color = new Color(194, 240 , 60, 84);
                    // NonPremultiplied blending uses the tint's alpha of 84 directly. SpriteBatch
                    // changes device states, which is why resetRenderstateFor3D follows before any
                    // model is drawn.
                    Game1.spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.NonPremultiplied);
                    Game1.spriteBatch.Draw(ScreenFlashTexture, new Rectangle(0, 0, Game1.w_width, Game1.w_height), color);
                    Game1.spriteBatch.End();
                    //END-DISABLE-BELOW-IF-LAGGING
                    
                    Game1.resetRenderstateFor3D();
                }
                // ElapsedGameTime.Milliseconds is only the millisecond part of the frame time,
                // which equals the whole frame time for frames shorter than one second.
                currWhiteFlashDuration += (float)gameTime.ElapsedGameTime.Milliseconds / 1000.0f;
            }

            // Low-health pulse. TotalGameTime.Milliseconds runs from 0 to 999 within each second,
            // so |sin(2π·ms/1000)| peaks twice per second. The base glow grows as health falls: at
            // health 15 it is 0.4 + (1 − 15/30) × 0.5 = 0.65, which is then multiplied by the
            // pulse. At or above the threshold flashAlpha stays 0 and the warning cue is stopped.
            if (currHealth < lowHealthWarningLevel) {
                if (playLife == true) {
                    lifeCue = AudioManager.GetCue("lowLife");
                    lifeCue.Play();
                    playLife = false;
                }
                
                float frequency = 2.0f * (float)Math.PI * (gameTime.TotalGameTime.Milliseconds / 1000.0f);
                float f = Math.Abs((float)Math.Sin(frequency));

                flashAlpha = 0.4f + ((1.0f - currHealth / lowHealthWarningLevel)) * 0.5f;
                flashAlpha *= f;
            } else { 
                // Health is back at or above the warning level, so the warning cue stops at once
                // and the latch is re-armed for the next time health drops.
                if (playLife == false && lifeCue != null && !lifeCue.IsStopped)
                    lifeCue.Stop(AudioStopOptions.Immediate);
                playLife = true;
            }
                   

            // Static-mesh path. Each BasicEffect gets the flicker alpha, a red emissive colour of
            // strength flashAlpha, default per-pixel lighting and the shared camera.
            if (isAnimatedMesh == false) {
                // Render our model.
                foreach (ModelMesh meshNow in mesh.Meshes) {
                    foreach (BasicEffect meshEffect in meshNow.Effects) {
                        meshEffect.Alpha = alphaValue;
                        if (currHealth < 10.0f) {
                            meshEffect.EmissiveColor = new Vector3(flashAlpha, 0, 0);
                        } else {
                            meshEffect.EmissiveColor = new Vector3(flashAlpha, 0, 0);
                        }
                        meshEffect.EnableDefaultLighting();
                        meshEffect.PreferPerPixelLighting = true;
                        // The world matrix applies the bone transform, then the 0.3-radian tilt,
                        // then scAndTrans, so the mesh is tilted before it is scaled, turned and
                        // placed.
                        meshEffect.World = bones[meshNow.ParentBone.Index] * Matrix.CreateRotationX(arthurRotationAttInit) * scAndTrans;
                        meshEffect.View = Game1.cam.view;
                        meshEffect.Projection = Game1.cam.proj;
                    }
                    meshNow.Draw();
                }
            } else { 
                // Draw Animated Model
                Matrix[] toWorldTransforms = animationPlayer.GetSkinTransforms();
                // Skinned path. Each skin transform is tilted by arthurRotationAttInit, turned to
                // match orientAngle, scaled by arthurModelScale and moved to position plus an
                // offset chosen by facing.
                Matrix[] totalTransforms = new Matrix[toWorldTransforms.Length];
                Vector3 modelOffset = new Vector3(0.0f, 0.0f, 0.0f);

                // The offset depends on facing. Exactly 0 (front) shifts X by −100; above 3
                // radians (near π, facing back) shifts X and Z by +100; other positive angles
                // shift Z by +200; negative angles shift Z by −100. Y is raised by 600 in every
                // case.
                if (orientAngle == 0.0f)
                    modelOffset.X = -100.0f;
                else if (orientAngle > 3.0f) {
                    modelOffset.X = 100.0f;
                    modelOffset.Z = 100.0f;
                }
                else if (orientAngle > 0.0f)
                    modelOffset.Z = 200.0f;
                else
                    modelOffset.Z = -100.0f;
             
                modelOffset.Y = 600.0f;

                for (int i = 0; i < toWorldTransforms.Length; ++i) {
                    // XNA multiplies row vectors, so the factors apply left to right: skin pose, X
                    // tilt, a −1.57 rotation about Z, a Y rotation of orientAngle − 1.57, scale,
                    // then the two translations.
                    totalTransforms[i] = toWorldTransforms[i] * Matrix.CreateRotationX(arthurRotationAttInit)
                        * Matrix.CreateRotationZ(-1.57f) * Matrix.CreateRotationY((orientAngle - 1.57f)) * Matrix.CreateScale(arthurModelScale) * Matrix.CreateTranslation(position) * Matrix.CreateTranslation(modelOffset);
                }

                foreach (ModelMesh Mesh in mesh.Meshes) {
                    // Each effect is cast to SkinnedEffect, so every mesh effect of this model
                    // must be one or the cast throws.
                    foreach (Effect E in Mesh.Effects) {
                        ((SkinnedEffect)E).SetBoneTransforms(totalTransforms);
                        ((SkinnedEffect)E).View = Game1.cam.view;
                        ((SkinnedEffect)E).Projection = Game1.cam.proj;
                        ((SkinnedEffect)E).Alpha = alphaValue;                    
                    }
                    Mesh.Draw();
                }
            }
            
            // Blending goes back to opaque in case invincibility switched on alpha blending, so
            // the whip, wave and knights are drawn opaque.
            Game1.device.BlendState = BlendState.Opaque;
            fWhip.Draw(gameTime);
            fWave.Draw(gameTime);

            // Only the current knight is drawn. For the DEFENCE knight during a special, the
            // attack or defence shield is drawn as well, chosen by mode.
            switch (currKnight) {
                case KNIGHT.DEFENCE:
                    knights[(int)KNIGHT.DEFENCE].Draw(gameTime, camWorld);
                    if (usingSpecial && inAttackMode)
                        attShield.Draw(gameTime, camWorld);
                    else if (usingSpecial && !inAttackMode)
                        defShield.Draw(gameTime, camWorld);
                    break;
                case KNIGHT.FLAME:
                    knights[(int)KNIGHT.FLAME].Draw(gameTime, camWorld);   
                    break;
                case KNIGHT.TURRET:
                    knights[(int)KNIGHT.TURRET].Draw(gameTime, camWorld);
                    break;
                case KNIGHT.TELEPORT:
                    knights[(int)KNIGHT.TELEPORT].Draw(gameTime, camWorld);
                    break;
            }

            if (usingShadowPosition)
                teleportShadow.Draw(gameTime, camWorld);

            // Combo & Message screen
            Game1.comboMgr.Draw(gameTime);
            // Both overlays are drawn after the 3D scene, so they appear on top of it.
            Game1.titleMgr.Draw(gameTime);
        }

        /// <summary>
        /// Sets toDraw on every particle system owned here. In defence mode Update turns a hidden
        /// ring system back on after its countdown, so the four ring systems do not stay off after
        /// stopDrawingAllParticles while Update runs in defence mode.
        /// </summary>
        public void startDrawingAllParticles() {
            chargedAttackEffectFire.toDraw = true;
            chargedAttackEffectSmoke.toDraw = true;
            collectCrystalParticles.toDraw = true;
            collectHeartParticles.toDraw = true;
            arthurRunningMotionTrailKay.toDraw = true;
            arthurRunningMotionTrailLancelot.toDraw = true;
            arthurRunningMotionTrailGuinevere.toDraw = true;
            arthurRunningMotionTrailMerlin.toDraw = true;
            swordChargedAttackReleaseParticles.toDraw = true;
            kayAttackModeMotionTrail.toDraw = true;
            ArthurPositionShowingParticles.toDraw = true;
            kayDefenseModeRingParticles.toDraw = true;
            kayModeSwitchingParticles.toDraw = true;
            kaySpecialActivateParticles.toDraw = true;
            kayAttackSpecialActivateShockwaveParticle.toDraw = true;
            kayDefenseToAttackRingBreakParticle.toDraw = true;
            kayAttackToDefenseRingFormParticle.toDraw = true;
            kayReflectBulletEffectParticles.toDraw = true;
            kayAttackEyeMotionTrail.toDraw = true;
            swordSwingTrailParticle.toDraw = true;
            lancelotAttackModeMotionTrail.toDraw = true;
            lancelotDefenseSpecialParticles.toDraw = true;
            lancelotDefenseModeRingParticles.toDraw = true;
            lancelotDefenseToAttackRingBreakParticle.toDraw = true;
            lancelotAttackToDefenseRingFormParticle.toDraw = true;
            lancelotOnArthurAttackModeSpecialParticle.toDraw = true;
            lancelotOnLancelotAttackModeSpecialParticle.toDraw = true;
            lancelotAttackSpecActivateParticle.toDraw = true;
            guinevereAttackModeMotionTrail.toDraw = true;
            guinevereDefenseModeRingParticles.toDraw = true;
            guinevereDefenseToAttackRingBreakParticle.toDraw = true;
            guinevereAttackToDefenseRingFormParticle.toDraw = true;
            this.guinevereAttackModeSpecialParticle.toDraw = true;
            guinevereDefenceModeNozzleParticles.toDraw = true;
            merlinAttackModeMotionTrail.toDraw = true;
            merlinDefenseModeRingParticles.toDraw = true;
            merlinDefenseToAttackRingBreakParticle.toDraw = true;
            merlinAttackToDefenseRingFormParticle.toDraw = true;
        }

        /// <summary>
        /// Clears toDraw on every particle system owned here. It is the counterpart of
        /// startDrawingAllParticles, and the two methods name the same systems.
        /// </summary>
        public void stopDrawingAllParticles() {
            chargedAttackEffectFire.toDraw = false;
            chargedAttackEffectSmoke.toDraw = false;
            collectCrystalParticles.toDraw = false;
            collectHeartParticles.toDraw = false;
            arthurRunningMotionTrailKay.toDraw = false;
            arthurRunningMotionTrailLancelot.toDraw = false;
            arthurRunningMotionTrailGuinevere.toDraw = false;
            arthurRunningMotionTrailMerlin.toDraw = false;
            swordChargedAttackReleaseParticles.toDraw = false;
            kayAttackModeMotionTrail.toDraw = false;
            ArthurPositionShowingParticles.toDraw = false;
            kayDefenseModeRingParticles.toDraw = false;
            kayModeSwitchingParticles.toDraw = false;
            kaySpecialActivateParticles.toDraw = false;
            kayAttackSpecialActivateShockwaveParticle.toDraw = false;
            kayDefenseToAttackRingBreakParticle.toDraw = false;
            kayAttackToDefenseRingFormParticle.toDraw = false;
            kayReflectBulletEffectParticles.toDraw = false;
            kayAttackEyeMotionTrail.toDraw = false;
            swordSwingTrailParticle.toDraw = false;
            lancelotAttackModeMotionTrail.toDraw = false;
            lancelotDefenseSpecialParticles.toDraw = false;
            lancelotDefenseModeRingParticles.toDraw = false;
            lancelotDefenseToAttackRingBreakParticle.toDraw = false;
            lancelotAttackToDefenseRingFormParticle.toDraw = false;
            lancelotOnArthurAttackModeSpecialParticle.toDraw = false;
            lancelotOnLancelotAttackModeSpecialParticle.toDraw = false;
            lancelotAttackSpecActivateParticle.toDraw = false;
            guinevereAttackModeMotionTrail.toDraw = false;
            guinevereDefenseModeRingParticles.toDraw = false;
            guinevereDefenseToAttackRingBreakParticle.toDraw = false;
            guinevereAttackToDefenseRingFormParticle.toDraw = false;
            this.guinevereAttackModeSpecialParticle.toDraw = false;
            guinevereDefenceModeNozzleParticles.toDraw = false;
            merlinAttackModeMotionTrail.toDraw = false;
            merlinDefenseModeRingParticles.toDraw = false;
            merlinDefenseToAttackRingBreakParticle.toDraw = false;
            merlinAttackToDefenseRingFormParticle.toDraw = false;
        }

        /// <summary>
        /// Per-frame logic. In the game-over state it only advances the Death animation and the
        /// reset timer. Otherwise it reads input and spawns the per-knight, per-mode particles. It
        /// then looks up neighbours in the Game1.qt grid for pickups and enemy contacts and ticks
        /// regeneration, invincibility, turret and teleport timers. Finally it moves the sword
        /// effects, updates the animation, stores the input snapshots, checks for game over and
        /// recomputes the kill totals.
        /// </summary>
        public override void Update(GameTime gameTime) {
            currKBS = Keyboard.GetState();
            currGPS = GamePad.GetState(Game1.controllingPlayer);

            if (playGameOverAnimation) {
                /* Game Over */
                GameResourceManager.gameResourceList.Clear();
                // During game over input is ignored, and the shared resource and enemy lists are
                // emptied on every frame of the animation.
                EnemyManager.enemyList.Clear();
             
                // Elapsed milliseconds accumulate toward the 1000 ms end of the animation.
                gameOverAnimationTimer += gameTime.ElapsedGameTime.Milliseconds;

                // Switches to the Death clip once; later frames only keep advancing it.
                if (animationPlayer.currentActionClip.identifier != "Death") {
                    animationPlayer.SetActionClip("Death");
                }

                // Play the actual animation.
                animationPlayer.UpdateByKeyframe(gameTime.ElapsedGameTime,
                                    true, Matrix.Identity);

                // After about 900 ms (the timer runs from 100 to 1000) the run is reset.
                // resetPlayCharStats ends by calling initialise on Game1.pc, and initialise runs
                // again here on this object. Both calls leave playGameOverAnimation false, so this
                // branch is not entered again.
                if (gameOverAnimationTimer >= 1000) { /* 1 sec */
                    resetPlayCharStats();
                    initialise();
                    /* Show GameOverScreen */
                    Game1.mainGameActive = false;
                    // Marks the main game inactive and opens the game-over screen through the
                    // screen manager.
                    Game1.screenManager.AddScreen(new GameOverScreen());
                }
            } else { /* Normal */
                // Only one input source is handled per frame: the gamepad when it is connected,
                // otherwise the keyboard.
                if (currGPS.IsConnected) {
                    HandleGamePadInput(gameTime);
                } else {
                    HandleKeyBoard(gameTime);
                }

                // One marker particle per frame, 500 units above the player, in world space.
                ArthurPositionShowingParticles.AddParticle(position + Vector3.UnitY * 500.0f, Vector3.Zero);

                // Emits a running trail in the current knight's colour, only on frames when the
                // gamepad moved the player.
                if (gotMovePC) {
                    for (int i = 0; i < 1; ++i) {
                        switch (currKnight) {
                            case KNIGHT.DEFENCE:
                                arthurRunningMotionTrailKay.AddParticle(position + Vector3.UnitY * 500.0f, Vector3.Zero);
                                break;
                            case KNIGHT.TURRET:
                                arthurRunningMotionTrailLancelot.AddParticle(position + Vector3.UnitY * 500.0f, Vector3.Zero);
                                break;
                            case KNIGHT.FLAME:
                                arthurRunningMotionTrailGuinevere.AddParticle(position + Vector3.UnitY * 500.0f, Vector3.Zero);
                                break;
                            case KNIGHT.TELEPORT:
                                arthurRunningMotionTrailMerlin.AddParticle(position + Vector3.UnitY * 500.0f, Vector3.Zero);
                                break;
                        }
                    }
                    gotMovePC = false;
                }

                // Continuous per-knight effects. In defence mode each frame adds one ring particle
                // at local (0, 1550, 0), which is 310 world units above the player after the 0.2
                // particle scale. In attack mode a trail follows the knight in world space, and
                // the DEFENCE knight also adds five eye-trail particles per frame.
                switch (currKnight) {
                    case KNIGHT.DEFENCE:
                        if (!inAttackMode) {
                            for (int i = 0; i < 1; ++i) {
                                kayDefenseModeRingParticles.AddParticle(RandomPointOnCircle(0.0f, false) + Vector3.UnitY * 1300.0f, Vector3.Zero);
                            }
                        }
                        else {
                            for (int i = 0; i < 1; ++i) {
                                kayAttackModeMotionTrail.AddParticle(knights[0].position + Vector3.UnitY * 500.0f, Vector3.Zero);
                            }
                            for (int i = 0; i < 5; ++i) {
                                kayAttackEyeMotionTrail.AddParticle(knights[0].position + Vector3.UnitY * 1000.0f, Vector3.Zero);
                            }
                        }
                        break;
                    case KNIGHT.FLAME:
                        if (!inAttackMode) {
                            for (int i = 0; i < 1; ++i) {
                                guinevereDefenseModeRingParticles.AddParticle(RandomPointOnCircle(0.0f, false) + Vector3.UnitY * 1300.0f, Vector3.Zero);
                            }
                            // The FLAME knight's defence nozzle emits five rising particles per
                            // frame in the knight-anchored frame. They sit 5000 local units, 1000
                            // world units, beyond the knight along the player-to-knight direction.
                            Vector3 direction = knights[0].position - position;
                            direction.Normalize();
                            for (int i = 0; i < 5; ++i) {
                                guinevereDefenceModeNozzleParticles.AddParticle(RandomPointOnCircle(0.0f, false) + direction * 5000 + Vector3.UnitY * 1500.0f, Vector3.UnitY * 5000.0f);
                            }
                        }
                        else {
                            for (int i = 0; i < 1; ++i) {
                                guinevereAttackModeMotionTrail.AddParticle(knights[0].position + Vector3.UnitY * 500.0f, Vector3.Zero);
                            }
                        }
                        break;
                    case KNIGHT.TURRET:
                        if (!inAttackMode) {
                            for (int i = 0; i < 1; ++i) {
                                lancelotDefenseModeRingParticles.AddParticle(RandomPointOnCircle(0.0f, false) + Vector3.UnitY * 1300.0f, Vector3.Zero);
                            }
                        }
                        else {
                            for (int i = 0; i < 1; ++i) {
                                lancelotAttackModeMotionTrail.AddParticle(knights[0].position + Vector3.UnitY * 500.0f, Vector3.Zero);
                            }
                        }
                        // TURRET specials read Game1.pc. In defence mode they add 50 rising
                        // particles per frame on a 300-unit circle around the knight. In attack
                        // mode they add one particle on the player and one on the knight each
                        // frame.
                        if (Game1.pc.usingSpecial && !Game1.pc.inAttackMode) {
                            for (int i = 0; i < 50; ++i) {
                                lancelotDefenseSpecialParticles.AddParticle(Game1.pc.RandomPointOnCircle(300, true) + knights[0].position + Vector3.UnitY * 500.0f, Vector3.UnitY * 1500.0f);
                            }
                        }
                        if (Game1.pc.inAttackMode && Game1.pc.usingSpecial) {
                            for (int i = 0; i < 1; ++i) {
                                lancelotOnArthurAttackModeSpecialParticle.AddParticle(Game1.pc.RandomPointOnCircle(0.0f, true) + position, Vector3.Zero);
                                lancelotOnLancelotAttackModeSpecialParticle.AddParticle(Game1.pc.RandomPointOnCircle(0.0f, true) + knights[0].position, Vector3.Zero);
                            }
                        }
                        break;
                    case KNIGHT.TELEPORT:
                        if (!inAttackMode) {
                            for (int i = 0; i < 1; ++i) {
                                merlinDefenseModeRingParticles.AddParticle(RandomPointOnCircle(0.0f, false) + Vector3.UnitY * 1300.0f, Vector3.Zero);
                            }
                        }
                        else {
                            for (int i = 0; i < 1; ++i) {
                                merlinAttackModeMotionTrail.AddParticle(Game1.pc.RandomPointOnCircle(0.0f, true) + Vector3.UnitY * 4700.0f, Vector3.Zero);
                            }
                        }
                        break;
                }

                // Charge effects start only once the charge passes startChargeDuration, the same
                // point at which a release becomes a charged shot.
                if (chargedDuration > startChargeDuration) {
                    UpdateChargedAttackEffect();
                }

                // In defence mode, each ring hidden by a mode switch is shown again once the
                // shared countdown runs out.
                if (!inAttackMode && !kayDefenseModeRingParticles.toDraw) {
                    timeLeftToDrawDefenseModeRingAfterModeChange -= (float)gameTime.ElapsedGameTime.Milliseconds / 1000.0f;
                    if (timeLeftToDrawDefenseModeRingAfterModeChange < 0.0f) {
                        timeLeftToDrawDefenseModeRingAfterModeChange = 0.6f;
                        kayDefenseModeRingParticles.toDraw = true;
                    }
                }

                if (!inAttackMode && !lancelotDefenseModeRingParticles.toDraw) {
                    timeLeftToDrawDefenseModeRingAfterModeChange -= (float)gameTime.ElapsedGameTime.Milliseconds / 1000.0f;
                    if (timeLeftToDrawDefenseModeRingAfterModeChange < 0.0f) {
                        timeLeftToDrawDefenseModeRingAfterModeChange = 0.6f;
                        lancelotDefenseModeRingParticles.toDraw = true;
                    }
                }

                if (!inAttackMode && !guinevereDefenseModeRingParticles.toDraw) {
                    timeLeftToDrawDefenseModeRingAfterModeChange -= (float)gameTime.ElapsedGameTime.Milliseconds / 1000.0f;
                    if (timeLeftToDrawDefenseModeRingAfterModeChange < 0.0f) {
                        timeLeftToDrawDefenseModeRingAfterModeChange = 0.6f;
                        guinevereDefenseModeRingParticles.toDraw = true;
                    }
                }

                if (!inAttackMode && !merlinDefenseModeRingParticles.toDraw) {
                    timeLeftToDrawDefenseModeRingAfterModeChange -= (float)gameTime.ElapsedGameTime.Milliseconds / 1000.0f;
                    if (timeLeftToDrawDefenseModeRingAfterModeChange < 0.0f) {
                        timeLeftToDrawDefenseModeRingAfterModeChange = 0.6f;
                        merlinDefenseModeRingParticles.toDraw = true;
                    }
                }

                // Quadtree stuff
                gridRow = Game1.qt.getGridRowFromPos(position.Z);
                // The cell is recomputed from the latest position before the neighbour search.
                gridCol = Game1.qt.getGridColFromPos(position.X);

                // Statistics
                totalPlaytime += (float)gameTime.ElapsedGameTime.Milliseconds / 1000.0f;
                // Mode time for the statistics. The running stretch of the current mode grows
                // here, and a mode switch compares it with the best before zeroing it.
                if (inAttackMode) {
                    currContinuousTimeInAttackMode += (float)gameTime.ElapsedGameTime.Milliseconds / 1000.0f;
                }
                else if (!inAttackMode) {
                    currContinuousTimeInDefenceMode += (float)gameTime.ElapsedGameTime.Milliseconds / 1000.0f;
                }

                // Teleport dash (no collision ??)
                bool collisionExceptForTeleport = true;
                // Collision handling is skipped in two cases: the TELEPORT knight in defence mode
                // with its shadow active during a special, and the TURRET knight in attack mode
                // during a special. The invincibility countdown sits in the same block, so it also
                // pauses in those cases.
                if (currKnight == KNIGHT.TELEPORT && usingShadowPosition == true && !inAttackMode && usingSpecial == true) {
                    collisionExceptForTeleport = false;
                }
                else if (currKnight == KNIGHT.TURRET && usingSpecial == true && inAttackMode == true) {
                    collisionExceptForTeleport = false;
                }

                // No Collisions Except For Teleport
                if (collisionExceptForTeleport) {
                    // The candidates are the player's own cell plus each of the eight neighbouring
                    // cells that lies inside the numDivision × numDivision grid. ToArray copies
                    // each cell, so later changes to the grid do not affect this frame's scan. At
                    // a corner such as row 0, column 0, only four cells are read.
                    neighbourEnList.AddRange(Game1.qt.grid[gridRow, gridCol].ToArray());
                    neighbourGResourceList.AddRange(Game1.qt.gridResource[gridRow, gridCol].ToArray());

                    if (gridRow >= 1 && gridRow < Game1.qt.numDivision) {
                        neighbourEnList.AddRange(Game1.qt.grid[(gridRow - 1), gridCol].ToArray());
                        neighbourGResourceList.AddRange(Game1.qt.gridResource[(gridRow - 1), gridCol].ToArray());
                    }

                    if (gridRow >= 1 && gridCol >= 1) {
                        neighbourEnList.AddRange(Game1.qt.grid[(gridRow - 1), (gridCol - 1)].ToArray());
                        neighbourGResourceList.AddRange(Game1.qt.gridResource[(gridRow - 1), (gridCol - 1)].ToArray());
                    }

                    if (gridRow >= 1 && gridCol < (Game1.qt.numDivision - 1)) {
                        neighbourEnList.AddRange(Game1.qt.grid[(gridRow - 1), (gridCol + 1)].ToArray());
                        neighbourGResourceList.AddRange(Game1.qt.gridResource[(gridRow - 1), (gridCol + 1)].ToArray());
                    }

                    if (gridRow < (Game1.qt.numDivision - 1)) {
                        neighbourEnList.AddRange(Game1.qt.grid[(gridRow + 1), gridCol].ToArray());
                        neighbourGResourceList.AddRange(Game1.qt.gridResource[(gridRow + 1), gridCol].ToArray());
                    }

                    if (gridRow < (Game1.qt.numDivision - 1) && gridCol >= 1) {
                        neighbourEnList.AddRange(Game1.qt.grid[(gridRow + 1), (gridCol - 1)].ToArray());
                        neighbourGResourceList.AddRange(Game1.qt.gridResource[(gridRow + 1), (gridCol - 1)].ToArray());
                    }

                    if (gridRow < (Game1.qt.numDivision - 1) && gridCol < (Game1.qt.numDivision - 1)) {
                        neighbourEnList.AddRange(Game1.qt.grid[(gridRow + 1), (gridCol + 1)].ToArray());
                        neighbourGResourceList.AddRange(Game1.qt.gridResource[(gridRow + 1), (gridCol + 1)].ToArray());
                    }

                    if (gridCol >= 1) {
                        neighbourEnList.AddRange(Game1.qt.grid[gridRow, gridCol - 1].ToArray());
                        neighbourGResourceList.AddRange(Game1.qt.gridResource[gridRow, gridCol - 1].ToArray());
                    }

                    if (gridCol < (Game1.qt.numDivision - 1)) {
                        neighbourEnList.AddRange(Game1.qt.grid[gridRow, gridCol + 1].ToArray());
                        neighbourGResourceList.AddRange(Game1.qt.gridResource[gridRow, gridCol + 1].ToArray());
                    }

                    // Collison detection -- resources
                    foreach (GameResource gr in neighbourGResourceList) {
                        // Every resource within 400 units is triggered on each frame it stays in
                        // range. The Collect sound starts only when no earlier Collect cue is
                        // still playing.
                        Vector3 diff = gr.position - position;
                        float l = diff.Length();
                        if (l < 400.0f) { //this value defines the range of the player magnetism (Changed from 300.0f)
                            //Resource Collision Detection
                            gr.triggerCollision();
                            if (crystalsCue == null || !crystalsCue.IsPlaying) {
                                crystalsCue = AudioManager.GetCue("Collect");
                                crystalsCue.Play();
                            }
                        }
                    }
                    // Emptied so the next frame starts again from the grid's contents.
                    neighbourGResourceList.Clear();

                    // Invincibility lasts until more than maxInvinceTime milliseconds have passed
                    // since the hit; then the counter resets.
                    if (isInvincibility == true) {
                        currentInvinceTime += gameTime.ElapsedGameTime.Milliseconds;
                        if (currentInvinceTime > maxInvinceTime) {
                            isInvincibility = false;
                            currentInvinceTime = 0;
                        }
                    }

                    // Enemy contact is checked within 200 units. An enemy in the Anxiety group is
                    // triggered with its second argument true, does not make the player
                    // invincible, and the scan continues. An enemy in any other group is triggered
                    // with false, starts invincibility and ends the scan, so at most one such
                    // contact counts per frame. While the player is not invincible, each Fear
                    // enemy reached by the scan also triggers its shadow, whatever its distance.
                    foreach (Enemy en in neighbourEnList) {
                        if (isInvincibility == false) {
                            float l = (en.position - position).Length();
                            if (l < 200.0f) {
                                if (en.myGroup == ENEMY_GROUP.ANXIETY) {
                                    en.triggerCollision(true, true, (int)ATTACKED_BY_TYPE.COLLISION_WITH_PC);
                                }
                                else {
                                    en.triggerCollision(true, false, (int)ATTACKED_BY_TYPE.COLLISION_WITH_PC);
                                    isInvincibility = true;
                                    currentInvinceTime = 0;
                                    break;
                                }
                            }
                            if (en.myGroup == ENEMY_GROUP.FEAR) {
                                ((Fear)en).fearShadow.triggerCollision();
                            }
                        }
                    }
                    // Cleared for the next frame, like the resource list.
                    neighbourEnList.Clear();
                }

                // Health regenerates only while no special is active and only in defence mode.
                // Each time defRecoveryTime runs out, defRecoveryRate is added; with a rate of 2
                // and an interval of 1 s, health 50 reaches 52 after one second. Reaching
                // reducedMaxHealth clamps the value and skips the sound and on-screen message.
                // Attack mode holds the countdown at its full interval.
                if (!usingSpecial) {
                    //PlayerChar Health Recovery per Second per 1 point increase
                    if (!inAttackMode) {
                        defRecoveryTime -= (float)(gameTime.ElapsedGameTime.TotalSeconds);
                        if (defRecoveryTime <= 0) {
                            currHealth += defRecoveryRate;

                            if (currHealth >= reducedMaxHealth)
                            {
                                currHealth = reducedMaxHealth;
                            }
                            else
                            {
                                cue = AudioManager.GetCue("healthRestore");
                                if ( !cue.IsPlaying )
                                    cue.Play();
                                Game1.titleMgr.collectedHealth((int)defRecoveryRate);
                            }
                            defRecoveryTime = defRecoveryTimeInit;
                        }
                    }
                    else {
                        defRecoveryTime = defRecoveryTimeInit;
                    }
                }

                //update sword swing position
                if (swordSlash.isAnimationStarted == true) {
                    // Together the four branches place the slash's hit area at position + 500 ×
                    // swordCollisionAreaCenterCoeffecient × (dir.X, 0, dir.Z). For dir (0.6, 0,
                    // −0.8) and a coefficient of 1, that is 300 units toward +X and 400 units
                    // toward −Z.
                    swordSlash.position = position;
                    if (swordSlash.dir.X > 0.0f) { //RIGHT
                        swordSlash.position += RIGHT * swordSlash.dir.X * swordSlash.swordCollisionAreaCenterCoeffecient;
                    }
                    else if (swordSlash.dir.X < 0.0f) { //LEFT
                        swordSlash.position += LEFT * swordSlash.dir.X * -1.0f * swordSlash.swordCollisionAreaCenterCoeffecient;
                    }
                    if (swordSlash.dir.Z > 0.0f) { //BACK
                        swordSlash.position += BACK * swordSlash.dir.Z * swordSlash.swordCollisionAreaCenterCoeffecient;
                    }
                    else if (swordSlash.dir.Z < 0.0f) { //FRONT
                        swordSlash.position += FRONT * swordSlash.dir.Z * -1.0f * swordSlash.swordCollisionAreaCenterCoeffecient;
                    }
                }
                // The slash and the strafe are updated every normal frame, whether or not they are
                // running.
                swordSlash.Update(gameTime);

                // Until a charged release starts it, the strafe follows the player, so it begins
                // from the player's current spot.
                if (avalonStrafe.isAnimationStarted == false)
                    avalonStrafe.position = position;

                avalonStrafe.Update(gameTime);

                #region HighScore
                // The best score follows the live score as soon as the live score beats it;
                // handleGameOver saves it.
                if (currScore > currHighScore) { /* No high score, current score update */
                    currHighScore = currScore;
                }
                #endregion

                // With a frequency of 200 ms, the ready flag becomes true on the first frame after
                // more than 200 ms have passed since the counter was last reset. The counter
                // resets whenever the flag is set, even if no shot followed.
                turretSpecialPlayerCurrentShootingFrequency += gameTime.ElapsedGameTime.Milliseconds;
                if (turretSpecialPlayerCurrentShootingFrequency > turretSpecialPlayerShootingFrequency) {
                    turretSpecialPlayerReadyToShoot = true;
                    turretSpecialPlayerCurrentShootingFrequency = 0;
                }

                // Teleport
                if (usingShadowPosition)
                    teleportShadow.Update(gameTime);

                if (usingKayReflect)
                    usingKayReflectTime -= (float)gameTime.ElapsedGameTime.TotalSeconds;

                    // The player's clip advances every normal frame.
                    if (isAnimatedMesh == true) {
                        animationPlayer.UpdateByKeyframe(gameTime.ElapsedGameTime,
                                           true, Matrix.Identity);

                        if (swordSlash.isAnimationStarted) {
                            // Swing trail: the angle moves 1.7 radians over swordSlashDuration,
                            // starting 1.0 radian before the facing angle. The point (−sin a, 0,
                            // −cos a) follows the same convention as orientAngle. At orientAngle 0
                            // and time 0 the first particle sits at 400 × (0.84, 0, −0.54) plus
                            // 500 up, in front of and to the +X side of the player, moving outward
                            // at 1000.
                            float swingStartAngle = orientAngle - 1.0f;
                            float swingArc = 1.7f;
                            float swingAngle = swingStartAngle + cumuDurationOfSwordSlash / swordSlashDuration * swingArc;
                            Vector3 on2DPlaneXZ;
                            on2DPlaneXZ = Vector3.Zero;
                            on2DPlaneXZ.X = (float)(-Math.Sin(swingAngle));
                            on2DPlaneXZ.Z = (float)(-Math.Cos(swingAngle));
                            cumuDurationOfSwordSlash += (float)gameTime.ElapsedGameTime.Milliseconds / 1000.0f;
                            for (int i = 0; i < 1; ++i) {
                                swordSwingTrailParticle.AddParticle(400.0f * on2DPlaneXZ + Vector3.UnitY * 500.0f, on2DPlaneXZ * 1000.0f);
                            }
                        }

                        // A keyframe index lower than last frame's while the Attack clip plays
                        // means the clip wrapped around, and that is where the slash ends.
                        if (animationPlayer.currentActionClip.identifier.Equals("Attack") && animationPlayer.currentKeyframe < arthurPrevFrame) {
                            swordSlash.isAnimationStarted = false;
                        }

                        // Stored after the wrap test, so the next frame compares against this
                        // frame's keyframe.
                        arthurPrevFrame = animationPlayer.currentKeyframe;
                    }
                    // scAndTrans is rebuilt after movement, then the snapshots are stored. Storing
                    // them before input handling would make prev equal curr and hide every
                    // press-and-release edge.
                    updateMatrix();
                    prevKBS = currKBS;
                    prevGPS = currGPS;

                    // PlayerChar dies
                    handleGameOver();
                    // handleGameOver, called just above, may switch Update into the game-over
                    // state for the next frame. Each total below is the plain sum of the matching
                    // field across all ten enemy groups, rebuilt every frame.
                    totalEnemyKilled = numAmbivalenceKilled + numAngerKilled + numAnxietyKilled + numApathyKilled + numDenialKilled + numDespairKilled + numDoubtKilled + numEmptinessKilled + numFearKilled + numRageKilled;
                    totalEnemyKilledBySword = numAmbivalenceKilledBySword + numAngerKilledBySword + numAnxietyKilledBySword + numApathyKilledBySword + numDenialKilledBySword + numDespairKilledBySword + numDoubtKilledBySword + numEmptinessKilledBySword + numFearKilledBySword + numRageKilledBySword;
                    totalEnemyKilledBySwordShot = numAmbivalenceKilledBySwordShot + numAngerKilledBySwordShot + numAnxietyKilledBySwordShot + numApathyKilledBySwordShot + numDenialKilledBySwordShot + numDespairKilledBySwordShot + numDoubtKilledBySwordShot + numEmptinessKilledBySwordShot + numFearKilledBySwordShot + numRageKilledBySwordShot;
                    totalEnemyKilledByWeakness = numAmbivalenceKilledByWeakness + numAngerKilledByWeakness + numAnxietyKilledByWeakness + numApathyKilledByWeakness + numDenialKilledByWeakness + numDespairKilledByWeakness + numDoubtKilledByWeakness + numEmptinessKilledByWeakness + numFearKilledByWeakness + numRageKilledByWeakness;

                    totalEnemyKilledByKayKnightAttackMode = numAmbivalenceKilledByKayKnightAttackMode + numAngerKilledByKayKnightAttackMode + numAnxietyKilledByKayKnightAttackMode + numApathyKilledByKayKnightAttackMode + numDenialKilledByKayKnightAttackMode + numDespairKilledByKayKnightAttackMode + numDoubtKilledByKayKnightAttackMode + numEmptinessKilledByKayKnightAttackMode + numFearKilledByKayKnightAttackMode + numRageKilledByKayKnightAttackMode;
                    totalEnemyKilledByKayKnightAttackModeSpecial = numAmbivalenceKilledByKayKnightAttackModeSpecial + numAngerKilledByKayKnightAttackModeSpecial + numAnxietyKilledByKayKnightAttackModeSpecial + numApathyKilledByKayKnightAttackModeSpecial + numDenialKilledByKayKnightAttackModeSpecial + numDespairKilledByKayKnightAttackModeSpecial + numDoubtKilledByKayKnightAttackModeSpecial + numEmptinessKilledByKayKnightAttackModeSpecial + numFearKilledByKayKnightAttackModeSpecial + numRageKilledByKayKnightAttackModeSpecial;

                    totalEnemyKilledByKayKnightDefenseMode = numAmbivalenceKilledByKayKnightDefenseMode + numAngerKilledByKayKnightDefenseMode + numAnxietyKilledByKayKnightDefenseMode + numApathyKilledByKayKnightDefenseMode + numDenialKilledByKayKnightDefenseMode + numDespairKilledByKayKnightDefenseMode + numDoubtKilledByKayKnightDefenseMode + numEmptinessKilledByKayKnightDefenseMode + numFearKilledByKayKnightDefenseMode + numRageKilledByKayKnightDefenseMode;
                    totalEnemyKilledByKayKnightDefenseModeSpecial = numAmbivalenceKilledByKayKnightDefenseModeSpecial + numAngerKilledByKayKnightDefenseModeSpecial + numAnxietyKilledByKayKnightDefenseModeSpecial + numApathyKilledByKayKnightDefenseModeSpecial + numDenialKilledByKayKnightDefenseModeSpecial + numDespairKilledByKayKnightDefenseModeSpecial + numDoubtKilledByKayKnightDefenseModeSpecial + numEmptinessKilledByKayKnightDefenseModeSpecial + numFearKilledByKayKnightDefenseModeSpecial + numRageKilledByKayKnightDefenseModeSpecial;

                    totalEnemyKilledByLancelotKnightAttackMode = numAmbivalenceKilledByLancelotKnightAttackMode + numAngerKilledByLancelotKnightAttackMode + numAnxietyKilledByLancelotKnightAttackMode + numApathyKilledByLancelotKnightAttackMode + numDenialKilledByLancelotKnightAttackMode + numDespairKilledByLancelotKnightAttackMode + numDoubtKilledByLancelotKnightAttackMode + numEmptinessKilledByLancelotKnightAttackMode + numFearKilledByLancelotKnightAttackMode + numRageKilledByLancelotKnightAttackMode;
                    totalEnemyKilledByLancelotKnightAttackModeSpecial = numAmbivalenceKilledByLancelotKnightAttackModeSpecial + numAngerKilledByLancelotKnightAttackModeSpecial + numAnxietyKilledByLancelotKnightAttackModeSpecial + numApathyKilledByLancelotKnightAttackModeSpecial + numDenialKilledByLancelotKnightAttackModeSpecial + numDespairKilledByLancelotKnightAttackModeSpecial + numDoubtKilledByLancelotKnightAttackModeSpecial + numEmptinessKilledByLancelotKnightAttackModeSpecial + numFearKilledByLancelotKnightAttackModeSpecial + numRageKilledByLancelotKnightAttackModeSpecial;

                    totalEnemyKilledByLancelotKnightDefenseMode = numAmbivalenceKilledByLancelotKnightDefenseMode + numAngerKilledByLancelotKnightDefenseMode + numAnxietyKilledByLancelotKnightDefenseMode + numApathyKilledByLancelotKnightDefenseMode + numDenialKilledByLancelotKnightDefenseMode + numDespairKilledByLancelotKnightDefenseMode + numDoubtKilledByLancelotKnightDefenseMode + numEmptinessKilledByLancelotKnightDefenseMode + numFearKilledByLancelotKnightDefenseMode + numRageKilledByLancelotKnightDefenseMode;
                    totalEnemyKilledByLancelotKnightDefenseModeSpecial = numAmbivalenceKilledByLancelotKnightDefenseModeSpecial + numAngerKilledByLancelotKnightDefenseModeSpecial + numAnxietyKilledByLancelotKnightDefenseModeSpecial + numApathyKilledByLancelotKnightDefenseModeSpecial + numDenialKilledByLancelotKnightDefenseModeSpecial + numDespairKilledByLancelotKnightDefenseModeSpecial + numDoubtKilledByLancelotKnightDefenseModeSpecial + numEmptinessKilledByLancelotKnightDefenseModeSpecial + numFearKilledByLancelotKnightDefenseModeSpecial + numRageKilledByLancelotKnightDefenseModeSpecial;

                    totalEnemyKilledByMerlinKnightAttackMode = numAmbivalenceKilledByMerlinKnightAttackMode + numAngerKilledByMerlinKnightAttackMode + numAnxietyKilledByMerlinKnightAttackMode + numApathyKilledByMerlinKnightAttackMode + numDenialKilledByMerlinKnightAttackMode + numDespairKilledByMerlinKnightAttackMode + numDoubtKilledByMerlinKnightAttackMode + numEmptinessKilledByMerlinKnightAttackMode + numFearKilledByMerlinKnightAttackMode + numRageKilledByMerlinKnightAttackMode;
                    totalEnemyKilledByMerlinKnightAttackModeSpecial = numAmbivalenceKilledByMerlinKnightAttackModeSpecial + numAngerKilledByMerlinKnightAttackModeSpecial + numAnxietyKilledByMerlinKnightAttackModeSpecial + numApathyKilledByMerlinKnightAttackModeSpecial + numDenialKilledByMerlinKnightAttackModeSpecial + numDespairKilledByMerlinKnightAttackModeSpecial + numDoubtKilledByMerlinKnightAttackModeSpecial + numEmptinessKilledByMerlinKnightAttackModeSpecial + numFearKilledByMerlinKnightAttackModeSpecial + numRageKilledByMerlinKnightAttackModeSpecial;

                    totalEnemyKilledByMerlinKnightDefenseMode = numAmbivalenceKilledByMerlinKnightDefenseMode + numAngerKilledByMerlinKnightDefenseMode + numAnxietyKilledByMerlinKnightDefenseMode + numApathyKilledByMerlinKnightDefenseMode + numDenialKilledByMerlinKnightDefenseMode + numDespairKilledByMerlinKnightDefenseMode + numDoubtKilledByMerlinKnightDefenseMode + numEmptinessKilledByMerlinKnightDefenseMode + numFearKilledByMerlinKnightDefenseMode + numRageKilledByMerlinKnightDefenseMode;
                    totalEnemyKilledByMerlinKnightDefenseModeSpecial = numAmbivalenceKilledByMerlinKnightDefenseModeSpecial + numAngerKilledByMerlinKnightDefenseModeSpecial + numAnxietyKilledByMerlinKnightDefenseModeSpecial + numApathyKilledByMerlinKnightDefenseModeSpecial + numDenialKilledByMerlinKnightDefenseModeSpecial + numDespairKilledByMerlinKnightDefenseModeSpecial + numDoubtKilledByMerlinKnightDefenseModeSpecial + numEmptinessKilledByMerlinKnightDefenseModeSpecial + numFearKilledByMerlinKnightDefenseModeSpecial + numRageKilledByMerlinKnightDefenseModeSpecial;

                    totalEnemyKilledByGuinevereKnightAttackMode = numAmbivalenceKilledByGuinevereKnightAttackMode + numAngerKilledByGuinevereKnightAttackMode + numAnxietyKilledByGuinevereKnightAttackMode + numApathyKilledByGuinevereKnightAttackMode + numDenialKilledByGuinevereKnightAttackMode + numDespairKilledByGuinevereKnightAttackMode + numDoubtKilledByGuinevereKnightAttackMode + numEmptinessKilledByGuinevereKnightAttackMode + numFearKilledByGuinevereKnightAttackMode + numRageKilledByGuinevereKnightAttackMode;
                    totalEnemyKilledByGuinevereKnightAttackModeSpecial = numAmbivalenceKilledByGuinevereKnightAttackModeSpecial + numAngerKilledByGuinevereKnightAttackModeSpecial + numAnxietyKilledByGuinevereKnightAttackModeSpecial + numApathyKilledByGuinevereKnightAttackModeSpecial + numDenialKilledByGuinevereKnightAttackModeSpecial + numDespairKilledByGuinevereKnightAttackModeSpecial + numDoubtKilledByGuinevereKnightAttackModeSpecial + numEmptinessKilledByGuinevereKnightAttackModeSpecial + numFearKilledByGuinevereKnightAttackModeSpecial + numRageKilledByGuinevereKnightAttackModeSpecial;

                    totalEnemyKilledByGuinevereKnightDefenseMode = numAmbivalenceKilledByGuinevereKnightDefenseMode + numAngerKilledByGuinevereKnightDefenseMode + numAnxietyKilledByGuinevereKnightDefenseMode + numApathyKilledByGuinevereKnightDefenseMode + numDenialKilledByGuinevereKnightDefenseMode + numDespairKilledByGuinevereKnightDefenseMode + numDoubtKilledByGuinevereKnightDefenseMode + numEmptinessKilledByGuinevereKnightDefenseMode + numFearKilledByGuinevereKnightDefenseMode + numRageKilledByGuinevereKnightDefenseMode;
                    totalEnemyKilledByGuinevereKnightDefenseModeSpecial = numAmbivalenceKilledByGuinevereKnightDefenseModeSpecial + numAngerKilledByGuinevereKnightDefenseModeSpecial + numAnxietyKilledByGuinevereKnightDefenseModeSpecial + numApathyKilledByGuinevereKnightDefenseModeSpecial + numDenialKilledByGuinevereKnightDefenseModeSpecial + numDespairKilledByGuinevereKnightDefenseModeSpecial + numDoubtKilledByGuinevereKnightDefenseModeSpecial + numEmptinessKilledByGuinevereKnightDefenseModeSpecial + numFearKilledByGuinevereKnightDefenseModeSpecial + numRageKilledByGuinevereKnightDefenseModeSpecial;
                    // The base component update runs last, after all of this frame's player state
                    // is settled.
                    base.Update(gameTime);
            }
        }

        /// <summary>
        /// Charge glow: each frame adds one fire particle on a 2500-unit local circle and one smoke
        /// particle on a 1500-unit circle, both rising at 8000. These systems use the player's
        /// frame, so the radii are about 500 and 300 world units after the 0.2 particle scale.
        /// </summary>
        public void UpdateChargedAttackEffect() {
            for (int i = 0; i < 1; ++i) {
                chargedAttackEffectFire.AddParticle(RandomPointOnCircle(2500f, true),
                    Vector3.UnitY * 8000.0f);
            }

            chargedAttackEffectSmoke.AddParticle(RandomPointOnCircle(1500f, true),
                Vector3.UnitY * 8000.0f);
        }

        /// <summary>
        /// Returns a random point on a horizontal circle of the given radius at height 250 (a
        /// quarter of 1000). The optional jitter is one random value from 0 to 200 added to both X
        /// and Z, which shifts the point along the X = Z diagonal; radius 1000, angle 0 and jitter
        /// 100 give (1100, 250, 100). Two random numbers are drawn on every call, with or without
        /// jitter.
        /// </summary>
        public Vector3 RandomPointOnCircle(float radius, bool gotJitter) {
            double angle = Game1.random.NextDouble() * Math.PI * 2;
            float jitter = (float)Game1.random.NextDouble() * 200.0f;
            if (!gotJitter)
                jitter = 0.0f;

            float x = (float)Math.Cos(angle);
            float z = (float)Math.Sin(angle);

            return new Vector3((x * radius) + jitter, (1.0f / 4.0f) * 1000.0f, (z * radius) + jitter);
        }

        /// <summary>
        /// Builds the point from the static knightPos, scaled by radius in X and Z, at the given
        /// height. With knightPos at FRONT (0, 0, −500), radius 1 and height 3000 it returns (0,
        /// 3000, −500); radius 0 gives a point straight above the frame's origin.
        /// </summary>
        public Vector3 RandomPointOnCircleAroundKnight(float radius, float height) {
            double angle = Game1.random.NextDouble();
            float x = knightPos.X;
            float z = knightPos.Z;
            return new Vector3(x * radius, height, z * radius);
        }

        /// <summary>
        /// Gamepad control for one frame. Releasing a shoulder button toggles attack and defence
        /// mode, and releasing the right trigger starts a special. The rest runs only while the
        /// defence shield special is off: A, B, X and Y switch knights, the left trigger charges
        /// and releases the sword, the left stick moves and turns the player, and the right stick
        /// moves, aims or places the knights. The method ends by choosing the player's animation
        /// from what happened.
        /// </summary>
        private void HandleGamePadInput(GameTime gameTime) {
            // Start-of-frame position and clip name, compared at the end of the method to detect
            // movement and clip changes.
            prevPosition = position;

            prevAnimationAction = currAnimationAction;
            
            bool gotMove = false;
            bool gotAttackPC = false;
            bool gotOffensePos = false;
            bool gotCharge = false;

            // && binds tighter than ||, so releasing either shoulder button toggles the mode, each
            // gated by its own enabled flag.
            if (currGPS.IsButtonUp(Buttons.LeftShoulder) && prevGPS.IsButtonDown(Buttons.LeftShoulder) && isLeftShoulderButtonEnabled ||
                currGPS.IsButtonUp(Buttons.RightShoulder) && prevGPS.IsButtonDown(Buttons.RightShoulder) && isRightShoulderButtonEnabled) {
                if (inAttackMode) {
                    cue = AudioManager.GetCue("EventUp");
                    cue.Play();

                    // Leaving attack mode: 400 ring-form particles start on a 7000-unit local
                    // circle (1400 world units) and fly toward its centre at 5000 to 6500.
                    for (int i = 0; i < 400; ++i) {
                        float magnitude = 5000 + (1500) * (float)(Game1.random.NextDouble());
                        Vector3 p = RandomPointOnCircle(7000.0f, true);
                        Vector3 destP = -p;
                        destP.Y = 0;
                        destP.Normalize();
                        switch (currKnight) {
                            case KNIGHT.DEFENCE:
                                kayAttackToDefenseRingFormParticle.AddParticle(p, destP * magnitude);
                                break;
                            case KNIGHT.FLAME:
                                guinevereAttackToDefenseRingFormParticle.AddParticle(p, destP * magnitude);
                                break;
                            case KNIGHT.TURRET:
                                lancelotAttackToDefenseRingFormParticle.AddParticle(p, destP * magnitude);
                                break;
                            case KNIGHT.TELEPORT:
                                merlinAttackToDefenseRingFormParticle.AddParticle(p, destP * magnitude);
                                break;
                        }
                    }

                    currWhiteFlashDuration = 0.0f;

                    // A mode change cancels any running special. Here the attack shield turns off
                    // with its lasting time restored, and the special counts as used.
                    if (usingSpecial) {
                        attShield.existTime = Game1.currGameConstantsSetting.DefenceAttackSpecialLastingTime;
                        attShield.position = knights[0].position;
                        attShield.active = false;
                        for (int i = 0; i < 100; ++i) {
                            kaySpecialActivateParticles.AddParticle(RandomPointOnCircleAroundKnight(1.0f, 3000.0f),
                                Vector3.Zero);
                        }
                        usingSpecial = false;
                    }

                    // Snaps the knights to the nearest of the four sides. After normalising, the
                    // dot with (0, 1) is the Z part, and theta is its angle in degrees; because +Z
                    // is BACK, theta below 45 picks BACK. A knight at relative (300, 0, −400)
                    // gives (0.6, 0, −0.8), theta ≈ 143°, so FRONT with angle 0. A knight at (400,
                    // 0, 300) gives theta ≈ 53° with positive X, so RIGHT with angle −π/2.
                    knightPos = knights[0].position - position;
                    knightPos.Normalize();
                    Vector3 dir = Vector3.Zero;
                    float perceivedAngle = Vector2.Dot(new Vector2(knightPos.X, knightPos.Z), new Vector2(0, 1));
                    float theta = (180.0f) * (float)Math.Acos((double)perceivedAngle) / (float)Math.PI;        
                    float angle = 0.0f;
                    if (0.0f <= theta && theta < 45.0f) {
                        dir = BACK;
                        angle = (float)Math.PI; //180
                    }
                    else if (45.0f <= theta && theta < 135.0f) {
                        if (0.0f < knightPos.X) {
                            dir = RIGHT;
                            angle = -(float)Math.PI / 2.0f; //-90
                        }
                        else {
                            dir = LEFT;
                            angle = (float)Math.PI / 2.0f; //90
                        }
                    }
                    else if (135.0f <= theta && theta <= 180.0f) {
                        dir = FRONT;
                        angle = 0.0f; //0
                    }
                    // knightPos becomes the full 500-unit offset and every knight is placed there,
                    // so all four share one position again.
                    knightPos = dir;
                    for (int i = 0; i < NUM_KNIGHT; ++i) {
                        knights[i].position = position + knightPos;
                        knights[i].orientAngle = angle;
                        knights[i].prevDir = knightPos;
                        knights[i].dir = knightPos;
                    }

                    // Closes the attack-mode stretch: it is kept if it is the longest so far, then
                    // counting starts again from zero.
                    if (currContinuousTimeInAttackMode > highestContinuousTimeInAttackMode) {
                        highestContinuousTimeInAttackMode = currContinuousTimeInAttackMode;
                    }
                    currContinuousTimeInAttackMode = 0.0f;

                    // The TURRET knight returns to its defence firing rate. The TELEPORT knight's
                    // field sound stops and its aura speed returns to normal.
                    if (currKnight == KNIGHT.TURRET) {
                        knights[(int)KNIGHT.TURRET].turretShootingFrequency = knights[(int)KNIGHT.TURRET].turretNormalShootingFrequencyDefenceMode;
                    }
                    else if (currKnight == KNIGHT.TELEPORT) {
                        knights[(int)KNIGHT.TELEPORT].timeCue.Stop(AudioStopOptions.Immediate);
                        knights[(int)KNIGHT.TELEPORT].teleportSpeedCuttingAuraCurrent = knights[(int)KNIGHT.TELEPORT].teleportSpeedCuttingAuraNormal;
                    }
                } else {
                    // Entering attack mode hides the current knight's defence ring; Update shows
                    // it again after the countdown once the player is back in defence mode.
                    cue = AudioManager.GetCue("EventDown");
                    cue.Play();

                    switch (currKnight) {
                        case KNIGHT.DEFENCE:
                            kayDefenseModeRingParticles.toDraw = false;
                            break;
                        case KNIGHT.FLAME:
                            guinevereDefenseModeRingParticles.toDraw = false;
                            break;
                        case KNIGHT.TURRET:
                            lancelotDefenseModeRingParticles.toDraw = false;
                            break;
                        case KNIGHT.TELEPORT:
                            merlinDefenseModeRingParticles.toDraw = false;
                            break;
                    }

                    // Then 400 ring-break particles fly outward from a 4300-unit local circle (860
                    // world units) at 5000 to 6500.
                    for (int i = 0; i < 400; ++i) {
                        float magnitude = 5000 + (1500) * (float)(Game1.random.NextDouble());
                        Vector3 p = RandomPointOnCircle(4300, true);
                        Vector3 destP = p;
                        destP.Y = 0;
                        destP.Normalize();
                        switch (currKnight) {
                            case KNIGHT.DEFENCE:
                                kayDefenseToAttackRingBreakParticle.AddParticle(p, destP * magnitude);
                                break;
                            case KNIGHT.FLAME:
                                guinevereDefenseToAttackRingBreakParticle.AddParticle(p, destP * magnitude);
                                break;
                            case KNIGHT.TURRET:
                                lancelotDefenseToAttackRingBreakParticle.AddParticle(p, destP * magnitude);
                                break;
                            case KNIGHT.TELEPORT:
                                merlinDefenseToAttackRingBreakParticle.AddParticle(p, destP * magnitude);
                                break;
                        }
                    }

                    // A mode change cancels any running special. Here it also clears defShieldOn,
                    // which lifts the lock on movement and knight switching.
                    if (usingSpecial) {
                        defShield.existTime = Game1.currGameConstantsSetting.DefenceDefenceSpecialLastingTime;
                        defShield.position = position;
                        defShield.active = false;
                        defShieldOn = false;
                        for (int i = 0; i < 100; ++i) {
                            kaySpecialActivateParticles.AddParticle(RandomPointOnCircleAroundKnight(1.0f, 3000.0f),
                              Vector3.Zero);
                        }
                        usingSpecial = false;
                    }
                    
                    if (currContinuousTimeInDefenceMode > highestContinuousTimeInDefenceMode) {
                        highestContinuousTimeInDefenceMode = currContinuousTimeInDefenceMode;
                    }
                    currContinuousTimeInDefenceMode = 0.0f;

                    // The TURRET knight switches to its attack firing rate, and the TELEPORT
                    // knight starts the field sound that leaving attack mode stops.
                    if (currKnight == KNIGHT.TURRET) {
                        knights[(int)KNIGHT.TURRET].turretShootingFrequency = knights[(int)KNIGHT.TURRET].turretNormalShootingFrequencyAttackMode;
                    }

                    if (currKnight == KNIGHT.TELEPORT) {
                        knights[(int)KNIGHT.TELEPORT].timeCue = AudioManager.GetCue("TimeField");
                        knights[(int)KNIGHT.TELEPORT].timeCue.Play();
                    }
                }

                // Fifty mode-switch particles appear in the knight-anchored frame.
                for (int i = 0; i < 50; ++i) {
                    kayModeSwitchingParticles.AddParticle(RandomPointOnCircleAroundKnight(1.0f, 250.0f) + Vector3.UnitY * 1000.0f,
                        Vector3.Zero);
                }

                // The mode is toggled only after both branches have run, because they test the old
                // mode. The current knight then swaps to the new mode's animation.
                inAttackMode = !inAttackMode;
                knights[(int)currKnight].swapAnimationBetweenAttackAndDefence(inAttackMode);

                // Any mode change ends an active TELEPORT shadow. For the FLAME knight it pauses
                // the tick sound, stops the flame sound and zeroes the explosion timer.
                if (usingShadowPosition && currKnight == KNIGHT.TELEPORT) {
                    usingShadowPosition = false;
                    knights[(int)KNIGHT.TELEPORT].teleportSpeedCuttingAuraCurrent = knights[(int)KNIGHT.TELEPORT].teleportSpeedCuttingAuraNormal;
                }
                else if (currKnight == KNIGHT.FLAME) {
                    if (knights[(int)KNIGHT.FLAME].tickCue != null && knights[(int)KNIGHT.FLAME].tickCue.IsPlaying) 
                        knights[(int)KNIGHT.FLAME].tickCue.Pause();
                    if (knights[(int)KNIGHT.FLAME].flameCue != null && knights[(int)KNIGHT.FLAME].flameCue.IsPlaying) 
                        knights[(int)KNIGHT.FLAME].flameCue.Stop(AudioStopOptions.Immediate);

                    knights[(int)KNIGHT.FLAME].timeToExplode = 0; 
                }

                // Every mode change refreshes the current knight's existTime from its special
                // lasting time.
                knights[(int)currKnight].existTime = knights[(int)currKnight].updateCurrentSpecialLastingTime();
            }

            // A special starts on right-trigger release, but only if a special remains and none is
            // active. The effect depends on knight and mode; in every case usingSpecial is set and
            // one special is used up.
            if (prevGPS.IsButtonDown(Buttons.RightTrigger) && currGPS.IsButtonUp(Buttons.RightTrigger) && isRightTriggerEnabled && specialMoves > 0 && usingSpecial == false) {
                cue = AudioManager.GetCue("SpecialStart");
                cue.Play();

                // In attack mode: DEFENCE raises the attack shield at the knight with activation
                // and shockwave particles; FLAME plays a boom, refreshes its lasting time and
                // sends 100 particles upward; TELEPORT switches its aura to special speed; TURRET
                // switches to its special attack firing rate.
                if (inAttackMode) {
                    if (currKnight == KNIGHT.DEFENCE){
                        attShield.existTime = Game1.currGameConstantsSetting.DefenceAttackSpecialLastingTime;
                        attShield.position = knights[0].position;
                        attShield.active = true;
                        for (int i = 0; i < 100; ++i) {
                            kaySpecialActivateParticles.AddParticle(RandomPointOnCircleAroundKnight(1.0f, 3000.0f),
                                Vector3.Zero);
                        }

                        for (int i = 0; i < 1; ++i) {
                            kayAttackSpecialActivateShockwaveParticle.AddParticle(RandomPointOnCircleAroundKnight(0.0f, 3000.0f),
                                Vector3.Zero);
                        }
                    }
                    else if (currKnight == KNIGHT.FLAME) {
                        cue = AudioManager.GetCue("boom");
                        cue.Play();
                        knights[(int)KNIGHT.FLAME].existTime = knights[(int)KNIGHT.FLAME].updateCurrentSpecialLastingTime();   
                        for (int i = 0; i < 100; ++i) {
                            this.guinevereAttackModeSpecialParticle.AddParticle(Vector3.UnitY * 3100 + RandomPointOnCircle(1000, true), Vector3.UnitY * 3000.0f);
                        }
                    }
                    else if (currKnight == KNIGHT.TELEPORT) {    
                        knights[(int)KNIGHT.TELEPORT].teleportSpeedCuttingAuraCurrent = knights[(int)KNIGHT.TELEPORT].teleportSpeedCuttingAuraSpecial;
                    }
                    else { //TURRET
                        knights[(int)KNIGHT.TURRET].turretShootingFrequency = knights[(int)KNIGHT.TURRET].turretSpecialShootingFrequencyAttackMode;
                        for (int i = 0; i < 1; ++i) {
                            lancelotAttackSpecActivateParticle.AddParticle(RandomPointOnCircleAroundKnight(0.0f, 3000.0f),
                                Vector3.Zero);
                        }
                    }
                }
                else {
                    // In defence mode: DEFENCE raises the defence shield at the player and sets
                    // defShieldOn, which locks movement while it stays set; FLAME starts the whip
                    // trail toward knightPos; TELEPORT starts the shadow at the player's spot;
                    // TURRET switches to its special defence firing rate.
                    if (currKnight == KNIGHT.DEFENCE) {
                        defShield.existTime = Game1.currGameConstantsSetting.DefenceDefenceSpecialLastingTime;
                        defShield.position = position;
                        defShield.active = true;
                        defShield.defenseShieldSpecialParticles.toDraw = true;
                        defShieldOn = true;
                    }
                    else if (currKnight == KNIGHT.FLAME) {
                        fWhip.initTrail(knightPos);
                    }
                    else if (currKnight == KNIGHT.TELEPORT) {
                        // The shadow begins and ends at the current position, and shadowPosition
                        // records that spot. getPlayerPosition now reports it while in defence
                        // mode.
                        teleportShadow.setProperty(position, position);
                        shadowPosition = position;
                        usingShadowPosition = true;
                    }
                    else { //TURRET
                        knights[(int)KNIGHT.TURRET].turretShootingFrequency = knights[(int)KNIGHT.TURRET].turretSpecialShootingFrequencyDefenceMode;
                    }
                }

                // usingSpecial stays set until something clears it; a mode change clears it for
                // every knight.
                usingSpecial = true;
                specialMoves--;
            }

            // While the defence shield special is on, everything from here to the facing update is
            // skipped, so the player cannot switch knights, attack or move.
            if (!defShieldOn) {
                // Knight switch on A release: the old knight runs its leave hook and goes
                // inactive, then the new knight becomes active, takes the current mode's animation
                // and runs its enter hook. Clip names differ per knight, which is why each button
                // sets its own pair of names.
                if (currGPS.IsButtonUp(Buttons.A) && prevGPS.IsButtonDown(Buttons.A) && isAButtonEnabled && currKnight != KNIGHT.DEFENCE) {
                    knights[(int)currKnight].taskTodoBeforeChangingKnight();
                    knights[(int)currKnight].active = false;
                    currKnight = KNIGHT.DEFENCE;
                    knights[(int)currKnight].active = true;
                    knights[(int)currKnight].swapAnimationBetweenAttackAndDefence(inAttackMode);
                    if (inAttackMode) {
                        knights[(int)currKnight].animationPlayer.SetActionClip("Attack");
                    }
                    else {
                        knights[(int)currKnight].animationPlayer.SetActionClip("Idle");
                    }
                    knights[(int)currKnight].taskTodoAfterChangingKnight();
                }

                // Switching to FLAME also turns both the old and the new knight to FRONT, and
                // FLAME's clips are named "Idle (Loop)" and "BindPose".
                if (currGPS.IsButtonUp(Buttons.B) && prevGPS.IsButtonDown(Buttons.B) && isBButtonEnabled && currKnight != KNIGHT.FLAME) {
                    knights[(int)currKnight].prevDir = FRONT;
                    knights[(int)currKnight].dir = FRONT;
                    knights[(int)currKnight].taskTodoBeforeChangingKnight();
                    knights[(int)currKnight].active = false;
                    currKnight = KNIGHT.FLAME;
                    knights[(int)currKnight].active = true;
                    knights[(int)currKnight].swapAnimationBetweenAttackAndDefence(inAttackMode);
                    if (inAttackMode) {
                        knights[(int)currKnight].animationPlayer.SetActionClip("Idle (Loop)");
                    }
                    else {
                        knights[(int)currKnight].animationPlayer.SetActionClip("BindPose");
                    }
                    knights[(int)currKnight].prevDir = FRONT;
                    knights[(int)currKnight].dir = FRONT;
                    knights[(int)currKnight].taskTodoAfterChangingKnight();
                }

                if (currGPS.IsButtonUp(Buttons.X) && prevGPS.IsButtonDown(Buttons.X) && isXButtonEnabled && currKnight != KNIGHT.TURRET) {
                    knights[(int)currKnight].taskTodoBeforeChangingKnight();
                    knights[(int)currKnight].active = false;
                    currKnight = KNIGHT.TURRET;
                    knights[(int)currKnight].active = true;
                    knights[(int)currKnight].swapAnimationBetweenAttackAndDefence(inAttackMode);
                    if (inAttackMode) {
                        knights[(int)currKnight].animationPlayer.SetActionClip("Attack");
                    }
                    else {
                        knights[(int)currKnight].animationPlayer.SetActionClip("Idle");
                    }
                    knights[(int)currKnight].taskTodoAfterChangingKnight();
                }

                if (currGPS.IsButtonUp(Buttons.Y) && prevGPS.IsButtonDown(Buttons.Y) && isYButtonEnabled && currKnight != KNIGHT.TELEPORT) {
                    knights[(int)currKnight].taskTodoBeforeChangingKnight();
                    knights[(int)currKnight].active = false;
                    currKnight = KNIGHT.TELEPORT;
                    knights[(int)currKnight].active = true;
                    knights[(int)currKnight].swapAnimationBetweenAttackAndDefence(inAttackMode);
                    if (inAttackMode) {
                        knights[(int)currKnight].animationPlayer.SetActionClip("Attack");
                    }
                    else {
                        knights[(int)currKnight].animationPlayer.SetActionClip("Idle");
                    }
                    knights[(int)currKnight].taskTodoAfterChangingKnight();
                }

                // Holding the left trigger adds elapsed milliseconds to chargedDuration, up to
                // maxChargeDuration. The charge sound starts once, when the charge passes
                // startChargeDuration, and gotCharge is set only on that frame.
                if (currGPS.IsButtonDown(Buttons.LeftTrigger) && isLeftTriggerEnabled) {
                    if (chargedDuration > startChargeDuration && playCharge == true) {
                        chargeCue = AudioManager.GetCue("ChargeSword");
                        chargeCue.Play();
                        playCharge = false;
                        gotCharge = true;
                    }
                    if (chargedDuration < maxChargeDuration) {
                        chargedDuration += gameTime.ElapsedGameTime.Milliseconds;
                        if (chargedDuration > maxChargeDuration)
                            chargedDuration = maxChargeDuration;
                    }
                }
                // On release the charge decides the attack. Above startChargeDuration it fires a
                // sword projectile with strength (chargedDuration − start) / (max − start); for
                // start 500, max 2000 and a charge of 1250, that is 0.5. Otherwise a slash starts
                // if none is running. Either way the charge is cleared and the sound latch
                // re-armed.
                if (prevGPS.IsButtonDown(Buttons.LeftTrigger) && currGPS.IsButtonUp(Buttons.LeftTrigger) && isLeftTriggerEnabled) {
                    if (playCharge == false)
                        chargeCue.Stop(AudioStopOptions.Immediate);
                    if (chargedDuration > startChargeDuration) {
                        cue = AudioManager.GetCue("SwordShoot");
                        cue.Play();
                        releaseChargeAttack = true;
                        chargedAttackStrength = (chargedDuration - startChargeDuration) / (maxChargeDuration - startChargeDuration);
                        for (int i = 0; i < 2; ++i) {
                            // The random radius is multiplied by 0, so both release particles
                            // spawn within the 0–200 local jitter at local height 1750, about 350
                            // world units above the player.
                            swordChargedAttackReleaseParticles.AddParticle(RandomPointOnCircle((float)Game1.random.NextDouble() * 0.0f, true) + new Vector3(0.0f, 1500.0f, 0.0f), Vector3.Zero);
                        }
                        // The shot direction comes from orientAngle: (−sin, 0, −cos) gives −Z at 0
                        // and −X at π/2, the same convention the stick code uses.
                        Vector3 dirVector3 = Vector3.Zero;
                        dirVector3.X = (float)(-Math.Sin(orientAngle));
                        dirVector3.Z = (float)(-Math.Cos(orientAngle));
                        Game1.shotProjMgr.addOneProjectile(position, dirVector3, "models\\projectile\\Sword_Projectile", orientAngle, true, false);
                        chargedDuration = 0.0f;

                        // The strafe takes its angle from facingDirectionVector3. The acos of the
                        // dot with (0, −1) gives a value from 0 to π, and a positive X mirrors it
                        // to 2π minus that value. Facing +X therefore gives 3π/2, the same heading
                        // as orientAngle −π/2.
                        if (avalonStrafe.isAnimationStarted == false) {
                            avalonStrafe.dir = facingDirectionVector3;
                            Vector2 distanceXZV2 = new Vector2(0, 0);
                            distanceXZV2.X = avalonStrafe.dir.X;
                            distanceXZV2.Y = avalonStrafe.dir.Z;
                            float perceivedAngle = Vector2.Dot(distanceXZV2, -1f * Vector2.UnitY);
                            avalonStrafe.orientAngle = (float)Math.Acos(perceivedAngle);
                            if (distanceXZV2.X > 0.0f) {
                                avalonStrafe.orientAngle = (float)(Math.PI * 2.0f - avalonStrafe.orientAngle);
                            }
                        }
                        avalonStrafe.isAnimationStarted = true;
                        gotAttackPC = true;
                    } else {
                        // swordSlash
                        if (swordSlash.isAnimationStarted == false) {
                            // The slash aims along the last movement direction, using the same
                            // angle rule as the strafe. Resetting cumuDurationOfSwordSlash
                            // restarts the trail sweep.
                            cue = AudioManager.GetCue("SwordSlash");
                            cue.Play();
                            swordSlash.dir = facingDirectionVector3;
                            Vector2 distanceXZV2 = new Vector2(0, 0);
                            distanceXZV2.X = facingDirectionVector3.X;
                            distanceXZV2.Y = facingDirectionVector3.Z;
                            float perceivedAngle = Vector2.Dot(distanceXZV2, -1f * Vector2.UnitY);
                            swordSlash.orientAngle = (float)Math.Acos(perceivedAngle);
                            if (distanceXZV2.X > 0.0f) {
                                swordSlash.orientAngle = (float)(Math.PI * 2.0f - swordSlash.orientAngle);
                            }
                            swordSlash.isAnimationStarted = true;
                            cumuDurationOfSwordSlash = 0.0f;
                            gotOffensePos = true;
                        }
                    }
                    chargedDuration = 0.0f;
                    playCharge = true;
                }

                GamePadThumbSticks thumbSticks =
                    GamePad.GetState(Game1.controllingPlayer).ThumbSticks;

                Vector2 left = new Vector2();
                Vector2 right = new Vector2();
                    
                left = thumbSticks.Left;

                right = thumbSticks.Right;
                
                // Stick lengths reach about 1 at full tilt and decide dead-zone handling for both
                // sticks.
                float leftMagnitude = left.Length();
                float rightMagnitude = right.Length();

                // The left stick turns and moves the player. The heading is −sign(x) × acos(y /
                // length), in the range (−π, π]: (0.5, 0.5) gives −π/4 and a stick pushed left
                // gives π/2. A stick with x exactly 0 gives 0 when up and π when down.
                if (leftMagnitude > analogStickTolerance) { //analog stick deviated from the center
                    bool arthurCanMove = true;
                    // An active TELEPORT shadow outside a special freezes the player in place and
                    // keeps the current heading.
                    if (currKnight == KNIGHT.TELEPORT && usingShadowPosition == true && !usingSpecial) {
                        arthurCanMove = false;
                    }
                    if (arthurCanMove == true) {
                        gotMovePC = true;
                        if( Math.Sign(-left.X) == 0 ) {
                            if ( 1 == Math.Sign(left.Y) ) {
                                orientAngle = 0.0f;
                            } else if ( -1 == Math.Sign(left.Y) ) {
                                orientAngle = (float) Math.PI;
                            }
                        } else {
                            orientAngle = -Math.Sign(left.X) * (float)Math.Acos((double)left.Y / (double)leftMagnitude);
                        }
                    }
                } else { //stop at the vicinity of dead zone in the analog stick to prevent vibrations
                    // Inside the dead zone the stick counts as centred, so small offsets do not
                    // make the player drift.
                    left = Vector2.Zero;
                }

                // The right stick sets the knights' heading with the same rule; the previous
                // heading is saved first.
                if (rightMagnitude > analogStickTolerance) {
                    prevknightOrientAngle = knightOrientAngle;
                    if (Math.Sign(-right.X) == 0) {
                        if (1 == Math.Sign(right.Y)) {
                            knightOrientAngle = 0.0f;
                        } else if (-1 == Math.Sign(right.Y)) {
                            knightOrientAngle = (float) Math.PI;
                        }
                    } else {
                        knightOrientAngle = -Math.Sign(right.X) * (float)Math.Acos((double)right.Y / (double)rightMagnitude);
                    }
                } else {
                    right = Vector2.Zero;
                }

                // During the TURRET attack-mode special, the left stick aims the player's own
                // shots along (x, 0, −y) instead of moving the player, firing whenever the
                // cooldown flag is set. The stick is then zeroed, so the player stays still.
                if (currKnight == KNIGHT.TURRET && usingSpecial == true && inAttackMode == true) {
                    if (turretSpecialPlayerReadyToShoot == true && leftMagnitude > analogStickTolerance) {
                        cue = AudioManager.GetCue("Bullet");
                        cue.Play();
                        turretSpecialPlayerReadyToShoot = false;
                        Vector3 bulletDir = new Vector3(left.X, 0.0f, -left.Y);
                        bulletDir.Normalize();
                        Game1.shotProjMgr.addOneProjectileWithSpeedAndObject(position, bulletDir, "models\\projectile\\Lancelot_Projectile_2", orientAngle, true, Game1.currGameConstantsSetting.TurretProjectileSpeed, GAME_OBJECT.ARTHUR_PROJECTILE_TURRET_SPECIAL, true);
                    }
                    left.X = 0.0f;
                    left.Y = 0.0f;
                }

                // An active TELEPORT shadow outside a special also blocks the movement step.
                if (currKnight == KNIGHT.TELEPORT && !inAttackMode && usingShadowPosition && !usingSpecial) {
                    left.X = 0.0f;
                    left.Y = 0.0f;
                }

                // A setting decides whether the player may move while a slash is running.
                bool allowMovementArthur = true;
                if (!Game1.currGameConstantsSetting.SwordAbleToRunAndSlashAtTheSameTime && swordSlash.isAnimationStarted) {
                    allowMovementArthur = false;
                }

                // Movement is stick × step per frame: 90 in attack mode and 60 in defence mode.
                // Pushing the stick up lowers Z.
                if (allowMovementArthur) {
                    if (inAttackMode) {
                        position.X += left.X * transAmtArthurAtt;
                        position.Z -= left.Y * transAmtArthurAtt;
                    }
                    else {
                        position.X += left.X * transAmtArthurDef;
                        position.Z -= left.Y * transAmtArthurDef;
                    }
                }

                // Border check
                if (position.X > Level.max.X) {
                    // These four checks keep the player inside Level.min and Level.max; the
                    // Vector2 bounds hold X in .X and Z in .Y.
                    position.X = Level.max.X;
                }

                if (position.Z > Level.max.Y) {
                    position.Z = Level.max.Y;
                }

                if (position.X < Level.min.X) {
                    position.X = Level.min.X;
                }

                if (position.Z < Level.min.Y) {
                    position.Z = Level.min.Y;
                }

                // In attack mode the right stick moves the knights freely, starting from their
                // current shared position.
                if (inAttackMode) {
                    Vector3 knightPosTemp = knights[(int)currKnight].position;
                    // The TURRET knight fires with the right stick instead of moving, whenever it
                    // is ready and not overheating. After this branch the stick is zeroed so the
                    // knight stays put.
                    if (currKnight == KNIGHT.TURRET && rightMagnitude > analogStickTolerance) {
                        if (knights[(int)KNIGHT.TURRET].turretReadyToShoot && !knights[(int)KNIGHT.TURRET].turretIsOverheating) {
                            cue = AudioManager.GetCue("Bullet");
                            cue.Play();
                            knights[(int)KNIGHT.TURRET].turretReadyToShoot = false;
                            Vector3 newBulletDir = new Vector3(right.X, 0.0f, -right.Y);
                            newBulletDir.Normalize();

                            // Aim smoothing. When the new direction is within 90° of the previous
                            // shot (cosine above 0), it is blended 70/30 with the previous one. A
                            // previous direction of (0, 0, −1) and a new one of (0.6, 0, −0.8)
                            // give cosine 0.8 and a blend of (0.42, 0, −0.86), about (0.44, 0,
                            // −0.90) after normalising. The first shot just stores its direction.
                            if (knights[(int)currKnight].turretPrevShootDir != Vector3.Zero) {
                                float checkCos = Vector3.Dot(newBulletDir, knights[(int)currKnight].turretPrevShootDir);
                                if (checkCos <= 1 && checkCos > 0) {
                                    newBulletDir = newBulletDir * 0.7f
                                        + knights[(int)currKnight].turretPrevShootDir * 0.3f;
                                    newBulletDir.Normalize();
                                    knights[(int)currKnight].turretPrevShootDir = newBulletDir;
                                }
                            } else {
                                knights[(int)currKnight].turretPrevShootDir = newBulletDir;
                            }
                                                       
                            // The direction actually used is turned back into stick space, so the
                            // knight's heading can be recomputed with the usual rule.
                            right.X = newBulletDir.X;
                            right.Y = -newBulletDir.Z;

                            if (Math.Sign(-right.X) == 0) {
                                if (1 == Math.Sign(right.Y)) {
                                    knightOrientAngle = 0.0f;
                                } else if (-1 == Math.Sign(right.Y)) {
                                    knightOrientAngle = (float) Math.PI;
                                }
                            } else {
                                knightOrientAngle = -Math.Sign(right.X) * (float) Math.Acos((double)right.Y / (double)right.Length());
                            }

                            knights[(int)currKnight].orientAngle = knightOrientAngle;
                            // The bullet starts 150 × turretBulletPositionFactor units ahead of
                            // the knight along the shot.
                            Vector3 bulletPosition = knights[(int)currKnight].position + newBulletDir * 150.0f * knights[(int)currKnight].turretBulletPositionFactor;
                            Game1.shotProjMgr.addOneProjectileWithSpeedAndObject(bulletPosition, newBulletDir, "models\\projectile\\Lancelot_Projectile_2", knightOrientAngle, true, Game1.currGameConstantsSetting.TurretProjectileSpeed, GAME_OBJECT.TURRET_PROJECTILE, true);
                            // Overheat outside a special. A gap since the last bullet of at most
                            // the firing interval plus 50 ms counts toward continuous fire. With a
                            // 100 ms interval, bullets every 100 ms and a 3000 ms threshold,
                            // overheating is reached after about 30 shots; that sets the
                            // overheating flag, zeroes the total and plays the overheat cue.
                            if (!usingSpecial) {
                                if (knights[(int)KNIGHT.TURRET].turretPreviousBulletTime <= knights[(int)KNIGHT.TURRET].turretShootingFrequency + 50) {
                                    knights[(int)KNIGHT.TURRET].turretTotalContinuousBulletTime += knights[(int)KNIGHT.TURRET].turretPreviousBulletTime;
                                }
                                knights[(int)KNIGHT.TURRET].turretPreviousBulletTime = 0;

                                if (knights[(int)KNIGHT.TURRET].turretTotalContinuousBulletTime >= Game1.currGameConstantsSetting.TurretTriggerOverheatTimeInmsecond) {
                                    knights[(int)KNIGHT.TURRET].turretIsOverheating = true;
                                    knights[(int)KNIGHT.TURRET].turretTotalContinuousBulletTime = 0;
                                    cue = AudioManager.GetCue("overheat");
                                    cue.Play();
                                }
                            }
                        }
                        right.X = 0.0f;
                        right.Y = 0.0f;
                    }

                    // The FLAME knight plays its running loop while the right stick is pushed and
                    // idles otherwise. During its special it idles, stays still and keeps its
                    // heading. The clip changes only when the name differs.
                    if (currKnight == KNIGHT.FLAME) {
                        string flameAnimAct = "";
                        if (rightMagnitude > analogStickTolerance) {
                            flameAnimAct = "Running (Loop)";
                        }
                        else {
                            flameAnimAct = "Idle (Loop)";
                        }
                        if (usingSpecial == true) {
                            flameAnimAct = "Idle (Loop)";
                            right.X = 0.0f;
                            right.Y = 0.0f;
                            knightOrientAngle = knights[(int)currKnight].orientAngle;
                        }
                        if (flameAnimAct != knights[(int)KNIGHT.FLAME].animationPlayer.currentActionClip.identifier) {
                            knights[(int)KNIGHT.FLAME].animationPlayer.SetActionClip(flameAnimAct);
                        }
                    }

                    // Knights move 90 units per full-tilt frame and are clamped to the same level
                    // bounds as the player.
                    knightPosTemp.X += right.X * transAmt;
                    knightPosTemp.Z -= right.Y * transAmt;

                    if (knightPosTemp.X > Level.max.X) {
                        knightPosTemp.X = Level.max.X;
                    }
                    if (knightPosTemp.Z > Level.max.Y) {
                        knightPosTemp.Z = Level.max.Y;
                    }

                    if (knightPosTemp.X < Level.min.X) {
                        knightPosTemp.X = Level.min.X;
                    }

                    if (knightPosTemp.Z < Level.min.Y) {
                        knightPosTemp.Z = Level.min.Y;
                    }

                    // All four knights get the same X and Z. Every knight except TURRET takes the
                    // stick heading, since TURRET's heading comes from its shots. dir follows the
                    // dominant stick axis, so (0.3, 0.9) sets FRONT; when |x| equals |y|, none of
                    // the four tests pass and dir stays unchanged.
                    for (int i = 0; i < NUM_KNIGHT; ++i) {
                        knights[i].position.X = knightPosTemp.X;
                        knights[i].position.Z = knightPosTemp.Z;
                        if(i != (int)KNIGHT.TURRET)
                            knights[i].orientAngle = knightOrientAngle;
                        if (right.X > 0.0f && Math.Abs(right.Y) < right.X) { //RIGHT
                            knights[i].prevDir = knights[i].dir;
                            knights[i].dir = RIGHT;
                        }
                        if (right.X < 0.0f && Math.Abs(right.Y) < Math.Abs(right.X)) { //LEFT
                            knights[i].prevDir = knights[i].dir;
                            knights[i].dir = LEFT;
                        }
                        if (right.Y > 0.0f && Math.Abs(right.X) < right.Y) { //FRONT
                            knights[i].prevDir = knights[i].dir;
                            knights[i].dir = FRONT;
                        }
                        if (right.Y < 0.0f && Math.Abs(right.X) < Math.Abs(right.Y)) { //BACK
                            knights[i].prevDir = knights[i].dir;
                            knights[i].dir = BACK;
                        }
                    }

                    // A running attack shield follows the knights and their heading.
                    if (usingSpecial) {
                        attShield.position.X = knightPosTemp.X;
                        attShield.position.Z = knightPosTemp.Z;
                        attShield.orientAngle = knightOrientAngle;
                    }
                } else {
                    // In defence mode the right stick places the knights around the player.
                    if (rightMagnitude > analogStickTolerance) {
                        #region Knights in Defensive mode are controlled by rightThumbStick.
                        bool turretSpecialInDefenceMode = false;
                        if (currKnight == KNIGHT.TURRET && usingSpecial == true && inAttackMode == false) {
                            turretSpecialInDefenceMode = true;
                        }

                        Vector3 knightDir = Vector3.Zero;

                        // During the TURRET defence special the stick is normalised, so the
                        // knights sit exactly 500 units from the player at whatever angle the
                        // stick points.
                        if (turretSpecialInDefenceMode) {
                            right.Normalize();           
                            for (int i = 0; i < NUM_KNIGHT; ++i) {
                                knights[i].position.X = position.X + right.X * __OFF;
                                knights[i].position.Z = position.Z - right.Y * __OFF;
                                knights[i].orientAngle = knightOrientAngle;
                                if (right.X > 0.0f && Math.Abs(right.Y) < right.X) { //RIGHT
                                    knights[i].prevDir = knights[i].dir;
                                    knights[i].dir = RIGHT;
                                }
                                if (right.X < 0.0f && Math.Abs(right.Y) < Math.Abs(right.X)) { //LEFT
                                    knights[i].prevDir = knights[i].dir;
                                    knights[i].dir = LEFT;
                                }
                                if (right.Y > 0.0f && Math.Abs(right.X) < right.Y) { //FRONT
                                    knights[i].prevDir = knights[i].dir;
                                    knights[i].dir = FRONT;
                                }
                                if (right.Y < 0.0f && Math.Abs(right.X) < Math.Abs(right.Y)) { //BACK
                                    knights[i].prevDir = knights[i].dir;
                                    knights[i].dir = BACK;
                                }
                            }
                        }
                        else {
                            // Otherwise the stick snaps to one of four sides. theta is the angle
                            // between the stick and straight up: below 45° gives FRONT, 45–135°
                            // gives RIGHT or LEFT by the sign of X, and the rest gives BACK.
                            // Unlike the mode-switch snap, stick up means FRONT here, because
                            // stick Y maps to −Z.
                            right.Normalize();
                            float perceivedAngle = Vector2.Dot(right, new Vector2(0, 1));
                            float theta = (180.0f) * (float)Math.Acos((double)perceivedAngle) / (float)Math.PI;
                            if (0.0f <= theta && theta < 45.0f) {
                                knightDir = FRONT;
                                knightOrientAngle = 0.0f;
                            }
                            else if (45.0f <= theta && theta < 135.0f) {
                                if (0.0f < right.X) {
                                    knightDir = RIGHT;
                                    knightOrientAngle = -(float)Math.PI / 2.0f; //-90
                                } else {
                                    knightDir = LEFT;
                                    knightOrientAngle = (float)Math.PI / 2.0f; //90
                                }
                            }
                            else if (135.0f <= theta && theta <= 180.0f) {
                                knightDir = BACK;
                                knightOrientAngle = (float)Math.PI; //180
                            }         
                         
                            for (int i = 0; i < NUM_KNIGHT; ++i) {
                                knights[i].position = position + knightDir;
                                knights[i].orientAngle = knightOrientAngle;
                                knights[i].prevDir = knights[i].dir;
                                knights[i].dir = knightDir;
                            }
                        }

                        // knightPos stores the new offset, so later frames without input keep the
                        // knights there.
                        knightPos = knights[(int)currKnight].position - position;

                        // The TURRET knight fires along its side whenever it is ready. With
                        // turretBulletPositionFactor 1 and the knight 500 units in front, the
                        // spawn point is 1000 units ahead, and adding the 500-unit knightDir puts
                        // the bullet 1500 units in front of the player.
                        if (currKnight == KNIGHT.TURRET) {
                            if (knights[(int)KNIGHT.TURRET].turretReadyToShoot) {
                                cue = AudioManager.GetCue("Bullet");
                                cue.Play();
                                knights[(int)KNIGHT.TURRET].turretReadyToShoot = false;
                                Vector3 newBulletDir = knightDir;
                                newBulletDir.Normalize();
                                Vector3 bulletSpawnPos = knights[(int)currKnight].position + (knights[(int)currKnight].position - position) * knights[(int)currKnight].turretBulletPositionFactor;
                                Game1.shotProjMgr.addOneProjectileWithSpeedAndObject(bulletSpawnPos + knightDir, newBulletDir, "models\\projectile\\Lancelot_Projectile_2", knightOrientAngle, true, Game1.currGameConstantsSetting.TurretProjectileSpeed, GAME_OBJECT.TURRET_PROJECTILE, true);
                            } 
                        }
                        else if (currKnight == KNIGHT.TELEPORT && knights[(int)KNIGHT.TELEPORT].teleportDefenceAbleToDash == true && !usingShadowPosition) {
                            // TELEPORT dash: when the knight allows it and no shadow is active,
                            // the player turns toward the right stick. The shadow target lies
                            // TeleportDefenceShadowTransTotalDistance away in that direction,
                            // clamped to the level. With a distance of 2000 and the stick pushed
                            // to the right, the target is 2000 units along +X.
                            cue = AudioManager.GetCue("shadowDash");
                            cue.Play();
                            if (Math.Sign(-right.X) == 0) {
                                if (1 == Math.Sign(right.Y)) {
                                    orientAngle = 0.0f;
                                } else if (-1 == Math.Sign(right.Y)) {
                                    orientAngle = (float)Math.PI;
                                }
                            } else {
                                orientAngle = -Math.Sign(right.X) * (float)Math.Acos((double)right.Y / (double)right.Length());
                            }

                            Vector3 newShadowPos = Vector3.Zero;
                            newShadowPos.X = position.X + right.X * Game1.currGameConstantsSetting.TeleportDefenceShadowTransTotalDistance;
                            newShadowPos.Y = position.Y;
                            newShadowPos.Z = position.Z - right.Y * Game1.currGameConstantsSetting.TeleportDefenceShadowTransTotalDistance;
                            if (newShadowPos.X > Level.max.X) {
                                newShadowPos.X = Level.max.X;
                            }
                            if (newShadowPos.Z > Level.max.Y) {
                                newShadowPos.Z = Level.max.Y;
                            }
                            if (newShadowPos.X < Level.min.X) {
                                newShadowPos.X = Level.min.X;
                            }
                            if (newShadowPos.Z < Level.min.Y) {
                                newShadowPos.Z = Level.min.Y;
                            }
                            // The shadow starts only if the target differs from the current
                            // position. shadowPosition keeps the player's spot, and setProperty
                            // receives the start and target positions.
                            if (position != newShadowPos) {
                                shadowPosition = position;
                                usingShadowPosition = true;
                                teleportShadow.setProperty(position, newShadowPos);
                            }
                        }

                        // The knights are placed at the stored offset again, after any dash or
                        // shot.
                        for (int i = 0; i < NUM_KNIGHT ; ++i) {
                            knights[i].position.X = position.X + knightPos.X;
                            knights[i].position.Z = position.Z + knightPos.Z;
                        }
                        #endregion
                    }
                    else { // if knights not moving because there is no input => knight position needs to be updated to arthur's position
                        // Without right-stick input the knights keep their offset from the player.
                        // The exception is the TELEPORT knight in defence mode, which orbits at
                        // its current distance.
                        for (int i = 0; i < NUM_KNIGHT; ++i) {
                            if (currKnight == KNIGHT.TELEPORT && i == (int)KNIGHT.TELEPORT && inAttackMode == false && !inAttackMode) { //Can still update position
                                float dist = (knights[0].position - position).Length();
                                // Orbit step: the angle grows by
                                // TeleportDefenceModeKnightRotatingRate per frame and wraps from
                                // above π to about −π. The knight sits at position − dist × (sin
                                // a, 0, cos a). At a = π/2 and dist 500 it is 500 units toward −X;
                                // at a = 0 it is 500 units toward −Z.
                                knights[(int)currKnight].orientAngle += Game1.currGameConstantsSetting.TeleportDefenceModeKnightRotatingRate;
                                if (knights[(int)currKnight].orientAngle > MathHelper.Pi) {
                                    knights[(int)currKnight].orientAngle = -3.1415925f;
                                }
                                else if (knights[(int)currKnight].orientAngle < -3.1415925f) {
                                    knights[(int)currKnight].orientAngle = 3.1415925f;
                                }
                                knights[(int)currKnight].position.X = position.X - (float)(dist * Math.Sin(knights[(int)currKnight].orientAngle));
                                knights[(int)currKnight].position.Z = position.Z - (float)(dist * Math.Cos(knights[(int)currKnight].orientAngle));
                            }
                            else {
                                knights[i].position.X = position.X + knightPos.X;
                                knights[i].position.Z = position.Z + knightPos.Z;
                            }
                        }
                    }
                }

                // Time since the last turret bullet, capped at the firing interval plus 100 ms.
                // The overheat check counts only gaps of at most the interval plus 50 ms, so a
                // longer pause adds nothing.
                knights[(int)KNIGHT.TURRET].turretPreviousBulletTime += gameTime.ElapsedGameTime.Milliseconds;
                if (knights[(int)KNIGHT.TURRET].turretPreviousBulletTime > knights[(int)KNIGHT.TURRET].turretShootingFrequency + 100) { 
                    knights[(int)KNIGHT.TURRET].turretPreviousBulletTime = knights[(int)KNIGHT.TURRET].turretShootingFrequency + 100;
                }
                knights[(int)KNIGHT.TURRET].turretOverheatLayer.alphaValue = (float)knights[(int)KNIGHT.TURRET].turretTotalContinuousBulletTime / (float)Game1.currGameConstantsSetting.TurretTriggerOverheatTimeInmsecond;
                // The overheat overlay alpha is 1000^(ratio − 1), where ratio = continuous fire /
                // threshold. A ratio of 0 gives 0.001, 0.5 about 0.03, 0.9 about 0.5 and 1 gives
                // 1, so the overlay shows mainly just before overheating.
                double normalizedValue = ((double)knights[(int)KNIGHT.TURRET].turretTotalContinuousBulletTime / (double)Game1.currGameConstantsSetting.TurretTriggerOverheatTimeInmsecond) - 1.0;
                knights[(int)KNIGHT.TURRET].turretOverheatLayer.alphaValue = (float)(Math.Pow(1000, normalizedValue));

                // Any change of position this frame updates the facing direction on the XZ plane
                // and marks the player as moving.
                if (position != prevPosition) {
                    facingDirectionVector3 = position - prevPosition;
                    facingDirectionVector3.Y = 0.0f;
                    facingDirectionVector3.Normalize();
                    gotMove = true;
                }
            }

            // Animation priority: charged release (while the strafe runs), then slash, then
            // running, then idle. The charge variants are chosen on the frame the charge sound
            // starts. Two overrides follow: the TURRET attack special shows Attack while its own
            // cooldown runs, and the DEFENCE defence special forces Idle.
            if (gotAttackPC || avalonStrafe.isAnimationStarted) {
                currAnimationAction = "ChargeRelease";
            } else if (gotOffensePos || swordSlash.isAnimationStarted) {
                currAnimationAction = "Attack";
            } else if (gotMove) {
                if (gotCharge)
                    currAnimationAction = "ChargeRunning";
                else
                    currAnimationAction = "Running";
            } else {
                if (gotCharge)
                    currAnimationAction = "ChargeIdle";
                else
                    currAnimationAction = "Idle";
            }

            if (currKnight == KNIGHT.TURRET && usingSpecial && inAttackMode && !turretSpecialPlayerReadyToShoot) {
                currAnimationAction = "Attack";
            }

            if (currKnight == KNIGHT.DEFENCE && !inAttackMode && usingSpecial) {
                currAnimationAction = "Idle";
            }

            // The clip is set only when the name changes.
            if (currAnimationAction != prevAnimationAction) {
                animationPlayer.SetActionClip(currAnimationAction);
            }
        }

        /// <summary>
        /// Keyboard control for one frame. E toggles mode, Q charges and releases the sword,
        /// W/A/S/D move the player 90 units per frame and U starts a special. I/J/K/L move or place
        /// the knights, R/F/Y/H switch knights, and T charges or releases the flame wave when FLAME
        /// is current. It shares the mode and charge rules of the gamepad handler but runs a
        /// smaller set of effects.
        /// </summary>
        private void HandleKeyBoard(GameTime gameTime) {
            prevAnimationAction = currAnimationAction;

            prevPosition = position;
            
            // 0. Change from Defence to Attack Mode.
            if (currKBS.IsKeyUp(Keys.E) && prevKBS.IsKeyDown(Keys.E)) {
                // Releasing E toggles the mode, with the same cancel-special and statistics steps
                // as the shoulder buttons.
                if (inAttackMode) {
                    cue = AudioManager.GetCue("EventUp");
                    cue.Play();

                    if (usingSpecial) {
                        attShield.existTime = Game1.currGameConstantsSetting.DefenceAttackSpecialLastingTime;
                        attShield.position = knights[0].position;
                        attShield.active = false;
                        for (int i = 0; i < 100; ++i) {
                            kaySpecialActivateParticles.AddParticle(RandomPointOnCircleAroundKnight(1.0f, 3000.0f),
                                Vector3.Zero);
                        }
                        usingSpecial = false;
                    }

                    //Finding dir knights' using knight[0]
                    knightPos = knights[0].position - position;
                    // The same snap to the nearest side as in the gamepad version: a Z part above
                    // cos 45° picks BACK, one at or below −cos 45° picks FRONT, and anything else
                    // picks RIGHT or LEFT by the sign of X.
                    knightPos.Normalize();
                    Vector3 dir = Vector3.Zero;
                    float perceivedAngle = Vector2.Dot(new Vector2(knightPos.X, knightPos.Z), new Vector2(0, 1));
                    float theta = (180.0f) * (float)Math.Acos((double)perceivedAngle) / (float)Math.PI;
                    float angle = 0.0f;
                 
                    if (0.0f <= theta && theta < 45.0f) {
                        dir = BACK;
                        angle = (float)Math.PI; //180
                    }
                    else if (45.0f <= theta && theta < 135.0f) {
                        if (0.0f < knightPos.X) {
                            dir = RIGHT;
                            angle = -(float)Math.PI / 2.0f; //-90
                        }
                        else {
                            dir = LEFT;
                            angle = (float)Math.PI / 2.0f; //90
                        }
                    }
                    else if (135.0f <= theta && theta <= 180.0f) {
                        dir = FRONT;
                        angle = 0.0f; //0
                    }

                    knightPos = dir;
                    for (int i = 0; i < NUM_KNIGHT; ++i) {
                        knights[i].position = position + knightPos;
                        knights[i].orientAngle = angle;
                    }

                    if (currContinuousTimeInAttackMode > highestContinuousTimeInAttackMode) {
                        highestContinuousTimeInAttackMode = currContinuousTimeInAttackMode;
                    }
                    currContinuousTimeInAttackMode = 0.0f;
                }
                else {
                    cue = AudioManager.GetCue("EventDown");
                    cue.Play();

                    // Entering attack mode with the TELEPORT knight starts its field sound, as on
                    // the gamepad.
                    if (currKnight == KNIGHT.TELEPORT) {
                        knights[(int)KNIGHT.TELEPORT].timeCue = AudioManager.GetCue("TimeField");
                        knights[(int)KNIGHT.TELEPORT].timeCue.Play();
                    }

                    if (usingSpecial) {
                        defShield.existTime = Game1.currGameConstantsSetting.DefenceDefenceSpecialLastingTime;
                        defShield.position = position;
                        defShield.active = false;
                        defShieldOn = false;
                        for (int i = 0; i < 100; ++i) {
                            kaySpecialActivateParticles.AddParticle(RandomPointOnCircleAroundKnight(1.0f, 3000.0f),
                              Vector3.Zero);
                        }
                        usingSpecial = false;
                    }
                    if (currContinuousTimeInDefenceMode > highestContinuousTimeInDefenceMode) {
                        highestContinuousTimeInDefenceMode = currContinuousTimeInDefenceMode;
                    }
                    currContinuousTimeInDefenceMode = 0.0f;
                }

                // Mode-switch particles near the knight, in the knight-anchored particle frame.
                for (int i = 0; i < 50; ++i) {
                    kayModeSwitchingParticles.AddParticle(RandomPointOnCircleAroundKnight(1.0f, 250.0f),
                        Vector3.Zero);
                }


                // The mode is toggled after the branches, because they tested the old mode.
                inAttackMode = !inAttackMode;
                knights[(int)currKnight].swapAnimationBetweenAttackAndDefence(inAttackMode);
            }

            // Q works like the left trigger: holding it charges up to maxChargeDuration, and the
            // sound starts once the charge passes startChargeDuration.
            if (currKBS.IsKeyDown(Keys.Q)) {
                if (chargedDuration > startChargeDuration && playCharge == true) {
                    chargeCue = AudioManager.GetCue("ChargeSword");
                    chargeCue.Play();
                    playCharge = false;
                }
                if (chargedDuration < maxChargeDuration) {
                    chargedDuration += gameTime.ElapsedGameTime.Milliseconds;
                    if (chargedDuration > maxChargeDuration)
                        chargedDuration = maxChargeDuration;
                }
            }
            if (currKBS.IsKeyUp(Keys.Q) && prevKBS.IsKeyDown(Keys.Q)) { //sword shoot
                if (playCharge == false)
                    chargeCue.Stop(AudioStopOptions.Immediate);
                // A charged release fires the sword projectile along orientAngle and starts the
                // strafe. Otherwise the slash sound plays and a slash starts if none is running.
                if (chargedDuration > startChargeDuration) {
                    cue = AudioManager.GetCue("SwordShoot");
                    cue.Play();
                    releaseChargeAttack = true;
                    chargedAttackStrength = (chargedDuration - startChargeDuration) / (maxChargeDuration - startChargeDuration);
                    // SHOOT SWORD
                    Vector3 dirVector3 = Vector3.Zero;
                    dirVector3.X = (float)(-Math.Sin(orientAngle));
                    dirVector3.Z = (float)(-Math.Cos(orientAngle));
                   
                    Game1.shotProjMgr.addOneProjectile(position, dirVector3, "models\\projectile\\Sword_Projectile", orientAngle, true, false);
                    chargedDuration = 0.0f;

                    if (avalonStrafe.isAnimationStarted == false) {
                        avalonStrafe.dir = facingDirectionVector3;
                        Vector2 distanceXZV2 = new Vector2(0, 0);
                        distanceXZV2.X = avalonStrafe.dir.X;
                        distanceXZV2.Y = avalonStrafe.dir.Z;
                        float perceivedAngle = Vector2.Dot(distanceXZV2, -1f * Vector2.UnitY);
                        avalonStrafe.orientAngle = (float)Math.Acos(perceivedAngle);
                        if (distanceXZV2.X > 0.0f) {
                            avalonStrafe.orientAngle = (float)(Math.PI * 2.0f - avalonStrafe.orientAngle);
                        }
                    }
                    avalonStrafe.isAnimationStarted = true;
                } else {
                    // swordSlash
                    cue = AudioManager.GetCue("SwordSlash");
                    cue.Play();
                    if (swordSlash.isAnimationStarted == false) {
                        swordSlash.dir = facingDirectionVector3;
                        Vector2 distanceXZV2 = new Vector2(0, 0);
                        distanceXZV2.X = facingDirectionVector3.X;
                        distanceXZV2.Y = facingDirectionVector3.Z;
                        float perceivedAngle = Vector2.Dot(distanceXZV2, -1f * Vector2.UnitY);
                        swordSlash.orientAngle = (float)Math.Acos(perceivedAngle);
                        if (distanceXZV2.X > 0.0f) {
                            swordSlash.orientAngle = (float)(Math.PI * 2.0f - swordSlash.orientAngle);
                        }
                        swordSlash.isAnimationStarted = true;
                    }
                }
                chargedDuration = 0.0f;
                playCharge = true;
            }

            // Each held key moves the player 90 units per frame on its axis, so W with D moves 90
            // along both axes. In defence mode the knights move by the same amount and keep their
            // offset; in attack mode they stay where they are.
            if (currKBS.IsKeyDown(Keys.W)) {
                position.Z -= transAmt;
                if (!inAttackMode) {
                    for (int i = 0; i < NUM_KNIGHT; ++i) {
                        knights[i].position.Z -= transAmt;
                    }
                }
            }

            if (currKBS.IsKeyDown(Keys.S)) {
                position.Z += transAmt;
                if (!inAttackMode) {
                    for (int i = 0; i < NUM_KNIGHT; ++i) {
                        knights[i].position.Z += transAmt;
                    }
                }
            }

            if (currKBS.IsKeyDown(Keys.A)) {
                position.X -= transAmt;
                if (!inAttackMode) {
                    for (int i = 0; i < NUM_KNIGHT; ++i) {
                        knights[i].position.X -= transAmt;
                    }
                }
            }

            if (currKBS.IsKeyDown(Keys.D)) {
                position.X += transAmt;
                if (!inAttackMode) {
                    for (int i = 0; i < NUM_KNIGHT; ++i) {
                        knights[i].position.X += transAmt;
                    }
                }
            }

            // 1. Special Attack
            if (currKBS.IsKeyUp(Keys.U) && prevKBS.IsKeyDown(Keys.U) && specialMoves > 0 && usingSpecial == false) {
                // Releasing U starts a special under the same conditions as the right trigger, but
                // with fewer effects: FLAME only plays its sound, and TELEPORT does nothing in
                // either mode.
                cue = AudioManager.GetCue("SpecialStart");
                cue.Play();

                if (inAttackMode) {
                    if (currKnight == KNIGHT.DEFENCE) {
                        attShield.existTime = Game1.currGameConstantsSetting.DefenceAttackSpecialLastingTime;
                        attShield.position = knights[0].position;
                        attShield.active = true;
                        for (int i = 0; i < 100; ++i) {
                            kaySpecialActivateParticles.AddParticle(RandomPointOnCircleAroundKnight(1.0f, 3000.0f),
                                Vector3.Zero);
                        }
                    } else if (currKnight == KNIGHT.FLAME) {
                        cue = AudioManager.GetCue("boom");
                        cue.Play();
                    } else if (currKnight == KNIGHT.TELEPORT) {
                    } else { //TURRET
                        knights[(int)KNIGHT.TURRET].turretShootingFrequency = knights[(int)KNIGHT.TURRET].turretSpecialShootingFrequencyAttackMode;
                    }
                } else {
                    if (currKnight == KNIGHT.DEFENCE) {
                        defShield.existTime = Game1.currGameConstantsSetting.DefenceDefenceSpecialLastingTime;
                        defShield.position = position;
                        defShield.active = true;
                        defShieldOn = true;
                    } else if (currKnight == KNIGHT.FLAME) {
                        fWhip.initTrail(knightPos);
                    } else if (currKnight == KNIGHT.TELEPORT) {
                    } else { //TURRET
                        knights[(int)KNIGHT.TURRET].turretShootingFrequency = knights[(int)KNIGHT.TURRET].turretSpecialShootingFrequencyDefenceMode;
                    }
                }
                usingSpecial = true;
                specialMoves--;
            }

            // 2. START : Move Knights without Arthur.
            if (currKBS.IsKeyDown(Keys.I)) {
                // In attack mode I/K/J/L move the knights 90 units per frame; in defence mode they
                // put the knights on the matching side at 500 units.
                if (inAttackMode) {
                    for (int i = 0; i < NUM_KNIGHT; ++i) {
                        knights[i].position.Z -= transAmt;
                    }
                } else {
                    for (int i = 0; i < NUM_KNIGHT; ++i) {
                        knights[i].position = position + FRONT;
                        knights[i].prevDir = knights[i].dir;
                        knights[i].dir = FRONT;
                    }
                }
            }
            if (currKBS.IsKeyDown(Keys.K)) {
                if (inAttackMode) {
                    for (int i = 0; i < NUM_KNIGHT; ++i) {
                        knights[i].position.Z += transAmt;
                    }
                } else {
                    for (int i = 0; i < NUM_KNIGHT; ++i) {
                        knights[i].position = position + BACK;
                        knights[i].prevDir = knights[i].dir;
                        knights[i].dir = BACK;
                    }
                }
            }
            if (currKBS.IsKeyDown(Keys.J)) {
                if (inAttackMode) {
                    for (int i = 0; i < NUM_KNIGHT; ++i) {
                        knights[i].position.X -= transAmt;
                    }
                } else {
                    for (int i = 0; i < NUM_KNIGHT; ++i) {
                        knights[i].position = position + LEFT;
                        knights[i].prevDir = knights[i].dir;
                        knights[i].dir = LEFT;
                    }
                }
            }
            if (currKBS.IsKeyDown(Keys.L)) {
                if (inAttackMode) {
                    for (int i = 0; i < NUM_KNIGHT; ++i) {
                        knights[i].position.X += transAmt;
                    }
                } else {
                    for (int i = 0; i < NUM_KNIGHT; ++i) {
                        knights[i].position = position + RIGHT;
                        knights[i].prevDir = knights[i].dir;
                        knights[i].dir = RIGHT;
                    }
                }
            }
            // 2. END : Move Knights without Arthur.

            // 3. START : Change Knights (Attack Mode)
            if (currKBS.IsKeyUp(Keys.R) && prevKBS.IsKeyDown(Keys.R)) { //DEFENCE
                // R switches to DEFENCE. If the FLAME knight has a tick sound, it is paused, the
                // explosion timer is zeroed and playBoom is set, whichever knight is current.
                if( knights[(int)KNIGHT.FLAME].tickCue != null ) {
                    knights[(int)KNIGHT.FLAME].tickCue.Pause();
                    knights[(int)KNIGHT.FLAME].timeToExplode = 0; //reset timer if change knight when the bomb still in the air
                    knights[(int)KNIGHT.FLAME].playBoom = true;
                }
                knights[(int)currKnight].active = false;
                currKnight = KNIGHT.DEFENCE;
                knights[(int)currKnight].active = true;
                knights[(int)currKnight].swapAnimationBetweenAttackAndDefence(inAttackMode);
            }
            // F does the same as the gamepad B switch to FLAME, with the same direction resets and
            // hooks.
            if (currKBS.IsKeyUp(Keys.F) && prevKBS.IsKeyDown(Keys.F)) { //FLAME
                knights[(int)currKnight].prevDir = FRONT;
                knights[(int)currKnight].dir = FRONT;
                knights[(int)currKnight].taskTodoBeforeChangingKnight();
                knights[(int)currKnight].active = false;
                currKnight = KNIGHT.FLAME;
                knights[(int)currKnight].active = true;
                knights[(int)currKnight].swapAnimationBetweenAttackAndDefence(inAttackMode);
                if (inAttackMode) {
                    knights[(int)currKnight].animationPlayer.SetActionClip("Idle (Loop)");
                }
                else {
                    knights[(int)currKnight].animationPlayer.SetActionClip("BindPose");
                }
                knights[(int)currKnight].prevDir = FRONT;
                knights[(int)currKnight].dir = FRONT;
                knights[(int)currKnight].taskTodoAfterChangingKnight();
            }
            // T is used only with FLAME. Releasing it fires the wave, and holding it across two
            // consecutive frames charges it, so the first pressed frame does not charge.
            if( currKBS.IsKeyUp(Keys.T) && prevKBS.IsKeyDown( Keys.T) && currKnight == KNIGHT.FLAME ){
              fWave.releaseWave();
            }
            if (currKBS.IsKeyDown(Keys.T) && prevKBS.IsKeyDown(Keys.T) && currKnight == KNIGHT.FLAME) {
                fWave.chargeWave();
            }
            // Y and H switch to TURRET and TELEPORT, changing only the active flags and
            // animations.
            if (currKBS.IsKeyUp(Keys.Y) && prevKBS.IsKeyDown(Keys.Y)) { //TURRET
                knights[(int)currKnight].active = false;
                currKnight = KNIGHT.TURRET;
                knights[(int)currKnight].active = true;
                knights[(int)currKnight].swapAnimationBetweenAttackAndDefence(inAttackMode);
            }
            if (currKBS.IsKeyUp(Keys.H) && prevKBS.IsKeyDown(Keys.H)) { //TELEPORT
                knights[(int)currKnight].active = false;
                currKnight = KNIGHT.TELEPORT;
                knights[(int)currKnight].active = true;
                knights[(int)currKnight].swapAnimationBetweenAttackAndDefence(inAttackMode);
            }

            // The same facing update as in the gamepad handler.
            if (position != prevPosition) {
                facingDirectionVector3 = position - prevPosition;
                facingDirectionVector3.Y = 0;
                facingDirectionVector3.Normalize();
            }
        }

        /// <summary>
        /// World matrix: scale first, then rotation about Y by orientAngle, then translation to
        /// position. Draw, the particle cameras and the non-animated mesh path rely on this matrix
        /// being current.
        /// </summary>
        public void updateMatrix() {
            scAndTrans = scale * Matrix.CreateRotationY(orientAngle) * Matrix.CreateTranslation(position);
        }

        /// <summary>
        /// Returns the shadow spot while the TELEPORT knight is in defence mode with a shadow
        /// active, and the real position otherwise.
        /// </summary>
        public Vector3 getPlayerPosition()
        {
            if (currKnight == KNIGHT.TELEPORT && !inAttackMode && usingShadowPosition)
                return shadowPosition;
            else
                return position;
        }

        /// <summary>
        /// Builds the 1×1 yellow texture with alpha 64 that Draw stretches over the screen. Under
        /// NonPremultiplied blending, the drawn colour is this texel multiplied by the tint passed
        /// to SpriteBatch.Draw.
        /// </summary>
        public void CreateScreenFlashTexture()
        {
            ScreenFlashTexture = new Texture2D(Game1.graphics.GraphicsDevice,1,1);
            Color[] colorData = new Color[1];
            for ( int i = 0; i < colorData.Length; ++i )
            {
                colorData[i] = Color.Yellow;
                colorData[i].A = 64;
            }
            ScreenFlashTexture.SetData( colorData );
        }

        /// <summary>
        /// Adds kill chains toward the next multiplier step and returns whether the multiplier
        /// rose. The multiplier stops at 10 in normal, 20 in middle and 30 in hard mode; other
        /// modes have no cap. Attack mode counts chains twice. A step comes at multiplierLimit ×
        /// multiplier chains: with a limit of 10 and multiplier 3 that is 30, and 5 chains in
        /// attack mode count as 10. Chains beyond the step are discarded.
        /// </summary>
        public bool updateMultiplier(int noOfChains, Vector3 pos) {
            bool rtn = false;

            if (Game1.gametype == _GAMETYPE_.GAME_MODE_NORMAL && multiplier >= 10)
                return rtn;
            if (Game1.gametype == _GAMETYPE_.GAME_MODE_MIDDLE && multiplier >= 20)
                return rtn;
            if (Game1.gametype == _GAMETYPE_.GAME_MODE_HARD && multiplier >= 30)
                return rtn;

            if (inAttackMode)
                noOfChains *= 2;

            multiplierChains += noOfChains;
            if (multiplierChains >= multiplierLimit * multiplier) {
                multiplierChains = 0;
                multiplier++;
                // Each step spawns a heart at pos and flags the multiplier-up display. In middle
                // mode, steps 5, 10 and 15 enable X, B and Y on Game1.pc and flag the special as
                // activated.
                Game1.gResourceMgr.addOneHeartHealth(pos);
                rtn = true;
                Game1.displayMultiplierUp = true;
                if (Game1.gametype == _GAMETYPE_.GAME_MODE_MIDDLE) {
                    if (multiplier == 5) {
                        Game1.pc.isXButtonEnabled = true;
                        Game1.isSpecialActivated = true;
                    } else if (multiplier == 10) {
                        Game1.pc.isBButtonEnabled = true;
                        Game1.isSpecialActivated = true;
                    } else if (multiplier == 15) {
                        Game1.pc.isYButtonEnabled = true;
                        Game1.isSpecialActivated = true;
                    }
                }
                cue = AudioManager.GetCue("MultUp");
                cue.Play();
            }

            return rtn;
        }

        /// <summary>
        /// The score gain is scoreAdded × multiplier, doubled for a weakness kill: 100 points at
        /// multiplier 4 with weakness adds 800.
        /// </summary>
        public void updateScore(int scoreAdded, bool weakness) {
            int weaknessMul = 1;
            if (weakness) {
                weaknessMul = 2;
            }
            currScore += scoreAdded * multiplier * weaknessMul;
        }

        /// <summary>
        /// Ends the run when health reaches 0 or below in hard, normal or middle mode, or when the
        /// countdown timer reaches 0 in normal mode; in god mode health is refilled instead.
        /// Otherwise it stops gameplay sounds, saves scores and unlocks, resets the normal-mode
        /// countdown and sets playGameOverAnimation. From the next frame Update takes the game-over
        /// branch and no longer calls this method, so the teardown runs once per death.
        /// </summary>
        public void handleGameOver() {
            if (Game1.pc.currHealth <= 0.0f &&
                (Game1.gametype == _GAMETYPE_.GAME_MODE_HARD ||
                Game1.gametype == _GAMETYPE_.GAME_MODE_NORMAL ||
                Game1.gametype == _GAMETYPE_.GAME_MODE_MIDDLE) ||
                (Game1.countdownTimer <= 0.0f &&
                Game1.gametype == _GAMETYPE_.GAME_MODE_NORMAL)) {
                if (!Game1.pc.godMode) {
                    // GC.Collect forces a full garbage collection, here and again after the
                    // teardown.
                    GC.Collect();		//collect garbages

                    /* Dieing from gameplay */
                    cue = AudioManager.GetCue("Died");
                    // The death and failure sounds start first. Then every looping gameplay sound
                    // still playing is stopped: both music loops, the FLAME tick, both shields,
                    // the charge, low life, the TELEPORT field, the UI warning and each Emptiness
                    // enemy's suck sound.
                    cue.Play();

                    Cue failedCue = AudioManager.GetCue("challengefail");
                    failedCue.Play();
                    /* SHUT DOWN WHAT NOT SHOULD BE PLAYING FIRST*/
                    if (Game1.gameMusicLoop != null && Game1.gameMusicLoop.IsPlaying) {
                        Game1.gameMusicLoop.Stop(AudioStopOptions.Immediate);
                    }
                    if (Game1.gameMusicLoop2 != null && Game1.gameMusicLoop2.IsPlaying) {
                        Game1.gameMusicLoop2.Stop(AudioStopOptions.Immediate);
                    }
                    if (Game1.pc.knights[(int)KNIGHT.FLAME].tickCue != null && Game1.pc.knights[(int)KNIGHT.FLAME].tickCue.IsPlaying) {
                        Game1.pc.knights[(int)KNIGHT.FLAME].tickCue.Stop(AudioStopOptions.Immediate);
                    }
                    if (defShield.cue != null && defShield.cue.IsPlaying) {
                        defShield.cue.Stop(AudioStopOptions.Immediate);
                    }
                    if (attShield.cue != null && attShield.cue.IsPlaying) {
                        attShield.cue.Stop(AudioStopOptions.Immediate);
                    }
                    if (Game1.pc.chargeCue != null && Game1.pc.chargeCue.IsPlaying) {
                        Game1.pc.chargeCue.Stop(AudioStopOptions.Immediate);
                    }
                    if (Game1.pc.lifeCue != null && Game1.pc.lifeCue.IsPlaying) {
                        Game1.pc.lifeCue.Stop(AudioStopOptions.Immediate);
                    }
                    if (Game1.pc.knights[(int)KNIGHT.TELEPORT].timeCue != null && Game1.pc.knights[(int)KNIGHT.TELEPORT].timeCue.IsPlaying) {
                        Game1.pc.knights[(int)KNIGHT.TELEPORT].timeCue.Stop(AudioStopOptions.Immediate);
                    }
                    if ( Game1.gameUI.lowCue != null && Game1.gameUI.lowCue.IsPlaying ) {
                      Game1.gameUI.lowCue.Stop(AudioStopOptions.Immediate);
                    }

                    // Each enemy is cast only after its group has been checked, so only Emptiness
                    // enemies are cast.
                    for (int i = 0; i < EnemyManager.enemyList.Count; ++i) {
                        if (EnemyManager.enemyList[i].myGroup == ENEMY_GROUP.EMPTINESS) {
                            Emptiness e = (Emptiness)EnemyManager.enemyList[i];
                            if (e.suckCue != null && e.suckCue.IsPlaying) {
                                e.suckCue.Stop(AudioStopOptions.Immediate);
                            }
                        }
                    }
                    /* END OF SHUTTING DOWN MAIN GAMEPLAY SOUND */

                    Game1.gamePadVib.setVibration(Game1.controllingPlayer,
                        0.0f,
                        0.0f,
                        0.0f);
                    // Vibration is off, gameMusicStarted is cleared and the ambient loop starts
                    // playing.
                    Game1.gameMusicStarted = false;

                    Game1.ambientMusic = AudioManager.GetCue("ambient");
                    Game1.ambientMusic.Play();

                    /* Save game statistics */
                    Game1.currGameSetting.BestScore = Game1.pc.currHighScore;
                    // Scores and unlock arrays are copied into currGameSetting. Each copy loops
                    // over the settings array's length, so the source arrays must be at least as
                    // long.
                    Game1.currGameSetting.Score = Game1.pc.currScore;
                    for (int i = 0; i < Game1.currGameSetting.isImageUnlocked.Length; ++i) {
                        Game1.currGameSetting.isImageUnlocked[i] = Game1.gmo.isImageUnlocked[i];
                    }
                    for (int i = 0; i < Game1.currGameSetting.storyModeImageUnlockStatus.Length; ++i) {
                        Game1.currGameSetting.storyModeImageUnlockStatus[i] = Game1.smo.isImageUnlocked[i];
                    }
                    // The normal-mode countdown is set back to 500, so the restarted run does not
                    // end at once.
                    if (Game1.gametype == _GAMETYPE_.GAME_MODE_NORMAL)
                        Game1.countdownTimer = 500.0f;

                    playGameOverAnimation = true;

                    GC.Collect();		//collect garbages
                }
                else {
                    // In god mode, health and its regeneration cap are refilled to maxHealth
                    // instead of ending the run.
                    Game1.pc.currHealth = Game1.pc.maxHealth;
                    Game1.pc.reducedMaxHealth = Game1.pc.maxHealth;
                }
            } 
        }

        /// <summary>
        /// Completion callback for a Guide message box; it hands the asynchronous result to
        /// EndShowMessageBox.
        /// </summary>
        public void MessageCallback(IAsyncResult result) {
            Microsoft.Xna.Framework.GamerServices.Guide.EndShowMessageBox(result);
        }

        /// <summary>
        /// Returns the game to a fresh state after a game over. It replaces the collision,
        /// projectile, enemy and resource collections, resets UI and title flags, zeroes every
        /// statistic and resets player fields and knights, then calls Game1.pc.initialise.
        /// </summary>
        public void resetPlayCharStats() {
            // Reset Collision manager.
            Game1.collisionMgr.tempEnList = new System.Collections.Generic.List<Enemy>();
            Game1.collisionMgr.currEnList = null;
            Game1.collisionMgr.tempGResourceList = new System.Collections.Generic.List<GameResource>();

            // Reset Shot projectile manager.
            while (Game1.shotProjMgr.shotProjList.Count > 0) {
                // Each projectile is flagged toRemove and not meInGame before it is taken off the
                // front of the list. The list and the manager's enemy list are then replaced.
                tShot = Game1.shotProjMgr.shotProjList[0];
                tShot.toRemove = true;
                tShot.meInGame = false;
                Game1.shotProjMgr.shotProjList.RemoveAt(0);
            }
            Game1.shotProjMgr.shotProjList = new System.Collections.Generic.List<ShotProjectile>();
            Game1.shotProjMgr.tEnList = new System.Collections.Generic.List<Enemy>();

            // Reset Enemy Manager
            EnemyManager.enemyList = new System.Collections.Generic.List<Enemy>();

            // Reset Game Resource manager.
            GameResourceManager.gameResourceList = new System.Collections.Generic.List<GameResource>();
            GameResourceManager.scoreKillList = new System.Collections.Generic.List<ScoreKill>();

            // Other resets.
            Game1.enemyMgr.veryFirstSpawnAnger = true;
            // The UI health display goes back to full, the title screen is switched on and pause
            // is switched off for the next run.
            Game1.gameUI.prevHp = 100.0f;
            Game1.gameUI.currHp = 100.0f;
            Game1.gameUI.uiRotateBool = false;
            Game1.titleScreenOn = true;
            Game1.pauseScreenOn = false;

            // Country Enemy Killed
            numAmbivalenceKilled = 0;
            // Every per-group counter goes back to 0, followed by the totals and the mode-time
            // records.
            numAmbivalenceKilledByWeakness = 0;
            numAmbivalenceKilledBySword = 0;
            numAmbivalenceKilledBySwordShot = 0;
            numAmbivalenceKilledByKayKnightDefenseMode = 0;
            numAmbivalenceKilledByKayKnightDefenseModeSpecial = 0;
            numAmbivalenceKilledByKayKnightAttackMode = 0;
            numAmbivalenceKilledByKayKnightAttackModeSpecial = 0;
            numAmbivalenceKilledByLancelotKnightDefenseMode = 0;
            numAmbivalenceKilledByLancelotKnightDefenseModeSpecial = 0;
            numAmbivalenceKilledByLancelotKnightAttackMode = 0;
            numAmbivalenceKilledByLancelotKnightAttackModeSpecial = 0;
            numAmbivalenceKilledByMerlinKnightDefenseMode = 0;
            numAmbivalenceKilledByMerlinKnightDefenseModeSpecial = 0;
            numAmbivalenceKilledByMerlinKnightAttackMode = 0;
            numAmbivalenceKilledByMerlinKnightAttackModeSpecial = 0;
            numAmbivalenceKilledByGuinevereKnightDefenseMode = 0;
            numAmbivalenceKilledByGuinevereKnightDefenseModeSpecial = 0;
            numAmbivalenceKilledByGuinevereKnightAttackMode = 0;
            numAmbivalenceKilledByGuinevereKnightAttackModeSpecial = 0;
            numAngerKilled = 0;
            numAngerKilledByWeakness = 0;
            numAngerKilledBySword = 0;
            numAngerKilledBySwordShot = 0;
            numAngerKilledByKayKnightDefenseMode = 0;
            numAngerKilledByKayKnightDefenseModeSpecial = 0;
            numAngerKilledByKayKnightAttackMode = 0;
            numAngerKilledByKayKnightAttackModeSpecial = 0;
            numAngerKilledByLancelotKnightDefenseMode = 0;
            numAngerKilledByLancelotKnightDefenseModeSpecial = 0;
            numAngerKilledByLancelotKnightAttackMode = 0;
            numAngerKilledByLancelotKnightAttackModeSpecial = 0;
            numAngerKilledByMerlinKnightDefenseMode = 0;
            numAngerKilledByMerlinKnightDefenseModeSpecial = 0;
            numAngerKilledByMerlinKnightAttackMode = 0;
            numAngerKilledByMerlinKnightAttackModeSpecial = 0;
            numAngerKilledByGuinevereKnightDefenseMode = 0;
            numAngerKilledByGuinevereKnightDefenseModeSpecial = 0;
            numAngerKilledByGuinevereKnightAttackMode = 0;
            numAngerKilledByGuinevereKnightAttackModeSpecial = 0;
            numAnxietyKilled = 0;
            numAnxietyKilledByWeakness = 0;
            numAnxietyKilledBySword = 0;
            numAnxietyKilledBySwordShot = 0;
            numAnxietyKilledByKayKnightDefenseMode = 0;
            numAnxietyKilledByKayKnightDefenseModeSpecial = 0;
            numAnxietyKilledByKayKnightAttackMode = 0;
            numAnxietyKilledByKayKnightAttackModeSpecial = 0;
            numAnxietyKilledByLancelotKnightDefenseMode = 0;
            numAnxietyKilledByLancelotKnightDefenseModeSpecial = 0;
            numAnxietyKilledByLancelotKnightAttackMode = 0;
            numAnxietyKilledByLancelotKnightAttackModeSpecial = 0;
            numAnxietyKilledByMerlinKnightDefenseMode = 0;
            numAnxietyKilledByMerlinKnightDefenseModeSpecial = 0;
            numAnxietyKilledByMerlinKnightAttackMode = 0;
            numAnxietyKilledByMerlinKnightAttackModeSpecial = 0;
            numAnxietyKilledByGuinevereKnightDefenseMode = 0;
            numAnxietyKilledByGuinevereKnightDefenseModeSpecial = 0;
            numAnxietyKilledByGuinevereKnightAttackMode = 0;
            numAnxietyKilledByGuinevereKnightAttackModeSpecial = 0;
            numApathyKilled = 0;
            numApathyKilledByWeakness = 0;
            numApathyKilledBySword = 0;
            numApathyKilledBySwordShot = 0;
            numApathyKilledByKayKnightDefenseMode = 0;
            numApathyKilledByKayKnightDefenseModeSpecial = 0;
            numApathyKilledByKayKnightAttackMode = 0;
            numApathyKilledByKayKnightAttackModeSpecial = 0;
            numApathyKilledByLancelotKnightDefenseMode = 0;
            numApathyKilledByLancelotKnightDefenseModeSpecial = 0;
            numApathyKilledByLancelotKnightAttackMode = 0;
            numApathyKilledByLancelotKnightAttackModeSpecial = 0;
            numApathyKilledByMerlinKnightDefenseMode = 0;
            numApathyKilledByMerlinKnightDefenseModeSpecial = 0;
            numApathyKilledByMerlinKnightAttackMode = 0;
            numApathyKilledByMerlinKnightAttackModeSpecial = 0;
            numApathyKilledByGuinevereKnightDefenseMode = 0;
            numApathyKilledByGuinevereKnightDefenseModeSpecial = 0;
            numApathyKilledByGuinevereKnightAttackMode = 0;
            numApathyKilledByGuinevereKnightAttackModeSpecial = 0;
            numDenialKilled = 0;
            numDenialKilledByWeakness = 0;
            numDenialKilledBySword = 0;
            numDenialKilledBySwordShot = 0;
            numDenialKilledByKayKnightDefenseMode = 0;
            numDenialKilledByKayKnightDefenseModeSpecial = 0;
            numDenialKilledByKayKnightAttackMode = 0;
            numDenialKilledByKayKnightAttackModeSpecial = 0;
            numDenialKilledByLancelotKnightDefenseMode = 0;
            numDenialKilledByLancelotKnightDefenseModeSpecial = 0;
            numDenialKilledByLancelotKnightAttackMode = 0;
            numDenialKilledByLancelotKnightAttackModeSpecial = 0;
            numDenialKilledByMerlinKnightDefenseMode = 0;
            numDenialKilledByMerlinKnightDefenseModeSpecial = 0;
            numDenialKilledByMerlinKnightAttackMode = 0;
            numDenialKilledByMerlinKnightAttackModeSpecial = 0;
            numDenialKilledByGuinevereKnightDefenseMode = 0;
            numDenialKilledByGuinevereKnightDefenseModeSpecial = 0;
            numDenialKilledByGuinevereKnightAttackMode = 0;
            numDenialKilledByGuinevereKnightAttackModeSpecial = 0;
            numDespairKilled = 0;
            numDespairKilledByWeakness = 0;
            numDespairKilledBySword = 0;
            numDespairKilledBySwordShot = 0;
            numDespairKilledByKayKnightDefenseMode = 0;
            numDespairKilledByKayKnightDefenseModeSpecial = 0;
            numDespairKilledByKayKnightAttackMode = 0;
            numDespairKilledByKayKnightAttackModeSpecial = 0;
            numDespairKilledByLancelotKnightDefenseMode = 0;
            numDespairKilledByLancelotKnightDefenseModeSpecial = 0;
            numDespairKilledByLancelotKnightAttackMode = 0;
            numDespairKilledByLancelotKnightAttackModeSpecial = 0;
            numDespairKilledByMerlinKnightDefenseMode = 0;
            numDespairKilledByMerlinKnightDefenseModeSpecial = 0;
            numDespairKilledByMerlinKnightAttackMode = 0;
            numDespairKilledByMerlinKnightAttackModeSpecial = 0;
            numDespairKilledByGuinevereKnightDefenseMode = 0;
            numDespairKilledByGuinevereKnightDefenseModeSpecial = 0;
            numDespairKilledByGuinevereKnightAttackMode = 0;
            numDespairKilledByGuinevereKnightAttackModeSpecial = 0;
            numDoubtKilled = 0;
            numDoubtKilledByWeakness = 0;
            numDoubtKilledBySword = 0;
            numDoubtKilledBySwordShot = 0;
            numDoubtKilledByKayKnightDefenseMode = 0;
            numDoubtKilledByKayKnightDefenseModeSpecial = 0;
            numDoubtKilledByKayKnightAttackMode = 0;
            numDoubtKilledByKayKnightAttackModeSpecial = 0;
            numDoubtKilledByLancelotKnightDefenseMode = 0;
            numDoubtKilledByLancelotKnightDefenseModeSpecial = 0;
            numDoubtKilledByLancelotKnightAttackMode = 0;
            numDoubtKilledByLancelotKnightAttackModeSpecial = 0;
            numDoubtKilledByMerlinKnightDefenseMode = 0;
            numDoubtKilledByMerlinKnightDefenseModeSpecial = 0;
            numDoubtKilledByMerlinKnightAttackMode = 0;
            numDoubtKilledByMerlinKnightAttackModeSpecial = 0;
            numDoubtKilledByGuinevereKnightDefenseMode = 0;
            numDoubtKilledByGuinevereKnightDefenseModeSpecial = 0;
            numDoubtKilledByGuinevereKnightAttackMode = 0;
            numDoubtKilledByGuinevereKnightAttackModeSpecial = 0;
            numEmptinessKilled = 0;
            numEmptinessKilledByWeakness = 0;
            numEmptinessKilledBySword = 0;
            numEmptinessKilledBySwordShot = 0;
            numEmptinessKilledByKayKnightDefenseMode = 0;
            numEmptinessKilledByKayKnightDefenseModeSpecial = 0;
            numEmptinessKilledByKayKnightAttackMode = 0;
            numEmptinessKilledByKayKnightAttackModeSpecial = 0;
            numEmptinessKilledByLancelotKnightDefenseMode = 0;
            numEmptinessKilledByLancelotKnightDefenseModeSpecial = 0;
            numEmptinessKilledByLancelotKnightAttackMode = 0;
            numEmptinessKilledByLancelotKnightAttackModeSpecial = 0;
            numEmptinessKilledByMerlinKnightDefenseMode = 0;
            numEmptinessKilledByMerlinKnightDefenseModeSpecial = 0;
            numEmptinessKilledByMerlinKnightAttackMode = 0;
            numEmptinessKilledByMerlinKnightAttackModeSpecial = 0;
            numEmptinessKilledByGuinevereKnightDefenseMode = 0;
            numEmptinessKilledByGuinevereKnightDefenseModeSpecial = 0;
            numEmptinessKilledByGuinevereKnightAttackMode = 0;
            numEmptinessKilledByGuinevereKnightAttackModeSpecial = 0;
            numFearKilled = 0;
            numFearKilledByWeakness = 0;
            numFearKilledBySword = 0;
            numFearKilledBySwordShot = 0;
            numFearKilledByKayKnightDefenseMode = 0;
            numFearKilledByKayKnightDefenseModeSpecial = 0;
            numFearKilledByKayKnightAttackMode = 0;
            numFearKilledByKayKnightAttackModeSpecial = 0;
            numFearKilledByLancelotKnightDefenseMode = 0;
            numFearKilledByLancelotKnightDefenseModeSpecial = 0;
            numFearKilledByLancelotKnightAttackMode = 0;
            numFearKilledByLancelotKnightAttackModeSpecial = 0;
            numFearKilledByMerlinKnightDefenseMode = 0;
            numFearKilledByMerlinKnightDefenseModeSpecial = 0;
            numFearKilledByMerlinKnightAttackMode = 0;
            numFearKilledByMerlinKnightAttackModeSpecial = 0;
            numFearKilledByGuinevereKnightDefenseMode = 0;
            numFearKilledByGuinevereKnightDefenseModeSpecial = 0;
            numFearKilledByGuinevereKnightAttackMode = 0;
            numFearKilledByGuinevereKnightAttackModeSpecial = 0;
            numRageKilled = 0;
            numRageKilledByWeakness = 0;
            numRageKilledBySword = 0;
            numRageKilledBySwordShot = 0;
            numRageKilledByKayKnightDefenseMode = 0;
            numRageKilledByKayKnightDefenseModeSpecial = 0;
            numRageKilledByKayKnightAttackMode = 0;
            numRageKilledByKayKnightAttackModeSpecial = 0;
            numRageKilledByLancelotKnightDefenseMode = 0;
            numRageKilledByLancelotKnightDefenseModeSpecial = 0;
            numRageKilledByLancelotKnightAttackMode = 0;
            numRageKilledByLancelotKnightAttackModeSpecial = 0;
            numRageKilledByMerlinKnightDefenseMode = 0;
            numRageKilledByMerlinKnightDefenseModeSpecial = 0;
            numRageKilledByMerlinKnightAttackMode = 0;
            numRageKilledByMerlinKnightAttackModeSpecial = 0;
            numRageKilledByGuinevereKnightDefenseMode = 0;
            numRageKilledByGuinevereKnightDefenseModeSpecial = 0;
            numRageKilledByGuinevereKnightAttackMode = 0;
            numRageKilledByGuinevereKnightAttackModeSpecial = 0;
            totalEnemyKilled = 0;
            totalEnemyKilledByWeakness = 0;
            totalEnemyKilledBySword = 0;
            totalEnemyKilledBySwordShot = 0;
            totalEnemyKilledByKayKnightDefenseMode = 0;
            totalEnemyKilledByKayKnightDefenseModeSpecial = 0;
            totalEnemyKilledByKayKnightAttackMode = 0;
            totalEnemyKilledByKayKnightAttackModeSpecial = 0;
            totalEnemyKilledByLancelotKnightDefenseMode = 0;
            totalEnemyKilledByLancelotKnightDefenseModeSpecial = 0;
            totalEnemyKilledByLancelotKnightAttackMode = 0;
            totalEnemyKilledByLancelotKnightAttackModeSpecial = 0;
            totalEnemyKilledByMerlinKnightDefenseMode = 0;
            totalEnemyKilledByMerlinKnightDefenseModeSpecial = 0;
            totalEnemyKilledByMerlinKnightAttackMode = 0;
            totalEnemyKilledByMerlinKnightAttackModeSpecial = 0;
            totalEnemyKilledByGuinevereKnightDefenseMode = 0;
            totalEnemyKilledByGuinevereKnightDefenseModeSpecial = 0;
            totalEnemyKilledByGuinevereKnightAttackMode = 0;
            totalEnemyKilledByGuinevereKnightAttackModeSpecial = 0;
            currContinuousTimeInDefenceMode = 0.0f;
            highestContinuousTimeInDefenceMode = 0.0f;
            currContinuousTimeInAttackMode = 0.0f;
            highestContinuousTimeInAttackMode = 0.0f;

            // Playchar
            currHealth = 100.0f;
            // These player values repeat the ones initialise sets, plus manaForSpecialCount.
            maxHealth = 100.0f;
            reducedMaxHealth = 100.0f;
            currMana = 0;
            maxMana = 100;
            specialMoves = Game1.currGameConstantsSetting.StartingSpecials;
            multiplier = 1;
            multiplierChains = 0;
            defRecoveryTime = defRecoveryTimeInit;
            killCounter = 0;
            currScore = 0;
            usingSpecial = false;
            defShieldOn = false;
            usingKayReflect = true;
            inAttackMode = false;
            isInvincibility = false;
            manaForSpecialCount = Game1.currGameConstantsSetting.ManaForSpecialCount;

            chargedDuration = 0.0f;
            releaseChargeAttack = false;
            performSwordMelee = false;
            chargedAttackStrength = 0.0f;

            // Stops a slash in progress so it does not carry into the next run.
            swordSlash.isAnimationStarted = false;

            //Knights
            for (int i = 0; i < NUM_KNIGHT; ++i) {
                // Knights are put back at FRONT of the player, facing forward, with their defence
                // animations.
                if (knights[i] != null) {
                    knights[i].orientAngle = 0.0f;
                    knights[i].position = position + FRONT;
                    knights[i].swapAnimationBetweenAttackAndDefence(inAttackMode);
                }
            }

            // Called through Game1.pc, so the reset reaches this object only when it is that
            // instance.
            Game1.pc.initialise();

            // For replay
            if (Game1.pc.inAttackMode) {
                //Finding dir knights' using knight[0]
                knightPos = knights[0].position - position;
                // This block runs only if inAttackMode is still set after the initialise call. It
                // snaps the knights to the nearest side the same way the mode switch does, then
                // clears inAttackMode.
                knightPos.Normalize();
                Vector3 dir = Vector3.Zero;
                float perceivedAngle = Vector2.Dot(new Vector2(knightPos.X, knightPos.Z), new Vector2(0, 1));
                float theta = (180.0f) * (float)Math.Acos((double)perceivedAngle) / (float)Math.PI;
                float angle = 0.0f;

                if (0.0f <= theta && theta < 45.0f) {
                    dir = BACK;
                    angle = (float)Math.PI; //180
                }
                else if (45.0f <= theta && theta < 135.0f) {
                    if (0.0f < knightPos.X) {
                        dir = RIGHT;
                        angle = -(float)Math.PI / 2.0f; //-90
                    }
                    else {
                        dir = LEFT;
                        angle = (float)Math.PI / 2.0f; //90
                    }
                }
                else if (135.0f <= theta && theta <= 180.0f) {
                    dir = FRONT;
                    angle = 0.0f; //0
                }
                knightPos = dir;
                for (int i = 0; i < NUM_KNIGHT; ++i) {
                    knights[i].position = position + knightPos;
                    knights[i].orientAngle = angle;
                }
                Game1.pc.inAttackMode = false;
            }
        }
    }
}
