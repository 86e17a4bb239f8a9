/*
 * Sets up the smoke particle system for projectile trails. It loads the smoke texture once into a
 * shared static field, then sets long-lived, slowly drifting particles that rotate, grow, and vary
 * between a bluish colour and half-transparent white.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Avalon
{
    class ProjectileTrailParticleSystem : ParticleSystem
    {
        public static Texture2D pTexture;

        public ProjectileTrailParticleSystem(Game game, ContentManager content)
            :
            base(game, content)
        {
        }


        ~ProjectileTrailParticleSystem()
        {
        }


        public override void InitializeSettings(ParticleSettings settings)
        {
            settings.TextureName = @".\particles\smoke";

            // Later instances reuse the cached static texture instead of loading it again.
            if (pTexture == null)
            {
                pTexture = Game.Content.Load<Texture2D>(settings.TextureName);
            }
            partTexture = pTexture;

            settings.MaxParticles = 1000;

            // Base lifetime of 3 s, varied by the DurationRandomness setting.
            settings.Duration = System.TimeSpan.FromSeconds(3);
            settings.DurationRandomness = 1.5f;
            settings.EmitterVelocitySensitivity = 0.1f;
            settings.MinHorizontalVelocity = 0;
            settings.MaxHorizontalVelocity = 1;

            settings.MinVerticalVelocity = -1;
            settings.MaxVerticalVelocity = 1;

            // MinColor is fully opaque, while MaxColor has alpha 128, so particle colours range
            // from solid blue-grey to half-transparent white.
            settings.MinColor = new Color(64, 96, 128);
            settings.MaxColor = new Color(255, 255, 255, 128);

            settings.MinRotateSpeed = -4;
            settings.MaxRotateSpeed = 4;

            settings.MinStartSize = 2;
            settings.MaxStartSize = 4;

            // End sizes of 5 to 15 against start sizes of 2 to 4 make the smoke spread as it ages.
            settings.MinEndSize = 5;
            settings.MaxEndSize = 15;
        }
    }
}
