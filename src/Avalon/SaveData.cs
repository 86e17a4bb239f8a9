/*
 * Holds saved progress and statistics in a form meant for XmlSerializer, as its XmlIgnore
 * attributes show. Scalar progress values sit in private fields behind public read/write
 * properties, while kill counters, unlock flags and timing stats are public fields; the serializer
 * writes both kinds under their member names. The two TimeSpan values are ignored directly and
 * travel instead through string properties that format with ToString and rebuild with
 * TimeSpan.Parse. The constructor sets the starting values a new object, or a file missing some
 * elements, ends up with.
 */
using System;
using Microsoft.Xna.Framework;
using System.Xml;

namespace Avalon
{
    /// <summary>
    /// Stores data that is require to be saved in a file.
    /// </summary>
    [Serializable]
    public class SaveData
    {
        /// <summary>
        /// XmlSerializer does not read or write private fields, so each of these is saved only
        /// through its matching public property below.
        /// </summary>
        private int stage;
        private int playCount;
        private long score;
        private long bestScore;
        /// <summary>
        /// These two are saved as strings through BestTimeString and TotalPlayTimeString, because
        /// XmlSerializer does not write a TimeSpan's value.
        /// </summary>
        TimeSpan bestTime;
        TimeSpan totalPlayTime;
        private float posX, posY, posZ;
        private string playerName;
        private string scoreRanking;

