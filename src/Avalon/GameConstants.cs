/*
 * Holds the game's tuning values and switches as plain read/write properties, covering save data,
 * test and spawn switches, player and sword settings, spawn timings and set sizes, per-enemy
 * values, and the specials, flame, turret and teleport settings. Each property wraps one private
 * field and stores whatever it is given without any check, so a value's range is kept, if at all,
 * by the code that reads it. The on/off spawn switches and god mode are hidden from XML with
 * XmlIgnore and travel instead through companion string properties whose setters turn exactly "Y"
 * into true. The public parameterless constructor sets only FileName, so every other value starts
 * at zero, false or null until code or a deserializer assigns it.
 */
using System;
using System.Xml.Serialization;
using Microsoft.Xna.Framework;

namespace Avalon
{
    /// <summary>
    /// Serializable marks the type for runtime serialization, which works on fields, private ones
    /// included. XmlSerializer instead works on public read/write properties and needs the public
    /// parameterless constructor further down. The XmlIgnore attributes below affect only
    /// XmlSerializer.
    /// </summary>
    [Serializable]
    public class GameConstants
    {
        /// <summary>
        /// Stays null until assigned, because the constructor does not touch it and there is no
        /// field initializer.
        /// </summary>
        private string xBoxContainerName;
        /// <summary>
        /// XmlSerializer names the XML element after the property by default. Renaming this
        /// property changes the element it reads, so an existing file would no longer fill it, and
        /// the field would keep its null default.
        /// </summary>
        public string XBoxContainerName
        {
            get { return xBoxContainerName; }
            set { xBoxContainerName = value; }
        }

        /// <summary>
        /// Also left null by the constructor. The setter accepts any string, empty or null
        /// included, without checking.
        /// </summary>
        private string saveDataFileName;
        /// <summary>
        /// Like XBoxContainerName, serialized under its own property name. Both are plain
        /// pass-throughs with no side effects, so assigning one never changes the other.
        /// </summary>
        public string SaveDataFileName
        {
            get { return saveDataFileName; }
            set { saveDataFileName = value; }
        }

        /// <summary>
        /// Used for testing the game.
        /// </summary>
        
        private bool godMode;

        /// <summary>
        /// XmlIgnore keeps this bool out of XML; GodModeString below carries the same flag instead.
        /// Both properties read and write the single field godMode, so setting either one changes
        /// what the other returns.
        /// </summary>
        [XmlIgnore]
        public bool GodMode
        {
            get { return godMode; }
            set { godMode = value; }
        }

        /// <summary>
        /// The getter returns Boolean.ToString, which is "True" or "False", not the "Y" form the
        /// setter looks for.
        /// </summary>
        public string GodModeString
        {
            get { return godMode.ToString(); }
            set
            {
                // string.Equals is an ordinal, case-sensitive comparison, so only the exact text
                // "Y" sets true, while "y", "Yes", " Y" or "" all set false. A null value throws
                // NullReferenceException because Equals is called on value itself. If the element
                // is absent from the XML, the setter is never called and godMode keeps its default
                // false.
                if (value.Equals("Y"))
                    godMode = true;
                else
                    godMode = false;
            }
        }

        // single spawn

        private bool singleSpawnMode;

        /// <summary>
        /// Same pattern as GodMode: excluded from XML and backed by singleSpawnMode, which
        /// SingleSpawnModeString also reads and writes. Nothing in this class keeps the spawn-mode
        /// switches exclusive of one another, so any number of them can be true at the same time.
        /// </summary>
        [XmlIgnore]
        public bool SingleSpawnMode
        {
            get { return singleSpawnMode; }
            set { singleSpawnMode = value; }
        }

        /// <summary>
        /// Serialized in place of SingleSpawnMode. The getter yields "True" or "False" from
        /// Boolean.ToString.
        /// </summary>
        public string SingleSpawnModeString
        {
            get { return singleSpawnMode.ToString(); }
            set
            {
                // Only the exact, case-sensitive "Y" turns the switch on; any other non-null text
                // turns it off, and null throws before any assignment.
                if (value.Equals("Y"))
                    singleSpawnMode = true;
                else
                    singleSpawnMode = false;
            }
        }

        /// <summary>
        /// Starts false. It is filled from XML only through GroupSpawnModeString, because the bool
        /// property below is ignored by XmlSerializer.
        /// </summary>
        private bool groupSpawnMode;

        [XmlIgnore]
        public bool GroupSpawnMode
        {
            get { return groupSpawnMode; }
            set { groupSpawnMode = value; }
        }

        /// <summary>
        /// Shares groupSpawnMode with GroupSpawnMode. For example, reading "Y" sets GroupSpawnMode
        /// to true, while reading "N" or "" sets it to false.
        /// </summary>
        public string GroupSpawnModeString
        {
            get { return groupSpawnMode.ToString(); }
            set
            {
                if (value.Equals("Y"))
                    groupSpawnMode = true;
                else
                    groupSpawnMode = false;
            }
        }

        /// <summary>
        /// Backing field for both WaveSpawnMode and WaveSpawnModeString; starts false.
        /// </summary>
        private bool waveSpawnMode;

        [XmlIgnore]
        public bool WaveSpawnMode
        {
            get { return waveSpawnMode; }
            set { waveSpawnMode = value; }
        }

        /// <summary>
        /// Same string mirror as the other switches: the getter output comes from Boolean.ToString,
        /// and the setter compares only against "Y".
        /// </summary>
        public string WaveSpawnModeString
        {
            get { return waveSpawnMode.ToString(); }
            set
            {
                if (value.Equals("Y"))
                    waveSpawnMode = true;
                else
                    waveSpawnMode = false;
            }
        }

        /// <summary>
        /// Backing field shared by CornerSpawnMode and CornerSpawnModeString; starts false.
        /// </summary>
        private bool cornerSpawnMode;

        [XmlIgnore]
        public bool CornerSpawnMode
        {
            get { return cornerSpawnMode; }
            set { cornerSpawnMode = value; }
        }

        /// <summary>
        /// As with the other mirrors, a missing element leaves cornerSpawnMode false, and a null
        /// value throws in the setter.
        /// </summary>
        public string CornerSpawnModeString
        {
            get { return cornerSpawnMode.ToString(); }
            set
            {
                if (value.Equals("Y"))
                    cornerSpawnMode = true;
                else
                    cornerSpawnMode = false;
            }
        }

