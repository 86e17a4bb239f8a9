/*
 * A whip of flame joints grows in front of the flame knight while its special is held. Update
 * builds up elapsed milliseconds and calls lengthen each time the total passes FlameFreq. Each
 * call takes a Flame from the Game1.preFlamesList pool, places it and gives it a lifetime of
 * FlameTTL milliseconds. jointList, timeList and numJoints change together, so index i of each
 * refers to the same joint. Expired joints are hidden and removed. A looping "flameWhip" sound cue
 * starts when the first joint exists and pauses when none are left.
 */
using System;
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
    public class FlameWhip : GameComponent
    {
        public Model whipJointMesh;
        public string whipJointMeshName;
        public List<Flame> jointList;
        public Vector3 position;
        public float displacement;
        /// <summary>
        /// Remaining lifetime in milliseconds for the joint at the same index in jointList.
        /// </summary>
        public List<float> timeList;
        public float ttl = Game1.currGameConstantsSetting.FlameTTL;
        public int numJoints;
        public float partScale = 40.0f;
        public bool playFlame;
        public Cue cue;
        /// <summary>
        /// Milliseconds gathered toward the next lengthen call. It resets to 0 each time a joint is
        /// added.
        /// </summary>
        public int freq;

        Flame currFWJ;

        public FlameWhip(Game game, string jointMeshName) : base(game)
        {
            whipJointMesh = null;
            whipJointMeshName = jointMeshName;

            jointList = new List<Flame>();
            timeList = new List<float>();

            numJoints = 0;
        }
        ~FlameWhip() { }

        public void LoadContent()
        {
            whipJointMesh = Game.Content.Load<Model>(whipJointMeshName);
        }

        public override void Initialize()
        {
            base.Initialize();
        }

        public void initTrail(Vector3 knightPos)
        {
           
        }

        /// <summary>
        /// Each joint sits 1400 units past the flame knight, along the horizontal line from the
        /// player through the knight. All joints added in the same frame line up at the same point.
        /// </summary>
        public void lengthen()
        {
            Vector3 dir = Game1.pc.knights[(int)KNIGHT.FLAME].position - Game1.pc.position;
            displacement = 1400.0f;
            dir.Y = 0;
            dir.Normalize();

            // Takes the next pooled Flame round-robin and wraps the counter to 0 at NUM_FLAMES.
            currFWJ = Game1.preFlamesList[Game1.preFlamesCounter];
            Game1.preFlamesCounter++;
            if (Game1.preFlamesCounter >= Game1.NUM_FLAMES)
                Game1.preFlamesCounter = 0;

            currFWJ.initialise();
            // Applies the smaller joint scale of 40 after initialise has reset it to 60.
            // updateMatrix then bakes it into the transform.
            currFWJ.scale = Matrix.CreateScale(partScale);
            currFWJ.position = Game1.pc.knights[(int)KNIGHT.FLAME].position + dir * displacement;
            currFWJ.updateMatrix();

            Console.WriteLine("Game1.preFlamesCounter3:" + Game1.preFlamesCounter);
    
            jointList.Add(currFWJ);//2
            numJoints++;
            timeList.Add(Game1.currGameConstantsSetting.FlameTTL);
        }

        /// <summary>
        /// Hides every live joint and drops the lists. The pool counter goes back to 0, so the next
        /// lengthen reuses the pool from its first slot.
        /// </summary>
        public void resetWhip()
        {
            for (int i = 0; i < jointList.Count; i++)
                jointList[i].meInGame = false;

            Game1.preFlamesCounter = 0;

            jointList = new List<Flame>();
            timeList = new List<float>();
            if (cue != null)
            {
                if (cue.IsPlaying)
                    cue.Stop(AudioStopOptions.Immediate);
            }
            numJoints = 0;
        }

        public override void Update(GameTime gameTime)
        {
            // Time builds up only while the flame knight is current, not attacking, and using its
            // special. With a FlameFreq of 100 and 16 ms frames, a joint is added every seventh
            // frame, because 16 × 7 = 112.
            if (Game1.pc.currKnight == KNIGHT.FLAME && !Game1.pc.inAttackMode)
                if (Game1.pc.usingSpecial)
                    freq += gameTime.ElapsedGameTime.Milliseconds;

            if (Game1.pc.currKnight == KNIGHT.FLAME && !Game1.pc.inAttackMode)
                if (freq > Game1.currGameConstantsSetting.FlameFreq)
                {
                    lengthen();
                    freq = 0;
                }

            if (numJoints > 0)
            {
                // playFlame makes sure the cue is fetched and played once per run of joints, not
                // every frame.
                if (!playFlame)
                {
                    cue = AudioManager.GetCue("flameWhip");
                    cue.Play();
                    playFlame = true;
                }
                // Each live joint loses the frame's milliseconds and emits one rising particle 100
                // units above it.
                for (int i = 0; i < numJoints; i++)
                {
                    timeList[i] -= gameTime.ElapsedGameTime.Milliseconds;
                    jointList[i].flameWaveParticles.AddParticle(jointList[i].position + Vector3.UnitY * 100, Vector3.UnitY * 500);
                    if (timeList[i] < 0)
                    {
                        jointList[i].meInGame = false;
                        jointList[i].flameWaveParticles.toDraw = false;

                        // Both lists lose the same index, so they stay paired. Stepping i back
                        // means the joint that moved into slot i is not skipped.
                        timeList.RemoveAt(i);
                        jointList.RemoveAt(i);
                        numJoints--;
                        i--;
                    }
                }

                base.Update(gameTime);
            }
            else
            {
                // With no joints left, the cue is paused rather than stopped, and playFlame resets
                // so the next joint fetches and plays a new cue.
                if (playFlame)
                    if (cue.IsPlaying)
                        cue.Pause();
                playFlame = false;
            }
        }

        public void Draw(GameTime gameTime)
        {
            for (int i = 0; i < numJoints; i++)
                jointList[i].Draw(whipJointMesh, gameTime, Matrix.CreateRotationY(0.0f));
        }
    }
}
