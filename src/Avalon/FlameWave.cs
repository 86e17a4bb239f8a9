/*
 * A fan of flames spreads out from a point in front of the player. Each Update moves every flame
 * outward and emits particles ahead of it until a countdown runs out. releaseWave takes Flame
 * objects round-robin from Game1.preFlamesWavesList, placing the centre flame along the
 * player-to-knight direction and the rest at 10° steps to either side. flameList and dir are
 * parallel lists: entry i of dir is the unit travel direction of flame i. Both are filled together
 * in releaseWave and cleared together when the countdown ends. chargeWave grows scale and tops up
 * the countdown, and releaseWave resets both.
 */
using System;
using System.Linq;
using System.Collections.Generic;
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
    /*
     * cone of flames
     */
    public class FlameWave : GameComponent
    {
        public Model flameMesh;
        public Model flameBulb;
        public string flameJointMeshName;
        /// <summary>
        /// Holds pooled Flame objects owned by Game1.preFlamesWavesList. Clearing this list only
        /// drops the references and leaves the objects in the pool.
        /// </summary>
        public List<Flame> flameList;
        public Vector3 position;
        public float displacement;
        /// <summary>
        /// The constructor overwrites this with 1.0f, and releaseWave sets it back to
        /// FlameBulbScale.
        /// </summary>
        public float scale = Game1.currGameConstantsSetting.FlameBulbScale;
        /// <summary>
        /// Counts down by one per Update, not per millisecond. The wave moves and draws only while
        /// it is above zero.
        /// </summary>
        public float timeToFade;
        public int numFlames = Game1.currGameConstantsSetting.FlameNumParticles;
        public float _spacingBtwFlame = Game1.currGameConstantsSetting.FlameWaveSpacing;
        public List<Vector3> dir; 
        public bool release;
        public bool playTick = true;

        Flame currFWJ;

        /// <summary>
        /// The start position keeps the full 3D distance to knightPos but only its horizontal
        /// direction, because Y is zeroed after the length is taken.
        /// </summary>
        public FlameWave(Game game, string meshName, Vector3 knightPos)
            : base(game)
        {
            flameMesh = null;
            flameJointMeshName = meshName;
            flameList = new List<Flame>();
            dir = new List<Vector3>();

            position = Vector3.Zero;

            Vector3 dirw = knightPos - Game1.pc.position;
            displacement = dirw.Length();
            dirw.Y = 0;
            dirw.Normalize();
            position = Game1.pc.position + dirw * displacement;

            scale = 1.0f;
            
        }

        public void LoadContent()
        {
            // Both fields load the same asset. Draw renders flameMesh, and flameBulb only supplies
            // a bone count.
            flameBulb = Game.Content.Load<Model>(flameJointMeshName);
            flameMesh = Game.Content.Load<Model>(flameJointMeshName);
        }

        public override void Initialize()
        {
            base.Initialize();
        }


        public override void Update(GameTime gameTime)
        {
                Vector3 dirw = Game1.pc.knights[(int)Game1.pc.currKnight].position - Game1.pc.position;
                displacement = dirw.Length();
                dirw.Y = 0;
                dirw.Normalize();


            // Advancing, emitting and counting down all happen once per frame, so the wave's reach
            // is _spacingBtwFlame times FlameFadeTime.
            if (timeToFade > 0)
            {
                for (int i = 0; i < flameList.Count; i++)
                {
                    // Each step moves the flame by a fixed amount along its own direction, so the
                    // flames fan apart over time.
                    flameList[i].position += this.dir[i] * _spacingBtwFlame;

                    //adding particles
                    for (int k = 0; k < 1; k++)
                    {
                        // Each particle starts 500 + spacing ahead of its flame and 100 units up,
                        // with an upward velocity of 500.
                        flameList[i].flameWaveParticles.AddParticle(flameList[i].position + this.dir[i] * (500 + _spacingBtwFlame) + Vector3.UnitY * 100, Vector3.UnitY * 500);
                    }

                    flameList[i].updateMatrix();
                }
                timeToFade--;
            }
            else
            {
                // This branch runs every frame once the countdown ends. After the first pass the
                // lists are empty, so only release is reset.
                release = false;

                for (int i = 0; i < flameList.Count(); i++)
                {
                    flameList[i].flameWaveParticles.toDraw = false;
                    flameList[i].meInGame = false;
                    // Gives one pool slot back per flame that ends. The clamp at zero keeps the
                    // counter a valid index into preFlamesWavesList.
                    Game1.preFlamesWavesCounter--;
                    if (Game1.preFlamesWavesCounter < 0)
                        Game1.preFlamesWavesCounter = 0;
                }
                flameList.Clear();
                dir.Clear();
            }
            base.Update(gameTime);
        }

        /// <summary>
        /// Each call adds 1 to scale until it reaches FlameBulbScaleMax. It also raises timeToFade
        /// to at least FlameFadeTime without lowering a larger value.
        /// </summary>
        public void chargeWave()
        {
            if (scale < Game1.currGameConstantsSetting.FlameBulbScaleMax)
                scale++;
            if (timeToFade < Game1.currGameConstantsSetting.FlameFadeTime)
                timeToFade = Game1.currGameConstantsSetting.FlameFadeTime;
        }

        public void releaseWave()
        {
            currFWJ = null;

            Vector3 dirw = Game1.pc.knights[(int)KNIGHT.FLAME].position - Game1.pc.position;
            // Scaling by 3.3 before taking the length puts the wave 3.3 times the knight's
            // distance from the player. A knight 1000 units away gives a spawn point 3300 units
            // out.
            dirw *= 3.3f;
            displacement = dirw.Length();
            dirw.Y = 0;
            dirw.Normalize();
            position = Game1.pc.position + dirw * displacement;

            // The arccosine against -Z gives only 0 to π. When the knight is on the +X side, the
            // angle is mirrored to 2π − angle so that turning -Z by it about Y points at the
            // knight. For example, dirw = (1,0,0) gives π/2, which becomes 3π/2, and that turns -Z
            // to (1,0,0).
            float angle = (float)Math.Acos(Vector3.Dot(dirw, -Vector3.UnitZ));
            if (Game1.pc.position.X < Game1.pc.knights[(int)KNIGHT.FLAME].position.X)
                angle = 2 * (float)Math.PI - angle;

            // Takes the next Flame from the pool and wraps the counter to 0 at NUM_FLAMESWAVES, so
            // the oldest pooled flames are reused first.
            currFWJ = Game1.preFlamesWavesList[Game1.preFlamesWavesCounter];
            Game1.preFlamesWavesCounter++;
            if (Game1.preFlamesWavesCounter >= Game1.NUM_FLAMESWAVES)
                Game1.preFlamesWavesCounter = 0;

            currFWJ.initialise();
            currFWJ.position = Game1.pc.position + dirw * displacement;
            currFWJ.orientAngle = angle;
            currFWJ.updateMatrix();//1
            flameList.Add(currFWJ);//2
            // The travel direction is -Z turned by the flame's own angle about Y. It therefore
            // matches the direction the mesh faces after updateMatrix.
            Quaternion quat = Quaternion.CreateFromAxisAngle(Vector3.UnitY, currFWJ.orientAngle);
            Vector3 dvel = Vector3.Transform(-Vector3.UnitZ, quat);
            dvel.Normalize();
            this.dir.Add(dvel);

            // Neighbouring flames are 10° apart. With numFlames = 5, the first loop adds +10° and
            // +20°, the second adds −10° and −20°, and together with the centre flame that makes
            // five.
            float delAngle = 10.0f * MathHelper.Pi / 180.0f;

            // Adds flames on the positive-angle side. i runs from 1 to numFlames / 2, and integer
            // division rounds down.
            for (int i = 1; i <= numFlames / 2; i++)
            {
                if (Game1.preFlamesCounter < Game1.NUM_FLAMES)
                {
                    currFWJ = Game1.preFlamesWavesList[Game1.preFlamesWavesCounter];
                    Game1.preFlamesWavesCounter++;
                    if (Game1.preFlamesWavesCounter >= Game1.NUM_FLAMESWAVES)
                        Game1.preFlamesWavesCounter = 0;

                    currFWJ.initialise();
                    currFWJ.position = Game1.pc.position + dirw * displacement;
                    currFWJ.orientAngle = angle + i * delAngle;
                    currFWJ.updateMatrix();//1
                    flameList.Add(currFWJ);//2
                    quat = Quaternion.CreateFromAxisAngle(Vector3.UnitY, currFWJ.orientAngle);
                    dvel = Vector3.Transform(-Vector3.UnitZ, quat);
                    dvel.Normalize();
                    this.dir.Add(dvel);
                }

            }

            // Adds flames on the negative-angle side. Subtracting numFlames / 2 restarts the
            // offset at one step, which mirrors the first loop.
            for (int i = numFlames / 2 + 1; i < numFlames; i++)
            {
                if (Game1.preFlamesWavesCounter < Game1.NUM_FLAMESWAVES)
                {
                    currFWJ = Game1.preFlamesWavesList[Game1.preFlamesWavesCounter];
                    Game1.preFlamesWavesCounter++;
                    if (Game1.preFlamesWavesCounter >= Game1.NUM_FLAMESWAVES)
                        Game1.preFlamesWavesCounter = 0;

                    currFWJ.initialise();
                    currFWJ.position = Game1.pc.position + dirw * displacement;
                    currFWJ.orientAngle = angle - (i - numFlames / 2) * delAngle;
                    currFWJ.updateMatrix();//1
                    flameList.Add(currFWJ);//2
                    quat = Quaternion.CreateFromAxisAngle(Vector3.UnitY, currFWJ.orientAngle);
                    dvel = Vector3.Transform(-Vector3.UnitZ, quat);
                    dvel.Normalize();
                    this.dir.Add(dvel);
                }

            }
            // Releasing ends the charge: scale drops back to its base value and the countdown
            // restarts at its full length.
            scale = Game1.currGameConstantsSetting.FlameBulbScale;
            release = true;
            timeToFade = Game1.currGameConstantsSetting.FlameFadeTime;
        }

        public void Draw(GameTime gameTime)
        {
            Matrix[] bT = new Matrix[flameBulb.Bones.Count];
            flameBulb.CopyAbsoluteBoneTransformsTo(bT);
            // Draws only while the wave is active. Flames that ended in Update are already out of
            // flameList, and Flame.Draw also checks meInGame.
            if (timeToFade > 0)
            {
                for (int i = 0; i < flameList.Count; i++)
                {

                    flameList[i].Draw(flameMesh, gameTime, Matrix.CreateRotationY(0.0f));
                }
            }
        }
    }

   /*
    * for the sword
    */
    public class FlameSword : GameComponent
    {
        /// <summary>
        /// A flame mesh kept a fixed 1000 units from the player, in the horizontal direction of the
        /// flame knight. It follows the player only while that knight is the current one.
        /// </summary>
        public Model flameMesh;
        public string flameJointMeshName;
        public Vector3 position;
        public float displacement;
        public float scale = 100.0f;
        /// <summary>
        /// Starts at 0, the float default, until shoot sets it to 1. Draw passes it straight to the
        /// effect's Alpha.
        /// </summary>
        public float alpha;
        /// <summary>
        /// Counts down once per Update while the flame knight is current, and stops at −1.
        /// </summary>
        public int timeToFade = Game1.currGameConstantsSetting.FlameSwordTime;

        public FlameSword(Game game, string meshName, Vector3 knightPos)
            : base(game)
        {
            flameMesh = null;
            flameJointMeshName = meshName;

            position = Vector3.Zero;

            Vector3 dirw = knightPos - Game1.pc.position;
            // The distance is fixed at 1000 whatever knightPos is, and only the horizontal
            // direction is kept.
            displacement = 1000;
            dirw.Y = 0;
            dirw.Normalize();
            position = Game1.pc.position + dirw * displacement;
        }

        public void LoadContent()
        {
            flameMesh = Game.Content.Load<Model>(flameJointMeshName);
        }

        public override void Initialize()
        {
            base.Initialize();
        }

        /// <summary>
        /// Restarts the countdown, makes the mesh fully opaque and snaps the position to the flame
        /// knight's current direction.
        /// </summary>
        public void shoot()
        {
            timeToFade = Game1.currGameConstantsSetting.FlameSwordTime;
            alpha = 1.0f;
            Vector3 dirw = Game1.pc.knights[(int)KNIGHT.FLAME].position - Game1.pc.position;
            dirw.Y = 0;
            dirw.Normalize();
            position = Game1.pc.position + dirw * displacement;
        }

        public override void Update(GameTime gameTime)
        {
            Vector3 dirw = Game1.pc.knights[(int)KNIGHT.FLAME].position - Game1.pc.position;
            dirw.Y = 0;
            dirw.Normalize();
            // Countdown, repositioning and the base update happen only while the flame knight is
            // selected. Otherwise the sword stays where it was.
            if (Game1.pc.currKnight == KNIGHT.FLAME)
            {
                if (timeToFade >= 0)
                    timeToFade--;

                position = Game1.pc.position + dirw * displacement;
                base.Update(gameTime);
            }
        }

        public void Draw(GameTime gameTime)
        {
                // Sets alpha blending on the shared device, and the setting stays in place for
                // whatever is drawn after this.
                Game1.device.BlendState = BlendState.AlphaBlend;
                Matrix[] bT = new Matrix[flameMesh.Bones.Count];
                flameMesh.CopyAbsoluteBoneTransformsTo(bT);

                foreach (ModelMesh m in flameMesh.Meshes)
                {
                    foreach (Effect effect in m.Effects)
                    {
                        BasicEffect be = (BasicEffect)effect;

                        be.EnableDefaultLighting();
                        be.PreferPerPixelLighting = true;
                        // The bone transform applies first, then a uniform scale of 100, then the
                        // move to position. No rotation is applied.
                        be.World = bT[m.ParentBone.Index] * Matrix.CreateScale(scale) * Matrix.CreateTranslation(position);
                        be.Alpha = alpha;
                        be.View = Game1.cam.view;

                        be.Projection = Game1.cam.proj;
                    }
                    m.Draw();
                }
        }
    }
}
