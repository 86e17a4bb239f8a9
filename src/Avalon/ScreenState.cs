#region File Description
//-----------------------------------------------------------------------------
// IMPORTANT DO NOT CHANGE THE ORDERING
//-----------------------------------------------------------------------------
#endregion

#region Using Statements
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
#endregion

namespace Avalon
{
    /// <summary>
    /// Two screen states with implicit values: Active is 0 and Hidden is 1.
    /// </summary>
    public enum ScreenState
    {
        Active,
        Hidden
    };
}
