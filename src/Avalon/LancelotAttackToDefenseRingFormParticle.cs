/*
 * Sets up an internal particle system for a ring effect. Up to 1000 particles start at size 1 and
 * grow to between 15 and 550 over half a second, with a slow spin of -1 to 1. The texture is
 * loaded into a static field on first use and reused afterward.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using System;

using System.Xml.Serialization;

namespace Avalon
{
    class LancelotAttackToDefenseRingFormParticle : ParticleSystem
    {
        static public Texture2D pTexture;

        #region Functions

        public LancelotAttackToDefenseRingFormParticle(Game game, ContentManager content) : base(game, content) 
        { 
        }

        ~LancelotAttackToDefenseRingFormParticle()
        {

        }
        public override void InitializeSettings(ParticleSettings settings)
        {
            settings.TextureName = ".\\particles\\lancelotDefenseModeRing";

            if (pTexture == null) 
            {
                pTexture = Game.Content.Load<Texture2D>(settings.TextureName);
            }
            partTexture = pTexture;
            settings.MaxParticles = 1000;

            // Sets lifetime of each particle
            settings.Duration = TimeSpan.FromSeconds(0.5);

            settings.MinHorizontalVelocity = -0;
            settings.MaxHorizontalVelocity = 15;

            settings.MinVerticalVelocity = 50;
            settings.MaxVerticalVelocity = 100;
            // Gravity points along +Y, the same sign as the 50 to 100 vertical start speed.
            settings.Gravity = new Vector3(0.0f, 100.0f, 0.0f);

            settings.EndVelocity = 1.00f;
            settings.MinRotateSpeed = -1;
            settings.MaxRotateSpeed = 1;

            // The start size is fixed at 1, so every particle begins as a point.
            settings.MinStartSize = 1;
            settings.MaxStartSize = 1;

            settings.MinEndSize = 15;
            settings.MaxEndSize = 550;
        }
        #endregion
    }
}