        // enmity-based
        // ambivalence
        public int numAmbivalenceKilled;
        /// <summary>
        /// Each of the ten enemy categories, and the total group after them, repeats the same
        /// twenty counters in the same order: overall kills, kills by weakness, sword, sword shot,
        /// and then defense, defense special, attack and attack special mode for each of the four
        /// knights. Public fields are serialized under their own names, so renaming one makes older
        /// files leave it at zero.
        /// </summary>
        public int numAmbivalenceKilledByWeakness;
        // Kay
        public int numAmbivalenceKilledBySword;
        public int numAmbivalenceKilledBySwordShot;
        public int numAmbivalenceKilledByKayKnightDefenseMode;
        public int numAmbivalenceKilledByKayKnightDefenseModeSpecial;
        public int numAmbivalenceKilledByKayKnightAttackMode;
        public int numAmbivalenceKilledByKayKnightAttackModeSpecial;
        // Lancelot
        public int numAmbivalenceKilledByLancelotKnightDefenseMode;
        public int numAmbivalenceKilledByLancelotKnightDefenseModeSpecial;
        public int numAmbivalenceKilledByLancelotKnightAttackMode;
        public int numAmbivalenceKilledByLancelotKnightAttackModeSpecial;
        // Merlin
        public int numAmbivalenceKilledByMerlinKnightDefenseMode;
        public int numAmbivalenceKilledByMerlinKnightDefenseModeSpecial;
        public int numAmbivalenceKilledByMerlinKnightAttackMode;
        public int numAmbivalenceKilledByMerlinKnightAttackModeSpecial;
        // Guinevere
        public int numAmbivalenceKilledByGuinevereKnightDefenseMode;
        public int numAmbivalenceKilledByGuinevereKnightDefenseModeSpecial;
        public int numAmbivalenceKilledByGuinevereKnightAttackMode;
        public int numAmbivalenceKilledByGuinevereKnightAttackModeSpecial;
        // anger
        public int numAngerKilled;
        public int numAngerKilledByWeakness;
        // Kay
        public int numAngerKilledBySword;
        public int numAngerKilledBySwordShot;
        public int numAngerKilledByKayKnightDefenseMode;
        public int numAngerKilledByKayKnightDefenseModeSpecial;
        public int numAngerKilledByKayKnightAttackMode;
        public int numAngerKilledByKayKnightAttackModeSpecial;
        // Lancelot
        public int numAngerKilledByLancelotKnightDefenseMode;
        public int numAngerKilledByLancelotKnightDefenseModeSpecial;
        public int numAngerKilledByLancelotKnightAttackMode;
        public int numAngerKilledByLancelotKnightAttackModeSpecial;
        // Merlin
        public int numAngerKilledByMerlinKnightDefenseMode;
        public int numAngerKilledByMerlinKnightDefenseModeSpecial;
        public int numAngerKilledByMerlinKnightAttackMode;
        public int numAngerKilledByMerlinKnightAttackModeSpecial;
        // Guinevere
        public int numAngerKilledByGuinevereKnightDefenseMode;
        public int numAngerKilledByGuinevereKnightDefenseModeSpecial;
        public int numAngerKilledByGuinevereKnightAttackMode;
        public int numAngerKilledByGuinevereKnightAttackModeSpecial;
        // anxiety
        public int numAnxietyKilled;
        public int numAnxietyKilledByWeakness;
        // Kay
        public int numAnxietyKilledBySword;
        public int numAnxietyKilledBySwordShot;
        public int numAnxietyKilledByKayKnightDefenseMode;
        public int numAnxietyKilledByKayKnightDefenseModeSpecial;
        public int numAnxietyKilledByKayKnightAttackMode;
        public int numAnxietyKilledByKayKnightAttackModeSpecial;
        // Lancelot
        public int numAnxietyKilledByLancelotKnightDefenseMode;
        public int numAnxietyKilledByLancelotKnightDefenseModeSpecial;
        public int numAnxietyKilledByLancelotKnightAttackMode;
        public int numAnxietyKilledByLancelotKnightAttackModeSpecial;
        // Merlin
        public int numAnxietyKilledByMerlinKnightDefenseMode;
        public int numAnxietyKilledByMerlinKnightDefenseModeSpecial;
        public int numAnxietyKilledByMerlinKnightAttackMode;
        public int numAnxietyKilledByMerlinKnightAttackModeSpecial;
        // Guinevere
        public int numAnxietyKilledByGuinevereKnightDefenseMode;
        public int numAnxietyKilledByGuinevereKnightDefenseModeSpecial;
        public int numAnxietyKilledByGuinevereKnightAttackMode;
        public int numAnxietyKilledByGuinevereKnightAttackModeSpecial;
        // apathy
        public int numApathyKilled;
        public int numApathyKilledByWeakness;
        // Kay
        public int numApathyKilledBySword;
        public int numApathyKilledBySwordShot;
        public int numApathyKilledByKayKnightDefenseMode;
        public int numApathyKilledByKayKnightDefenseModeSpecial;
        public int numApathyKilledByKayKnightAttackMode;
        public int numApathyKilledByKayKnightAttackModeSpecial;
        // Lancelot
        public int numApathyKilledByLancelotKnightDefenseMode;
        public int numApathyKilledByLancelotKnightDefenseModeSpecial;
        public int numApathyKilledByLancelotKnightAttackMode;
        public int numApathyKilledByLancelotKnightAttackModeSpecial;
        // Merlin
        public int numApathyKilledByMerlinKnightDefenseMode;
        public int numApathyKilledByMerlinKnightDefenseModeSpecial;
        public int numApathyKilledByMerlinKnightAttackMode;
        public int numApathyKilledByMerlinKnightAttackModeSpecial;
        // Guinevere
        public int numApathyKilledByGuinevereKnightDefenseMode;
        public int numApathyKilledByGuinevereKnightDefenseModeSpecial;
        public int numApathyKilledByGuinevereKnightAttackMode;
        public int numApathyKilledByGuinevereKnightAttackModeSpecial;
        // denial
        public int numDenialKilled;
        public int numDenialKilledByWeakness;
        // Kay
        public int numDenialKilledBySword;
        public int numDenialKilledBySwordShot;
        public int numDenialKilledByKayKnightDefenseMode;
        public int numDenialKilledByKayKnightDefenseModeSpecial;
        public int numDenialKilledByKayKnightAttackMode;
        public int numDenialKilledByKayKnightAttackModeSpecial;
        // Lancelot
        public int numDenialKilledByLancelotKnightDefenseMode;
        public int numDenialKilledByLancelotKnightDefenseModeSpecial;
        public int numDenialKilledByLancelotKnightAttackMode;
        public int numDenialKilledByLancelotKnightAttackModeSpecial;
        // Merlin
        public int numDenialKilledByMerlinKnightDefenseMode;
        public int numDenialKilledByMerlinKnightDefenseModeSpecial;
        public int numDenialKilledByMerlinKnightAttackMode;
        public int numDenialKilledByMerlinKnightAttackModeSpecial;
        // Guinevere
        public int numDenialKilledByGuinevereKnightDefenseMode;
        public int numDenialKilledByGuinevereKnightDefenseModeSpecial;
        public int numDenialKilledByGuinevereKnightAttackMode;
        public int numDenialKilledByGuinevereKnightAttackModeSpecial;
        // despair
        public int numDespairKilled;
        public int numDespairKilledByWeakness;
        // Kay
        public int numDespairKilledBySword;
        public int numDespairKilledBySwordShot;
        public int numDespairKilledByKayKnightDefenseMode;
        public int numDespairKilledByKayKnightDefenseModeSpecial;
        public int numDespairKilledByKayKnightAttackMode;
        public int numDespairKilledByKayKnightAttackModeSpecial;
        // Lancelot
        public int numDespairKilledByLancelotKnightDefenseMode;
        public int numDespairKilledByLancelotKnightDefenseModeSpecial;
        public int numDespairKilledByLancelotKnightAttackMode;
        public int numDespairKilledByLancelotKnightAttackModeSpecial;
        // Merlin
        public int numDespairKilledByMerlinKnightDefenseMode;
        public int numDespairKilledByMerlinKnightDefenseModeSpecial;
        public int numDespairKilledByMerlinKnightAttackMode;
        public int numDespairKilledByMerlinKnightAttackModeSpecial;
        // Guinevere
        public int numDespairKilledByGuinevereKnightDefenseMode;
        public int numDespairKilledByGuinevereKnightDefenseModeSpecial;
        public int numDespairKilledByGuinevereKnightAttackMode;
        public int numDespairKilledByGuinevereKnightAttackModeSpecial;
        // doubt
        public int numDoubtKilled;
        public int numDoubtKilledByWeakness;
        // Kay
        public int numDoubtKilledBySword;
        public int numDoubtKilledBySwordShot;
        public int numDoubtKilledByKayKnightDefenseMode;
        public int numDoubtKilledByKayKnightDefenseModeSpecial;
        public int numDoubtKilledByKayKnightAttackMode;
        public int numDoubtKilledByKayKnightAttackModeSpecial;
        // Lancelot
        public int numDoubtKilledByLancelotKnightDefenseMode;
        public int numDoubtKilledByLancelotKnightDefenseModeSpecial;
        public int numDoubtKilledByLancelotKnightAttackMode;
        public int numDoubtKilledByLancelotKnightAttackModeSpecial;
        // Merlin
        public int numDoubtKilledByMerlinKnightDefenseMode;
        public int numDoubtKilledByMerlinKnightDefenseModeSpecial;
        public int numDoubtKilledByMerlinKnightAttackMode;
        public int numDoubtKilledByMerlinKnightAttackModeSpecial;
        // Guinevere
        public int numDoubtKilledByGuinevereKnightDefenseMode;
        public int numDoubtKilledByGuinevereKnightDefenseModeSpecial;
        public int numDoubtKilledByGuinevereKnightAttackMode;
        public int numDoubtKilledByGuinevereKnightAttackModeSpecial;
        // emptiness
        public int numEmptinessKilled;
        public int numEmptinessKilledByWeakness;
        // Kay
        public int numEmptinessKilledBySword;
        public int numEmptinessKilledBySwordShot;
        public int numEmptinessKilledByKayKnightDefenseMode;
        public int numEmptinessKilledByKayKnightDefenseModeSpecial;
        public int numEmptinessKilledByKayKnightAttackMode;
        public int numEmptinessKilledByKayKnightAttackModeSpecial;
        // Lancelot
        public int numEmptinessKilledByLancelotKnightDefenseMode;
        public int numEmptinessKilledByLancelotKnightDefenseModeSpecial;
        public int numEmptinessKilledByLancelotKnightAttackMode;
        public int numEmptinessKilledByLancelotKnightAttackModeSpecial;
        // Merlin
        public int numEmptinessKilledByMerlinKnightDefenseMode;
        public int numEmptinessKilledByMerlinKnightDefenseModeSpecial;
        public int numEmptinessKilledByMerlinKnightAttackMode;
        public int numEmptinessKilledByMerlinKnightAttackModeSpecial;
        // Guinevere
        public int numEmptinessKilledByGuinevereKnightDefenseMode;
        public int numEmptinessKilledByGuinevereKnightDefenseModeSpecial;
        public int numEmptinessKilledByGuinevereKnightAttackMode;
        public int numEmptinessKilledByGuinevereKnightAttackModeSpecial;
        // fear
        public int numFearKilled;
        public int numFearKilledByWeakness;
        // Kay
        public int numFearKilledBySword;
        public int numFearKilledBySwordShot;
        public int numFearKilledByKayKnightDefenseMode;
        public int numFearKilledByKayKnightDefenseModeSpecial;
        public int numFearKilledByKayKnightAttackMode;
        public int numFearKilledByKayKnightAttackModeSpecial;
        // Lancelot
        public int numFearKilledByLancelotKnightDefenseMode;
        public int numFearKilledByLancelotKnightDefenseModeSpecial;
        public int numFearKilledByLancelotKnightAttackMode;
        public int numFearKilledByLancelotKnightAttackModeSpecial;
        // Merlin
        public int numFearKilledByMerlinKnightDefenseMode;
        public int numFearKilledByMerlinKnightDefenseModeSpecial;
        public int numFearKilledByMerlinKnightAttackMode;
        public int numFearKilledByMerlinKnightAttackModeSpecial;
        // Guinevere
        public int numFearKilledByGuinevereKnightDefenseMode;
        public int numFearKilledByGuinevereKnightDefenseModeSpecial;
        public int numFearKilledByGuinevereKnightAttackMode;
        public int numFearKilledByGuinevereKnightAttackModeSpecial;
        // rage
        public int numRageKilled;
        public int numRageKilledByWeakness;
        // Kay
        public int numRageKilledBySword;
        public int numRageKilledBySwordShot;
        public int numRageKilledByKayKnightDefenseMode;
        public int numRageKilledByKayKnightDefenseModeSpecial;
        public int numRageKilledByKayKnightAttackMode;
        public int numRageKilledByKayKnightAttackModeSpecial;
        // Lancelot
        public int numRageKilledByLancelotKnightDefenseMode;
        public int numRageKilledByLancelotKnightDefenseModeSpecial;
        public int numRageKilledByLancelotKnightAttackMode;
        public int numRageKilledByLancelotKnightAttackModeSpecial;
        // Merlin
        public int numRageKilledByMerlinKnightDefenseMode;
        public int numRageKilledByMerlinKnightDefenseModeSpecial;
        public int numRageKilledByMerlinKnightAttackMode;
        public int numRageKilledByMerlinKnightAttackModeSpecial;
        // Guinevere
        public int numRageKilledByGuinevereKnightDefenseMode;
        public int numRageKilledByGuinevereKnightDefenseModeSpecial;
        public int numRageKilledByGuinevereKnightAttackMode;
        public int numRageKilledByGuinevereKnightAttackModeSpecial;
        // total
        public int totalEnemyKilled;
        /// <summary>
        /// The totals are separate stored counters, and this class does not compute them from the
        /// per-category counters.
        /// </summary>
        public int totalEnemyKilledByWeakness;
        // Kay
        public int totalEnemyKilledBySword;
        public int totalEnemyKilledBySwordShot;
        public int totalEnemyKilledByKayKnightDefenseMode;
        public int totalEnemyKilledByKayKnightDefenseModeSpecial;
        public int totalEnemyKilledByKayKnightAttackMode;
        public int totalEnemyKilledByKayKnightAttackModeSpecial;
        // Lancelot
        public int totalEnemyKilledByLancelotKnightDefenseMode;
        public int totalEnemyKilledByLancelotKnightDefenseModeSpecial;
        public int totalEnemyKilledByLancelotKnightAttackMode;
        public int totalEnemyKilledByLancelotKnightAttackModeSpecial;
        // Merlin
        public int totalEnemyKilledByMerlinKnightDefenseMode;
        public int totalEnemyKilledByMerlinKnightDefenseModeSpecial;
        public int totalEnemyKilledByMerlinKnightAttackMode;
        public int totalEnemyKilledByMerlinKnightAttackModeSpecial;
        // Guinevere
        public int totalEnemyKilledByGuinevereKnightDefenseMode;
        public int totalEnemyKilledByGuinevereKnightDefenseModeSpecial;
        public int totalEnemyKilledByGuinevereKnightAttackMode;
        public int totalEnemyKilledByGuinevereKnightAttackModeSpecial;
        
