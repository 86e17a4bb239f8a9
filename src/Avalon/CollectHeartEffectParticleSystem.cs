/*
 * Configures a particle system for the heart-collection effect: InitializeSettings fills the
 * passed settings with texture, capacity, a one-second lifetime and ranges for velocity, rotation
 * and size, and keeps the texture in a static field that every instance shares.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Avalon
{
    public class CollectHeartEffectParticleSystem : ParticleSystem
    {
        public static Texture2D pTexture;

        public CollectHeartEffectParticleSystem(Game game, ContentManager content)
            : base(game, content)
        {
        }

        ~CollectHeartEffectParticleSystem(){
        }
		
        public override void InitializeSettings(ParticleSettings settings)
        {
            settings.TextureName = @".\particles\pcCollectHeartParticle";

            // Only the first instance to reach this loads the texture; later instances reuse the
            // static copy.
            if (pTexture == null)
            {
                pTexture = Game.Content.Load<Texture2D>(settings.TextureName);
            }
            partTexture = pTexture;

            settings.MaxParticles = 100;

            settings.Duration = TimeSpan.FromSeconds(1);

            settings.MinHorizontalVelocity = 0;
            settings.MaxHorizontalVelocity = 15;

            settings.MinVerticalVelocity = 50;
            settings.MaxVerticalVelocity = 100;

            settings.Gravity = new Vector3(0, 100, 0);

            settings.EndVelocity = 1f;

            settings.MinRotateSpeed = -50;
            settings.MaxRotateSpeed = 50;

            // Start size is 1000 in both bounds while end size spans 1 to 5, so particles end far
            // smaller than they start.
            settings.MinStartSize = 1000;
            settings.MaxStartSize = 1000;

            settings.MinEndSize = 1;
            settings.MaxEndSize = 5;
        }
    }
}
