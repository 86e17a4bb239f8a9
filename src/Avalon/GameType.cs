/*
 * Declares the game modes with explicit values. The difficulty entries are -1, 0 and 99, town and
 * gallery are 1 and 2, TUTORIAL_MODE_n equals n + 2 (3 to 18), and story is 19. Because the values
 * are explicit, reordering entries leaves them unchanged.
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
    public enum _GAMETYPE_
    {
        GAME_MODE_NORMAL = -1,
        GAME_MODE_MIDDLE = 99,
        GAME_MODE_HARD = 0,
        TOWN_MODE = 1,
        GALLERY_MODE = 2,
        TUTORIAL_MODE_1 = 3,
        TUTORIAL_MODE_2 = 4,
        TUTORIAL_MODE_3 = 5,
        TUTORIAL_MODE_4 = 6,
        TUTORIAL_MODE_5 = 7,
        TUTORIAL_MODE_6 = 8,
        TUTORIAL_MODE_7 = 9,
        TUTORIAL_MODE_8 = 10,
        TUTORIAL_MODE_9 = 11,
        TUTORIAL_MODE_10 = 12,
        TUTORIAL_MODE_11 = 13,
        TUTORIAL_MODE_12 = 14,
        TUTORIAL_MODE_13 = 15,
        TUTORIAL_MODE_14 = 16,
        TUTORIAL_MODE_15 = 17,
        TUTORIAL_MODE_16 = 18,
        STORY_MODE = 19,
    };
}