        // others
        public int totalCrystalsCollected;
        public int totalHeartsCollected;
        /// <summary>
        /// Each current and highest pair is two independent floats, and nothing in this class
        /// compares them or raises the highest value.
        /// </summary>
        public float currContinuousTimeInDefenceMode;
        public float highestContinuousTimeInDefenceMode;
        public float currContinuousTimeInAttackMode;
        public float highestContinuousTimeInAttackMode;
        /// <summary>
        /// This float is separate from the TimeSpan field totalPlayTime and its TotalPlayTime
        /// property, and the two are not kept in step here.
        /// </summary>
        public float totalPlaytime;
        /// <summary>
        /// These flags are read by position: 25 voice-selection entries at indices 0 to 24, then
        /// one credits entry at index 25, 26 in all, and only index 0 starts unlocked. Inserting an
        /// entry shifts every later index and changes what an existing saved array refers to.
        /// </summary>
        public bool[] isImageUnlocked =
            {
                // voice selections
                true, false, false, false, false,
                false, false, false, false, false,
                false, false, false, false, false,
                false, false, false, false, false,
                false, false, false, false, false,

                // credits
                false,
            };
        /// <summary>
        /// There are 39 flags in story order: index 0 is the tutorial, indices 1 and 2 are the next
        /// group, and indices 3 to 38 are the third group. Indices 0, 19 (Kay transformation), 28
        /// (boss intro) and 38 start unlocked, and all others start false. The positions carry the
        /// meaning, so an insertion shifts every later index.
        /// </summary>
        public bool[] storyModeImageUnlockStatus =
            {
                // tutorial
                true,
                // Runaway Girl
                false, false,
                // From Beyond the Island
                false, false, false, false, false, false, false, false, false, false, false, false, false,
                false, false, false,
                true, // Kay transformation
                false, false,
                false, false, false, false, false, false,
                true, // boss Kay Zero intro
                false, false, false, false, false, false, false, false, false,
                true,
            };
        /// <summary>
        /// FileName is a public read/write property, so the file name is serialized along with the
        /// rest of the data.
        /// </summary>
        private string fileName;