        /// <summary>
        /// Backing field shared by CircleSpawnMode and CircleSpawnModeString; starts false.
        /// </summary>
        private bool circleSpawnMode;

        [XmlIgnore]
        public bool CircleSpawnMode
        {
            get { return circleSpawnMode; }
            set { circleSpawnMode = value; }
        }

        /// <summary>
        /// Only "Y" sets circleSpawnMode to true; lower-case "y" sets it to false.
        /// </summary>
        public string CircleSpawnModeString
        {
            get { return circleSpawnMode.ToString(); }
            set
            {
                if (value.Equals("Y"))
                    circleSpawnMode = true;
                else
                    circleSpawnMode = false;
            }
        }

        /// <summary>
        /// Backing field shared by ApathySpawnMode and ApathySpawnModeString; starts false.
        /// </summary>
        private bool apathySpawnMode;

        [XmlIgnore]
        public bool ApathySpawnMode
        {
            get { return apathySpawnMode; }
            set { apathySpawnMode = value; }
        }

        public string ApathySpawnModeString
        {
            get { return apathySpawnMode.ToString(); }
            set
            {
                if (value.Equals("Y"))
                    apathySpawnMode = true;
                else
                    apathySpawnMode = false;
            }
        }

        /// <summary>
        /// Backing field shared by DenialSpawnMode and DenialSpawnModeString; starts false.
        /// </summary>
        private bool denialSpawnMode;

        [XmlIgnore]
        public bool DenialSpawnMode
        {
            get { return denialSpawnMode; }
            set { denialSpawnMode = value; }
        }

        public string DenialSpawnModeString
        {
            get { return denialSpawnMode.ToString(); }
            set
            {
                if (value.Equals("Y"))
                    denialSpawnMode = true;
                else
                    denialSpawnMode = false;
            }
        }

        /// <summary>
        /// Backing field shared by RageSpawnMode and RageSpawnModeString; starts false.
        /// </summary>
        private bool rageSpawnMode;

        [XmlIgnore]
        public bool RageSpawnMode
        {
            get { return rageSpawnMode; }
            set { rageSpawnMode = value; }
        }

        public string RageSpawnModeString
        {
            get { return rageSpawnMode.ToString(); }
            set
            {
                if (value.Equals("Y"))
                    rageSpawnMode = true;
                else
                    rageSpawnMode = false;
            }
        }

        /// <summary>
        /// Last of the bool-and-string switch pairs; the pair pattern runs from GodMode through
        /// ContinuousSpawnMode. The bool properties that follow have no string twin and serialize
        /// directly.
        /// </summary>
        private bool continuousSpawnMode;

        [XmlIgnore]
        public bool ContinuousSpawnMode
        {
            get { return continuousSpawnMode; }
            set { continuousSpawnMode = value; }
        }

        /// <summary>
        /// Same "Y"-only rule as the other switch strings. Changing the rule in one mirror leaves
        /// the others unchanged, since each setter holds its own copy of the comparison.
        /// </summary>
        public string ContinuousSpawnModeString
        {
            get { return continuousSpawnMode.ToString(); }
            set
            {
                if (value.Equals("Y"))
                    continuousSpawnMode = true;
                else
                    continuousSpawnMode = false;
            }
        }
        
        /// <summary>
        /// Numeric settings from here on have no initializer and no range check, so they start at 0
        /// and accept negative or very large values as given. XmlSerializer parses float text with
        /// invariant culture, so "0.5" must use a dot whatever the machine's locale.
        /// </summary>
        private float timeToActiveInitial;

        public float TimeToActiveInitial
        {
            get { return timeToActiveInitial; }
            set { timeToActiveInitial = value; }
        }

        private float timeToExistInitial;

        public float TimeToExistInitial
        {
            get { return timeToExistInitial; }
            set { timeToExistInitial = value; }
        }
        
        /// <summary>
        /// A float, so the XML may hold a fractional value such as 12.5.
        /// </summary>
        private float heartHealAmt;

        public float HeartHealAmt
        {
            get { return heartHealAmt; }
            set { heartHealAmt = value; }
        }

        /// <summary>
        /// An int; XML text with a fraction, such as "2.5", cannot be parsed as int and makes
        /// deserialization fail rather than rounding.
        /// </summary>
        private int manaForSpecialCount;

        public int ManaForSpecialCount
        {
            get { return manaForSpecialCount; }
            set { manaForSpecialCount = value; }
        }

        /// <summary>
        /// Stored as given. The class does not limit it to any range, so 0, negative and large
        /// values all pass through unchanged to the reading code.
        /// </summary>
        private int chanceToDropResource; 

		public int ChanceToDropResource
		{
			get { return chanceToDropResource; }
			set { chanceToDropResource = value; }
		}

        private float scoreOffset;

        public float ScoreOffset
        {
            get { return scoreOffset; }
            set { scoreOffset = value; }
        }

        /// <summary>
        /// An int with no lower bound here; a value of 0 or below is stored as is.
        /// </summary>
        private int multiplierLimit;

        public int MultiplierLimit
        {
            get { return multiplierLimit; }
            set { multiplierLimit = value; }
        }

        private float defRecoveryRate;

        public float DefRecoveryRate
        {
            get { return defRecoveryRate; }
            set { defRecoveryRate = value; }
        }

        private float defRecoveryTime;

        public float DefRecoveryTime
        {
            get { return defRecoveryTime; }
            set { defRecoveryTime = value; }
        }

        /// <summary>
        /// Nothing here ties StartingSpecials to MaxSpecials, so a file can set a start count above
        /// the maximum, and it is stored that way.
        /// </summary>
        private int startingSpecials;

        public int StartingSpecials
        {
            get { return startingSpecials; }
            set { startingSpecials = value; }
        }

        private int maxSpecials;

        public int MaxSpecials
        {
            get { return maxSpecials; }
            set { maxSpecials = value; }
        }

        /// <summary>
        /// MaxChargeDuration and StartChargeDuration are independent fields; the class does not
        /// check that one is larger than the other.
        /// </summary>
        private float maxChargeDuration;

        public float MaxChargeDuration
        {
            get { return maxChargeDuration; }
            set { maxChargeDuration = value; }
        }

        private float startChargeDuration;

        public float StartChargeDuration
        {
            get { return startChargeDuration; }
            set { startChargeDuration = value; }
        }

        private float chargeAttackVibrationDuration;

