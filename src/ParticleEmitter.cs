/*
 * Emits particles at a steady rate along a moving path, independent of frame rate. Each Update
 * spreads the particles due for the elapsed time evenly between the previous and new positions,
 * all with the frame's average velocity. The unspent part of an interval carries over to the next
 * call.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;

namespace BingoParty
{
    public class ParticleEmitter
    {
        private ParticleSystem particleSystem;
        private float timeBetweenParticles;
        private Vector3 previousPosition;
        private float timeLeftOver;

        public ParticleEmitter(ParticleSystem particleSystem, float particlesPerSecond, Vector3 initialPosition)
        {
            this.particleSystem = particleSystem;
            timeBetweenParticles = 1f / particlesPerSecond;
            previousPosition = initialPosition;
        }

        public void Update(GameTime gameTime, Vector3 newPosition)
        {
            if (gameTime == null)
            {
                throw new ArgumentNullException("gameTime");
            }

            float dt = (float)gameTime.ElapsedGameTime.TotalSeconds;

            // Zero elapsed time skips emission, which also avoids dividing by dt.
            if (dt > 0)
            {
                Vector3 velocity = (newPosition - previousPosition) / dt;

                float time = timeLeftOver + dt;
                float positionOffset = -timeLeftOver;

                // Example at 20 per second (interval 0.05) with 0.02 left over and dt 0.1:
                // particles are placed at mu 0.3 and 0.8, and 0.02 carries over.
                while (time > timeBetweenParticles)
                {
                    positionOffset += timeBetweenParticles;
                    time -= timeBetweenParticles;

                    float mu = positionOffset / dt;

                    Vector3 position = Vector3.Lerp(previousPosition, newPosition, mu);

                    particleSystem.AddParticle(position, velocity);
                }

                timeLeftOver = time;
            }

            previousPosition = newPosition;
        }
    }
}