        /// <summary>
        /// These are plain pass-through properties with no validation, so any int, including a
        /// negative one, is stored as given.
        /// </summary>
        public int Stage
        {
            get
            {
                return stage;
            }
            set
            {
                stage = value;
            }
        }

        public int PlayCount
        {
            get
            {
                return playCount;
            }
            set
            {
                playCount = value;
            }
        }

        public long Score
        {
            get
            {
                return score;
            }
            set
            {
                score = value;
            }
        }

        /// <summary>
        /// BestScore is set independently, and nothing here updates it when Score changes.
        /// </summary>
        public long BestScore
        {
            get
            {
                return bestScore;
            }
            set
            {
                bestScore = value;
            }
        }

        /// <summary>
        /// XmlIgnore keeps XmlSerializer from writing this property; the value is saved and
        /// restored through BestTimeString, which uses the same bestTime field.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        public TimeSpan BestTime
        {
            get
            {
                return bestTime;
            }
            set
            {
                bestTime = value;
            }
        }

        /// <summary>
        /// This is the serialized string form of bestTime. For example, a TimeSpan of 1 hour, 2
        /// minutes and 3.5 seconds becomes "01:02:03.5000000", a format that TimeSpan.Parse accepts
        /// when the file is read back.
        /// </summary>
        public string BestTimeString
        {
            get
            {
                return bestTime.ToString();
            }
            set
            {
                // The value starts at zero, so a failed parse leaves bestTime at zero rather than
                // at its earlier value.
                TimeSpan parsedValue = new TimeSpan();

                // If Parse throws, for example on null or malformed text, the finally block still
                // stores the zero TimeSpan, and the exception then propagates to the caller.
                try
                {
                    parsedValue = TimeSpan.Parse(value);
                }
                finally
                {
                    bestTime = parsedValue;
                }
            }
        }

