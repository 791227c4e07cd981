using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;

namespace BingoParty
{
    public interface IAssetInterface
    {
        /// <param name="assetID">The ID of the asset to read a model from.</param>
        /// <returns>A model read from the asset list.</returns>
        Model LoadModel(int assetID);

        /// <returns>A particle effect read from the asset list.</returns>
        Effect LoadParticleEffect();

        /// <returns>A menu effect read from the asset list.</returns>
        Effect LoadMenuEffect();

        /// <returns>A video clip read from the asset list.</returns>
        Video LoadVideo();

        /// <param name="type">A particle type to be read from the asset list.</param>
        /// <returns>Particle settings for the specified particle type.</returns>
        ParticleSettings LoadParticle(ParticleType type);

        /// <param name="card">Card type to load the pattern for.</param>
        /// <param name="pattern">Pattern to load for a card type.</param>
        /// <returns>A card pattern read from the asset list.</returns>
        Texture2D LoadPattern(CardType card, PatternType pattern);

        /// <param name="assetID">The ID of the asset to read a texture from.</param>
        /// <returns>A texture read from the asset list.</returns>
        Texture2D LoadTexture(int assetID);

        /// <param name="type">The type of mark texture to be read from the asset list.</param>
        /// <returns>A mark texture read from the asset list.</returns>
        Texture2D LoadMarkTexture(MarkType type);

        /// <param name="type">The type of particle texture to be read from the asset list.</param>
        /// <returns>A particle texture read from the asset list.</returns>
        Texture2D LoadParticleTexture(ParticleType type);

        /// <param name="type">The type of table texture to be read from the asset list.</param>
        /// <returns>A table texture read from the asset list.</returns>
        Texture2D LoadTableTexture(Table type);

        /// <param name="type">The type of color texture to be read from the asset list.</param>
        /// <returns>A color texture read from the asset list.</returns>
        Texture2D LoadColorTexture(InkColor type);

        /// <param name="number">The number on the spot to create.</param>
        /// <returns>A spot texture read from the asset list.</returns>
        Texture2D LoadSpotTexture(int number, Color color);
    }
}
