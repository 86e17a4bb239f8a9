/*
 * Configures a stationary particle effect capped at two particles, with zero velocity on both
 * axes, a one-second duration, a start size of 2 and an end size between 3000 and 5000.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Avalon
{
    public class KayAttackEyeMotionTrail : ParticleSystem
    {
        public static Texture2D pTexture;

        public KayAttackEyeMotionTrail(Game game, ContentManager content)
            : base(game, content)
        {
        }

        ~KayAttackEyeMotionTrail()
        {
        }

        public override void InitializeSettings(ParticleSettings settings)
        {
            settings.TextureName = ".\\particles\\kayAttackEyeMotionTrail";
            // pTexture is static, so the content load runs only for the first instance to
            // initialize, and every instance then shares the same texture.
            if(pTexture == null)
                pTexture = Game.Content.Load<Texture2D>(settings.TextureName);
            partTexture = pTexture;

            // Only the source blend is set here, so the destination blend keeps whatever value the
            // settings object already holds.
            settings.SourceBlend = Blend.SourceAlpha;

            settings.MaxParticles = 2;

            settings.Duration = System.TimeSpan.FromSeconds(1);

            settings.MinHorizontalVelocity = 0;
            settings.MaxHorizontalVelocity = 0;
            settings.MinVerticalVelocity = 0;
            settings.MaxVerticalVelocity = 0;

            settings.MinRotateSpeed = 15f;
            settings.MaxRotateSpeed = 0f;

            settings.MinStartSize = 2;
            settings.MaxStartSize = 2;

            // The end size is 1500 to 2500 times the start size of 2.
            settings.MinEndSize = 3000;
            settings.MaxEndSize = 5000;
        }
    }
}
