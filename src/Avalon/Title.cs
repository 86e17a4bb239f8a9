/*
 * Lists 22 titles, valued 0 for TITLE_FOOL through 21 for TITLE_WORLD in declaration order.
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
    public enum TITLE_SYSTEM
    {
        TITLE_FOOL,
        TITLE_MAGICIAN,
        TITLE_PRIESTESS,
        TITLE_EMPRESS,
        TITLE_EMPEROR,
        TITLE_HIEROPHANT,
        TITLE_LOVERS,
        TITLE_CHARIOT,
        TITLE_STRENGTH,
        TITLE_HERMIT,
        TITLE_WHEEL_OF_FORTUNE,
        TITLE_JUSTICE,
        TITLE_HANGED_MAN,
        TITLE_DEATH,
        TITLE_TEMPERANCE,
        TITLE_DEVIL,
        TITLE_TOWER,
        TITLE_STAR,
        TITLE_MOON,
        TITLE_SUN,
        TITLE_JUDGEMENT,
        TITLE_WORLD,
        /// <summary>
        /// TITLE_TOTAL is 22, the number of titles, and NUMTITLETYPE shares that value. A title
        /// added after it would not be counted.
        /// </summary>
        TITLE_TOTAL,
        NUMTITLETYPE = TITLE_TOTAL,
    };

}