        public float ChargeAttackVibrationDuration
        {
            get { return chargeAttackVibrationDuration; }
            set { chargeAttackVibrationDuration = value; }
        }

        /// <summary>
        /// Named as it stands; a plain float with default 0.
        /// </summary>
        private float usingKayReflectTime;

        public float UsingKayReflectTime
        {
            get { return usingKayReflectTime; }
            set { usingKayReflectTime = value; }
        }

        /// <summary>
        /// Scale factors default to 0 when their element is missing from the XML, because the
        /// constructor does not set them.
        /// </summary>
        private float arthurModelScale;

        public float ArthurModelScale
        {
            get { return arthurModelScale; }
            set { arthurModelScale = value; }
        }

        private float kayAttackModelScale;

        public float KayAttackModelScale
        {
            get { return kayAttackModelScale; }
            set { kayAttackModelScale = value; }
        }

        /// <summary>
        /// An int, unlike most of the other time-like values here, which are floats; the XML text
        /// must be a whole number.
        /// </summary>
        private int maxInvinceTimeInit;

        public int MaxInvinceTimeInit
        {
            get { return maxInvinceTimeInit; }
            set { maxInvinceTimeInit = value; }
        }

        /// <summary>
        /// The property name, spelling included, is the XML element name. Correcting the spelling
        /// would change the element, so existing files would stop filling it and the value would
        /// fall back to 0.
        /// </summary>
        private int swordSlahsTotalAnimationTime;

        public int SwordSlahsTotalAnimationTime
        {
            get { return swordSlahsTotalAnimationTime; }
            set { swordSlahsTotalAnimationTime = value; }
        }

        /// <summary>
        /// The same rule applies to this spelling: the element name in the XML must match the
        /// property name exactly, since element matching is case-sensitive.
        /// </summary>
        private float swordCollisionAreaCenterCoeffecient;

        public float SwordCollisionAreaCenterCoeffecient
        {
            get { return swordCollisionAreaCenterCoeffecient; }
            set { swordCollisionAreaCenterCoeffecient = value; }
        }
        
        private float swordCollisionDistance;

        public float SwordCollisionDistance
        {
            get { return swordCollisionDistance; }
            set { swordCollisionDistance = value; }
        }

        /// <summary>
        /// Unlike the spawn switches, this bool has no XmlIgnore and no string twin, so
        /// XmlSerializer writes it as "true" or "false" and reads "true", "false", "1" or "0". Text
        /// such as "Y" fails to parse here and makes deserialization fail.
        /// </summary>
        private bool drawSwordCollisionAreaForDebugging;

        public bool DrawSwordCollisionAreaForDebugging
        {
            get { return drawSwordCollisionAreaForDebugging; }
            set { drawSwordCollisionAreaForDebugging = value; }
        }

        /// <summary>
        /// Serialized directly as an XML boolean, the same as DrawSwordCollisionAreaForDebugging,
        /// so the "Y" convention does not apply to it.
        /// </summary>
        private bool swordAbleToRunAndSlashAtTheSameTime;

        public bool SwordAbleToRunAndSlashAtTheSameTime
        {
            get { return swordAbleToRunAndSlashAtTheSameTime; }
            set { swordAbleToRunAndSlashAtTheSameTime = value; }
        }

        /// <summary>
        /// An int animation time beside the float StrafeTransAmt and StrafeInitialTransAmt; each
        /// keeps its own type in the XML.
        /// </summary>
        private int strafeTotalAnimationTime;

        public int StrafeTotalAnimationTime
        {
            get { return strafeTotalAnimationTime; }
            set { strafeTotalAnimationTime = value; }
        }

        private float strafeTransAmt;

        public float StrafeTransAmt
        {
            get { return strafeTransAmt; }
            set { strafeTransAmt = value; }
        }

        private float strafeInitialTransAmt;

        public float StrafeInitialTransAmt
        {
            get { return strafeInitialTransAmt; }
            set { strafeInitialTransAmt = value; }
        }

        /// <summary>
        /// The spawn-timing floats that follow are independent of the spawn-mode switches above.
        /// Turning a mode off does not clear its timing, and a timing left out of the XML stays 0.
        /// </summary>
        private float timeToSpawnInitial;

        public float TimeToSpawnInitial
        {
            get { return timeToSpawnInitial; }
            set { timeToSpawnInitial = value; }
        }

        private float timeToSingleSpawnInitial;

        public float TimeToSingleSpawnInitial
        {
            get { return timeToSingleSpawnInitial; }
            set { timeToSingleSpawnInitial = value; }
        }

        /// <summary>
        /// Some values come in pairs, a plain one and one with a "2" suffix, as separate fields.
        /// Setting one leaves its partner unchanged.
        /// </summary>
        private float timeToSingleSpawnInitial2;

        public float TimeToSingleSpawnInitial2
        {
            get { return timeToSingleSpawnInitial2; }
            set { timeToSingleSpawnInitial2 = value; }
        }

        private float timeToGroupSpawnInitial;

        public float TimeToGroupSpawnInitial
        {
            get { return timeToGroupSpawnInitial; }
            set { timeToGroupSpawnInitial = value; }
        }

        private float timeToGroupSpawnInitial2;

        public float TimeToGroupSpawnInitial2
        {
            get { return timeToGroupSpawnInitial2; }
            set { timeToGroupSpawnInitial2 = value; }
        }

        private float timeToWaveSpawnInitial;

        public float TimeToWaveSpawnInitial
        {
            get { return timeToWaveSpawnInitial; }
            set { timeToWaveSpawnInitial = value; }
        }

        private float timeToCircleSpawnInitial;

        public float TimeToCircleSpawnInitial
        {
            get { return timeToCircleSpawnInitial; }
            set { timeToCircleSpawnInitial = value; }
        }

        /// <summary>
        /// CircleSpawn has both an initial value and a "Next" value, each stored separately, and
        /// corner spawning below follows the same layout.
        /// </summary>
        private float timeToCircleSpawnNextInitial;

        public float TimeToCircleSpawnNextInitial
        {
            get { return timeToCircleSpawnNextInitial; }
            set { timeToCircleSpawnNextInitial = value; }
        }

        private float timeToCornerSpawnInitial;

        public float TimeToCornerSpawnInitial
        {
            get { return timeToCornerSpawnInitial; }
            set { timeToCornerSpawnInitial = value; }
        }

        private float timeToCornerSpawnNextInitial;

