/*
 * Declares enums shared across the game: object kinds, enemy groups, the source of an attack,
 * combo tiers and an Ambivalence colour. Values are implicit unless assigned, so inserting or
 * reordering entries shifts the numbers.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Avalon
{
    public enum  GAME_OBJECT
    {
        ARTHUR,
        SWORD_PROJECTILE,
        SWORD,                   //the swing of the sword
        ARTHUR_PROJECTILE_TURRET_SPECIAL,
        DEFENCE,
        FLAME,
        TURRET,
        TURRET_PROJECTILE,
        TELEPORT,
        ENEMY_GENERAL,
        ENEMY_AMBIVALENCE,
        ENEMY_ANGER,
        ENEMY_ANXIETY,
        ENEMY_APATHY,                 //Normal Enemy
        ENEMY_DENIAL,       //Flaming enemy
        ENEMY_DESPAIR,
        ENEMY_DOUBT,
        ENEMY_EMPTINESS,
        ENEMY_FEAR,             //Constantly Regenerating Enemy
        ENEMY_RAGE,               //Saboteur Enemy
    }

    /// <summary>
    /// The groups are listed in a different order from the ENEMY_ entries of GAME_OBJECT. The two
    /// therefore do not line up by a fixed offset.
    /// </summary>
    public enum ENEMY_GROUP
    {
        AMBIVALENCE,
        DENIAL,
        ANXIETY,
        APATHY,
        DOUBT,
        EMPTINESS,
        ANGER,
        FEAR,
        DESPAIR,
        RAGE,
    }

    public enum ATTACKED_BY_TYPE
    {
        /// <summary>
        /// With COLLISION_WITH_PC at -1, the other entries run from SWORD = 0 to
        /// GUINEVERE_DEFENSE_MODE_SPECIAL = 17.
        /// </summary>
        COLLISION_WITH_PC = -1,
        SWORD = 0,
        SWORD_SHOT,
        KAY_ATTACK_MODE,
        KAY_ATTACK_MODE_SPECIAL,
        KAY_DEFENSE_MODE,
        KAY_DEFENSE_MODE_SPECIAL,
        LANCELOT_ATTACK_MODE,
        LANCELOT_ATTACK_MODE_SPECIAL,
        LANCELOT_DEFENSE_MODE,
        LANCELOT_DEFENSE_MODE_SPECIAL,
        MERLIN_ATTACK_MODE,
        MERLIN_ATTACK_MODE_SPECIAL,
        MERLIN_DEFENSE_MODE,
        MERLIN_DEFENSE_MODE_SPECIAL,
        GUINEVERE_ATTACK_MODE,
        GUINEVERE_ATTACK_MODE_SPECIAL,
        GUINEVERE_DEFENSE_MODE,
        GUINEVERE_DEFENSE_MODE_SPECIAL
    };
       
    public enum COMBO_NUM
    {
        /// <summary>
        /// COMBO_3 is 0 and COMBO_1 is 2. TOTAL is 3, the count of tiers, and NUMCOMBONUM has the
        /// same value.
        /// </summary>
        COMBO_3,
        COMBO_2,
        COMBO_1,
        TOTAL,
        NUMCOMBONUM = TOTAL
    };

    public enum AmbivalenceColour
    { 
        GREEN,
        BLUE
    };
}
