/*
 * Sets up a trail particle system. Its texture is loaded once into a static field shared by all
 * instances. It then sets alpha-based source blending, a 400-particle cap, a half-second lifetime,
 * and ranges for velocity, rotation and size.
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
    public class KayAttackMotionTrailParticle : ParticleSystem
    {
        public static Texture2D pTexture;

        #region Functions

        public KayAttackMotionTrailParticle(Game game, ContentManager content) : base(game, content) 
        { 
        }

        ~KayAttackMotionTrailParticle()
        {

        }
        public override void InitializeSettings(ParticleSettings settings)
        {
            settings.TextureName = ".\\particles\\kayAttackModeTrailParticle";

            // The texture is loaded only while the static field is null, so later instances reuse
            // it.
            if (pTexture == null) 
            {
                pTexture = Game.Content.Load<Texture2D>(settings.TextureName);
            }
            partTexture = pTexture;


            settings.SourceBlend = Blend.SourceAlpha;
            settings.MaxParticles = 400;

            // Sets lifetime of each particle
            settings.Duration = TimeSpan.FromSeconds(0.5);

            settings.MinHorizontalVelocity = -0;
            settings.MaxHorizontalVelocity = 15;

            // No gravity or end velocity is set here, so both keep whatever the settings object
            // already holds.
            settings.MinVerticalVelocity = 50;
            settings.MaxVerticalVelocity = 80;

            settings.MinRotateSpeed = -5;
            settings.MaxRotateSpeed = 5;

            settings.MinStartSize = 100;
            settings.MaxStartSize = 250;

            // The minimum end size equals the minimum start size. Some particles can therefore
            // stay at 100 while others grow to 3000.
            settings.MinEndSize = 100;
            settings.MaxEndSize = 3000;
        }
        #endregion
    }
}
