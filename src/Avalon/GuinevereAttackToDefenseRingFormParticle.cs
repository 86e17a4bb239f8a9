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
    /// Derive from ParticleSystem to draw the defense mode ring
    /// </summary>
    class GuinevereAttackToDefenseRingFormParticle : ParticleSystem {
        public static Texture2D pTexture;
        public GuinevereAttackToDefenseRingFormParticle(Game game, ContentManager content)
            : base(game, content) {
        }

        ~GuinevereAttackToDefenseRingFormParticle() {
            //do nothing
        }

        /// <summary>
        /// initialises the ring's behaviour
        /// </summary>
        /// <param name="settings"></param>
        public override void InitializeSettings(ParticleSettings settings) {
            settings.TextureName = ".\\particles\\guinevereDefenseModeRing";

            // The texture is static, so it is loaded once and shared by every ring.
            if (pTexture == null) {
                pTexture = Game.Content.Load<Texture2D>(settings.TextureName);
            }
            partTexture = pTexture;

            // Up to 1000 live particles, each lasting half a second.
            settings.MaxParticles = 1000;

            settings.Duration = TimeSpan.FromSeconds(.5);

            settings.MinHorizontalVelocity = 0;
            settings.MaxHorizontalVelocity = 15;

            settings.MinVerticalVelocity = 50;
            settings.MaxVerticalVelocity = 100;

            settings.Gravity = new Vector3(0, 100, 0);

            settings.EndVelocity = 1;

            settings.MinRotateSpeed = -1;
            settings.MaxRotateSpeed = 1;

            // Every particle starts at size 1 and grows to between 15 and 550, so the ring expands
            // from a point.
            settings.MinStartSize = 1;
            settings.MaxStartSize = 1;

            settings.MinEndSize = 15;
            settings.MaxEndSize = 550;
        }

    }
}
