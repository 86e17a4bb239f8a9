/*
 * Configures a one-second particle effect for the split, with one texture shared by all instances
 * through a static field. InitializeSettings sets TextureName first, because the same string is
 * the content path used for the load. The first instance to run it loads the texture, later
 * instances reuse it, and each copies it into its own partTexture.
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
    /// Derive from ParticleSystem to draw the split effect
    /// </summary>
    class AnxietySplitParticles : ParticleSystem {
        public static Texture2D pTexture;
        public AnxietySplitParticles(Game game, ContentManager content)
            : base(game, content) {
        }

        ~AnxietySplitParticles() {
            //do nothing
        }

        /// <summary>
        /// initialises the effect's behaviour
        /// </summary>
        /// <param name="settings"></param>
        public override void InitializeSettings(ParticleSettings settings) {
            settings.TextureName = ".\\particles\\anxietySplitParticles";

            if (pTexture == null) {
                pTexture = Game.Content.Load<Texture2D>(settings.TextureName);
            }
            partTexture = pTexture;

            // At most 100 particles can be live in this system at the same time.
            settings.MaxParticles = 100;

            settings.Duration = TimeSpan.FromSeconds(1);

            settings.MinHorizontalVelocity = 0;
            settings.MaxHorizontalVelocity = 15;

            settings.MinVerticalVelocity = 50;
            settings.MaxVerticalVelocity = 100;

            settings.Gravity = new Vector3(0, 100, 0);

            settings.MinRotateSpeed = -10;
            settings.MaxRotateSpeed = 10;

            // Equal minimum and maximum start sizes make every particle begin at 300, while the
            // end size ranges from 100 to 1000, so a particle may shrink or grow over its one
            // second.
            settings.MinStartSize = 300;
            settings.MaxStartSize = 300;

            settings.MinEndSize = 100;
            settings.MaxEndSize = 1000;
        }

    }
}
