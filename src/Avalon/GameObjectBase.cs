/*
 * Shared base for 3D game objects. It holds position, facing angle, scale, mesh and the combined
 * world matrix scAndTrans, which subclasses rebuild in their own updateMatrix, plus empty
 * initialise and Draw methods for them to override.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Avalon
{
    public class GameObjectBase : GameComponent
    {
        public Vector3 position;
        public float orientAngle;
        public Matrix scale;
        public Matrix scAndTrans;
        public Model mesh;
        public bool isAnimatedMesh;
        public SkinnedModel.AnimationPlayer animationPlayer;

        // the subclasses call initialise() themselves
        public GameObjectBase(Game game)
            : base(game)
        {
        }

        public virtual void initialise()
        {
        }

        public virtual void Draw(GameTime gameTime, Matrix camWorld)
        {
        }
    }
}
