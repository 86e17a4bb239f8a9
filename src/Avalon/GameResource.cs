/*
 * Base for collectable 3D objects in the level. It holds timers read from
 * Game1.currGameConstantsSetting, a mesh name, a grid cell and two flags, and it draws and updates
 * only while meInGame is true. A resource is built, given its model by LoadContent and placed by
 * setting position and calling updateMatrix. triggerCollision removes it by clearing both flags
 * and taking it out of GameResourceManager.gameResourceList.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;

namespace Avalon
{
    public class GameResource : GameObjectBase
    {
        public float timeToActiveInitial;        
        public float timeToExistInitial;        

        public float timeToActive;
        public float timeToExist;
        
        public String meshName;
        public String name;
        public bool isActive;
        public bool meInGame;

        public int gridRow;
        public int gridCol;

        public GameResource( Microsoft.Xna.Framework.Game game ) : base(game)
        {
            // The initial timers are assigned before initialise, so an override of initialise,
            // which runs from here, already sees the configured values.
            this.timeToActiveInitial = Game1.currGameConstantsSetting.TimeToActiveInitial;
            this.timeToExistInitial = Game1.currGameConstantsSetting.TimeToExistInitial;
            initialise();
        }

        public GameResource( Microsoft.Xna.Framework.Game game, String mName, String n )
            : base( game )
        {
            this.timeToActiveInitial = Game1.currGameConstantsSetting.TimeToActiveInitial;
            this.timeToExistInitial = Game1.currGameConstantsSetting.TimeToExistInitial;            
            // initialise blanks meshName and name, so the arguments are stored only after it
            // returns. The grid row and column start at -1 here, while the one-argument
            // constructor leaves them at zero.
            initialise();
            meshName = mName;
            name = n;
            this.gridCol = -1;
            this.gridRow = -1;
        }
        ~GameResource()
        {
            //do nothing
        }

        public override void initialise()
        {
            meshName = "";
            name = "";
            isActive = true;
            // The thousandfold uniform scale is the first factor of the world matrix that
            // updateMatrix builds.
            scale = Matrix.CreateScale(1000f, 1000f, 1000f);
            updateMatrix();
            base.Initialize();
        }

        /// <summary>
        /// Loads the resource model used.
        /// </summary>
        public void LoadContent()
        {
            mesh = Game.Content.Load<Model>(meshName);
        }

        /// <summary>
        /// Updates transform matrix of the resource.
        /// </summary>
        public void updateMatrix()
        {
            // XNA matrices compose left to right, so the model is scaled, then turned about Y by
            // orientAngle, then moved to position. updateMatrix must be called again after either
            // of these changes, or the old placement is drawn.
            scAndTrans = scale * Matrix.CreateRotationY(orientAngle) * Matrix.CreateTranslation(position);
        }

        /// <summary>
        /// Draws the 3D model. 
        /// </summary>
        /// <param name="gameTime"></param>
        /// <param name="camWorld">camera world transformation matrix</param>
        public override void Draw(GameTime gameTime, Matrix camWorld)
        {
            if (this.meInGame)
            {
                // Each mesh part's world is its absolute bone transform followed by scAndTrans, so
                // parts keep their offsets within the model. LoadContent must have set mesh before
                // an in-game draw.
                Matrix[] transforms = new Matrix[mesh.Bones.Count];
                mesh.CopyAbsoluteBoneTransformsTo(transforms);

                foreach (ModelMesh m in mesh.Meshes)
                {
                    foreach (BasicEffect p in m.Effects)
                    {
                        p.EnableDefaultLighting();
                        p.PreferPerPixelLighting = true;

                        p.World = transforms[m.ParentBone.Index] * scAndTrans;
                        p.View = Game1.cam.view;
                        p.Projection = Game1.cam.proj;
                    }
                    m.Draw();
                }
            }
        }

        public override void Update(GameTime gameTime)
        {
            if (this.meInGame)
            {
                base.Update(gameTime);
            }
        }

        /// <summary>
        /// action to take when collided
        /// </summary>
        public virtual void triggerCollision()
        {
            // Clearing meInGame stops further Draw and Update work even while something still
            // holds a reference to the object.
            isActive = false;
            meInGame = false;
            GameResourceManager.gameResourceList.Remove(this);
        }

    }
}
