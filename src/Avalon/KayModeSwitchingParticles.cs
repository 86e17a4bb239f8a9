/*
 * InitializeSettings fills the settings with a particle texture, loaded once into a static field
 * shared across instances, plus a limit of 15 particles, a half-second lifetime and ranges for
 * velocity, rotation and size.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Avalon;

namespace Avalon
{
    /// <summary>
    /// When Saber changes her form between regular, attack, and defense
    /// for Kay, there will be some particle flying around.
    /// </summary>
    class KayModeSwitchingParticles : ParticleSystem
    {
        public static Texture2D pTexture;

        public KayModeSwitchingParticles(Game game, ContentManager content)
            : base(game, content)
        {
        }

        ~KayModeSwitchingParticles()
        {
        }

        public override void InitializeSettings(ParticleSettings settings)
        {
            // The texture path is fixed, so every instance of this system shows the same image.
            settings.TextureName = @".\particles\kayDefenseToAttackParticles";

            // Loading happens only while the static field is null, so the first instance pays for
            // the load and later ones reuse it.
            if (pTexture == null)
            {
                pTexture = Game.Content.Load<Texture2D>(settings.TextureName);
            }
            partTexture = pTexture;

            settings.MaxParticles = 15;

            settings.Duration = TimeSpan.FromSeconds(.5);

            settings.MinHorizontalVelocity = 0;
            settings.MaxHorizontalVelocity = 15;

            settings.MinVerticalVelocity = 50;
            settings.MaxVerticalVelocity = 100;

            settings.Gravity = new Vector3(0, 100, 0);

            settings.EndVelocity = 1f;

            settings.MinRotateSpeed = -10;
            settings.MaxRotateSpeed = 10;

            // Each min equals its max, so every particle starts at 100 and ends at 1000, ten times
            // larger.
            settings.MinStartSize = 100;
            settings.MaxStartSize = 100;

            settings.MinEndSize = 1000;
            settings.MaxEndSize = 1000;
        }
    }
}
