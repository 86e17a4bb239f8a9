/*
 * Turns raw keyboard and gamepad polling into menu actions. Update shifts the current states into
 * the last ones and reads new ones, and each Menu property is true only on the frame a key or
 * button goes from up to down. Update must run exactly once per frame before the properties are
 * read, or presses repeat or vanish.
 */
using Microsoft.Xna.Framework.Input;

namespace Avalon
{
    /// <summary>
    /// Reads the keyboard and the controlling gamepad and reports menu actions on the press only.
    /// </summary>
    public class InputState
    {
        KeyboardState currentKeyboardState;
        KeyboardState lastKeyboardState;
        GamePadState currentGamePadState;
        GamePadState lastGamePadState;

        public void Update()
        {
            lastKeyboardState = currentKeyboardState;
            lastGamePadState = currentGamePadState;
            currentKeyboardState = Keyboard.GetState();
            // The pad index is read on every call, so after Game1.controllingPlayer changes, the
            // new pad is compared against the old pad's state for one frame.
            currentGamePadState = GamePad.GetState(Game1.controllingPlayer);
        }

        public bool MenuUp
        {
            get { return IsNewKeyPress(Keys.Up) || IsNewButtonPress(Buttons.DPadUp) || IsNewButtonPress(Buttons.LeftThumbstickUp); }
        }

        public bool MenuDown
        {
            get { return IsNewKeyPress(Keys.Down) || IsNewButtonPress(Buttons.DPadDown) || IsNewButtonPress(Buttons.LeftThumbstickDown); }
        }

        public bool MenuSelect
        {
            get { return IsNewKeyPress(Keys.Enter) || IsNewKeyPress(Keys.Space) || IsNewButtonPress(Buttons.A) || IsNewButtonPress(Buttons.Start); }
        }

        public bool MenuCancel
        {
            get { return IsNewKeyPress(Keys.Escape) || IsNewButtonPress(Buttons.B) || IsNewButtonPress(Buttons.Back); }
        }

        public bool IsNewKeyPress(Keys key)
        {
            // After the first Update the last state has nothing pressed, so a key already held at
            // that point counts as a new press.
            return currentKeyboardState.IsKeyDown(key) && lastKeyboardState.IsKeyUp(key);
        }

        public bool IsNewButtonPress(Buttons button)
        {
            return currentGamePadState.IsButtonDown(button) && lastGamePadState.IsButtonUp(button);
        }
    }
}
