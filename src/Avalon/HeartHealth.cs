/*
 * A pickup that fades out over its lifetime and, once its activation delay has run out, heals the
 * player on collision. Update counts timeToActive and timeToExist down by elapsed seconds and
 * derives alphaVal from them, and Draw applies that alpha to every effect. triggerCollision checks
 * timeToActive, then plays a sound and raises Game1.pc's health. It also removes the heart from
 * GameResourceManager.gameResourceList, emits particles and reports the amount to Game1.titleMgr.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;

namespace Avalon
{
    public class HeartHealth : GameResource
    {
        public float heartHealAmt;
        float alphaVal;
        Cue cue;
        /// <summary>
        /// The base constructor has already run this override of initialise after setting the
        /// initial timers, so the timers and heal amount are copied twice from the same settings.
        /// </summary>
        public HeartHealth(Microsoft.Xna.Framework.Game game) : base(game)
        {
            initialise();
            this.gridCol = -1;
            this.gridRow = -1;
        }
        public HeartHealth(Microsoft.Xna.Framework.Game game, String mName, String n) : base(game)
        {
            // This calls base(game) rather than the named base constructor, so meshName and name
            // must be set after initialise, which blanks them.
            initialise();
            meshName = mName;
            name = n;
            this.gridCol = -1;
            this.gridRow = -1;
        }

        ~HeartHealth()
        {
            //do nothing
        }

        public override void initialise()
        {
            meshName = "";
            name = "";
            isActive = true;

            scale = Matrix.CreateScale(1000f, 1000f, 1000f);

            // The countdowns restart from the configured initial values each time initialise runs.
            this.timeToActive = this.timeToActiveInitial;
            this.timeToExist = this.timeToExistInitial;
            heartHealAmt = Game1.currGameConstantsSetting.HeartHealAmt;

            updateMatrix();

            base.Initialize();
        }

        public override void Draw(GameTime gameTime, Matrix camWorld)
        {
            if (this.meInGame)
            {
                Matrix[] transforms = new Matrix[mesh.Bones.Count];
                mesh.CopyAbsoluteBoneTransformsTo(transforms);


                foreach (ModelMesh m in mesh.Meshes)
                {
                    foreach (BasicEffect p in m.Effects)
                    {
                        p.EnableDefaultLighting();
                        p.PreferPerPixelLighting = true;

                        p.World = transforms[m.ParentBone.Index] * scAndTrans;

                        //add transparency
                        p.Alpha = alphaVal;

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
                this.timeToActive -= (float)gameTime.ElapsedGameTime.TotalSeconds;
                this.timeToExist -= (float)gameTime.ElapsedGameTime.TotalSeconds;
                // With f as the fraction of lifetime used, alpha is 1 − 1000^(f − 1). At f = 0 it
                // is 0.999, at f = 0.5 about 0.968 and at f = 1 it is 0, so the heart stays nearly
                // opaque and fades late. Once timeToExist passes zero, f exceeds 1 and alpha drops
                // below zero.
                alphaVal = 1.0f - (float)Math.Pow(1000.0, ((this.timeToExistInitial - this.timeToExist) / this.timeToExistInitial) - 1.0f);				
                
                base.Update(gameTime);
            }
        }

        public override void triggerCollision()
        {
            // Until timeToActive reaches zero, a collision has no effect and the heart stays in
            // play.
            if (this.timeToActive <= 0)
            {
                //play heart health audio
                cue = AudioManager.GetCue("Collect");
                cue.Play();
                
                //add to score
                Game1.pc.totalHeartCollected++;

                //regain health points
                if (Game1.pc.inAttackMode)
                {
                    // In attack mode, current health is capped by maxHealth, not by
                    // reducedMaxHealth. For example, with current 75, reduced 70 and heal 10,
                    // current ends at 85 here but at 80 in the other branch.
                    Game1.pc.currHealth = Game1.pc.currHealth + heartHealAmt;
                    Game1.pc.reducedMaxHealth = Game1.pc.reducedMaxHealth + heartHealAmt;

                    if (Game1.pc.reducedMaxHealth >= Game1.pc.maxHealth)
                    {
                        Game1.pc.reducedMaxHealth = Game1.pc.maxHealth;
                    }

                    if (Game1.pc.currHealth >= Game1.pc.maxHealth)
                    {
                        Game1.pc.currHealth = Game1.pc.maxHealth;
                    }
                }
                else
                {
                    // Both values rise by heartHealAmt. With max 100, reduced 70, current 65 and
                    // heal 40, reduced becomes 110 and is cut to 100, then current becomes 105 and
                    // is cut to the new reduced value of 100.
                    Game1.pc.currHealth = Game1.pc.currHealth + heartHealAmt;
                    Game1.pc.reducedMaxHealth = Game1.pc.reducedMaxHealth + heartHealAmt;
                    
                    if (Game1.pc.reducedMaxHealth >= Game1.pc.maxHealth)
                    {
                        Game1.pc.reducedMaxHealth = Game1.pc.maxHealth;
                    }

                    if (Game1.pc.currHealth >= Game1.pc.reducedMaxHealth)
                    {
                        Game1.pc.currHealth = Game1.pc.reducedMaxHealth;
                    }
                }

                this.isActive = false;
                this.meInGame = false;
                GameResourceManager.gameResourceList.Remove(this);

                //set off particle system
                for (int i = 0; i < 25; i++)
                {
                    // Twenty-five particles are placed at points from RandomPointOnCircle, each
                    // call given a random value in [0, 1500) from Game1.random, with zero
                    // velocity.
                    Game1.pc.collectHeartParticles.AddParticle(Game1.pc.RandomPointOnCircle((float)Game1.random.NextDouble() * 1500, true), Vector3.Zero);
                }

                //trigger alert 
                Game1.titleMgr.collectedHealth((int)heartHealAmt);
            }

        }

    }
}
