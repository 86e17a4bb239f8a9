/*
 * Configures a long-lived smoke plume: up to 600 particles with a ten-second duration, slow rise,
 * slow random rotation, and sizes from 5-10 at the start to 50-200 at the end. The texture is
 * loaded into the static field once and shared.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Avalon
{
    /// <summary>
    /// Particle system for a plume of long lasting smoke.
    /// </summary>
    class SmokePlumeParticleSystem : ParticleSystem
    {
        public static Texture2D pTexture;

        public SmokePlumeParticleSystem(Game game, ContentManager content)
            : base(game, content) { }

        public override void InitializeSettings(ParticleSettings settings)
        {
            settings.TextureName = ".\\particles\\smoke";
            if (pTexture == null)
                pTexture = Game.Content.Load<Texture2D>(settings.TextureName);
            partTexture = pTexture;

            settings.MaxParticles = 600;

            settings.Duration = TimeSpan.FromSeconds(10);

            settings.MinHorizontalVelocity = 0;
            settings.MaxHorizontalVelocity = 15;

            settings.MinVerticalVelocity = 10;
            settings.MaxVerticalVelocity = 20;

            // Tilt gravity sideways, so the smoke drifts like in the wind.
            settings.Gravity = new Vector3(-20, -5, 0);

            settings.EndVelocity = 0.75f;

            settings.MinRotateSpeed = -1;
            settings.MaxRotateSpeed = 1;

            // Start sizes lie well below the end sizes, so each puff is set to widen over its
            // life.
            settings.MinStartSize = 5;
            settings.MaxStartSize = 10;

            settings.MinEndSize = 50;
            settings.MaxEndSize = 200;
        }
    }
}