        public float TimeToCornerSpawnNextInitial
        {
            get { return timeToCornerSpawnNextInitial; }
            set { timeToCornerSpawnNextInitial = value; }
        }

        private float timeToContinuousSpawnInitial;

        public float TimeToContinuousSpawnInitial
        {
            get { return timeToContinuousSpawnInitial; }
            set { timeToContinuousSpawnInitial = value; }
        }

        /// <summary>
        /// Timings exist here for names that have no spawn-mode switch, such as Ambivalence,
        /// Anxiety and Doubt; they are stored all the same.
        /// </summary>
        private float timeToAmbivalenceSpawnInitial;

        public float TimeToAmbivalenceSpawnInitial
        {
            get { return timeToAmbivalenceSpawnInitial; }
            set { timeToAmbivalenceSpawnInitial = value; }
        }

        private float timeToAnxietySpawnInitial;

        public float TimeToAnxietySpawnInitial
        {
            get { return timeToAnxietySpawnInitial; }
            set { timeToAnxietySpawnInitial = value; }
        }

        private float timeToApathySpawnInitial;

        public float TimeToApathySpawnInitial
        {
            get { return timeToApathySpawnInitial; }
            set { timeToApathySpawnInitial = value; }
        }

        private float timeToApathySpawnInitial2;

        public float TimeToApathySpawnInitial2
        {
            get { return timeToApathySpawnInitial2; }
            set { timeToApathySpawnInitial2 = value; }
        }

        private float timeToDenialSpawnInitial;

        public float TimeToDenialSpawnInitial
        {
            get { return timeToDenialSpawnInitial; }
            set { timeToDenialSpawnInitial = value; }
        }

        private float timeToDenialSpawnInitial2;

        public float TimeToDenialSpawnInitial2
        {
            get { return timeToDenialSpawnInitial2; }
            set { timeToDenialSpawnInitial2 = value; }
        }

        private float timeToDoubtSpawnInitial;

        public float TimeToDoubtSpawnInitial
        {
            get { return timeToDoubtSpawnInitial; }
            set { timeToDoubtSpawnInitial = value; }
        }

        private float timeToEmptinessSpawnInitial;

        public float TimeToEmptinessSpawnInitial
        {
            get { return timeToEmptinessSpawnInitial; }
            set { timeToEmptinessSpawnInitial = value; }
        }

        private float timeToAngerSpawnInitial;

        public float TimeToAngerSpawnInitial
        {
            get { return timeToAngerSpawnInitial; }
            set { timeToAngerSpawnInitial = value; }
        }

        /// <summary>
        /// The MulLimit values are all ints, again with "2" pairs for some names, and none is
        /// checked against MultiplierLimit or any other value.
        /// </summary>
        private int singleSpawnMulLimit;

        public int SingleSpawnMulLimit
        {
            get { return singleSpawnMulLimit; }
            set { singleSpawnMulLimit = value; }
        }

        private int singleSpawnMulLimit2;

        public int SingleSpawnMulLimit2
        {
            get { return singleSpawnMulLimit2; }
            set { singleSpawnMulLimit2 = value; }
        }

        private int groupSpawnMulLimit;

        public int GroupSpawnMulLimit
        {
            get { return groupSpawnMulLimit; }
            set { groupSpawnMulLimit = value; }
        }

        private int waveSpawnMulLimit;

        public int WaveSpawnMulLimit
        {
            get { return waveSpawnMulLimit; }
            set { waveSpawnMulLimit = value; }
        }

        private int cornerSpawnMulLimit;

        public int CornerSpawnMulLimit
        {
            get { return cornerSpawnMulLimit; }
            set { cornerSpawnMulLimit = value; }
        }

        private int ambivalenceSpawnMulLimit;

        public int AmbivalenceSpawnMulLimit
        {
            get { return ambivalenceSpawnMulLimit; }
            set { ambivalenceSpawnMulLimit = value; }
        }

        private int anxietySpawnMulLimit;

        public int AnxietySpawnMulLimit
        {
            get { return anxietySpawnMulLimit; }
            set { anxietySpawnMulLimit = value; }
        }

        private int apathySpawnMulLimit;

        public int ApathySpawnMulLimit
        {
            get { return apathySpawnMulLimit; }
            set { apathySpawnMulLimit = value; }
        }

        private int apathySpawnMulLimit2;

        public int ApathySpawnMulLimit2
        {
            get { return apathySpawnMulLimit2; }
            set { apathySpawnMulLimit2 = value; }
        }

        private int denialSpawnMulLimit;

        public int DenialSpawnMulLimit
        {
            get { return denialSpawnMulLimit; }
            set { denialSpawnMulLimit = value; }
        }

        private int denialSpawnMulLimit2;

        public int DenialSpawnMulLimit2
        {
            get { return denialSpawnMulLimit2; }
            set { denialSpawnMulLimit2 = value; }
        }

        private int doubtSpawnMulLimit;

        public int DoubtSpawnMulLimit
        {
            get { return doubtSpawnMulLimit; }
            set { doubtSpawnMulLimit = value; }
        }

        private int emptinessSpawnMulLimit;

        public int EmptinessSpawnMulLimit
        {
            get { return emptinessSpawnMulLimit; }
            set { emptinessSpawnMulLimit = value; }
        }

        private int angerSpawnMulLimit;

        public int AngerSpawnMulLimit
        {
            get { return angerSpawnMulLimit; }
            set { angerSpawnMulLimit = value; }
        }

        /// <summary>
        /// The set-size limits are stored independently of one another. No code here keeps a Min
        /// value at or below its matching Max, so for example MinInGroupSet 5 with MaxInGroupSet 3
        /// is stored as given.
        /// </summary>
        private int maxInSet;

        public int MaxInSet
        {
            get { return maxInSet; }
            set { maxInSet = value; }
        }

        private int maxInSingleSet;

        public int MaxInSingleSet
        {
            get { return maxInSingleSet; }
            set { maxInSingleSet = value; }
        }

        private int maxInGroupSet;

        public int MaxInGroupSet
        {
            get { return maxInGroupSet; }
            set { maxInGroupSet = value; }
        }

        private int maxInWaveSetHorizontal;

        public int MaxInWaveSetHorizontal
        {
            get { return maxInWaveSetHorizontal; }
            set { maxInWaveSetHorizontal = value; }
        }

        private int maxInWaveSetVertical;

