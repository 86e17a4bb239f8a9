/*
 * Configures the particles shot from Guinevere's nozzle in defence mode: the texture is loaded
 * once into the static field, followed by a small pool of 60 half-second particles, upward
 * velocity and gravity, slow spin, and sizes that shrink.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Avalon
{
    /// <summary>
    /// Particles shot out of Guinevere's nozzle in defence mode.
    /// </summary>
    class GuinevereDefenceModeNozzleParticles : ParticleSystem
    {
        public static Texture2D pTexture;

        public GuinevereDefenceModeNozzleParticles(Game game, ContentManager content)
            : base(game, content) { }

        public override void InitializeSettings(ParticleSettings settings)
        {
            settings.TextureName = ".\\particles\\guinevereDefenceModeNozzleParticles";
            if (pTexture == null)
                pTexture = Game.Content.Load<Texture2D>(settings.TextureName);
            partTexture = pTexture;

            // 60 particles with a 0.5 s life allows about 120 new particles per second before the
            // cap is reached.
            settings.MaxParticles = 60;

            settings.Duration = TimeSpan.FromSeconds(.5);

            settings.MinHorizontalVelocity = 0;
            settings.MaxHorizontalVelocity = 15;

            settings.MinVerticalVelocity = 50;
            settings.MaxVerticalVelocity = 100;

            settings.Gravity = new Vector3(0, 100, 0);

            settings.EndVelocity = 1;

            settings.MinRotateSpeed = -1;
            settings.MaxRotateSpeed = 1;

            // Every particle starts at 1500 and ends at 100, so each shrinks to one fifteenth of
            // its start size.
            settings.MinStartSize = 1500;
            settings.MaxStartSize = 1500;

            settings.MinEndSize = 100;
            settings.MaxEndSize = 100;
        }
    }
}
