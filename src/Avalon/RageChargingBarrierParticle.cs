/*
 * Sets up the particles for a rage-charging barrier. InitializeSettings loads the texture once
 * into a static field shared by all instances, then sets a long 6 s lifetime and a constant size
 * of 500.
 */
#region Using Statements
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
#endregion

namespace Avalon
{
    class RageChargingBarrierParticle : ParticleSystem
    {
        // texture 2D
        public static Texture2D pTexture;

        public RageChargingBarrierParticle(Game game, Microsoft.Xna.Framework.Content.ContentManager content)
            : base(game, content)
        { }

        // destructor
        ~RageChargingBarrierParticle()
        {
        }

        /// <summary>
        /// The generic effect requires that you specify a texture.
        /// </summary>
        public override void InitializeSettings(ParticleSettings settings)
        {
            settings.TextureName = @".\particles\RageChargingBarrierParticle";

            if (pTexture == null)
            {
                pTexture = Game.Content.Load<Texture2D>(settings.TextureName);
            }
            partTexture = pTexture;

            settings.MaxParticles = 400;

            settings.Duration = TimeSpan.FromSeconds(6);

            settings.MaxHorizontalVelocity = 15;
            settings.MinHorizontalVelocity = 0;
            settings.MaxVerticalVelocity = 100;
            settings.MinVerticalVelocity = 50;

            settings.MinRotateSpeed = -5;
            settings.MaxRotateSpeed = 5;

            settings.MinStartSize = 500;
            // Start and end sizes are both fixed at 500, so particles keep the same size for their
            // whole life.
            settings.MaxStartSize = 500;

            settings.MinEndSize = 500;
            settings.MaxEndSize = 500;
        }
    }
}
