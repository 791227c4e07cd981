/*
 * Particle system contract that declares the same members as IFireInterface and IFrameInterface
 * together: settings, particles, glow, frame and fire updates, camera, reset and drawing.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BingoParty
{
	public interface IBingoInterface
	{
		void LoadSettings(ParticleType type, Effect effect, ParticleSettings settings, Texture2D texture);

		void AddParticle(Vector3 position, Vector3 velocity);

		void UpdateGlow(int countX, int countY, Vector3 position, float sizeX, float sizeY);

		void UpdateFrame(int countX, int countY, Vector3 position, float sizeX, float sizeY);

		void UpdateFire(int count, Vector3 position);

		/// <summary>
		/// Takes both matrices so particles are placed with the scene's camera.
		/// </summary>
		void SetCamera(Matrix view, Matrix projection);

		ParticleType GetParticleType();

		void Reset();

		void Draw();
	}
}
