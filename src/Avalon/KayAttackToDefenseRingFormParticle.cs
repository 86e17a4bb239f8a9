/*
 * Sets the constants of a ParticleSystem subclass whose particles appear at size 1 and grow to
 * between 15 and 550 within half a second.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace Avalon
{
    /*
     * Kay Attack To Defence Ring Form
     */

    class KayAttackToDefenseRingFormParticle : ParticleSystem
    {

        public static Texture2D pTexture;

        public KayAttackToDefenseRingFormParticle(Game game, ContentManager content) : base(game, content){}

        ~KayAttackToDefenseRingFormParticle()
        {
        }

        public override void InitializeSettings(ParticleSettings settings)
        {
            settings.TextureName = ".\\particles\\kayDefenseModeRing";
            //only load this if particle doesn't exist
            if (pTexture == null)
                pTexture = Game.Content.Load<Texture2D>(settings.TextureName);
            partTexture = pTexture;

            settings.MaxParticles = 1000;

            // RetireActiveParticles drops a particle once currentTime minus its start Time reaches
            // 0.5.
            settings.Duration = TimeSpan.FromSeconds(.5f);

            settings.MinHorizontalVelocity = 0;
            settings.MaxHorizontalVelocity = 15;

            settings.MinVerticalVelocity = 50;
            settings.MaxVerticalVelocity = 100;
            settings.Gravity = new Vector3(0, 100, 0);

            // An EndVelocity of 1 cancels the slowdown term in Draw, so each particle keeps its
            // start velocity.
            settings.EndVelocity = 1;

            settings.MinRotateSpeed = -1f;
            settings.MaxRotateSpeed = 1f;

            settings.MinStartSize = 1f;
            settings.MaxStartSize = 1f;

            // The end size comes from the particle's random r.Y; with r.Y = 0.5 it is 282.5, drawn
            // as a half-width of 141.25.
            settings.MinEndSize = 15;
            settings.MaxEndSize = 550;
        }
    }
}
