/*
 * Sets up a fire effect by filling in the ParticleSettings passed to the InitializeSettings
 * override of ParticleSystem. The flame texture is loaded once into the static pTexture and shared
 * by every instance. Particles move fast sideways, drift upward, grow from a size of 10–20 to
 * 90–150, and are drawn with additive blending.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Avalon
{
    /// <summary>
    /// Particle system for fire effects.
    /// </summary>
    class FireParticleSystem : ParticleSystem
    {
        /// <summary>
        /// Shared by every FireParticleSystem; it stays null until the first InitializeSettings
        /// call loads it.
        /// </summary>
        public static Texture2D pTexture;

        public FireParticleSystem(Game game, Microsoft.Xna.Framework.Content.ContentManager content)
            : base(game, content)
        {
            
        }
        ~FireParticleSystem()
        {
            
        }


        public override void InitializeSettings(ParticleSettings settings)
        {
            settings.TextureName = @".\particles\fire";

            if (pTexture == null)
            {
                pTexture = Game.Content.Load<Texture2D>(settings.TextureName);
            }

            partTexture = pTexture;

            settings.MaxParticles = 1000;

            settings.Duration = TimeSpan.FromSeconds(.7);

            settings.DurationRandomness = 1;

            settings.MinHorizontalVelocity = 80;
            settings.MaxHorizontalVelocity = 90;

            settings.MinVerticalVelocity = 100;
            settings.MaxVerticalVelocity = 100;
            // Set gravity upside down, so the flames will 'fall' upward.
            settings.Gravity = new Vector3(0, 100, 0);

            settings.MinStartSize = 10;
            settings.MaxStartSize = 20;

            settings.MinEndSize = 90;
            settings.MaxEndSize = 150;

            // Use additive blending.
            settings.SourceBlend = Blend.SourceAlpha;
            // With One as the destination factor, the existing colour is kept and the flame's
            // alpha-scaled colour is added on top of it, so overlapping flames brighten toward
            // white.
            settings.DestinationBlend = Blend.One;
        }
    }
}
