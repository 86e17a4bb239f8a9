/*
 * Sets up the particle system for Apathy's immunity effect: InitializeSettings fills in texture,
 * count, lifetime, velocity, gravity, spin and size ranges for ParticleSystem to use.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Avalon
{
    /// <summary>
    /// Particles shown while Apathy is immune.
    /// </summary>
    class ApathyImmunityParticles : ParticleSystem
    {
        /// <summary>
        /// Static, so the first instance loads the texture and every later instance of this class
        /// shares it.
        /// </summary>
        public static Texture2D pTexture;

        public ApathyImmunityParticles(Game game, ContentManager content)
            : base(game, content) { }

        public override void InitializeSettings(ParticleSettings settings)
        {
            settings.TextureName = ".\\particles\\apathyImmunityParticles";
            if (pTexture == null)
                pTexture = Game.Content.Load<Texture2D>(settings.TextureName);
            partTexture = pTexture;

            settings.MaxParticles = 100;

            settings.Duration = TimeSpan.FromSeconds(1);

            settings.MinHorizontalVelocity = 0;
            settings.MaxHorizontalVelocity = 15;

            settings.MinVerticalVelocity = 50;
            settings.MaxVerticalVelocity = 100;

            // Positive Y gravity pushes the particles upward over their one-second life.
            settings.Gravity = new Vector3(0, 100, 0);

            settings.MinRotateSpeed = -10;
            settings.MaxRotateSpeed = 10;

            settings.MinStartSize = 300;
            settings.MaxStartSize = 300;

            // Every particle starts at 300 while end sizes range from 100 to 1000, so some shrink
            // and others grow.
            settings.MinEndSize = 100;
            settings.MaxEndSize = 1000;
        }
    }
}
