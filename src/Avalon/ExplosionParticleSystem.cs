/*
 * Supplies the settings for a gray explosion-style particle effect, with up to 100 particles,
 * roughly two-second lifetimes, sideways drift of 20 to 30, and a start size of 10 that becomes an
 * end size between 100 and 200.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Avalon
{
    /// <summary>
    /// Custom particle system for creating an explosion effect out of multiple smaller particle effects.
    /// </summary>
    class ExplosionParticleSystem : ParticleSystem
    {
        public static Texture2D pTexture;

        public ExplosionParticleSystem(Game game, ContentManager content)
            : base(game, content)
        {
        }
        ~ExplosionParticleSystem()
        {
        }

        public override void InitializeSettings(ParticleSettings settings)
        {
            settings.TextureName = ".\\particles\\explosion";
            // The texture loads through Game.Content only while the static pTexture is still null,
            // so later instances reuse that first load and partTexture points at the shared
            // texture.
            if (pTexture == null)
                pTexture = Game.Content.Load<Texture2D>(settings.TextureName);
            partTexture = pTexture;

            settings.MaxParticles = 100;

            settings.Duration = System.TimeSpan.FromSeconds(2);

            settings.DurationRandomness = 1;

            settings.MinHorizontalVelocity = 20;
            settings.MaxHorizontalVelocity = 30;

            settings.MinVerticalVelocity = -20;
            settings.MaxVerticalVelocity = 20;

            settings.EndVelocity = 0;

            settings.MinColor = Color.DarkGray;
            settings.MaxColor = Color.Gray;

            settings.MinRotateSpeed = -1;
            settings.MaxRotateSpeed = 1;

            settings.MinStartSize = 10;
            settings.MaxStartSize = 10;

            // The end size is 10 to 20 times the fixed start size of 10.
            settings.MinEndSize = 100;
            settings.MaxEndSize = 200;

            settings.SourceBlend = Blend.SourceAlpha;
            // SourceAlpha combined with a destination of One adds each particle, scaled by its
            // alpha, onto what is already drawn, so overlapping particles brighten rather than
            // hide each other.
            settings.DestinationBlend = Blend.One;
        }
    }
}
