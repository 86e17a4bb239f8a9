/*
 * Sets up a single-particle system that shows Merlin's defense ring texture for half a second as
 * the ring breaks, with the ring rising under upward gravity and turning slowly. The texture is
 * loaded only while the static field is still null and is then shared by every instance.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Avalon
{
    /// <summary>
    /// Merlin's defense mode ring breaking when he switches to attack mode.
    /// </summary>
    class MerlinDefenseToAttackRingBreakParticle : ParticleSystem
    {
        public static Texture2D pTexture;

        public MerlinDefenseToAttackRingBreakParticle(Game game, ContentManager content)
            : base(game, content) { }

        public override void InitializeSettings(ParticleSettings settings)
        {
            settings.TextureName = ".\\particles\\merlinDefenseModeRing";
            if (pTexture == null)
                pTexture = Game.Content.Load<Texture2D>(settings.TextureName);
            partTexture = pTexture;

            // There is one slot, so the effect is a single ring image and not a burst.
            settings.MaxParticles = 1;

            settings.Duration = TimeSpan.FromSeconds(.5);

            settings.MinHorizontalVelocity = 0;
            settings.MaxHorizontalVelocity = 15;

            settings.MinVerticalVelocity = 50;
            settings.MaxVerticalVelocity = 100;

            settings.Gravity = new Vector3(0, 100, 0);

            settings.EndVelocity = 1;

            settings.MinRotateSpeed = -1;
            settings.MaxRotateSpeed = 1;

            // Start and end bounds are all 150, so there is no size range for the ring.
            settings.MinStartSize = 150;
            settings.MaxStartSize = 150;

            settings.MinEndSize = 150;
            settings.MaxEndSize = 150;
        }
    }
}
