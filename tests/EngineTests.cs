/*
 * Runs real game objects on the host's game thread: a particle system, the animation player built
 * from Arthur's model, and the sword trail in Easy play. Two helpers inspect a particle system
 * without hooks in it. Live reads its private queue indices by reflection. Lit draws it into a
 * small render target and counts the pixels that are not black. Each test calls Host.Run, so every
 * graphics call happens on the one thread the games live on, and starts a new game before it uses
 * any content.
 */
using System;
using System.Linq;
using System.Reflection;
using Avalon;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using SkinnedModel;
using Xunit;

namespace AvalonLegend.Tests
{
    public class EngineTests
    {
        // Particles alive in a system's queue (from firstActiveParticle up to firstFreeParticle).
        static int Live(ParticleSystem ps)
        {
            Func<string, object> get = name => typeof(ParticleSystem).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(ps);
            int length = ((Array)get("particles")).Length;
            // The queue is circular, so adding the array length before the modulo keeps the count
            // non-negative once the free index has wrapped: length 10, first active 8, first free
            // 2 gives (2 - 8 + 10) % 10 = 4. Equal indices read as an empty queue.
            return ((int)get("firstFreeParticle") - (int)get("firstActiveParticle") + length) % length;
        }

        // Pixels lit when the system draws into a black render target.
        static int Lit(ParticleSystem ps, bool toDraw)
        {
            GraphicsDevice device = ps.GraphicsDevice;
            Color[] pixels = new Color[32 * 32];
            using (RenderTarget2D target = new RenderTarget2D(device, 32, 32))
            {
                // The target is bound before Clear so that the black fill lands in it and not in
                // the back buffer. It is unbound again before GetData reads the pixels back.
                device.SetRenderTarget(target);
                device.Clear(Color.Black);
                ps.toDraw = toDraw;
                ps.Draw(new GameTime());
                device.SetRenderTarget(null);
                target.GetData(pixels);
            }
            return pixels.Count(c => c != Color.Black);
        }

        [Fact]
        public void ParticlesLiveAgeRetireCapAndDrawOnlyWhenToDraw()
        {
            Host.Run(() =>
            {
                Game game = Host.Start();
                ArthurPositionShowingParticlesSystem.pTexture = null;    // an earlier game's texture belongs to its own device
                ParticleSystem ps = new ArthurPositionShowingParticlesSystem(game, game.Content);
                ps.Initialize();
                game.Components.Add(ps);
                ps.SetCamera(Matrix.CreateLookAt(new Vector3(0, 0, 1000), Vector3.Zero, Vector3.Up),
                             Matrix.CreatePerspectiveFieldOfView(1, 1, 1, 10000));
                ps.AddParticle(Vector3.Zero, Vector3.Zero);
                // Three 100 ms frames make the first particle 0.3 s old when the second is added.
                Host.Frames(3, 100);
                ps.AddParticle(Vector3.Zero, Vector3.Zero);
                Assert.Equal(2, Live(ps));
                Assert.Equal(0, Lit(ps, false));
                Assert.NotEqual(0, Lit(ps, true));
                Host.Frames(4, 100);     // Duration 0.6 s: the first one (0.7 s old) retires, the second lives on
                Assert.Equal(1, Live(ps));
                // Three more frames make the second particle 0.7 s old, past the 0.6 s duration,
                // so the queue is expected to be empty.
                Host.Frames(3, 100);
                Assert.Equal(0, Live(ps));
                // Adds one more particle than MaxParticles; the count is expected to stop at the
                // cap, with the extra add dropped.
                for (int i = 0; i <= ps.settings.MaxParticles; i++)
                    ps.AddParticle(Vector3.Zero, Vector3.Zero);
                Assert.Equal(ps.settings.MaxParticles, Live(ps));
            });
        }

        [Fact]
        public void ActionClipsAdvanceLoopAndSwitch()
        {
            Host.Run(() =>
            {
                SkinningData data = Host.Start().Content.Load<Model>("models\\arthur\\arthur").Tag as SkinningData;
                Assert.Contains("Take 001", data.AnimationClips.Keys);
                AnimationClip clip = data.AnimationClips["Take 001"];
                AnimationPlayer player = new AnimationPlayer(data);
                player.StartClip(clip);
                // Two action clips over keyframes 10 to 20 and 30 to 40 of the model's single
                // take.
                player.actionClips.Add(new actionClip("Idle", 10, 20));
                player.actionClips.Add(new actionClip("Attack", 30, 40));
                player.SetActionClip("Idle");
                Assert.Equal(10, player.currentKeyframe);
                Matrix[] bones = player.GetSkinTransforms();
                // Time between keyframe 10 and keyframe 20. Half of it should leave the player
                // inside the clip, and a whole range more should carry it past 20 and loop it back
                // to 10.
                TimeSpan range = clip.Keyframes[20].Time - clip.Keyframes[10].Time;
                player.UpdateByKeyframe(TimeSpan.FromTicks(range.Ticks / 2), true, Matrix.Identity);
                Assert.InRange(player.currentKeyframe, 11, 20);
                player.UpdateByKeyframe(range, true, Matrix.Identity);
                Assert.Equal(10, player.currentKeyframe);
                // GetSkinTransforms is expected to hand back the same array after updates, so
                // bones shows the latest pose.
                Assert.Same(bones, player.GetSkinTransforms());
                Assert.NotEqual(new Matrix(), bones[0]);
                player.SetActionClip("Attack");
                Assert.Equal("Attack", player.currentActionClip.identifier);
                Assert.Equal(30, player.currentKeyframe);
            });
        }

        [Fact]
        public void SwordSlashInEasyPlayLeavesDrawnParticles()
        {
            Host.Run(() =>
            {
                Host.StartToTitle();
                Host.TitleToEasy();
                // A fresh Easy game has no trail particles until Q is pressed; one press should
                // add some and turn drawing on.
                Assert.Equal(0, Live(Game1.pc.swordSwingTrailParticle));
                Host.Press(Keys.Q);
                Assert.NotEqual(0, Live(Game1.pc.swordSwingTrailParticle));
                Assert.True(Game1.pc.swordSwingTrailParticle.toDraw);
            });
        }
    }
}
