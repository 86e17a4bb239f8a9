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
    /// Derive from ParticleSystem to draw "magic" shot trail
    /// </summary>
    public class LancelotShotTrailParticle : ParticleSystem {
        public static Texture2D pTexture;
        public LancelotShotTrailParticle(Game game, ContentManager content)
            : base(game, content) {
        }

        ~LancelotShotTrailParticle() {
            //do nothing
        }

        /// <summary>
        /// initialises the trail's behaviour
        /// </summary>
        /// <param name="settings"></param>
        public override void InitializeSettings(ParticleSettings settings) {
            settings.TextureName = ".\\particles\\lancelotShotTrailParticle";
            // The texture is static, so it loads once through Game.Content and every later
            // instance reuses it.
            if (pTexture == null) {
                pTexture = Game.Content.Load<Texture2D>(settings.TextureName);
            }
            partTexture = pTexture;
            settings.SourceBlend = Blend.SourceAlpha;
            
            // 600 slots over a 0.6 second life allow about 1000 new particles per second.
            settings.MaxParticles = 600;

            settings.Duration = TimeSpan.FromSeconds(.6);

            settings.MinHorizontalVelocity = 0;
            settings.MaxHorizontalVelocity = 15; 

            settings.MinVerticalVelocity = 50;
            settings.MaxVerticalVelocity = 80; 

            settings.MinRotateSpeed = -7;
            settings.MaxRotateSpeed = 7;

            settings.MinStartSize = 600;
            settings.MaxStartSize = 600;

            // From a fixed start of 600, each particle ends between 800 and 1200, growing by 1.33
            // to 2 times.
            settings.MinEndSize = 800;
            settings.MaxEndSize = 1200;
        }
        
        /// <summary>
        /// Draws only while both meInGame and toDraw are set; otherwise nothing is drawn and the
        /// render state is left untouched.
        /// </summary>
        public override void Draw(GameTime gameTime) {
            if (meInGame && toDraw) {
                base.Draw(gameTime);
                // Runs after base.Draw, so the state the particle pass leaves behind is reset
                // before further 3D drawing.
                Game1.resetRenderstateFor3D();
            }
        }

        /// <summary>
        /// Advances the clock, then retires and frees particles; both reset checks come after these
        /// steps so they see this frame's queues.
        /// </summary>
        public override void Update(GameTime gameTime) {
            if (gameTime == null) {
                throw new ArgumentNullException("gameTime");
            }

            currentTime += (float)gameTime.ElapsedGameTime.TotalSeconds;

            RetireActiveParticles();
            FreeRetiredParticles();

            // If we let our timer go on increasing for ever, it would eventually
            // run out of floating point precision, at which point the particles
            // would render incorrectly. To prevent this, we'll periodically 
            // restart the timer (only really safe since these particles all have 
            // finite lifespans). Obviously it would be even better to just not 
            // let the timer get so high in the first place, but I hope this code
            // provides a useful example of how to deal with unbounded timers!
            if (firstActiveParticle == firstFreeParticle) {
                currentTime = 0;
            }

            // When the retired range is empty, nothing is waiting to be freed, so drawCounter can
            // restart from zero without leaving a retired particle behind, much as currentTime
            // restarts above.
            if (firstRetiredParticle == firstActiveParticle) {
                drawCounter = 0;
            }
        }
    }
}
