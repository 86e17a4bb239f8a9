/*
 * Each Flame is one reusable flame object: a world transform built from scale, a turn about the Y
 * axis and a position, a flag that controls whether it is drawn, and its own particle system.
 * FlameWave and FlameWhip take Flame objects from shared pools in Game1, call initialise, set
 * position and angle, then call updateMatrix. Draw then uses the cached matrix with the camera
 * from Game1.cam, so any change to position, orientAngle or scale shows up only after updateMatrix
 * runs again.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Media;

namespace Avalon
{
    public class Flame
    {
        /// <summary>
        /// Created only by the parameterless constructor. Owners call AddParticle on it and set its
        /// toDraw flag to show or hide the particles.
        /// </summary>
        public ParticleSystem flameWaveParticles;

        public float orientAngle;
        public Vector3 position;
        public Matrix scale;
        /// <summary>
        /// Cached scale, rotation and translation product read by Draw. It goes stale until
        /// updateMatrix is called again.
        /// </summary>
        public Matrix scAndTrans;
        /// <summary>
        /// Draw renders nothing while this is false. It starts false and initialise sets it to
        /// true.
        /// </summary>
        public bool meInGame;

        /// <summary>
        /// Builds a FlameWaveParticles system from Game1.pc.Game, initialises it and adds it to the
        /// game's components so the game updates it each frame. Game1.pc must already exist when
        /// this runs.
        /// </summary>
        public Flame()
        {
            orientAngle = 0.0f;
            position = Vector3.Zero;
            scAndTrans = Matrix.Identity;
            scale = Matrix.CreateScale(60.0f);
            flameWaveParticles = new FlameWaveParticles(Game1.pc.Game, Game1.pc.Game.Content);
            flameWaveParticles.Initialize();
            Game1.pc.Game.Components.Add(flameWaveParticles);
        }
        /// <summary>
        /// Sets only the transform fields and leaves scAndTrans as identity until updateMatrix
        /// runs.
        /// </summary>
        public Flame(float angle, Vector3 pos)
        {
            orientAngle = angle;
            position = pos;
            scAndTrans = Matrix.Identity;
            scale = Matrix.CreateScale(60.0f);
        }

        ~Flame() { }

        /// <summary>
        /// Pooled flames pass through here each time they are reused. It resets the transform to
        /// the origin at scale 60 and makes both the mesh and its particles visible again.
        /// </summary>
        public void initialise()
        {
            orientAngle = 0.0f;
            position = Vector3.Zero;
            scAndTrans = Matrix.Identity;
            scale = Matrix.CreateScale(60.0f);
            flameWaveParticles.toDraw = true;
            meInGame = true;
        }

        public void updateMatrix()
        {
            // XNA uses row vectors, so the leftmost matrix applies first: scale, then the turn
            // about Y, then the move. With orientAngle 0 and position (100,0,0), the model point
            // (1,0,0) ends at (160,0,0).
            scAndTrans = scale * Matrix.CreateRotationY(orientAngle) * Matrix.CreateTranslation(position);
        }

        public void Draw(Model mesh, GameTime gameTime, Matrix rot)//draw
        {
            if (meInGame)
            {
                // Each mesh part is placed by its bone's absolute transform, so bone-local
                // geometry gets the model's own hierarchy before the flame's transform.
                Matrix[] bT = new Matrix[mesh.Bones.Count];
                mesh.CopyAbsoluteBoneTransformsTo(bT);
                flameWaveParticles.SetCamera(Game1.cam.view, Game1.cam.proj);
                
                foreach (ModelMesh m in mesh.Meshes)
                {
                    foreach (Effect effect in m.Effects)
                    {
                        // The cast throws if the model's content uses any effect other than
                        // BasicEffect.
                        BasicEffect be = (BasicEffect)effect;

                        be.EnableDefaultLighting();
                        be.PreferPerPixelLighting = true;
                        // The order applies the bone transform first, then the flame's own
                        // transform, then the caller's extra rotation.
                        be.World = bT[m.ParentBone.Index] * scAndTrans * rot;
                        be.View = Game1.cam.view;

                        be.Projection = Game1.cam.proj;
                    }
                    m.Draw();
                }
            }
        }
    }
}
