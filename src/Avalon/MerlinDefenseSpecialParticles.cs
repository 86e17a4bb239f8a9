/*
 * Configures the particles of Merlin's defense special: up to 2400 at once, random upward velocity
 * plus upward gravity, and a one-second duration with randomness. The texture is loaded into the
 * static field once and shared.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Avalon
{
    /// <summary>
    /// Particles of Merlin's defense special.
    /// </summary>
    class MerlinDefenseSpecialParticles : ParticleSystem
    {
        public static Texture2D pTexture;

        public MerlinDefenseSpecialParticles(Game game, ContentManager content)
            : base(game, content) { }

        public override void InitializeSettings(ParticleSettings settings)
        {
            settings.TextureName = ".\\particles\\merlinDefenseSpecialParticles";
            if (pTexture == null)
                pTexture = Game.Content.Load<Texture2D>(settings.TextureName);
            partTexture = pTexture;

            settings.MaxParticles = 2400;

            settings.Duration = TimeSpan.FromSeconds(1);

            settings.DurationRandomness = 1;

            settings.MinHorizontalVelocity = 0;
            settings.MaxHorizontalVelocity = 0;

            settings.MinVerticalVelocity = 0;
            settings.MaxVerticalVelocity = 100;

            // Positive Y gravity pulls upward, unlike the sideways-and-down gravity of
            // SmokePlumeParticleSystem.
            settings.Gravity = new Vector3(0, 150, 0);

            settings.MinStartSize = 30;
            settings.MaxStartSize = 20;

            settings.MinEndSize = 50;
            settings.MaxEndSize = 50;

            // A destination blend of One adds each particle's colour to what lies behind it, so
            // overlapping particles brighten.
            settings.SourceBlend = Blend.SourceAlpha;
            settings.DestinationBlend = Blend.One;
        }
    }
}
