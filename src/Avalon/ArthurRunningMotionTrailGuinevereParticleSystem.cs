/*
 * Sets up a running motion-trail particle effect. InitializeSettings fills in the ParticleSettings
 * it is given: it loads the texture once into a static field shared by every instance, then sets
 * the particle cap, a 0.6 s lifetime, velocities, rotation and sizes.
 */
#region Using Statements
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
#endregion


namespace Avalon
{
    public class ArthurRunningMotionTrailGuinevereParticleSystem : ParticleSystem
    {
        // texture 2D
        public static Texture2D pTexture;

        public ArthurRunningMotionTrailGuinevereParticleSystem(Game game, Microsoft.Xna.Framework.Content.ContentManager content)
            : base(game, content)
        { }

        // destructor
        ~ArthurRunningMotionTrailGuinevereParticleSystem()
        {
        }

        /// <summary>
        /// The generic effect requires that you specify a texture.
        /// </summary>
        public override void InitializeSettings(ParticleSettings settings)
        {
            settings.TextureName = @".\particles\arthurRunningMotionTrailGuinevere";

            // The first instance loads the texture; later instances reuse the cached static
            // texture without loading it again.
            if (pTexture == null)
            {
                pTexture = Game.Content.Load<Texture2D>(settings.TextureName);
            }
            partTexture = pTexture;

            settings.MaxParticles = 600;

            settings.Duration = TimeSpan.FromSeconds(0.6);

            settings.MaxHorizontalVelocity = 15;
            settings.MinHorizontalVelocity = 0;
            settings.MaxVerticalVelocity = 20;
            settings.MinVerticalVelocity = 10;

            // Gravity points up along Y, so particles drift upward while growing from 100–300 to
            // 300–3000.
            settings.Gravity = new Vector3(0, 40, 0);

            settings.EndVelocity = 0.75f;

            settings.MinRotateSpeed = -5;
            settings.MaxRotateSpeed = 5;

            settings.MinStartSize = 100;
            settings.MaxStartSize = 300;

            settings.MinEndSize = 300;
            settings.MaxEndSize = 3000;
        }
    }
}
