/*
 * Small glowing sprites with the kayReflectBulletEffectParticles texture. Up to 2400 can be alive
 * at once, and they live about half a second, varied by a duration randomness of 1. They rise with
 * an upward speed of up to 100 plus upward gravity of 150, and grow from 50–80 to 90–110.
 * SourceAlpha with One blending adds their colour onto what is already drawn, so overlapping
 * particles brighten. The texture loads once into a static field shared by all instances.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using System;
namespace Avalon
{
    internal class KayReflectBulletEffectParticles : ParticleSystem
    {
        public static Texture2D pTexture;
        public KayReflectBulletEffectParticles(Game game, ContentManager content)
			: base(game, content)
        {
        }
        ~KayReflectBulletEffectParticles()
        {
        }
        public override void InitializeSettings(ParticleSettings settings)
        {
			settings.TextureName = ".\\particles\\kayReflectBulletEffectParticles";
			if (KayReflectBulletEffectParticles.pTexture == null)
			{
				KayReflectBulletEffectParticles.pTexture = Game.Content.Load<Texture2D>(settings.TextureName);
			}
			this.partTexture = KayReflectBulletEffectParticles.pTexture;
			// A high limit of 2400 live particles lets many half-second bursts overlap without
			// running out of slots.
			settings.MaxParticles = 2400;
			settings.Duration = TimeSpan.FromSeconds(0.5);
			settings.DurationRandomness = 1f;
			settings.MinHorizontalVelocity = 0f;
			settings.MaxHorizontalVelocity = 0f;
			settings.MinVerticalVelocity = 0f;
			settings.MaxVerticalVelocity = 100f;
			settings.Gravity = new Vector3(0f, 150f, 0f);
			settings.MinStartSize = 50f;
			settings.MaxStartSize = 80f;
			settings.MinEndSize = 90f;
			settings.MaxEndSize = 110f;
			// Additive blending: each particle's alpha-weighted colour is added to the colour
			// already drawn, so overlapping particles get brighter instead of hiding each other.
			settings.SourceBlend = Blend.SourceAlpha;
			settings.DestinationBlend = Blend.One;
        }
    }
}
