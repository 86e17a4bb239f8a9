/*
 * Sets the constants of a ParticleSystem subclass for up to 1000 one-second particles that speed
 * up, spin fast and shrink from size 500 to almost nothing.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace Avalon
{
    /*
     * Extra Particle System
     */

    class EnWeaknessDeadExplosionExtraParticles : ParticleSystem
    {

        public static Texture2D pTexture;

        public EnWeaknessDeadExplosionExtraParticles(Game game, ContentManager content) : base(game, content){}

        ~EnWeaknessDeadExplosionExtraParticles()
        {
        }

        public override void InitializeSettings(ParticleSettings settings)
        {
            settings.TextureName = ".\\particles\\EnWeaknessDeadExplosion";
            //only load this if particle doesn't exist
            if (pTexture == null)
                pTexture = Game.Content.Load<Texture2D>(settings.TextureName);
            // Each instance must set partTexture, because the base Draw binds it as the effect
            // texture; the static pTexture only limits the load to once.
            partTexture = pTexture;

            settings.MaxParticles = 1000;

            settings.Duration = TimeSpan.FromSeconds(1f);

            settings.MinHorizontalVelocity = 0;
            settings.MaxHorizontalVelocity = 15;

            settings.MinVerticalVelocity = 100;
            settings.MaxVerticalVelocity = 500;
            settings.Gravity = new Vector3(0, 100, 0);

            // Draw scales the start velocity by t + (EndVelocity - 1) * t * t / 2, so with 5 a
            // particle at t = 1 has gone 3 times as far as it would at constant speed.
            settings.EndVelocity = 5;

            settings.MinRotateSpeed = -20f;
            settings.MaxRotateSpeed = 20f;

            settings.MinStartSize = 500f;
            settings.MaxStartSize = 500f;

            settings.MinEndSize = 1;
            settings.MaxEndSize = 5;
        }
    }
}