        public int MaxInWaveSetVertical
        {
            get { return maxInWaveSetVertical; }
            set { maxInWaveSetVertical = value; }
        }

        private int maxInCornerSet;

        public int MaxInCornerSet
        {
            get { return maxInCornerSet; }
            set { maxInCornerSet = value; }
        }

        private int maxInContinuousSet;

        public int MaxInContinuousSet
        {
            get { return maxInContinuousSet; }
            set { maxInContinuousSet = value; }
        }

        private int maxApathyInGroupSet;

        public int MaxApathyInGroupSet
        {
            get { return maxApathyInGroupSet; }
            set { maxApathyInGroupSet = value; }
        }

        private int maxDoubtInGroupSet;

        public int MaxDoubtInGroupSet
        {
            get { return maxDoubtInGroupSet; }
            set { maxDoubtInGroupSet = value; }
        }

        private int maxDespairInGroupSet;

        public int MaxDespairInGroupSet
        {
            get { return maxDespairInGroupSet; }
            set { maxDespairInGroupSet = value; }
        }

        /// <summary>
        /// Min values exist only for some of the Max values above; a missing partner is simply
        /// absent, not defaulted from elsewhere.
        /// </summary>
        private int minInGroupSet;

        public int MinInGroupSet
        {
            get { return minInGroupSet; }
            set { minInGroupSet = value; }
        }

        private int minInWaveSetHorizontal;

        public int MinInWaveSetHorizontal
        {
            get { return minInWaveSetHorizontal; }
            set { minInWaveSetHorizontal = value; }
        }

        private int minInWaveSetVertical;

        public int MinInWaveSetVertical
        {
            get { return minInWaveSetVertical; }
            set { minInWaveSetVertical = value; }
        }

        private int minInCornerSet;

        public int MinInCornerSet
        {
            get { return minInCornerSet; }
            set { minInCornerSet = value; }
        }

        private int minApathyInGroupSet;

        public int MinApathyInGroupSet
        {
            get { return minApathyInGroupSet; }
            set { minApathyInGroupSet = value; }
        }

        /// <summary>
        /// A single float shared by name across enemy kinds, stored like the other values with no
        /// check.
        /// </summary>
        private float enemySpawnInvincibilityTime;

        public float EnemySpawnInvincibilityTime
        {
            get { return enemySpawnInvincibilityTime; }
            set { enemySpawnInvincibilityTime = value; }
        }

        /// <summary>
        /// Per-enemy groups start here. Each group keeps its own fields, so a change to one enemy's
        /// values does not affect another's.
        /// </summary>
        private float transAmtAmbivalence;

        public float TransAmtAmbivalence
        {
            get { return transAmtAmbivalence; }
            set { transAmtAmbivalence = value; }
        }

        /// <summary>
        /// CollisionDmg values are ints for most enemy names, but Denial and Emptiness use floats
        /// below, so only those accept fractional XML text.
        /// </summary>
        private int collisionDmgAmbivalence;

        public int CollisionDmgAmbivalence
        {
            get { return collisionDmgAmbivalence; }
            set { collisionDmgAmbivalence = value; }
        }

        private int collisionDmgAmbivalence2;

        public int CollisionDmgAmbivalence2
        {
            get { return collisionDmgAmbivalence2; }
            set { collisionDmgAmbivalence2 = value; }
        }

        private int multiplierChainsAmtAmbivalence;

        public int MultiplierChainsAmtAmbivalence
        {
            get { return multiplierChainsAmtAmbivalence; }
            set { multiplierChainsAmtAmbivalence = value; }
        }

        private int scoreAmtAmbivalence;

        public int ScoreAmtAmbivalence
        {
            get { return scoreAmtAmbivalence; }
            set { scoreAmtAmbivalence = value; }
        }

        private float transAmtAnxiety;

        public float TransAmtAnxiety
        {
            get { return transAmtAnxiety; }
            set { transAmtAnxiety = value; }
        }

        /// <summary>
        /// Anxiety has a start value, an increment and a cap as three separate fields. The class
        /// does not check that the cap is at least the start value.
        /// </summary>
        private float transAmtAnxietyInc;

        public float TransAmtAnxietyInc
        {
            get { return transAmtAnxietyInc; }
            set { transAmtAnxietyInc = value; }
        }

        private float transAmtAnxietyCap;

        public float TransAmtAnxietyCap
        {
            get { return transAmtAnxietyCap; }
            set { transAmtAnxietyCap = value; }
        }

        private int collisionDmgAnxiety;

        public int CollisionDmgAnxiety
        {
            get { return collisionDmgAnxiety; }
            set { collisionDmgAnxiety = value; }
        }

        private int collisionDmgAnxiety2;

        public int CollisionDmgAnxiety2
        {
            get { return collisionDmgAnxiety2; }
            set { collisionDmgAnxiety2 = value; }
        }

        private int multiplierChainsAmtAnxiety;

        public int MultiplierChainsAmtAnxiety
        {
            get { return multiplierChainsAmtAnxiety; }
            set { multiplierChainsAmtAnxiety = value; }
        }

        private int scoreAmtAnxiety;

        public int ScoreAmtAnxiety
        {
            get { return scoreAmtAnxiety; }
            set { scoreAmtAnxiety = value; }
        }

        private int bounceTweakAnxiety;

        public int BounceTweakAnxiety
        {
            get { return bounceTweakAnxiety; }
            set { bounceTweakAnxiety = value; }
        }

        private float stopTimeTweakAnxiety;

        public float StopTimeTweakAnxiety
        {
            get { return stopTimeTweakAnxiety; }
            set { stopTimeTweakAnxiety = value; }
        }

        /// <summary>
        /// SpawnTime and SplitMultiplier sit inside the Anxiety group but carry no enemy name; they
        /// are ordinary fields like the rest.
        /// </summary>
        private float spawnTime;

        public float SpawnTime
        {
            get { return spawnTime; }
            set { spawnTime = value; }
        }

        private int splitMultiplier;

        public int SplitMultiplier
        {
            get { return splitMultiplier; }
            set { splitMultiplier = value; }
        }

        private float transAmtApathy;

        public float TransAmtApathy
        {
            get { return transAmtApathy; }
            set { transAmtApathy = value; }
        }

        private int collisionDmgApathy;

        public int CollisionDmgApathy
        {
            get { return collisionDmgApathy; }
            set { collisionDmgApathy = value; }
        }

        private int collisionDmgApathy2;

