/*
 * Sets the constants of a small ParticleSystem subclass: at most 10 particles of 0.6 seconds that
 * spin fast and shrink from very large to small, with Gravity left at zero.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace Avalon
{
    /*
     * Merlin Shadow Trail
     */

    class MerlinShadowTrailParticle : ParticleSystem
    {

        public static Texture2D pTexture;

        public MerlinShadowTrailParticle(Game game, ContentManager content) : base(game, content){}

        ~MerlinShadowTrailParticle()
        {
        }

        public override void InitializeSettings(ParticleSettings settings)
        {
            settings.TextureName = ".\\particles\\merlinShadowTrailParticle";
            //only load this if particle doesn't exist
            if (pTexture == null)
                pTexture = Game.Content.Load<Texture2D>(settings.TextureName);
            partTexture = pTexture;

            settings.SourceBlend = Blend.SourceAlpha;

            // The queue gets 11 slots; once 10 particles are alive, AddParticle returns without
            // adding one.
            settings.MaxParticles = 10;

            settings.Duration = TimeSpan.FromSeconds(.6f);

            settings.MinHorizontalVelocity = 0;
            settings.MaxHorizontalVelocity = 15;

            settings.MinVerticalVelocity = 50;
            settings.MaxVerticalVelocity = 80;

            // Rotation is speed times age, so at 25 a particle turns 15 radians over its 0.6
            // seconds.
            settings.MinRotateSpeed = -25;
            settings.MaxRotateSpeed = 25;

            // Lerp works with the bounds either way round: r.Y = 0 gives 3000 and r.Y = 1 gives
            // 1500.
            settings.MinStartSize = 3000;
            settings.MaxStartSize = 1500;

            settings.MinEndSize = 10;
            settings.MaxEndSize = 35;
        }
    }
}