        /// <summary>
        /// This follows the same arrangement as BestTime: XmlSerializer ignores it, and
        /// TotalPlayTimeString carries its value.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        public TimeSpan TotalPlayTime
        {
            get
            {
                return totalPlayTime;
            }
            set
            {
                totalPlayTime = value;
            }
        }

        /// <summary>
        /// This mirrors BestTimeString for totalPlayTime: it formats with ToString, and it stores
        /// zero before rethrowing when Parse fails.
        /// </summary>
        public string TotalPlayTimeString
        {
            get
            {
                return totalPlayTime.ToString();
            }
            set
            {
                TimeSpan parsedValue = new TimeSpan();

                try
                {
                    parsedValue = TimeSpan.Parse(value);
                }
                finally
                {
                    totalPlayTime = parsedValue;
                }
            }
        }

        /// <summary>
        /// Each coordinate is an independent float with no range check, and the constructor starts
        /// all three at 0.
        /// </summary>
        public float PosX
        {
            get
            {
                return posX;
            }
            set
            {
                posX = value;
            }
        }

        public float PosY
        {
            get
            {
                return posY;
            }
            set
            {
                posY = value;
            }
        }

        public float PosZ
        {
            get
            {
                return posZ;
            }
            set
            {
                posZ = value;
            }
        }

        public string FileName
        {
            get
            {
                return fileName;
            }
            set
            {
                fileName = value;
            }
        }

        public string PlayerName
        {
            get
            {
                return playerName;
            }
            set
            {
                playerName = value;
            }
        }

        /// <summary>
        /// This is free text with no enforced format; the constructor does not set scoreRanking, so
        /// it stays null until something assigns it.
        /// </summary>
        public string ScoreRanking
        {
            get
            {
                return scoreRanking;
            }
            set
            {
                scoreRanking = value;
            }
        }

        /// <summary>
        /// XmlSerializer requires this public parameterless constructor and runs it before applying
        /// stored values, so anything absent from a file keeps these defaults or the field
        /// initializers above.
        /// </summary>
        public SaveData()
        {
            stage = 0;
            playCount = 0;
            score = 0;
            bestScore = 0;
            bestTime = new TimeSpan();
            totalPlayTime = new TimeSpan();
            posX = 0;
            posY = 0;
            posZ = 0;
            // A fresh object gives empty strings rather than null for the player name and the file
            // name.
            playerName = string.Empty;
            fileName = string.Empty;
        }
    }
}
