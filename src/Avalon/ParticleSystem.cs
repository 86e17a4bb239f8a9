using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;


namespace Avalon
{
    /// <summary>
    /// Helper class for emitting new particles into a ParticleSystem.
    /// </summary>
    public class ParticleEmitter
    {
        public ParticleSystem particleSystem;
        public float timeBetweenParticles;
        public Vector3 previousPosition;
        public float timeLeftOver;


        /// <summary>
        /// Constructs a new particle emitter object.
        /// </summary>
        public ParticleEmitter(ParticleSystem particleSystem,
                               float particlesPerSecond, Vector3 initialPosition)
        {
            this.particleSystem = particleSystem;

            // A rate of 0 gives an infinite interval, and Update then never emits.
            timeBetweenParticles = 1 / particlesPerSecond;

            previousPosition = initialPosition;
        }

        ~ParticleEmitter()
        {
        }

        /// <summary>
        /// Updates the emitter, creating whatever particles are necessary to
        /// catch it up to where it should be at the specified time.
        /// </summary>
        public void Update(GameTime gameTime, Vector3 newPosition)
        {
            if (gameTime == null)
                throw new ArgumentNullException("gameTime");

            float dt = (float)gameTime.ElapsedGameTime.TotalSeconds;

            // A zero frame time, such as while paused, would divide by zero below. In that case
            // only the previous position is updated.
            if (dt > 0)
            {
                // Work out how fast we are moving.
                Vector3 velocity = (newPosition - previousPosition) / dt;

                // Time left over from the last frame carries on, so spacing stays even across
                // frames.
                float timeToSpend = timeLeftOver + dt;
                float currentTime = -timeLeftOver;

                // Counter for adding particles.
                while (timeToSpend > timeBetweenParticles)
                {
                    // Counting from -timeLeftOver puts each particle at its exact time within this
                    // frame.
                    currentTime += timeBetweenParticles;
                    timeToSpend -= timeBetweenParticles;

                    // Work out the optimal position for this particle. This will produce evenly
                    // spaced particles regardless of the object speed, particle creation frequency,
                    // or game update rate.
                    float mu = currentTime / dt;

                    // With dt 0.1, an interval of 0.03 and nothing left over, particles land at mu
                    // 0.3, 0.6 and 0.9, and 0.01 is carried to the next frame.
                    Vector3 position = Vector3.Lerp(previousPosition, newPosition, mu);

                    // Create the particle.
                    particleSystem.AddParticle(position, velocity);
                }

                timeLeftOver = timeToSpend;
            }

            previousPosition = newPosition;
        }
    }

    /// <summary>
    /// Settings that control how a particle system looks and behaves; filled in by InitializeSettings.
    /// </summary>
    public class ParticleSettings
    {
        /// <summary>
        /// Only subclasses use TextureName to load a texture. Draw uses partTexture, which
        /// InitializeSettings must set.
        /// </summary>
        public string TextureName;
        public int MaxParticles = 100;
        public TimeSpan Duration = TimeSpan.FromSeconds(1);
        /// <summary>
        /// This is the extra ageing rate per particle. A value of 1 lets some particles age up to
        /// twice as fast.
        /// </summary>
        public float DurationRandomness;
        public float EmitterVelocitySensitivity = 1;
        public float MinHorizontalVelocity, MaxHorizontalVelocity;
        public float MinVerticalVelocity, MaxVerticalVelocity;
        public Vector3 Gravity;
        /// <summary>
        /// This is the fraction of the start velocity left at the end of life: 1 keeps full speed,
        /// 0 stops the particle.
        /// </summary>
        public float EndVelocity = 1;
        public Color MinColor = Color.White, MaxColor = Color.White;
        public float MinRotateSpeed, MaxRotateSpeed;
        public float MinStartSize = 100, MaxStartSize = 100;
        public float MinEndSize = 100, MaxEndSize = 100;
        /// <summary>
        /// Blend factors are read only once, in Initialize.
        /// </summary>
        public Blend SourceBlend = Blend.SourceAlpha;
        public Blend DestinationBlend = Blend.InverseSourceAlpha;
    }

    /// <summary>
    /// One particle: where and when it started, its start velocity and four random values.
    /// </summary>
    public struct ParticleVertex
    {
        public Vector3 Position;
        public Vector3 Velocity;
        /// <summary>
        /// Four random bytes are read back as 0 to 1: X scales the ageing rate, Y the size, Z the
        /// colour and W the rotation speed.
        /// </summary>
        public Color Random;
        /// <summary>
        /// This is the time in seconds on the system's own clock when the particle was added.
        /// </summary>
        public float Time;
    }

