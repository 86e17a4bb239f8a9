/*
 * Fills in the ParticleSettings for one ParticleSystem subclass: up to 200 particles that each
 * live one second, move along +Y and shrink, all drawn with one texture that every instance
 * shares.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace Avalon
{
    /*
     * Emptiness Break
     */

    class EmptinessBreakParticles : ParticleSystem
    {

        /// <summary>
        /// Shared by every instance, so the texture is loaded through Game.Content only once; the
        /// base Draw reads it through partTexture.
        /// </summary>
        public static Texture2D pTexture;

        public EmptinessBreakParticles(Game game, ContentManager content) : base(game, content){}

        ~EmptinessBreakParticles()
        {
        }

        public override void InitializeSettings(ParticleSettings settings)
        {
            settings.TextureName = ".\\particles\\emptinessBreakParticles";
            //only load this if particle doesn't exist
            if (pTexture == null)
                pTexture = Game.Content.Load<Texture2D>(settings.TextureName);
            partTexture = pTexture;

            settings.MaxParticles = 200;

            settings.Duration = TimeSpan.FromSeconds(1f);

            settings.MinHorizontalVelocity = 0;
            settings.MaxHorizontalVelocity = 15;

            settings.MinVerticalVelocity = 50;
            settings.MaxVerticalVelocity = 100;
            // Draw adds Gravity times age times t, so by the end of the one-second life a particle
            // has moved 100 extra units along Y.
            settings.Gravity = new Vector3(0, 100, 0);

            settings.MinRotateSpeed = -1;
            settings.MaxRotateSpeed = 1;


            settings.MinStartSize = 100;
            settings.MaxStartSize = 100;

            // Start and end sizes are both fixed, so each quad's half-width goes from 50 to 25
            // over the life.
            settings.MinEndSize = 50;
            settings.MaxEndSize = 50;
        }
    }
}
