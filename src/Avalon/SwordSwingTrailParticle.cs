/*
 * Configures a short-lived trail for sword swings, with one texture loaded once into a static
 * field and shared by all instances. InitializeSettings sets TextureName first, since it is also
 * the content path, and then copies the shared texture into partTexture.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.Audio;


namespace Avalon
{
    class SwordSwingTrailParticle : ParticleSystem
    {
        public static Texture2D pTexture;

        public SwordSwingTrailParticle(Game game, ContentManager content)
            : base(game, content)
        {
            //do nothing
        }
        ~SwordSwingTrailParticle()
        {
            //do nothing
        }

        public override void InitializeSettings(ParticleSettings settings)
        {
            settings.TextureName = ".\\particles\\swordSwingTrailParticle";

            if (pTexture == null)
            {
                pTexture = Game.Content.Load<Texture2D>(settings.TextureName);
            }
            partTexture = pTexture;
            settings.SourceBlend = Blend.SourceAlpha;

            // Only 15 particles can be live at once, each lasting 0.35 seconds.
            settings.MaxParticles = 15;

            settings.Duration = TimeSpan.FromSeconds(.35);

            // The horizontal and vertical speed ranges are all zero, so these settings add no
            // random drift, and no gravity is set here.
            settings.MinHorizontalVelocity = 0;
            settings.MaxHorizontalVelocity = 0;

            settings.MinVerticalVelocity = 0;
            settings.MaxVerticalVelocity = 0;

            settings.MinRotateSpeed = -5;
            settings.MaxRotateSpeed = 5;

            // Each particle starts at a size from 1 to 10 and ends at 1500.
            settings.MinStartSize = 1;
            settings.MaxStartSize = 10;

            settings.MinEndSize = 1500;
            settings.MaxEndSize = 1500;
        }
    }
}
