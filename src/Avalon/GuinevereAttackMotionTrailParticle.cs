/*
 * Sets up the particle system for a motion trail: InitializeSettings loads a shared static texture
 * once, chooses source-alpha blending, and sets capacity, lifetime and ranges for speed, rotation
 * and size.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Avalon
{
    public class GuinevereAttackMotionTrailParticle : ParticleSystem
    {
        //Initiailize Texture
        public static Texture2D pTexture;

        public GuinevereAttackMotionTrailParticle(Game game, ContentManager content)
            : base(game, content)
        {
        }

        ~GuinevereAttackMotionTrailParticle()
        {
        }

        public override void InitializeSettings(ParticleSettings settings)
        {
            settings.TextureName = @".\particles\guinevereAttackModeTrailParticle";

            if (pTexture == null)
            {
                pTexture = Game.Content.Load<Texture2D>(settings.TextureName);
            }
            partTexture = pTexture;

            // Only the source blend factor is set here; the destination factor keeps whatever
            // value the settings already carry.
            settings.SourceBlend = Blend.SourceAlpha;


            settings.MaxParticles = 400;

            settings.Duration = TimeSpan.FromSeconds(.5);

            // Gravity and EndVelocity are not assigned, so they keep the values the settings
            // object already holds.
            settings.MinHorizontalVelocity = 0;
            settings.MaxHorizontalVelocity = 15;

            settings.MinVerticalVelocity = 50;
            settings.MaxVerticalVelocity = 80;

            settings.MinRotateSpeed = -5;
            settings.MaxRotateSpeed = 5;

            // Start size 100 to 250 against end size 100 to 3000 lets most particles grow a great
            // deal, though one starting at 250 and ending at 100 shrinks.
            settings.MinStartSize = 100;
            settings.MaxStartSize = 250;

            settings.MinEndSize = 100;
            settings.MaxEndSize = 3000;
        }
    }
}
