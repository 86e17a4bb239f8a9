/*
 * Loads a level model by content name and draws each of its meshes with default lighting, placing
 * each mesh by its bone's absolute transform times the given world matrix and viewing it through
 * the shared camera in Game1.cam. LoadContent must run before Draw, because Draw reads the loaded
 * model's bones.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Avalon
{
    public class Level : GameObjectBase
    {
        // playfield bounds on the ground plane: X in .X, Z in .Y
        public static Vector2 min = new Vector2(-9000.0f, -5000.0f);
        public static Vector2 max = new Vector2(9000.0f, 5000.0f);

        public string meshName;

        public Level(Game game, string mName)
            : base(game)
        {
            meshName = mName;
        }

        public void LoadContent()
        {
            mesh = Game.Content.Load<Model>(meshName);
        }

        public override void Draw(GameTime gameTime, Matrix camWorld)
        {
            // Absolute transforms fold in each bone's parents, so a mesh on a nested bone lands
            // where the model places it.
            Matrix[] transforms = new Matrix[mesh.Bones.Count];
            mesh.CopyAbsoluteBoneTransformsTo(transforms);

            foreach (ModelMesh m in mesh.Meshes)
            {
                foreach (BasicEffect p in m.Effects)
                {
                    p.EnableDefaultLighting();
                    p.World = transforms[m.ParentBone.Index] * camWorld;
                    p.View = Game1.cam.view;
                    p.Projection = Game1.cam.proj;
                }
                m.Draw();
            }
        }
    }
}