    /// <summary>
    /// Base class of the particle systems. The particles live in a circular queue,
    /// are moved on the CPU and drawn as camera-facing textured quads.
    /// </summary>
    public abstract class ParticleSystem : DrawableGameComponent
    {
        public ParticleSettings settings = new ParticleSettings();
        public bool toDraw = true;
        protected bool meInGame = true;
        protected Texture2D partTexture;

        // Circular queue: the particles from firstActiveParticle up to firstFreeParticle are alive.
        protected ParticleVertex[] particles;
        /// <summary>
        /// firstRetiredParticle marks the oldest slot that AddParticle may not reach. drawCounter
        /// only counts draws.
        /// </summary>
        protected int firstActiveParticle, firstFreeParticle, firstRetiredParticle, drawCounter;
        protected float currentTime;

        BlendState blendState;
        Matrix view, projection;
        BasicEffect effect;
        /// <summary>
        /// This buffer is shared by every system and grows to the largest need. Draw fills it and
        /// submits it within one call.
        /// </summary>
        static VertexPositionColorTexture[] vertices = new VertexPositionColorTexture[0];
        /// <summary>
        /// One random generator is shared by all systems.
        /// </summary>
        static Random random = new Random();

        protected ParticleSystem(Game game, ContentManager content)
            : base(game)
        {
        }

        /// <summary>
        /// Derived classes set their texture and constants here.
        /// </summary>
        public abstract void InitializeSettings(ParticleSettings settings);

        public override void Initialize()
        {
            // Settings come first because MaxParticles sizes the array and the blend factors build
            // the state. Later changes to these settings are not picked up.
            InitializeSettings(settings);
            // One spare slot, so that MaxParticles can be alive at once.
            particles = new ParticleVertex[settings.MaxParticles + 1];
            firstActiveParticle = firstFreeParticle = firstRetiredParticle = 0;
            blendState = new BlendState
            {
                ColorSourceBlend = settings.SourceBlend, AlphaSourceBlend = settings.SourceBlend,
                ColorDestinationBlend = settings.DestinationBlend, AlphaDestinationBlend = settings.DestinationBlend
            };
            base.Initialize();
        }

        public void SetCamera(Matrix view, Matrix projection)
        {
            this.view = view;
            this.projection = projection;
        }

        /// <summary>
        /// Starts a new particle; does nothing when MaxParticles are already alive.
        /// </summary>
        public void AddParticle(Vector3 position, Vector3 velocity)
        {
            // The queue is full when the next slot would reach the first retired one. Particles
            // retired this frame free their slots only on the next Update.
            int nextFreeParticle = (firstFreeParticle + 1) % particles.Length;
            if (nextFreeParticle == firstRetiredParticle)
                return;

            // The emitter velocity is scaled first. Then a random horizontal push in a random
            // direction and a random vertical push are added.
            velocity *= settings.EmitterVelocitySensitivity;
            float horizontalVelocity = MathHelper.Lerp(settings.MinHorizontalVelocity, settings.MaxHorizontalVelocity, (float)random.NextDouble());
            double horizontalAngle = random.NextDouble() * MathHelper.TwoPi;
            velocity.X += horizontalVelocity * (float)Math.Cos(horizontalAngle);
            velocity.Z += horizontalVelocity * (float)Math.Sin(horizontalAngle);
            velocity.Y += MathHelper.Lerp(settings.MinVerticalVelocity, settings.MaxVerticalVelocity, (float)random.NextDouble());

            particles[firstFreeParticle].Position = position;
            particles[firstFreeParticle].Velocity = velocity;
            particles[firstFreeParticle].Random = new Color(random.Next(256), random.Next(256), random.Next(256), random.Next(256));
            // The particle is stamped with the current clock. The clock is reset only while
            // nothing is alive, so all live stamps stay comparable.
            particles[firstFreeParticle].Time = currentTime;
            firstFreeParticle = nextFreeParticle;
        }

        public override void Update(GameTime gameTime)
        {
            // Order matters: advance the clock, retire old particles, free their slots, and only
            // then check for empty.
            currentTime += (float)gameTime.ElapsedGameTime.TotalSeconds;

            RetireActiveParticles();
            FreeRetiredParticles();

            // Restart the timer whenever no particle is alive, so it never loses precision.
            if (firstActiveParticle == firstFreeParticle)
                currentTime = 0;
        }

        /// <summary>
        /// Retires the particles that have lived for Duration.
        /// </summary>
        protected void RetireActiveParticles()
        {
            // Particles retire only from the oldest end. The queue is in the order added and all
            // particles share Duration, so the first young particle stops the loop.
            // DurationRandomness does not shorten this.
            while (firstActiveParticle != firstFreeParticle &&
                   currentTime - particles[firstActiveParticle].Time >= settings.Duration.TotalSeconds)
                firstActiveParticle = (firstActiveParticle + 1) % particles.Length;
        }

