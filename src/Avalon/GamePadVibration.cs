/*
 * Runs one timed rumble at a time: setVibration starts the motors and records the pad and
 * duration, and Update counts that time down each frame and turns the pad's motors off when it
 * runs out.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace Avalon
{
    public class GamePadVibration : GameComponent
    {
        private PlayerIndex player;
        private float timeLeft;

        public GamePadVibration(Game game)
            : base(game)
        {
        }

        // vibrates for the given seconds; (0, 0, 0) stops it
        public void setVibration(PlayerIndex playerIndex, float left, float right, float seconds)
        {
            // A new call replaces any pending timer and pad.
            player = playerIndex;
            timeLeft = seconds;
            GamePad.SetVibration(playerIndex, left, right);
        }

        public override void Update(GameTime gameTime)
        {
            // A duration of zero or less is never counted down, so the motors keep the speeds just
            // set.
            if (timeLeft > 0)
            {
                timeLeft -= (float)gameTime.ElapsedGameTime.TotalSeconds;
                if (timeLeft <= 0)
                    GamePad.SetVibration(player, 0, 0);
            }
            base.Update(gameTime);
        }
    }
}