        public int CollisionDmgApathy2
        {
            get { return collisionDmgApathy2; }
            set { collisionDmgApathy2 = value; }
        }

        private int multiplierChainsAmtApathy;

        public int MultiplierChainsAmtApathy
        {
            get { return multiplierChainsAmtApathy; }
            set { multiplierChainsAmtApathy = value; }
        }

        private int scoreAmtApathy;

        public int ScoreAmtApathy
        {
            get { return scoreAmtApathy; }
            set { scoreAmtApathy = value; }
        }

        private float stopTimeTweakApathy;

        public float StopTimeTweakApathy
        {
            get { return stopTimeTweakApathy; }
            set { stopTimeTweakApathy = value; }
        }

        private float changeDirTimeTweakApathy;

        public float ChangeDirTimeTweakApathy
        {
            get { return changeDirTimeTweakApathy; }
            set { changeDirTimeTweakApathy = value; }
        }

        private float transAmtDenial;

        public float TransAmtDenial
        {
            get { return transAmtDenial; }
            set { transAmtDenial = value; }
        }

        /// <summary>
        /// A float here, unlike the int CollisionDmg fields of most other enemies, so a value such
        /// as 1.5 reads without error.
        /// </summary>
        private float collisionDmgDenial;

        public float CollisionDmgDenial
        {
            get { return collisionDmgDenial; }
            set { collisionDmgDenial = value; }
        }

        private float collisionDmgDenial2;

        public float CollisionDmgDenial2
        {
            get { return collisionDmgDenial2; }
            set { collisionDmgDenial2 = value; }
        }

        private int multiplierChainsAmtDenial;

        public int MultiplierChainsAmtDenial
        {
            get { return multiplierChainsAmtDenial; }
            set { multiplierChainsAmtDenial = value; }
        }

        private int scoreAmtDenial;

        public int ScoreAmtDenial
        {
            get { return scoreAmtDenial; }
            set { scoreAmtDenial = value; }
        }

        private float moveTimeTweakDenial;

        public float MoveTimeTweakDenial
        {
            get { return moveTimeTweakDenial; }
            set { moveTimeTweakDenial = value; }
        }

        private float stopTimeTweakDenial;

        public float StopTimeTweakDenial
        {
            get { return stopTimeTweakDenial; }
            set { stopTimeTweakDenial = value; }
        }

        private float firingRateDenial;

        public float FiringRateDenial
        {
            get { return firingRateDenial; }
            set { firingRateDenial = value; }
        }

        private float transAmtDoubt;

        public float TransAmtDoubt
        {
            get { return transAmtDoubt; }
            set { transAmtDoubt = value; }
        }

        private int collisionDmgDoubt;

        public int CollisionDmgDoubt
        {
            get { return collisionDmgDoubt; }
            set { collisionDmgDoubt = value; }
        }

        private int collisionDmgDoubt2;

        public int CollisionDmgDoubt2
        {
            get { return collisionDmgDoubt2; }
            set { collisionDmgDoubt2 = value; }
        }

        private int multiplierChainsAmtDoubt;

        public int MultiplierChainsAmtDoubt
        {
            get { return multiplierChainsAmtDoubt; }
            set { multiplierChainsAmtDoubt = value; }
        }

        private int scoreAmtDoubt;

        public int ScoreAmtDoubt
        {
            get { return scoreAmtDoubt; }
            set { scoreAmtDoubt = value; }
        }

        private float transAmtEmptiness;

        public float TransAmtEmptiness
        {
            get { return transAmtEmptiness; }
            set { transAmtEmptiness = value; }
        }

        private float transAmtEmptySuck;

        public float TransAmtEmptySuck
        {
            get { return transAmtEmptySuck; }
            set { transAmtEmptySuck = value; }
        }

        /// <summary>
        /// Also a float, like Denial's damage values; the matching "2" field is a float as well.
        /// </summary>
        private float collisionDmgEmptiness;

        public float CollisionDmgEmptiness
        {
            get { return collisionDmgEmptiness; }
            set { collisionDmgEmptiness = value; }
        }

        private float collisionDmgEmptiness2;

        public float CollisionDmgEmptiness2
        {
            get { return collisionDmgEmptiness2; }
            set { collisionDmgEmptiness2 = value; }
        }

        private float stopTimeTweakEmptiness;

        public float StopTimeTweakEmptiness
        {
            get { return stopTimeTweakEmptiness; }
            set { stopTimeTweakEmptiness = value; }
        }

        private float existTimeTweakEmptiness;

        public float ExistTimeTweakEmptiness
        {
            get { return existTimeTweakEmptiness; }
            set { existTimeTweakEmptiness = value; }
        }

        private float transAmtAnger;

        public float TransAmtAnger
        {
            get { return transAmtAnger; }
            set { transAmtAnger = value; }
        }

        private int collisionDmgAnger;

        public int CollisionDmgAnger
        {
            get { return collisionDmgAnger; }
            set { collisionDmgAnger = value; }
        }

        private int collisionDmgAnger2;

        public int CollisionDmgAnger2
        {
            get { return collisionDmgAnger2; }
            set { collisionDmgAnger2 = value; }
        }

        private int multiplierChainsAmtAnger;

        public int MultiplierChainsAmtAnger
        {
            get { return multiplierChainsAmtAnger; }
            set { multiplierChainsAmtAnger = value; }
        }

        private int scoreAmtAnger;

        public int ScoreAmtAnger
        {
            get { return scoreAmtAnger; }
            set { scoreAmtAnger = value; }
        }

        /// <summary>
        /// The Despair group has collision, score and timing values but no TransAmt field, unlike
        /// the other enemy groups.
        /// </summary>
        private int collisionDmgDespair;

        public int CollisionDmgDespair
        {
            get { return collisionDmgDespair; }
            set { collisionDmgDespair = value; }
        }

        private int collisionDmgDespair2;

        public int CollisionDmgDespair2
        {
            get { return collisionDmgDespair2; }
            set { collisionDmgDespair2 = value; }
        }

        private int multiplierChainsAmtDespair;

        public int MultiplierChainsAmtDespair
        {
            get { return multiplierChainsAmtDespair; }
            set { multiplierChainsAmtDespair = value; }
        }

        private int scoreAmtDespair;

        public int ScoreAmtDespair
        {
            get { return scoreAmtDespair; }
            set { scoreAmtDespair = value; }
        }

        private float teleportTimeDespair;

