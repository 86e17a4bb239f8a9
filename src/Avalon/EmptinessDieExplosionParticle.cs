/*
 * Configures the particle system for a death explosion: InitializeSettings writes texture,
 * capacity, a half-second lifetime and motion and size ranges into the settings, caching the
 * texture in a static field shared across instances.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Avalon;

namespace Avalon
{
    class EmptinessDieExplosionParticle : ParticleSystem
    {
        public static Texture2D pTexture;

        public EmptinessDieExplosionParticle(Game game, ContentManager content)
            : base(game, content)
        {
        }

        ~EmptinessDieExplosionParticle()
        {
        }

        public override void InitializeSettings(ParticleSettings settings)
        {
            settings.TextureName = @".\particles\emptinessDieExplosion";

            // Only the first call loads the texture; every later instance assigns the already
            // loaded static copy to partTexture.
            if (pTexture == null)
            {
                pTexture = Game.Content.Load<Texture2D>(settings.TextureName);
            }
            partTexture = pTexture;

            // A capacity of 10000 is the largest of the particle systems here.
            settings.MaxParticles = 10000;

            settings.Duration = TimeSpan.FromSeconds(.5);

            settings.MinHorizontalVelocity = 0;
            settings.MaxHorizontalVelocity = 15;

            settings.MinVerticalVelocity = 50;
            settings.MaxVerticalVelocity = 100;

            settings.Gravity = new Vector3(0, 100, 0);

            settings.EndVelocity = 1f;

            settings.MinRotateSpeed = -5;
            settings.MaxRotateSpeed = 5;

            // Min and max are equal for both sizes, so every particle goes from exactly 75 to
            // exactly 25.
            settings.MinStartSize = 75;
            settings.MaxStartSize = 75;

            settings.MinEndSize = 25;
            settings.MaxEndSize = 25;
        }
    }
}
