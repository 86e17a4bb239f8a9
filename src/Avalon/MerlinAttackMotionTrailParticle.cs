/*
 * Configures the particle system for the trail of Merlin's attack mode: at most 35 very large
 * particles with a duration of 0.6 seconds, slow upward velocity and random spin.
 * InitializeSettings loads the texture through the game's content manager only the first time and
 * keeps it in a static field, so every instance of this system shares one texture.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Media;

namespace Avalon
{
    public class MerlinAttackMotionTrailParticle : ParticleSystem
    {
        public static Texture2D pTexture;

        public MerlinAttackMotionTrailParticle(Game game, ContentManager content)
            : base(game, content) { }

        ~MerlinAttackMotionTrailParticle() { }
        
        /// <summary>
        /// Set up the constants that will control the particle system.
        /// </summary>
        public override void InitializeSettings(ParticleSettings settings)
        {
            settings.TextureName = ".\\particles\\merlinAttackModeTrailParticle";
            // Null only before the first instance initializes, so later instances reuse the loaded
            // texture instead of loading it again.
            if (pTexture == null)
                pTexture = Game.Content.Load<Texture2D>(settings.TextureName);

            partTexture = pTexture;

            settings.SourceBlend = Blend.SourceAlpha;

            settings.MaxParticles = 35;

            settings.Duration = TimeSpan.FromSeconds(.6f);

            settings.MinHorizontalVelocity = 0;
            settings.MaxHorizontalVelocity = 15;

            settings.MinVerticalVelocity = 50;
            settings.MaxVerticalVelocity = 80;

            settings.MinRotateSpeed = -20;
            settings.MaxRotateSpeed = 20;

            // All four size bounds are 10000, which leaves no range for size to vary in.
            settings.MinStartSize = 10000;
            settings.MaxStartSize = 10000;

            settings.MinEndSize = 10000;
            settings.MaxEndSize = 10000;
        }
    }
}
