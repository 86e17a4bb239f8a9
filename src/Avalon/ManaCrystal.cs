using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;

namespace Avalon
{
    public class ManaCrystal : HeartHealth
    {
        Cue cue;

        // a crystal fades and times out as a heart does; only what picking it up does differs
        public ManaCrystal(Microsoft.Xna.Framework.Game game, String mName, String n) : base(game, mName, n)
        {
        }

        // one crystal is one mana point; at maxMana the mana turns into a special, as CollisionManager does for absorbed bullets
        public override void triggerCollision()
        {
            // Until timeToActive runs out, a touch is ignored: nothing is counted, and the crystal
            // stays in the game and in the resource list.
            if (this.timeToActive <= 0)
            {
                Game1.pc.totalCrystalCollected++;

                Game1.pc.currMana++;
                // This is checked right after the increment. With maxMana 100, the crystal that
                // brings 99 to 100 is converted and mana restarts at 0.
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
                    // With every special slot full, the point just added is taken back, so mana
                    // rests one below the cap. With maxMana 100 it goes 99, 100, then back to 99.
                    Game1.pc.currMana = Game1.pc.currMana - 1;
                }

                this.isActive = false;
                this.meInGame = false;
                GameResourceManager.gameResourceList.Remove(this);

                // Each of the 25 particles gets a random radius from 0 to 1500, in that system's
                // own space around the player.
                for (int i = 0; i < 25; i++)
                {
                    Game1.pc.collectCrystalParticles.AddParticle(Game1.pc.RandomPointOnCircle((float)Game1.random.NextDouble() * 1500, true), Vector3.Zero);
                }

                Game1.titleMgr.collectedCrystal();
            }
        }
    }
}
