/*
 * A ring effect drawn with the kayDefenseModeRing texture. Each particle stays where it is
 * spawned, with no velocity, gravity setting or rotation. It keeps a fixed size of 1700 for half a
 * second. Up to 200 can be alive at once. The texture is kept in a static field, so it loads only
 * once for all instances.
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
    public class KayDefenseModeRingParticles : ParticleSystem
    {
        /// <summary>
        /// Null until the first InitializeSettings call loads it. After that, every instance reuses
        /// it.
        /// </summary>
        public static Texture2D pTexture;

        public KayDefenseModeRingParticles(Game game, ContentManager content)
            : base(game, content) { }
        ~KayDefenseModeRingParticles() { }
        
        /// <summary>
        /// Set up the constants that will control the particle system.
        /// </summary>
        public override void InitializeSettings(ParticleSettings settings)
        {
            settings.TextureName = ".\\particles\\kayDefenseModeRing";
            if (pTexture == null)
                pTexture = Game.Content.Load<Texture2D>(settings.TextureName);

            partTexture = pTexture;

            settings.MaxParticles = 200;

            settings.Duration = TimeSpan.FromSeconds(.5);

            // With all velocities zero and no rotation, each particle stays at its spawn point and
            // angle.
            settings.MinHorizontalVelocity = 0;
            settings.MaxHorizontalVelocity = 0;

            settings.MinVerticalVelocity = 0;
            settings.MaxVerticalVelocity = 0;

            settings.EndVelocity = 0;

            settings.MinRotateSpeed = 0;
            settings.MaxRotateSpeed = 0;

            // Start and end sizes are the same, so the ring neither grows nor shrinks over its
            // half-second life.
            settings.MinStartSize = 1700;
            settings.MaxStartSize = 1700;

            settings.MinEndSize = 1700;
            settings.MaxEndSize = 1700;
        }
    }
}
