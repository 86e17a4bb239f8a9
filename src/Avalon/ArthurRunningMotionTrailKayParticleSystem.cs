/*
 * Configures this motion-trail particle system: InitializeSettings picks the texture, loaded once
 * into the shared static field, and sets the count, lifetime, velocity, gravity, spin and size
 * ranges that ParticleSystem uses.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Media;

namespace Avalon
{
    public class ArthurRunningMotionTrailKayParticleSystem : ParticleSystem
    {
        /// <summary>
        /// Shared by all instances; only the first InitializeSettings call loads it.
        /// </summary>
        public static Texture2D pTexture;

        public ArthurRunningMotionTrailKayParticleSystem(Game game, ContentManager content)
            : base(game, content) { }

        ~ArthurRunningMotionTrailKayParticleSystem() { }
        
        /// <summary>
        /// Set up the constants that will control the particle system.
        /// </summary>
        public override void InitializeSettings(ParticleSettings settings)
        {
            settings.TextureName = ".\\particles\\arthurRunningMotionTrailKay";
            if (pTexture == null)
                pTexture = Game.Content.Load<Texture2D>(settings.TextureName);

            partTexture = pTexture;

            // 600 particles at most with a 0.6 s life allows about 1000 new particles per second
            // before the cap is reached.
            settings.MaxParticles = 600;

            settings.Duration = TimeSpan.FromSeconds(.6);

            settings.MinHorizontalVelocity = 0;
            settings.MaxHorizontalVelocity = 15;

            settings.MinVerticalVelocity = 10;
            settings.MaxVerticalVelocity = 20;

            // Set gravity upside down, so the particles will 'fall' upward.
            settings.Gravity = new Vector3(0, 40, 0);

            settings.EndVelocity = 0.75f;

            settings.MinRotateSpeed = -5;
            settings.MaxRotateSpeed = 5;

            // Start sizes run from 100 to 300 and end sizes from 300 to 3000, so trail puffs never
            // shrink, and some grow up to thirty times.
            settings.MinStartSize = 100;
            settings.MaxStartSize = 300;

            settings.MinEndSize = 300;
            settings.MaxEndSize = 3000;
        }
    }
}
