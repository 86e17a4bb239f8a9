/*
 * Configures a short burst effect for the attack special activation, with one texture shared by
 * all instances through a static field. The first InitializeSettings call loads the texture from
 * TextureName, later calls reuse it, and each instance assigns it to partTexture.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.Audio;

namespace Avalon {
    /// <summary>
    /// Derive from ParticleSystem to draw the attack special activation effect
    /// </summary>
    class LancelotAttackSpecActivateParticle : ParticleSystem {
        public static Texture2D pTexture;
        public LancelotAttackSpecActivateParticle(Game game, ContentManager content)
            : base(game, content) {
        }

        ~LancelotAttackSpecActivateParticle() {
            //do nothing
        }

        /// <summary>
        /// initialises the effect's behaviour
        /// </summary>
        /// <param name="settings"></param>
        public override void InitializeSettings(ParticleSettings settings) {
            settings.TextureName = ".\\particles\\lancelotAttackSpecActivateParticle";

            if (pTexture == null) {
                pTexture = Game.Content.Load<Texture2D>(settings.TextureName);
            }
            partTexture = pTexture;

            // Caps the effect at two live particles at any moment.
            settings.MaxParticles = 2;

            settings.Duration = TimeSpan.FromSeconds(.5);

            settings.MinHorizontalVelocity = 0;
            settings.MaxHorizontalVelocity = 15;

            settings.MinVerticalVelocity = 50;
            settings.MaxVerticalVelocity = 100;

            // Gravity of 100 along +Y acts on top of a random vertical speed between 50 and 100.
            settings.Gravity = new Vector3(0,100, 0);

            settings.EndVelocity = 1;

            settings.MinRotateSpeed = -1;
            settings.MaxRotateSpeed = 1;

            // Every particle starts at size 100 and ends at 8000, an eightyfold growth within its
            // half-second life.
            settings.MinStartSize = 100;
            settings.MaxStartSize = 100;

            settings.MinEndSize = 8000;
            settings.MaxEndSize = 8000;
        }

    }
}
