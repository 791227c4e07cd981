using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BingoParty
{
    /// <summary>
    /// The appearance and motion of one particle system, loaded from the content files in
    /// Content/Particles and handed to ParticleSystem.LoadSettings.
    /// </summary>
    public class ParticleSettings
    {
        public int MaxParticles;
        public TimeSpan Duration;
        public float DurationRandomness;
        public float EmitterVelocitySensitivity;
        public float MinHorizontalVelocity;
        public float MaxHorizontalVelocity;
        public float MinVerticalVelocity;
        public float MaxVerticalVelocity;
        public Vector3 Gravity;
        public float EndVelocity;
        public Color MinColor;
        public Color MaxColor;
        public float MinRotateSpeed;
        public float MaxRotateSpeed;
        public float MinStartSize;
        public float MaxStartSize;
        public float MinEndSize;
        public float MaxEndSize;
        public Blend SourceBlend;
        public Blend DestinationBlend;
    }
}
