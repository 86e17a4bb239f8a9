using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;


namespace Avalon
{
    //A custom-made class that uses particle systems to show the position of Arthur, the knight, and the Boss when any of the three is not getting hit by any enemy-held weapons
    public class ArthurPositionShowingParticlesSystem : ParticleSystem
    {
        /// <summary>
        /// Shared by every instance, so the texture is loaded from content once and reused for the
        /// life of the process.
        /// </summary>
        public static Texture2D pTexture;
        
        public ArthurPositionShowingParticlesSystem(Game game, ContentManager content) : base(game, content){}

        ~ArthurPositionShowingParticlesSystem()
        {
        }

        public override void InitializeSettings(ParticleSettings settings)
        {
            settings.TextureName = ".\\particles\\arthurPositionShowingParticles";
            
            
            //only load this if particle doesn't exist
            if (pTexture == null)
                pTexture = Game.Content.Load<Texture2D>(settings.TextureName);
            // Set on every call, even when an earlier instance already loaded the shared texture.
            partTexture = pTexture;

            // With 0.6 second lifetimes, 600 slots sustain about 1000 new particles per second.
            settings.MaxParticles = 600;

            settings.Duration = TimeSpan.FromSeconds(.6f);

            settings.MinHorizontalVelocity = 0;
            settings.MaxHorizontalVelocity = 15;

            settings.MinVerticalVelocity = 10;
            settings.MaxVerticalVelocity = 20;
            settings.Gravity = new Vector3(0, 40, 0);

            settings.EndVelocity = .75f;

            settings.MinRotateSpeed = -5f;
            settings.MaxRotateSpeed = 5f;

            // Particles always grow, from 100 to 300 at the start to 300 to 3000 at the end.
            settings.MinStartSize = 100f;
            settings.MaxStartSize = 300f;

            settings.MinEndSize = 300;
            settings.MaxEndSize = 3000;

        }
    }
}
