/*
 * Wraps an on-screen keyboard game component. initialise creates it hidden and disabled and
 * registers it with the game's components, with draw and update order 200. After that, show
 * switches Enabled and Visible together, setText replaces the text and puts the cursor at the end,
 * and isShowing reports true if either flag is set.
 */
#region Using Statements
using OSKB;
using Microsoft.Xna.Framework;
#endregion

namespace Avalon
{
    public class OnScreenKeboardManager : GameObjectBase
    {
        // class variable
        private OnscreenKeyboard oskb;
        
        // constructor
        public OnScreenKeboardManager(Game game)
            : base(game)
        {
            initialise();
        }

        // destructor
        ~OnScreenKeboardManager()
        {
        }
        
        // initialise
        public override void initialise()
        {
            // initialise on screen keyboard
            oskb = new OSKB.OnscreenKeyboard(Game);
            oskb.Visible = false;
            oskb.Enabled = false;
            oskb.DrawOrder = 200;
            oskb.UpdateOrder = 200;
            // Once added to Game.Components, the framework updates and draws the keyboard whenever
            // it is enabled and visible.
            Game.Components.Add(oskb);
            
            // start
            base.Initialize();
        }

        public void show(bool value)
        {
            if (value == true)
            {
                oskb.Enabled = true;
                oskb.Visible = true;
            }
            else
            {
                oskb.Enabled = false;
                oskb.Visible = false;
            }
        }

        public void setText(string text)
        {
            oskb.Text = text;
            // A cursor at text.Length sits after the last character. A null text throws at this
            // line.
            oskb.CursorLocation = text.Length;
        }

        public string getText()
        {
            return oskb.Text;
        }

        public bool isShowing()
        {
            return (oskb.Visible || oskb.Enabled);
        }
    }
}
