/*
 * Sets up a motion-trail particle effect by filling in the ParticleSettings that the
 * ParticleSystem base passes to the InitializeSettings override. The texture is loaded only while
 * the static pTexture is still null. After that, every instance reuses the same loaded texture.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Avalon
{
    /// <summary>
    /// Particle system for motion trail effects.
    /// </summary>
    class AnxietyMotionTrailParticles : ParticleSystem
    {
        /// <summary>
        /// Shared by all instances of this class; it stays null until the first InitializeSettings
        /// call loads it.
        /// </summary>
        public static Texture2D pTexture;
        
        public AnxietyMotionTrailParticles(Game game, Microsoft.Xna.Framework.Content.ContentManager content)
            : base(game, content)
        {
            
        }
        ~AnxietyMotionTrailParticles()
        {
            
        }


        public override void InitializeSettings(ParticleSettings settings)
        {
            settings.TextureName = @".\particles\anxietyMotionTrailParticles";

            if (pTexture == null)
            {
                pTexture = Game.Content.Load<Texture2D>(settings.TextureName);
            }
            partTexture = pTexture;

            settings.MaxParticles = 310;

            settings.Duration = TimeSpan.FromSeconds(.8);
            
            settings.MinHorizontalVelocity = 0;
            settings.MaxHorizontalVelocity = 15;

            settings.MinVerticalVelocity = 50;
            settings.MaxVerticalVelocity = 100;
            // Set gravity upside down, so the particles will 'fall' upward.
            settings.Gravity = new Vector3(0, 100, 0);
            
            settings.MinRotateSpeed = -20;
            settings.MaxRotateSpeed = 20;

            settings.MinStartSize = 1;
            // The start and end size ranges overlap, so a particle can grow or shrink; for
            // example, a start size of 100 and an end size of 1000 is a tenfold growth.
            settings.MaxStartSize = 100;

            settings.MinEndSize = 1;
            settings.MaxEndSize = 1000;
        }
    }
}