        public float TeleportTimeDespair
        {
            get { return teleportTimeDespair; }
            set { teleportTimeDespair = value; }
        }

        private float vanishTimeDespair;

        public float VanishTimeDespair
        {
            get { return vanishTimeDespair; }
            set { vanishTimeDespair = value; }
        }

        private float distDisappearDespair;

        public float DistDisappearDespair
        {
            get { return distDisappearDespair; }
            set { distDisappearDespair = value; }
        }

        private float firingRateDespair;

        public float FiringRateDespair
        {
            get { return firingRateDespair; }
            set { firingRateDespair = value; }
        }

        /// <summary>
        /// Two separate distances for Despair, one named for bullets and one for the flame attack,
        /// each stored on its own.
        /// </summary>
        private float despairHidingDistanceFromBullet;

        public float DespairHidingDistanceFromBullet
        {
            get { return despairHidingDistanceFromBullet; }
            set { despairHidingDistanceFromBullet = value; }
        }

        private float despairHidingDistanceFromFlameAttack;

        public float DespairHidingDistanceFromFlameAttack
        {
            get { return despairHidingDistanceFromFlameAttack; }
            set { despairHidingDistanceFromFlameAttack = value; }
        }

        private float rageStoppingTime;

        public float RageStoppingTime
        {
            get { return rageStoppingTime; }
            set { rageStoppingTime = value; }
        }

        private float transAmtShot;

        public float TransAmtShot
        {
            get { return transAmtShot; }
            set { transAmtShot = value; }
        }

        private float existTimeTweakSpecials;

        public float ExistTimeTweakSpecials
        {
            get { return existTimeTweakSpecials; }
            set { existTimeTweakSpecials = value; }
        }

        /// <summary>
        /// Shield distances and health amount are plain floats with a default of 0 when left out of
        /// the XML.
        /// </summary>
        private float defShieldCollideDist;

        public float DefShieldCollideDist
        {
            get { return defShieldCollideDist; }
            set { defShieldCollideDist = value; }
        }

        private float defShieldHealthAmt;

        public float DefShieldHealthAmt
        {
            get { return defShieldHealthAmt; }
            set { defShieldHealthAmt = value; }
        }

        private float attShieldCollideDist;

        public float AttShieldCollideDist
        {
            get { return attShieldCollideDist; }
            set { attShieldCollideDist = value; }
        }

		/// <summary>
		/// Each special has separate attack and defence lasting times, and the Flame, Turret and
		/// Teleport groups below use the same pair layout.
		/// </summary>
		private float defenceAttackSpecialLastingTime;

		public float DefenceAttackSpecialLastingTime
		{
			get { return defenceAttackSpecialLastingTime; }
			set { defenceAttackSpecialLastingTime = value; }
		}

		private float defenceDefenceSpecialLastingTime;

		public float DefenceDefenceSpecialLastingTime
		{
			get { return defenceDefenceSpecialLastingTime; }
			set { defenceDefenceSpecialLastingTime = value; }
		}

		private float flameBulbScale;

        public float FlameBulbScale
        {
            get { return flameBulbScale; }
            set { flameBulbScale = value; }
        }

        /// <summary>
        /// FlameBulbScale and FlameBulbScaleMax are independent; the class does not keep the first
        /// at or below the second.
        /// </summary>
        private float flameBulbScaleMax;

        public float FlameBulbScaleMax
        {
            get { return flameBulbScaleMax; }
            set { flameBulbScaleMax = value; }
        }

        private int flameNumParticles;

        public int FlameNumParticles
        {
            get { return flameNumParticles; }
            set { flameNumParticles = value; }
        }

        private float flameWaveSpacing;

        public float FlameWaveSpacing
        {
            get { return flameWaveSpacing; }
            set { flameWaveSpacing = value; }
        }

        private float flameFadeTime;

        public float FlameFadeTime
        {
            get { return flameFadeTime; }
            set { flameFadeTime = value; }
        }

        /// <summary>
        /// An int, so the XML value must be a whole number; FlameTTL just below is a float.
        /// </summary>
        private int flameFreq;

        public int FlameFreq
        {
            get { return flameFreq; }
            set { flameFreq = value; }
        }

        private int flameWhipJointMax;

        public int FlameWhipJointMax
        {
            get { return flameWhipJointMax; }
            set { flameWhipJointMax = value; }
        }

        private float flameTTL;

        public float FlameTTL
        {
            get { return flameTTL; }
            set { flameTTL = value; }
        }

        private int flameWhipTime;

        public int FlameWhipTime
        {
            get { return flameWhipTime; }
            set { flameWhipTime = value; }
        }

        /// <summary>
        /// FlameBombDist and FlameBombSpecialDist are separate floats, while the bomb's time values
        /// below are ints.
        /// </summary>
        private float flameBombDist;

		public float FlameBombDist
		{
            get { return flameBombDist; }
			set { flameBombDist = value; }
		}

		private float flameBombSpecialDist;

		public float FlameBombSpecialDist
		{
            get { return flameBombSpecialDist; }
			set { flameBombSpecialDist = value; }
		}

        private int flameBombTimeToExplode;

        public int FlameBombTimeToExplode
        {
            get { return flameBombTimeToExplode; }
            set { flameBombTimeToExplode = value; }
        }

        private int flameBombTimeCharge;

        public int FlameBombTimeCharge
        {
            get { return flameBombTimeCharge; }
            set { flameBombTimeCharge = value; }
        }

		private float flameAttackSpecialLastingTime;

		public float FlameAttackSpecialLastingTime
		{
			get { return flameAttackSpecialLastingTime; }
			set { flameAttackSpecialLastingTime = value; }
		}

		private float flameDefenceSpecialLastingTime;

		public float FlameDefenceSpecialLastingTime
		{
			get { return flameDefenceSpecialLastingTime; }
			set { flameDefenceSpecialLastingTime = value; }
		}

        private int flameSwordTime;

        public int FlameSwordTime
        {
            get { return flameSwordTime; }
            set { flameSwordTime = value; }
        }

        private float flameSwordDist;

        public float FlameSwordDist
        {
            get { return flameSwordDist; }
            set { flameSwordDist = value; }
        }

        private float turretAttackSpecialLastingTime;

        public float TurretAttackSpecialLastingTime
        {
            get { return turretAttackSpecialLastingTime; }
            set { turretAttackSpecialLastingTime = value; }
        }

