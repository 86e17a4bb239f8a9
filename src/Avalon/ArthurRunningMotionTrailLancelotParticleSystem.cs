/*
 * Sets up the particle system for the running trail of Arthur's Lancelot knight: it loads its
 * texture once into a shared static field, then sets short-lived particles that rotate, are pulled
 * by gravity and swell while they fade.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Avalon
{
    public class ArthurRunningMotionTrailLancelotParticleSystem : ParticleSystem
    {
        public static Texture2D pTexture;

        public ArthurRunningMotionTrailLancelotParticleSystem(Game game, ContentManager content)
            :
            base(game, content)
        {
        }


        ~ArthurRunningMotionTrailLancelotParticleSystem()
        {
        }

        
        public override void InitializeSettings(ParticleSettings settings)
        {
            settings.TextureName = @".\particles\arthurRunningMotionTrailLancelot";

            // The texture is cached in a static field, so every instance after the first reuses
            // the one loaded texture instead of loading it again.
            if (pTexture == null)
            {
                pTexture = Game.Content.Load<Texture2D>(settings.TextureName);
            }
            partTexture = pTexture;

            settings.MaxParticles = 600;

            settings.Duration = System.TimeSpan.FromSeconds(0.6);

            settings.MinHorizontalVelocity = 0;
            settings.MaxHorizontalVelocity = 15;

            settings.MinVerticalVelocity = 10;
            settings.MaxVerticalVelocity = 20;


            // Gravity pushes along +Y at 40, which adds to the upward starting speed of 10 to 20.
            settings.Gravity = new Vector3(0, 40, 0);

            settings.EndVelocity = 0.75f;

            settings.MinRotateSpeed = -5;
            settings.MaxRotateSpeed = 5;

            settings.MinStartSize = 100;
            settings.MaxStartSize = 300;

            // End sizes run from 300 to 3000, against start sizes of 100 to 300, so each particle
            // grows as it ages.
            settings.MinEndSize = 300;
            settings.MaxEndSize = 3000;
        }
    }
}
