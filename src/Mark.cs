/*
 * Draws a board mark at a given position as up to two layers: the plain texture first, then the
 * colour texture tinted by the public color field. A layer that is null is skipped.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BingoParty
{
    public class Mark
    {
        public MarkType type;
        TextureModel texture;
        TextureModel colorTexture;
        /// <summary>
        /// The constructor does not set this, so it stays Vector3.Zero until a caller assigns a
        /// tint.
        /// </summary>
        public Vector3 color;

        public Mark(MarkType newType, TextureModel newTexture, TextureModel newColorTexture)
        {
            this.type = newType;
            this.texture = newTexture;
            this.colorTexture = newColorTexture;
        }

        public void Draw(Matrix viewMatrix, Vector3 position)
        {
            if (this.texture != null)
            {
                this.texture.Draw(ref viewMatrix, position, 1.0f);
            }

            if (this.colorTexture != null)
            {
                this.colorTexture.Draw(ref viewMatrix, position, this.color, 1.0f);
            }

        }
    }
}
