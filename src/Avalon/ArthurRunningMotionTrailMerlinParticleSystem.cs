/*
 * Sets up a motion-trail particle system. The texture is loaded into a static field, so every
 * instance shares it. InitializeSettings then fills the settings with a 600-particle cap, a 0.6
 * second lifetime, and ranges for velocity, gravity, rotation and size.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Avalon
{
    public class ArthurRunningMotionTrailMerlinParticleSystem : ParticleSystem
    {
        public static Texture2D pTexture;

        #region Functions

        public ArthurRunningMotionTrailMerlinParticleSystem(Game game, ContentManager content) : base(game, content) 
        { 
        }

        ~ArthurRunningMotionTrailMerlinParticleSystem()
        {

        }
        public override void InitializeSettings(ParticleSettings settings)
        {
            settings.TextureName = ".\\particles\\arthurRunningMotionTrailMerlin";

            // The texture is loaded only while the static field is null, and every later instance
            // reuses it.
            if (pTexture == null)
            {
                pTexture = Game.Content.Load<Texture2D>(settings.TextureName);
            }
            partTexture = pTexture;

            settings.MaxParticles = 600;

            // Sets lifetime of each particle
            settings.Duration = TimeSpan.FromSeconds(0.6);

            settings.MinHorizontalVelocity = -0;
            settings.MaxHorizontalVelocity = 15;

            settings.MinVerticalVelocity = 10;
            settings.MaxVerticalVelocity = 20;
            // Gravity points along +Y, the same sign as the 10 to 20 vertical start speed.
            settings.Gravity = new Vector3(0.0f, 40.0f, 0.0f);

            settings.EndVelocity = 0.75f;
            settings.MinRotateSpeed = -5;
            settings.MaxRotateSpeed = 5;

            settings.MinStartSize = 100;
            settings.MaxStartSize = 300;

            // End sizes are never below the largest start size of 300, so each particle grows or
            // keeps its size. The largest reach 3000.
            settings.MinEndSize = 300;
            settings.MaxEndSize = 3000;
        }
        #endregion
    }
}
