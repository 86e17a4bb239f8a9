namespace Avalon
{
    // (int)pc.currKnight: A = DEFENCE, B = FLAME, X = TURRET, Y = TELEPORT (GameUI.Update)
    public enum _PLAYERMODE_
    {
        KAY_MODE,
        LANCELOT_MODE,
        GUINEVERE_MODE,
        MERLIN_MODE
    };
}

// Named only in a using line (TutorialSelectionScreen.cs).
namespace CS7438_Final_Project { }
