/*
 * Sets up one particle effect: it points the settings at the emptinessBlackholeParticles texture,
 * loads that texture once into a static field that every instance shares, and gives ParticleSystem
 * its particle limit, lifetime, velocity, gravity, rotation and size ranges.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Avalon
{
    class EmptinessBlackholeParticles : ParticleSystem
    {
        public static Texture2D pTexture;

        public EmptinessBlackholeParticles(Game game, ContentManager content)
            : base(game, content)
        {

        }
        ~EmptinessBlackholeParticles()
        {
            
        }

        public override void InitializeSettings(ParticleSettings settings)
        {
            settings.TextureName = ".\\particles\\emptinessBlackholeParticles";

            // Only the first call loads the texture; later instances reuse the shared one.
            if (pTexture == null)
                pTexture = Game.Content.Load<Texture2D>(settings.TextureName);

            partTexture = pTexture;

            settings.MaxParticles = 300;

            settings.Duration = System.TimeSpan.FromSeconds(1);

            settings.MinHorizontalVelocity = 0;
            settings.MaxHorizontalVelocity = 15;

            settings.MinVerticalVelocity = 50;
            settings.MaxVerticalVelocity = 100;


            settings.Gravity = new Vector3(0, 100, 0);

            settings.MinRotateSpeed = -1;
            settings.MaxRotateSpeed = 1;

            // Start sizes of 2000 to 2500 against end sizes of 1 to 10 give a wide start and a
            // tiny end.
            settings.MinStartSize = 2000;
            settings.MaxStartSize = 2500;

            settings.MinEndSize = 1;
            settings.MaxEndSize = 10;
        }
    }
}
