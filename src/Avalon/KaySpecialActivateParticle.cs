/*
 * Configures a particle effect for the kaySpecialActivateParticle texture, loaded once into a
 * static field that all instances share, with a half-second lifetime, up to 600 particles and
 * sizes with no random spread.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Avalon
{
    class KaySpecialActivateParticle : ParticleSystem
    {
        public static Texture2D pTexture;

        public KaySpecialActivateParticle(Game game, ContentManager content)
            : base(game, content)
        {

        }
        ~KaySpecialActivateParticle()
        {
            
        }

        public override void InitializeSettings(ParticleSettings settings)
        {
            settings.TextureName = "."+"\\particles\\kaySpecialActivateParticle";

            // Only the first call loads; every later instance reuses the shared texture.
            if (pTexture == null)
                pTexture = Game.Content.Load<Texture2D>(settings.TextureName);

            partTexture = pTexture;

            settings.MaxParticles = 600;

            settings.Duration = System.TimeSpan.FromSeconds(0.5);

            settings.MinHorizontalVelocity = 0;
            settings.MaxHorizontalVelocity = 15;

            settings.MinVerticalVelocity = 50;
            settings.MaxVerticalVelocity = 100;


            settings.Gravity = new Vector3(0, 100, 0);

            settings.EndVelocity = 1;
            settings.MinRotateSpeed = -1;
            settings.MaxRotateSpeed = 1;

            // Minimum and maximum match for both sizes, so every particle goes from 1000 at the
            // start to 5000 at the end.
            settings.MinStartSize = 1000;
            settings.MaxStartSize = 1000;

            settings.MinEndSize = 5000;
            settings.MaxEndSize = 5000;
        }
    }
}
