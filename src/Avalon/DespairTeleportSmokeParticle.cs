/*
 * Configures the smoke particles left where Despair teleports from: the texture is loaded once
 * into the static field, then the count, 0.6 s lifetime, velocity, spin and size ranges are set.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Avalon
{
    /// <summary>
    /// Smoke left behind where Despair teleports from.
    /// </summary>
    class DespairTeleportSmokeParticle : ParticleSystem
    {
        public static Texture2D pTexture;

        public DespairTeleportSmokeParticle(Game game, ContentManager content)
            : base(game, content) { }

        public override void InitializeSettings(ParticleSettings settings)
        {
            settings.TextureName = ".\\particles\\despairTeleportSmokeParticle";
            if (pTexture == null)
                pTexture = Game.Content.Load<Texture2D>(settings.TextureName);
            partTexture = pTexture;

            // 1000 particles with a 0.6 s life allows roughly 1666 new particles per second before
            // the cap is reached.
            settings.MaxParticles = 1000;

            settings.Duration = TimeSpan.FromSeconds(0.6);

            settings.MinHorizontalVelocity = 0;
            settings.MaxHorizontalVelocity = 15;

            settings.MinVerticalVelocity = 10;
            settings.MaxVerticalVelocity = 20;

            settings.EndVelocity = 0.75f;

            settings.MinRotateSpeed = -1;
            settings.MaxRotateSpeed = 1;

            settings.MinStartSize = 100;
            settings.MaxStartSize = 300;

            // End sizes range from 10 to 4000 against start sizes of 100 to 300, so a puff may
            // shrink almost to nothing or swell more than tenfold.
            settings.MinEndSize = 10;
            settings.MaxEndSize = 4000;
        }
    }
}
