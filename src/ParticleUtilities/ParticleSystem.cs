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

            if (dt > 0)
            {
                // Work out how fast we are moving.
                Vector3 velocity = (newPosition - previousPosition) / dt;

                float timeToSpend = timeLeftOver + dt;
                float currentTime = -timeLeftOver;

                // Counter for adding particles.
                while (timeToSpend > timeBetweenParticles)
                {
                    currentTime += timeBetweenParticles;
                    timeToSpend -= timeBetweenParticles;

                    // Work out the optimal position for this particle. This will produce evenly
                    // spaced particles regardless of the object speed, particle creation frequency,
                    // or game update rate.
                    float mu = currentTime / dt;

                    Vector3 position = Vector3.Lerp(previousPosition, newPosition, mu);

                    // Create the particle.
                    particleSystem.AddParticle(position, velocity);
                }

                timeLeftOver = timeToSpend;
            }

            previousPosition = newPosition;
        }
    }
}