        private float turretDefenceSpecialLastingTime;

        public float TurretDefenceSpecialLastingTime
        {
            get { return turretDefenceSpecialLastingTime; }
            set { turretDefenceSpecialLastingTime = value; }
        }

        /// <summary>
        /// The turret rates are ints, and each mode and special case has its own field, so changing
        /// the attack-mode rate leaves the defence-mode rate unchanged.
        /// </summary>
        private int turretShootingRateNormalInmsecondInAttackMode;

        public int TurretShootingRateNormalInmsecondInAttackMode
        {
            get { return turretShootingRateNormalInmsecondInAttackMode; }
            set { turretShootingRateNormalInmsecondInAttackMode = value; }
        }

        private int turretShootingRateSpecialInmsecondInAttackMode;

        public int TurretShootingRateSpecialInmsecondInAttackMode
        {
            get { return turretShootingRateSpecialInmsecondInAttackMode; }
            set { turretShootingRateSpecialInmsecondInAttackMode = value; }
        }

        private int turretShootingRateNormalInmsecondInDefenceMode;

        public int TurretShootingRateNormalInmsecondInDefenceMode
        {
            get { return turretShootingRateNormalInmsecondInDefenceMode; }
            set { turretShootingRateNormalInmsecondInDefenceMode = value; }
        }

        private int turretShootingRateSpecialInmsecondInDefenceMode;

        public int TurretShootingRateSpecialInmsecondInDefenceMode
        {
            get { return turretShootingRateSpecialInmsecondInDefenceMode; }
            set { turretShootingRateSpecialInmsecondInDefenceMode = value; }
        }

        private int turretShootingRateSpecialInmsecondForArthur;

        public int TurretShootingRateSpecialInmsecondForArthur
        {
            get { return turretShootingRateSpecialInmsecondForArthur; }
            set { turretShootingRateSpecialInmsecondForArthur = value; }
        }

        /// <summary>
        /// The two overheat durations are ints and are not checked against each other;
        /// TurretOverheatDroppingRate below is a separate float.
        /// </summary>
        private int turretOverheatLastingTimeInmsecond;

        public int TurretOverheatLastingTimeInmsecond
        {
            get { return turretOverheatLastingTimeInmsecond; }
            set { turretOverheatLastingTimeInmsecond = value; }
        }

        private int turretTriggerOverheatTimeInmsecond;

        public int TurretTriggerOverheatTimeInmsecond
        {
            get { return turretTriggerOverheatTimeInmsecond; }
            set { turretTriggerOverheatTimeInmsecond = value; }
        }

        private float turretProjectileSpeed;

        public float TurretProjectileSpeed
        {
            get { return turretProjectileSpeed; }
            set { turretProjectileSpeed = value; }
        }

        private float turretOverheatDroppingRate;

        public float TurretOverheatDroppingRate
        {
            get { return turretOverheatDroppingRate; }
            set { turretOverheatDroppingRate = value; }
        }

        private float teleportAttackSpecialLastingTime;

        public float TeleportAttackSpecialLastingTime
        {
            get { return teleportAttackSpecialLastingTime; }
            set { teleportAttackSpecialLastingTime = value; }
        }

        private float teleportDefenceSpecialLastingTime;

        public float TeleportDefenceSpecialLastingTime
        {
            get { return teleportDefenceSpecialLastingTime; }
            set { teleportDefenceSpecialLastingTime = value; }
        }

        /// <summary>
        /// Teleport aura values are ints, while the shadow amounts and distance below are floats.
        /// </summary>
        private int teleportAttackSpeedCutAuraNormal;

        public int TeleportAttackSpeedCutAuraNormal
        {
            get { return teleportAttackSpeedCutAuraNormal; }
            set { teleportAttackSpeedCutAuraNormal = value; }
        }

        private int teleportAttackSpeedCutAuraSpecial;

        public int TeleportAttackSpeedCutAuraSpecial
        {
            get { return teleportAttackSpeedCutAuraSpecial; }
            set { teleportAttackSpeedCutAuraSpecial = value; }
        }

        private float teleportDefenceShadowTransAmt;

        public float TeleportDefenceShadowTransAmt
        {
            get { return teleportDefenceShadowTransAmt; }
            set { teleportDefenceShadowTransAmt = value; }
        }

        private float teleportDefenceShadowTransTotalDistance;

        public float TeleportDefenceShadowTransTotalDistance
        {
            get { return teleportDefenceShadowTransTotalDistance; }
            set { teleportDefenceShadowTransTotalDistance = value; }
        }

        /// <summary>
        /// An int; as with every field here, a negative value is stored without complaint.
        /// </summary>
        private int teleportDefenceTimeDiffBetweenShadowsInmsecond;

        public int TeleportDefenceTimeDiffBetweenShadowsInmsecond
        {
            get { return teleportDefenceTimeDiffBetweenShadowsInmsecond; }
            set { teleportDefenceTimeDiffBetweenShadowsInmsecond = value; }
        }

        private int teleportDefenceLagTimeBeforeNextDash;

        public int TeleportDefenceLagTimeBeforeNextDash
        {
            get { return teleportDefenceLagTimeBeforeNextDash; }
            set { teleportDefenceLagTimeBeforeNextDash = value; }
        }

        private float teleportDefenceModeKnightRotatingRate;

        public float TeleportDefenceModeKnightRotatingRate
        {
            get { return teleportDefenceModeKnightRotatingRate; }
            set { teleportDefenceModeKnightRotatingRate = value; }
        }

        /// <summary>
        /// A single int with no check, read and written like the other settings.
        /// </summary>
        private int constComboHitTimeLength;

        public int ConstComboHitTimeLength
        {
            get { return constComboHitTimeLength; }
            set { constComboHitTimeLength = value; }
        }

        /// <summary>
        /// The only field the constructor sets, so it reads as an empty string rather than null
        /// until assigned.
        /// </summary>
        private string fileName;

        public string FileName
        {
            get { return fileName; }
            set { fileName = value; }
        }

        /// <summary>
        /// XmlSerializer needs this public parameterless constructor. It calls it first and then
        /// sets only the properties whose elements appear in the XML, so every property missing
        /// from the file keeps the default left here.
        /// </summary>
        public GameConstants()
        {
            // Setting fileName here means an instance built in code, or loaded from XML without a
            // FileName element, returns an empty string rather than null.
            fileName = string.Empty;
        }
    }
}
