/*
 * Sets up the particles for a special defense shield. InitializeSettings loads the texture once
 * into a static field shared by every instance, then sets a large particle cap, a randomised
 * lifetime, purely vertical motion, upward gravity, sizes and additive blending.
 */
#region Using Statements
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
#endregion

namespace Avalon
{
    class KayDefenseShieldSpecialParticles : ParticleSystem
    {
        // texture 2D
        public static Texture2D pTexture;

        public KayDefenseShieldSpecialParticles(Game game, Microsoft.Xna.Framework.Content.ContentManager content)
            : base(game, content)
        { }

        // destructor
        ~KayDefenseShieldSpecialParticles()
        {
        }

        /// <summary>
        /// The generic effect requires that you specify a texture.
        /// </summary>
        public override void InitializeSettings(ParticleSettings settings)
        {
            settings.TextureName = @".\particles\KayDefenseShieldSpecialParticles";

            if (pTexture == null)
            {
                pTexture = Game.Content.Load<Texture2D>(settings.TextureName);
            }
            partTexture = pTexture;

            settings.MaxParticles = 24000;

            settings.Duration = TimeSpan.FromSeconds(0.5);
            // A randomness of 1.0 lets each particle's lifetime vary around the half-second base.
            settings.DurationRandomness = 1.0f;

            settings.MinHorizontalVelocity = 0;
            // Horizontal velocity is zero, so particles only rise, at up to 100 units plus the
            // upward gravity.
            settings.MaxHorizontalVelocity = 0;
            

            settings.MinVerticalVelocity = 0;
            settings.MaxVerticalVelocity = 100;

            settings.Gravity = new Vector3(0, 20, 0);

            settings.MinRotateSpeed = -5;
            settings.MaxRotateSpeed = 5;

            settings.MinStartSize = 30;
            settings.MaxStartSize = 20;

            settings.MinEndSize = 500;
            settings.MaxEndSize = 1000;

            // Source alpha added to the existing colour (destination factor One) gives additive
            // blending, so overlapping particles brighten the scene.
            settings.SourceBlend = Blend.SourceAlpha;
            settings.DestinationBlend = Blend.One;
        }
    }
}
