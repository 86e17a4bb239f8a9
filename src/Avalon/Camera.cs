/*
 * Keeps the view, projection and world matrices for rendering, and each Update moves the camera to
 * follow the player. processAutoZoomAndScrolling picks a target point: the player, or in attack
 * mode the midpoint between the player and knights[0]. It clamps that target to a box on X and Z,
 * moves lookAt to it and keeps the old viewing offset. It then sets the zoom from the
 * player-to-knight distance. Update then applies the Up/Down keys along the view direction and
 * rebuilds the view matrix.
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
    public class Camera : GameComponent
    {
        #region Member_Variables

        public Matrix view;                     //view matrix, from state data
        public Matrix proj;                     //projection matrix, from state data
        public Matrix world;                    //world matrix, from object data



        /// <summary>
        /// posMaxZoom is the closer of the two offsets from lookAt (Y 10000 against 14000).
        /// setZoom(0) places the camera at it, and setZoom(1) at posMinZoom.
        /// </summary>
        private Vector3 posMaxZoom = new Vector3(0.0f, 10000.0f, 4000.0f);
        private Vector3 lookAtMaxZoom = Vector3.Zero;
        private Vector3 upMaxZoom = Vector3.Zero;

        private Vector3 posMinZoom = new Vector3(0.0f, 14000.0f, 4800.0f);
        private Vector3 lookAtMinZoom = Vector3.Zero;
        private Vector3 upMinZoom = Vector3.Zero;

        private Vector3 maxToMinZoomDiff = Vector3.Zero;
        private Vector3 minToMaxZoomDir = Vector3.Zero;
        private float minToMaxZoomDirLen;

        public float currZoom;

        /// <summary>
        /// Distances between the player and knights[0]: the zoom stays 0 up to 2500 and reaches 1
        /// at 12000.
        /// </summary>
        float distBeforeZoomOutStart = 2500.0f;
        float maxDistBetweenPCandKnight = 12000.0f;
        /// <summary>
        /// Overwritten by setDefaultZoom in the constructor.
        /// </summary>
        public Vector3 destLookAt = (PlayerChar.knightPos / 2);
        public Vector3 destZoomPos = Vector3.Zero;
        #endregion

        #region Camera_State

        public Vector3 pos = Vector3.Zero;       //cameras position
        public Vector3 lookAt = Vector3.Zero;    //where the camera is looking, we must move this too
        public Vector3 up = Vector3.Zero;        //camera's up vector

        float planarTransStep = 100f;
        public Vector3 xyzRot = Vector3.Zero;   //xyz euler angles
        Vector3 lookDir = Vector3.Zero;
        Vector3 leftRightAxis = Vector3.Zero;
        #endregion
        #region RTS_Style_Camera_Limits
        /// <summary>
        /// This is the clamp box for destLookAt. Both corners stay zero until updateLookAtLimit
        /// runs, and until then the target is held at X = 0, Z = 0.
        /// </summary>
        public Vector3 lookAtMin = Vector3.Zero;
        public Vector3 lookAtMax = Vector3.Zero;
        #endregion
        #region Functions
        public Camera(Game game) : base(game)
        {
            //initialize camera's position, projection and view defined by position of the camera, where camera is looking and up
            //up must be perpindicular to line of sight

            //we have 2 zooms, set one to be the default zoom
            minToMaxZoomDir = posMaxZoom - posMinZoom;
            // minToMaxZoomDir (set just above) is posMaxZoom - posMinZoom = (0, -4000, -800).
            // setZoom subtracts a fraction of it.
            minToMaxZoomDirLen = minToMaxZoomDir.Length();

            setDefaultZoom();
            view = Matrix.CreateLookAt(pos, lookAt, up);
            proj = Matrix.Identity;
            world = Matrix.Identity;
        }

        ~Camera()
        {

        }
        /// <summary>
        /// Uses a third of the level bounds, mapping the level's Y onto world Z. Call it after
        /// Level.min and Level.max are set. For example, a level min X of -9000 gives lookAtMin.X
        /// of about -2997.
        /// </summary>
        public void updateLookAtLimit()
        {
            const float LOOK_LIMIT_RATE = 0.333f;
            lookAtMin.X = LOOK_LIMIT_RATE * Level.min.X;
            lookAtMin.Z = LOOK_LIMIT_RATE * Level.min.Y;
            lookAtMax.X = LOOK_LIMIT_RATE * Level.max.X;
            lookAtMax.Z = LOOK_LIMIT_RATE * Level.max.Y;
        }
        /// <summary>
        /// Snaps to the close preset looking at the origin and makes it the destination. up is
        /// pos's (0, -Z, -Y), normalized, so for (0, 10000, 4000) up is about (0, -0.371, -0.928).
        /// </summary>
        public void setDefaultZoom()
        {
            pos = posMaxZoom;
            lookAt = lookAtMaxZoom;
            up = upMaxZoom;

            float length = pos.LengthSquared();
            up.Y = (pos.Z * pos.Z * pos.Y) / length;
            up.Z = (pos.Z * pos.Y * pos.Y) / length;
            up.Normalize();
            up *= -1.0f;
            destLookAt = lookAt;
            destZoomPos = pos;

            // currZoom is 0 here and 1 in setZoomOut. setZoom does not change it.
            currZoom = 0.0f;
        }

        /// <summary>
        /// Same steps as setDefaultZoom, but uses the farther posMinZoom preset.
        /// </summary>
        public void setZoomOut()
        {
            pos = posMinZoom;
            lookAt = lookAtMinZoom;
            up = upMinZoom;

            float length = pos.LengthSquared();
            up.Y = (pos.Z * pos.Z * pos.Y) / length;
            up.Z = (pos.Z * pos.Y * pos.Y) / length;

            up.Normalize();
            up *= -1.0f;

            destLookAt = lookAt;
            destZoomPos = pos;

            currZoom = 1.0f;
        }

        /// <summary>
        /// calls the create look at function in the Matrix class
        /// </summary>
        private void updateMatrix()
        {
            view = Matrix.CreateLookAt(pos, lookAt, up);
            // Clearing xyzRot on each rebuild discards any rotation stored there.
            xyzRot = Vector3.Zero;
        }

        /// <summary>
        /// used to update the camera based on the player's position and key presses
        /// </summary>
        /// <param name="gameTime"></param>
        public override void Update(GameTime gameTime)
        {
            KeyboardState kbState = Keyboard.GetState();

            // This must run first. It recomputes lookAt and pos, and leaves lookDir as the old
            // lookAt - pos offset that the key movement below uses.
            processAutoZoomAndScrolling();

            // Normalized so each key press moves exactly planarTransStep, 100 units per frame.
            lookDir.Normalize();
            leftRightAxis = Vector3.Cross(lookDir, up);
            leftRightAxis.Normalize();

            if (kbState.IsKeyDown(Keys.Up))
            {
                pos += lookDir * planarTransStep;
                lookAt += lookDir * planarTransStep;
            }
            if (kbState.IsKeyDown(Keys.Down))
            {
                pos -= lookDir * planarTransStep;
                lookAt -= lookDir * planarTransStep;
            }

            updateMatrix();

            base.Update(gameTime);      //standard code to update game component
        }

        /// <summary>
        /// Clamps amt to [0, 1] and places pos relative to the current lookAt. For example, amt 0.5
        /// gives pos = lookAt + (0, 12000, 4400).
        /// </summary>
        void setZoom(float amt)
        {
            if (1 < amt)
                amt = 1;

            if (amt < 0)
                amt = 0;

            pos = posMaxZoom + lookAt - amt * minToMaxZoomDir;
        }

        /// <summary>
        /// knights[0] is read on every call, so knights must have at least one entry.
        /// </summary>
        void processAutoZoomAndScrolling()
        {
            // The offset is taken before lookAt moves, so the camera keeps its viewing angle while
            // following.
            lookDir = lookAt - pos;

            if (!Game1.pc.inAttackMode)
            {
                destLookAt = Game1.pc.position;
            }
            else
            {
                // Midpoint example: the player at X 0 and the knight at X 4000 give a target X of
                // 2000.
                destLookAt = (Game1.pc.position + Game1.pc.knights[0].position) / 2.0f;
            }
            if (destLookAt.X <= lookAtMin.X)
            {
                destLookAt.X = lookAtMin.X;
            }
            if (lookAtMax.X <= destLookAt.X)
            {
                destLookAt.X = lookAtMax.X;
            }
            if (destLookAt.Z <= lookAtMin.Z)
            {
                destLookAt.Z = lookAtMin.Z;
            }
            if (lookAtMax.Z <= destLookAt.Z)
            {
                destLookAt.Z = lookAtMax.Z;
            }



            // A gap under 0.05 units closes by 1% per call. Any larger gap makes lookAt jump
            // straight to destLookAt.
            if ((destLookAt - lookAt).Length() < 0.05f)
            {
                Vector3 lookDiff = destLookAt - lookAt;
                lookAt += lookDiff * 0.01f;
            }
            else
            {
                lookAt = destLookAt;
            }

            // pos is set here, but setZoom below recomputes it from lookAt.
            pos = lookAt - lookDir;

            float distBetPCandKnight = (Game1.pc.position - Game1.pc.knights[0].position).Length();
            if (distBetPCandKnight > distBeforeZoomOutStart)
            {
                // A distance of 7250 gives (7250 - 2500) / (12000 - 2500) = 0.5. Distances past
                // 12000 give more than 1, which setZoom clamps.
                setZoom((distBetPCandKnight - distBeforeZoomOutStart) / (maxDistBetweenPCandKnight - distBeforeZoomOutStart));
            }
            else
            {
                setZoom(0);
            }
        }
        #endregion
    }
}
