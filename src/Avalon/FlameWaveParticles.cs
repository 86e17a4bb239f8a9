/*
 * Sets up the flame-wave particle effect. InitializeSettings loads the texture once into a static
 * field shared by every instance, then sets the particle cap, a short 0.25 s lifetime, fast spin
 * and sizes.
 */
#region Using Statements
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
#endregion

namespace Avalon
{
    class FlameWaveParticles : ParticleSystem
    {
        // texture 2D
        public static Texture2D pTexture;

        public FlameWaveParticles(Game game, Microsoft.Xna.Framework.Content.ContentManager content)
            : base(game, content)
        { }

        // destructor
        ~FlameWaveParticles()
        {
        }

        /// <summary>
        /// The generic effect requires that you specify a texture.
        /// </summary>
        public override void InitializeSettings(ParticleSettings settings)
        {
            settings.TextureName = @".\particles\flameWaveParticles";

            if (pTexture == null)
            {
                pTexture = Game.Content.Load<Texture2D>(settings.TextureName);
            }
            partTexture = pTexture;

            settings.MaxParticles = 300;

            // No velocity or gravity is set here, so those keep whatever values the settings
            // object already holds.
            settings.Duration = TimeSpan.FromSeconds(0.25);
            
            settings.MinRotateSpeed = -20;
            settings.MaxRotateSpeed = 20;

            settings.MinStartSize = 10;
            settings.MaxStartSize = 600;

            settings.MinEndSize = 10;
            settings.MaxEndSize = 600;
        }
    }
}
