/*
 * Fire particle system: loaded with a type, effect, settings and texture, fed particles or a count
 * at a position, given camera matrices, then drawn or reset.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BingoParty
{
    public interface IFireInterface
    {
        void LoadSettings(ParticleType type, Effect effect, ParticleSettings settings, Texture2D texture);

        void AddParticle(Vector3 position, Vector3 velocity);

        void UpdateFire(int count, Vector3 position);

        void SetCamera(Matrix view, Matrix projection);

        ParticleType GetParticleType();

        void Reset();

        void Draw();
    }
}
