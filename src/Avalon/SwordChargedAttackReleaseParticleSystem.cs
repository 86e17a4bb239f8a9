/*
 * Configures a short particle burst of up to 10 particles that live half a second. Every instance
 * shares one texture loaded through Game.Content.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Avalon
{
	public class SwordChargedAttackReleaseParticleSystem : ParticleSystem
	{
		/// <summary>
		/// Shared by all instances, so the texture is loaded once and later instances reuse it.
		/// </summary>
		public static Texture2D pTexture;

		static SwordChargedAttackReleaseParticleSystem()
		{
		}

		public SwordChargedAttackReleaseParticleSystem(Game game, ContentManager content)
			: base(game, content)
		{

		}

		~SwordChargedAttackReleaseParticleSystem()
		{
			
		}

		public override void InitializeSettings(ParticleSettings settings)
		{
			settings.TextureName = @".\particles\pcSwordChargeAttackParticle";

            if (pTexture == null)
            {
                pTexture = Game.Content.Load<Texture2D>(settings.TextureName);
            }

            partTexture = pTexture;

			settings.MaxParticles = 10;

			settings.Duration = TimeSpan.FromSeconds(0.5);

			settings.MinHorizontalVelocity = 0f;
			settings.MaxHorizontalVelocity = 15f;

			settings.MinVerticalVelocity = 50;
            settings.MaxVerticalVelocity = 100f;

			// Gravity points along positive Y, so particles are pushed up rather than pulled down.
			settings.Gravity = new Vector3(0.0f, 100.0f, 0.0f);

			settings.EndVelocity = 1;

			settings.MinRotateSpeed = -1f;
			settings.MaxRotateSpeed = 1f;

			// Sizes are fixed rather than ranged: each particle grows from 500 to 4000 over its
			// life, while velocities vary between their min and max.
			settings.MinStartSize = 500;
			settings.MaxStartSize = 500;

			settings.MinEndSize = 4000;
			settings.MaxEndSize = 4000;
		}
	}
}
