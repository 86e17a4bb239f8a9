// Stand-in for OSKB.OnscreenKeyboard, an outside XNA on-screen keyboard component that is not available.
// While enabled the player types the name: keyboard letters, digits, Space and Backspace; on the gamepad DPad up/down
// changes the letter before the cursor, DPad right or A adds a letter, DPad left deletes one. Enter or Start ends
// the entry (hides and disables the component). B is left alone: the game over screen quits on cancel.
using Avalon;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace OSKB
{
    public class OnscreenKeyboard : DrawableGameComponent
    {
        private const string Letters = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789 ";

        public string Text = "";
        public int CursorLocation;

        private SpriteBatch spriteBatch;
        private KeyboardState prevKBS;
        private GamePadState prevGPS;

        public OnscreenKeyboard(Game game)
            : base(game)
        {
        }

        protected override void LoadContent()
        {
            spriteBatch = new SpriteBatch(GraphicsDevice);
        }

        // Keys already down when the keyboard opens do not count as presses.
        protected override void OnEnabledChanged(object sender, System.EventArgs args)
        {
            prevKBS = Keyboard.GetState();
            prevGPS = GamePad.GetState(Game1.controllingPlayer);
            base.OnEnabledChanged(sender, args);
        }

        public override void Update(GameTime gameTime)
        {
            KeyboardState currKBS = Keyboard.GetState();
            GamePadState currGPS = GamePad.GetState(Game1.controllingPlayer);
            bool shift = currKBS.IsKeyDown(Keys.LeftShift) || currKBS.IsKeyDown(Keys.RightShift);

            foreach (Keys key in currKBS.GetPressedKeys())
            {
                if (prevKBS.IsKeyDown(key))
                    continue;
                if (key >= Keys.A && key <= Keys.Z)
                    Insert(shift ? (char)key : char.ToLower((char)key));
                else if ((key >= Keys.D0 && key <= Keys.D9) || key == Keys.Space)
                    Insert((char)key);
                else if (key == Keys.Back)
                    Delete();
                else if (key == Keys.Enter)
                    Close();
            }

            if (Pressed(currGPS, Buttons.DPadUp))
                ChangeLetter(1);
            if (Pressed(currGPS, Buttons.DPadDown))
                ChangeLetter(-1);
            if (Pressed(currGPS, Buttons.DPadRight) || Pressed(currGPS, Buttons.A))
                Insert('A');
            if (Pressed(currGPS, Buttons.DPadLeft))
                Delete();
            if (Pressed(currGPS, Buttons.Start))
                Close();

            prevKBS = currKBS;
            prevGPS = currGPS;
            base.Update(gameTime);
        }

        public override void Draw(GameTime gameTime)
        {
            string line = "Name: " + Text.Insert(CursorLocation, "|");
            Vector2 size = Game1.spriteFontImpact.MeasureString(line);
            Vector2 screen = new Vector2(GraphicsDevice.Viewport.Width, GraphicsDevice.Viewport.Height);

            spriteBatch.Begin();
            spriteBatch.DrawString(Game1.spriteFontImpact, line, (screen - size) / 2, Color.White);
            spriteBatch.End();
            base.Draw(gameTime);
        }

        private bool Pressed(GamePadState currGPS, Buttons button)
        {
            return currGPS.IsButtonDown(button) && prevGPS.IsButtonUp(button);
        }

        private void Insert(char c)
        {
            Text = Text.Insert(CursorLocation, c.ToString());
            CursorLocation++;
        }

        private void Delete()
        {
            if (CursorLocation > 0)
            {
                Text = Text.Remove(CursorLocation - 1, 1);
                CursorLocation--;
            }
        }

        // Cycles the letter before the cursor through Letters; with no letter yet, adds one.
        private void ChangeLetter(int step)
        {
            if (CursorLocation == 0)
            {
                Insert('A');
                return;
            }
            int i = (Letters.IndexOf(Text[CursorLocation - 1]) + step + Letters.Length) % Letters.Length;
            Text = Text.Remove(CursorLocation - 1, 1).Insert(CursorLocation - 1, Letters[i].ToString());
        }

        private void Close()
        {
            Enabled = false;
            Visible = false;
        }
    }
}
