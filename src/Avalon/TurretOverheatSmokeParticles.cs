/*
 * Sets up an internal smoke particle system: up to 1000 particles that live 0.6 seconds, drift
 * slowly and spin slowly. They start 100 to 300 in size and end anywhere from 10 to 4000. The
 * texture is loaded once into a static field shared by all instances.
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
    class TurretOverheatSmokeParticles : ParticleSystem
    {
        static public Texture2D pTexture;

        #region Functions

        public TurretOverheatSmokeParticles(Game game, ContentManager content) : base(game, content) 
        { 
        }

        ~TurretOverheatSmokeParticles()
        {

        }

        /// <summary>
        /// Sets the parameters that tell the particle system how the
        /// particles should work (e.g. speed, size, texture, etc).
        /// </summary>
        public override void InitializeSettings(ParticleSettings settings)
        {
            // Set the values of the particle settings.
            settings.TextureName = ".\\particles\\turretOverheatSmokeParticles";
            // The texture is loaded only while the static field is null, and every later instance
            // reuses it.
            if (pTexture == null) 
            {
                pTexture = Game.Content.Load<Texture2D>(settings.TextureName);
            }
            partTexture = pTexture;

            settings.MaxParticles = 1000;

            // Sets lifetime of each particle
            settings.Duration = TimeSpan.FromSeconds(0.6);

            settings.MinHorizontalVelocity = -0;
            settings.MaxHorizontalVelocity = 15;

            // No gravity is set here, so the vertical motion comes from these speeds and whatever
            // gravity the settings object already holds.
            settings.MinVerticalVelocity = 10;
            settings.MaxVerticalVelocity = 20;

            settings.EndVelocity = 0.75f;
            // Spin is limited to -1 to 1, slower than the -5 to 5 of the trail systems.
            settings.MinRotateSpeed = -1;
            settings.MaxRotateSpeed = 1;

            settings.MinStartSize = 100;
            settings.MaxStartSize = 300;

            // End sizes span 10 to 4000, so some particles shrink below their start size while
            // others grow far past it.
            settings.MinEndSize = 10;
            settings.MaxEndSize = 4000;

        }
        #endregion
    }
}
