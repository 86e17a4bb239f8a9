/*
 * A burst of particles using the kayAttackSpecActivateParticle texture. Up to 10 can be alive at
 * once, and each lives half a second. They drift upward slowly, spin a little either way and grow
 * from size 1000 to 5000, so each reads as a spreading shockwave. The texture is loaded once into
 * a static field and shared by every instance of this class.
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
    class KayAttackSpecialActivateShockwaveParticle : ParticleSystem
    {
        /// <summary>
        /// Shared by every instance, so the texture loads only on the first InitializeSettings
        /// call.
        /// </summary>
        public static Texture2D pTexture = null;

        public KayAttackSpecialActivateShockwaveParticle(Game game, ContentManager content)
            : base(game, content)
        {
        }

        ~KayAttackSpecialActivateShockwaveParticle() { }
        
        /// <summary>
        /// Set up the constants that will control the particle system.
        /// </summary>
        public override void InitializeSettings(ParticleSettings settings)
        {
            settings.TextureName = ".\\particles\\kayAttackSpecActivateParticle";
            if (pTexture == null)
                pTexture = Game.Content.Load<Texture2D>(settings.TextureName);
            partTexture = pTexture;

            settings.MaxParticles = 10;

            settings.Duration = TimeSpan.FromSeconds(.5);

            settings.MinHorizontalVelocity = 0;
            // Sideways speed is random between 0 and 15, upward speed between 50 and 100, so the
            // particles rise gently.
            settings.MaxHorizontalVelocity = 15;

            settings.MinVerticalVelocity = 50;
            settings.MaxVerticalVelocity = 100;

            // Set gravity upside down, so the particles will 'fall' upward.
            settings.Gravity = new Vector3(0, 100, 0);

            settings.EndVelocity = 1;

            settings.MinRotateSpeed = -1;
            settings.MaxRotateSpeed = 1;

            settings.MinStartSize = 1000;
            settings.MaxStartSize = 1000;

            // End size is five times the start size of 1000, so each particle swells as it fades.
            settings.MinEndSize = 5000;
            settings.MaxEndSize = 5000;
        }
    }
}
