/*
 * Configures the particles for Denial's bubble switching on or off: the texture is loaded once
 * into the shared static field, then the count, six-second lifetime, velocity, spin and size
 * ranges are set.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Avalon
{
    /// <summary>
    /// Particles of Denial's bubble turning on and off.
    /// </summary>
    class DenialBubbleOnOffParticle : ParticleSystem
    {
        public static Texture2D pTexture;

        public DenialBubbleOnOffParticle(Game game, ContentManager content)
            : base(game, content) { }

        public override void InitializeSettings(ParticleSettings settings)
        {
            settings.TextureName = ".\\particles\\denialBubbleOnOffParticle";
            if (pTexture == null)
                pTexture = Game.Content.Load<Texture2D>(settings.TextureName);
            partTexture = pTexture;

            // 400 particles with a 6 s life leaves room for about 66 new particles per second at a
            // steady rate.
            settings.MaxParticles = 400;

            settings.Duration = TimeSpan.FromSeconds(6);

            settings.MinHorizontalVelocity = 0;
            settings.MaxHorizontalVelocity = 15;

            settings.MinVerticalVelocity = 50;
            settings.MaxVerticalVelocity = 100;

            settings.MinRotateSpeed = -5;
            settings.MaxRotateSpeed = 5;

            // All start and end sizes are 500, so particles keep one size. No gravity or
            // EndVelocity is set here, so those keep their ParticleSettings values.
            settings.MinStartSize = 500;
            settings.MaxStartSize = 500;

            settings.MinEndSize = 500;
            settings.MaxEndSize = 500;
        }
    }
}
