using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;

namespace Avalon
{
    public class ManaCrystal : GameResource
    {
        float alphaVal;
        Cue cue;

        public ManaCrystal(Microsoft.Xna.Framework.Game game, String mName, String n) : base(game)
        {
            initialise();
            meshName = mName;
            name = n;
            this.gridCol = -1;
            this.gridRow = -1;
        }

        public override void initialise()
        {
            meshName = "";
            name = "";
            isActive = true;

            scale = Matrix.CreateScale(1000f, 1000f, 1000f);

            this.timeToActive = this.timeToActiveInitial;
            this.timeToExist = this.timeToExistInitial;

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
                alphaVal = 1.0f - (float)Math.Pow(1000.0, (((float)this.timeToExistInitial - (float)this.timeToExist) / (float)this.timeToExistInitial) - 1.0f);

                base.Update(gameTime);
            }
        }

        // one crystal is one mana point; at maxMana the mana turns into a special, as CollisionManager does for absorbed bullets
        public override void triggerCollision()
        {
            if ((float)this.timeToActive <= 0)
            {
                Game1.pc.totalCrystalCollected++;

                Game1.pc.currMana++;
                if (Game1.pc.currMana >= Game1.pc.maxMana && Game1.pc.specialMoves < Game1.pc.maxSpecials)
                {
                    cue = AudioManager.GetCue("ManaStock");
                    cue.Play();
                    Game1.pc.specialMoves++;
                    Game1.pc.currMana = 0;
                    Game1.displayManaUp = true;
                }
                else if (Game1.pc.currMana >= Game1.pc.maxMana && Game1.pc.specialMoves >= Game1.pc.maxSpecials)
                {
                    Game1.pc.currMana = Game1.pc.currMana - 1;
                }

                this.isActive = false;
                this.meInGame = false;
                GameResourceManager.gameResourceList.Remove(this);

                for (int i = 0; i < 25; i++)
                {
                    Game1.pc.collectCrystalParticles.AddParticle(Game1.pc.RandomPointOnCircle((float)Game1.random.NextDouble() * 1500, true), Vector3.Zero);
                }

                Game1.titleMgr.collcetedCrystal();
            }
        }
    }
}
