/*
 * Configures Lancelot's attack-mode motion-trail particles: the texture is loaded once into the
 * static field, then alpha blending, 400 half-second particles, velocity, spin and mostly growing
 * sizes are set.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Avalon
{
    /// <summary>
    /// Motion trail of Lancelot in attack mode.
    /// </summary>
    public class LancelotAttackMotionTrailParticle : ParticleSystem
    {
        public static Texture2D pTexture;

        public LancelotAttackMotionTrailParticle(Game game, ContentManager content)
            : base(game, content) { }

        public override void InitializeSettings(ParticleSettings settings)
        {
            settings.TextureName = ".\\particles\\lancelotAttackModeTrailParticle";
            if (pTexture == null)
                pTexture = Game.Content.Load<Texture2D>(settings.TextureName);
            partTexture = pTexture;

            // Blend.SourceAlpha multiplies each texel's colour by its alpha, so the texture's
            // alpha controls how strongly each particle shows.
            settings.SourceBlend = Blend.SourceAlpha;

            settings.MaxParticles = 400;

            settings.Duration = TimeSpan.FromSeconds(.5);

            settings.MinHorizontalVelocity = 0;
            settings.MaxHorizontalVelocity = 15;

            settings.MinVerticalVelocity = 50;
            settings.MaxVerticalVelocity = 80;

            settings.MinRotateSpeed = -5;
            settings.MaxRotateSpeed = 5;

            // Start sizes of 100 to 250 and end sizes of 100 to 3000 mean a particle may shrink
            // slightly or grow up to thirty times.
            settings.MinStartSize = 100;
            settings.MaxStartSize = 250;

            settings.MinEndSize = 100;
            settings.MaxEndSize = 3000;
        }
    }
}
