/*
 * Draws a menu cursor at a given position with a glow value that rises and falls by one step on
 * every call to Draw. The glow state is kept between calls, so the pulse moves forward once per
 * draw rather than per unit of time.
 */
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace BingoParty
{
    public class Cursor
    {
        private GraphicsDevice graphics;
        private TextureModel texture;

        protected bool glowIn;
        protected float glowAmount;

        public Cursor(GraphicsDevice newGraphics, Matrix projMatrix, TextureModel newTexture)
        {
            graphics = newGraphics;
            texture = newTexture;

            glowAmount = 0;
            glowIn = true;
        }

        /// 
        /// Draws the cursor at the current position with a pulsing glow
        /// 
        /// Matrix   - Current View Matrix
        /// Vector3  - Current Menu Option Postion
        public void Draw(Matrix viewMatrix, Vector3 position)
        {
            // The glow climbs 0.01 per call. Past 0.75 it drops back to 0.25 and glowIn flips. The
            // passed value therefore rises from 0.25 to 0.75, then falls from 0.75 to 0.25 through
            // 1 - glowAmount, about 50 calls each way. The first rise starts from 0.
            glowAmount = glowAmount + 0.01f;

            if (glowAmount > 0.75f)
            {
                glowAmount = 0.25f;
                glowIn = !glowIn;
            }

            if (glowIn)
            {
                texture.Draw(ref viewMatrix, position, glowAmount);
            }
            else
            {
                texture.Draw(ref viewMatrix, position, 1f - glowAmount);
            }
        }
    }
}
