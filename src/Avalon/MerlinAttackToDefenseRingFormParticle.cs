/*
 * Sets up the ring effect by filling in the ParticleSettings passed to the InitializeSettings
 * override of ParticleSystem. Its texture is loaded once into the static pTexture and shared by
 * every instance. Each particle starts at size 1 and expands to between 15 and 550 within half a
 * second, with only slight rotation.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Avalon
{
    /// <summary>
    /// Particle system for the ring shown when switching from attack to defense mode.
    /// </summary>
    class MerlinAttackToDefenseRingFormParticle : ParticleSystem
    {
        /// <summary>
        /// Shared across all instances; it stays null until the first InitializeSettings call loads
        /// it.
        /// </summary>
        public static Texture2D pTexture;

        public MerlinAttackToDefenseRingFormParticle(Game game, Microsoft.Xna.Framework.Content.ContentManager content)
            : base(game, content)
        {
            
        }
        ~MerlinAttackToDefenseRingFormParticle()
        {
            
        }


        public override void InitializeSettings(ParticleSettings settings)
        {
            settings.TextureName = @".\particles\merlinDefenseModeRing";

            if (pTexture == null)
            {
                pTexture = Game.Content.Load<Texture2D>(settings.TextureName);
            }

            partTexture = pTexture;

            settings.MaxParticles = 1000;

            settings.Duration = TimeSpan.FromSeconds(.5);

            settings.MinHorizontalVelocity = 0;
            settings.MaxHorizontalVelocity = 15;

            settings.MinVerticalVelocity = 50;
            settings.MaxVerticalVelocity = 100;
            // Set gravity upside down, so the particles will 'fall' upward.
            settings.Gravity = new Vector3(0, 100, 0);

            settings.EndVelocity = 1;

            settings.MinRotateSpeed = -1;
            settings.MaxRotateSpeed = 1;

            settings.MinStartSize = 1;
            // Both start bounds are 1, so every particle begins at size 1, and all size variety
            // comes from the end-size range.
            settings.MaxStartSize = 1;

            settings.MinEndSize = 15;
            settings.MaxEndSize = 550;
        }
    }
}