        /// <summary>
        /// Gives the slots of the retired particles back to AddParticle.
        /// </summary>
        protected void FreeRetiredParticles()
        {
            firstRetiredParticle = firstActiveParticle;
        }

        public override void Draw(GameTime gameTime)
        {
            int count = 0;
            if (toDraw)
            {
                // Six vertices per slot cover a full queue.
                if (vertices.Length < particles.Length * 6)
                    vertices = new VertexPositionColorTexture[particles.Length * 6];
                float duration = (float)settings.Duration.TotalSeconds;
                for (int i = firstActiveParticle; i != firstFreeParticle; i = (i + 1) % particles.Length)
                {
                    Vector4 r = particles[i].Random.ToVector4();
                    // With DurationRandomness, faster-ageing particles reach t = 1 early and stay
                    // drawn at zero alpha until they retire.
                    float age = (currentTime - particles[i].Time) * (1 + r.X * settings.DurationRandomness);
                    // t runs from 0 to 1 over the life. With EndVelocity 0, Duration 1 and
                    // Velocity 100, the particle has moved 100 * (0.5 - 0.125) = 37.5 at t 0.5 and
                    // 50 at the end, half of what EndVelocity 1 gives.
                    float t = MathHelper.Clamp(age / duration, 0, 1);

                    // Slow down from the start velocity towards EndVelocity times it, and fall by Gravity.
                    Vector3 position = particles[i].Position + particles[i].Velocity * (t + (settings.EndVelocity - 1) * t * t / 2) * duration
                                       + settings.Gravity * age * t;
                    // Only the centre goes through the view matrix. The corners are added in view
                    // space, so size is not scaled by the view and the quad always faces the
                    // camera.
                    Vector3 center = Vector3.Transform(position, view);
                    // The size is halved because right and up are half-extents: a size of 100
                    // makes a quad 100 wide.
                    float size = MathHelper.Lerp(MathHelper.Lerp(settings.MinStartSize, settings.MaxStartSize, r.Y),
                                                 MathHelper.Lerp(settings.MinEndSize, settings.MaxEndSize, r.Y), t) / 2;
                    // Rotation in radians grows with age: the spin speed times the age.
                    float rotation = MathHelper.Lerp(settings.MinRotateSpeed, settings.MaxRotateSpeed, r.W) * age;
                    Vector3 right = new Vector3((float)Math.Cos(rotation), (float)Math.Sin(rotation), 0) * size;
                    Vector3 up = new Vector3(-right.Y, right.X, 0);

                    // Fade in quickly, then out over the rest of the life.
                    Color color = Color.Lerp(settings.MinColor, settings.MaxColor, r.Z);
                    // t(1 - t)² peaks at t = 1/3 with 4/27. Times 6.7, that is about 0.99 of the
                    // colour's alpha, so the byte never overflows. Alpha is 0 at birth and at t =
                    // 1.
                    color.A = (byte)(color.A * t * (1 - t) * (1 - t) * 6.7f);

                    // Two clockwise triangles: top-left, top-right, bottom-left and bottom-left, top-right, bottom-right.
                    vertices[count] = new VertexPositionColorTexture(center - right + up, color, new Vector2(0, 0));
                    // Corners shared by both triangles are written twice.
                    vertices[count + 1] = vertices[count + 4] = new VertexPositionColorTexture(center + right + up, color, new Vector2(1, 0));
                    vertices[count + 2] = vertices[count + 3] = new VertexPositionColorTexture(center - right - up, color, new Vector2(0, 1));
                    vertices[count + 5] = new VertexPositionColorTexture(center + right - up, color, new Vector2(1, 1));
                    count += 6;
                }
            }
            // With nothing to draw, device state is left untouched.
            if (count > 0)
            {
                if (effect == null)
                    effect = new BasicEffect(GraphicsDevice) { TextureEnabled = true, VertexColorEnabled = true };
                // Only Projection is set, because the vertices are already in view space and the
                // effect's World and View stay identity.
                effect.Projection = projection;
                effect.Texture = partTexture;
                GraphicsDevice.BlendState = blendState;
                // Particles are tested against depth but do not write it. Depth goes back to
                // Default afterwards; the blend state is left as set.
                GraphicsDevice.DepthStencilState = DepthStencilState.DepthRead;
                effect.CurrentTechnique.Passes[0].Apply();
                // There are three vertices per triangle.
                GraphicsDevice.DrawUserPrimitives(PrimitiveType.TriangleList, vertices, 0, count / 3);
                GraphicsDevice.DepthStencilState = DepthStencilState.Default;
            }
            drawCounter++;
        }
    }
}
