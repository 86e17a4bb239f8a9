/*
 * Sets up the burst shown when a normal enemy dies. InitializeSettings loads the texture once into
 * a static field shared by all instances, then sets the particle cap, a half-second lifetime,
 * mostly vertical velocities, rotation and sizes.
 */
#region Using Statements
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
#endregion

namespace Avalon
{
    public class EnNormalDeadExplosionParticles : ParticleSystem
    {
        // texture 2D
        public static Texture2D pTexture;

        public EnNormalDeadExplosionParticles(Game game, Microsoft.Xna.Framework.Content.ContentManager content)
            : base(game, content)
        { }

        // destructor
        ~EnNormalDeadExplosionParticles()
        {
        }

        /// <summary>
        /// The generic effect requires that you specify a texture.
        /// </summary>
        public override void InitializeSettings(ParticleSettings settings)
        {
            settings.TextureName = @".\particles\enemyKilledExplosion";

            if (pTexture == null)
            {
                pTexture = Game.Content.Load<Texture2D>(settings.TextureName);
            }
            partTexture = pTexture;

            // Allows up to 10000 particles to be live at once.
            settings.MaxParticles = 10000;

            settings.Duration = TimeSpan.FromSeconds(0.5);

            settings.MinHorizontalVelocity = 0;
            settings.MaxHorizontalVelocity = 15;
            settings.MinVerticalVelocity = 50;
            settings.MaxVerticalVelocity = 100;
            settings.EndVelocity = 1.0f;

            settings.MinRotateSpeed = -5;
            settings.MaxRotateSpeed = 5;

            // Every particle starts at size 1000 and ends anywhere from 1 to 1500, so some shrink
            // and others grow.
            settings.MinStartSize = 1000;
            settings.MaxStartSize = 1000;

            settings.MinEndSize = 1;
            settings.MaxEndSize = 1500;
        }
    }
}
