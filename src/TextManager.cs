/*
 * Renders a line of text into a new texture so callers can draw styled captions as ordinary
 * sprites. Each call creates an offscreen render target of the requested size and swaps it in for
 * the current target and depth-stencil buffer. It clears the target to transparent, draws the text
 * with one sprite batch, puts back the previous target and buffer, and returns the target's
 * texture. CreateText draws one copy, CreateTextShadow draws an offset shadow under it and
 * CreateTextOutline draws eight surrounding copies under it. The fonts loaded in Initialize must
 * be in place before any of these calls.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;

namespace BingoParty
{
    class TextManager : Microsoft.Xna.Framework.GameComponent, ITextInterface
    {
        #region vairables
        /// <summary>
        /// Indexed by casting FontType to int, so only the values 0 and 1 select a loaded font: 0
        /// is tuffy and 1 is rabbit.
        /// </summary>
        SpriteFont[] fonts;
        #endregion

        public TextManager(Microsoft.Xna.Framework.Game game) : base(game)
        {
        }

        public override void Initialize()
        {
            fonts = new SpriteFont[2];
            fonts[0] = Game.Content.Load<SpriteFont>(".\\Fonts\\tuffy");
            fonts[1] = Game.Content.Load<SpriteFont>(".\\Fonts\\rabbit");

            base.Initialize();
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
        }

        //external interface functions
        public Texture2D CreateText(FontType font, int width, int height, float scale, string text, bool centered, Color color)
        {
            // Passes a zero offset, so the text sits exactly centered or exactly left-aligned.
            return CreateText(font, width, height, scale, text, centered, color, Vector2.Zero);
        }

        public Texture2D CreateText(FontType font, int width, int height, float scale, string text, bool centered, Color color, Vector2 offset)
        {
            // A new target is created on every call, matching the device's multisample type and
            // quality, so each returned texture belongs to its own target.
            RenderTarget2D renderTarget = new RenderTarget2D(Game.GraphicsDevice, width, height,
                1, SurfaceFormat.Color, Game.GraphicsDevice.PresentationParameters.MultiSampleType, Game.GraphicsDevice.PresentationParameters.MultiSampleQuality);
            // The previous target and depth-stencil buffer are saved so they can be put back
            // before returning. GetRenderTarget returns null while drawing to the back buffer, and
            // passing that null back restores the back buffer.
            RenderTarget oldRenderTarget = Game.GraphicsDevice.GetRenderTarget(0);
            DepthStencilBuffer oldDepthStencil = Game.GraphicsDevice.DepthStencilBuffer;

            // Detaching the depth-stencil buffer keeps a buffer sized for the screen from being
            // paired with a target of a different size; flat text needs no depth test.
            Game.GraphicsDevice.DepthStencilBuffer = null;
            Game.GraphicsDevice.SetRenderTarget(0, renderTarget);
            // Clearing to transparent gives every pixel outside the glyphs zero alpha, so the
            // texture can be drawn over the table.
            Game.GraphicsDevice.Clear(Color.TransparentWhite);

            SpriteBatch batch = new SpriteBatch(Game.GraphicsDevice);
            // Deferred mode draws in call order, and SaveState restores the device render states
            // at End, so the batch leaves no changed state behind.
            batch.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Deferred, SaveStateMode.SaveState);
            if (centered)
            {
                // The position is the target's center and the origin is half the measured text
                // size plus offset. For a 400x100 target and text measuring 200x40 at scale 1, the
                // origin is (100,20) and the text spans x 100 to 300 and y 30 to 70. The origin is
                // scaled with the text, so a positive offset moves the text up and left by offset
                // times scale.
                batch.DrawString(fonts[(int)font], text, new Vector2(width / 2f, height / 2f), color, 0, fonts[(int)font].MeasureString(text) / 2 + offset, scale, SpriteEffects.None, 0);
            }
            else
            {
                // For left-aligned text, only the vertical origin is set, to half the text height,
                // so the text starts at x 0 and is centered vertically in the target.
                batch.DrawString(fonts[(int)font], text, new Vector2(0, height / 2f), color, 0, new Vector2(0, fonts[(int)font].MeasureString(text).Y / 2) + offset, scale, SpriteEffects.None, 0);
            }

            batch.End();
            batch.Dispose();

            Game.GraphicsDevice.DepthStencilBuffer = oldDepthStencil;
            Game.GraphicsDevice.SetRenderTarget(0, oldRenderTarget as RenderTarget2D);

            // The target is unbound by this point, which is when its rendered contents can be read
            // through GetTexture.
            return renderTarget.GetTexture();
        }

        public Texture2D CreateTextShadow(FontType font, int width, int height, float shadowOffset, float scale, string text, bool centered, Color color, Color shadowColor, Vector2 offset)
        {
            RenderTarget2D renderTarget = new RenderTarget2D(Game.GraphicsDevice, width, height,
                1, SurfaceFormat.Color, Game.GraphicsDevice.PresentationParameters.MultiSampleType, Game.GraphicsDevice.PresentationParameters.MultiSampleQuality);
            RenderTarget oldRenderTarget = Game.GraphicsDevice.GetRenderTarget(0);
            DepthStencilBuffer oldDepthStencil = Game.GraphicsDevice.DepthStencilBuffer;

            Game.GraphicsDevice.DepthStencilBuffer = null;
            Game.GraphicsDevice.SetRenderTarget(0, renderTarget);
            Game.GraphicsDevice.Clear(Color.TransparentWhite);

            SpriteBatch batch = new SpriteBatch(Game.GraphicsDevice);
            batch.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Deferred, SaveStateMode.SaveState);
            if (centered)
            {
                // The shadow copy is drawn first so the main text covers it. It is moved left and
                // down by shadowOffset in target pixels, regardless of scale; with shadowOffset 3
                // the shadow sits 3 pixels left of and 3 pixels below the text.
                batch.DrawString(fonts[(int)font], text, new Vector2(width / 2f - shadowOffset, height / 2f + shadowOffset), shadowColor, 0, fonts[(int)font].MeasureString(text) / 2 + offset, scale, SpriteEffects.None, 0);
                batch.DrawString(fonts[(int)font], text, new Vector2(width / 2f, height / 2f), color, 0, fonts[(int)font].MeasureString(text) / 2 + offset, scale, SpriteEffects.None, 0);
            }
            else
            {
                // Same order as the centered case, using the left-aligned origin.
                batch.DrawString(fonts[(int)font], text, new Vector2(0 - shadowOffset, height / 2f + shadowOffset), shadowColor, 0, new Vector2(0, fonts[(int)font].MeasureString(text).Y / 2) + offset, scale, SpriteEffects.None, 0);
                batch.DrawString(fonts[(int)font], text, new Vector2(0, height / 2f), color, 0, new Vector2(0, fonts[(int)font].MeasureString(text).Y / 2) + offset, scale, SpriteEffects.None, 0);
            }

            batch.End();
            batch.Dispose();

            Game.GraphicsDevice.DepthStencilBuffer = oldDepthStencil;
            Game.GraphicsDevice.SetRenderTarget(0, oldRenderTarget as RenderTarget2D);

            return renderTarget.GetTexture();
        }

        public Texture2D CreateTextOutline(FontType font, int width, int height, float outline, float scale, string text, bool centered, Color color, Color outlineColor, Vector2 offset)
        {
            RenderTarget2D renderTarget = new RenderTarget2D(Game.GraphicsDevice, width, height,
                1, SurfaceFormat.Color, Game.GraphicsDevice.PresentationParameters.MultiSampleType, Game.GraphicsDevice.PresentationParameters.MultiSampleQuality);
            RenderTarget oldRenderTarget = Game.GraphicsDevice.GetRenderTarget(0);
            DepthStencilBuffer oldDepthStencil = Game.GraphicsDevice.DepthStencilBuffer;

            Game.GraphicsDevice.DepthStencilBuffer = null;
            Game.GraphicsDevice.SetRenderTarget(0, renderTarget);
            Game.GraphicsDevice.Clear(Color.TransparentWhite);

            SpriteBatch batch = new SpriteBatch(Game.GraphicsDevice);
            batch.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Deferred, SaveStateMode.SaveState);

            // 0.707 is about one over the square root of two, so each diagonal copy lies the same
            // distance outline from the center as the straight ones. With outline 2, inset is
            // 1.414 and a diagonal copy sits at (1.414, 1.414), about 2 pixels away.
            float inset = outline * 0.707f;
            if (centered)
            {
                // Eight outline-colored copies go at the four axis and four diagonal directions.
                // The main text is drawn last at the center, so in deferred order it lies over all
                // of them.
                batch.DrawString(fonts[(int)font], text, new Vector2(width / 2f - outline, height / 2f), outlineColor, 0, fonts[(int)font].MeasureString(text) / 2 + offset, scale, SpriteEffects.None, 0);
                batch.DrawString(fonts[(int)font], text, new Vector2(width / 2f, height / 2f + outline), outlineColor, 0, fonts[(int)font].MeasureString(text) / 2 + offset, scale, SpriteEffects.None, 0);
                batch.DrawString(fonts[(int)font], text, new Vector2(width / 2f + outline, height / 2f), outlineColor, 0, fonts[(int)font].MeasureString(text) / 2 + offset, scale, SpriteEffects.None, 0);
                batch.DrawString(fonts[(int)font], text, new Vector2(width / 2f, height / 2f - outline), outlineColor, 0, fonts[(int)font].MeasureString(text) / 2 + offset, scale, SpriteEffects.None, 0);
                batch.DrawString(fonts[(int)font], text, new Vector2(width / 2f - inset, height / 2f + inset), outlineColor, 0, fonts[(int)font].MeasureString(text) / 2 + offset, scale, SpriteEffects.None, 0);
                batch.DrawString(fonts[(int)font], text, new Vector2(width / 2f - inset, height / 2f - inset), outlineColor, 0, fonts[(int)font].MeasureString(text) / 2 + offset, scale, SpriteEffects.None, 0);
                batch.DrawString(fonts[(int)font], text, new Vector2(width / 2f + inset, height / 2f + inset), outlineColor, 0, fonts[(int)font].MeasureString(text) / 2 + offset, scale, SpriteEffects.None, 0);
                batch.DrawString(fonts[(int)font], text, new Vector2(width / 2f + inset, height / 2f - inset), outlineColor, 0, fonts[(int)font].MeasureString(text) / 2 + offset, scale, SpriteEffects.None, 0);
                batch.DrawString(fonts[(int)font], text, new Vector2(width / 2f, height / 2f), color, 0, fonts[(int)font].MeasureString(text) / 2 + offset, scale, SpriteEffects.None, 0);
            }
            else
            {
                // The same eight copies are placed around the left-aligned position, and the main
                // text again comes last.
                batch.DrawString(fonts[(int)font], text, new Vector2(0 - outline, height / 2f), outlineColor, 0, new Vector2(0, fonts[(int)font].MeasureString(text).Y / 2) + offset, scale, SpriteEffects.None, 0);
                batch.DrawString(fonts[(int)font], text, new Vector2(0, height / 2f + outline), outlineColor, 0, new Vector2(0, fonts[(int)font].MeasureString(text).Y / 2) + offset, scale, SpriteEffects.None, 0);
                batch.DrawString(fonts[(int)font], text, new Vector2(0 + outline, height / 2f), outlineColor, 0, new Vector2(0, fonts[(int)font].MeasureString(text).Y / 2) + offset, scale, SpriteEffects.None, 0);
                batch.DrawString(fonts[(int)font], text, new Vector2(0, height / 2f - outline), outlineColor, 0, new Vector2(0, fonts[(int)font].MeasureString(text).Y / 2) + offset, scale, SpriteEffects.None, 0);
                batch.DrawString(fonts[(int)font], text, new Vector2(0 - inset, height / 2f + inset), outlineColor, 0, new Vector2(0, fonts[(int)font].MeasureString(text).Y / 2) + offset, scale, SpriteEffects.None, 0);
                batch.DrawString(fonts[(int)font], text, new Vector2(0 - inset, height / 2f - inset), outlineColor, 0, new Vector2(0, fonts[(int)font].MeasureString(text).Y / 2) + offset, scale, SpriteEffects.None, 0);
                batch.DrawString(fonts[(int)font], text, new Vector2(0 + inset, height / 2f + inset), outlineColor, 0, new Vector2(0, fonts[(int)font].MeasureString(text).Y / 2) + offset, scale, SpriteEffects.None, 0);
                batch.DrawString(fonts[(int)font], text, new Vector2(0 + inset, height / 2f - inset), outlineColor, 0, new Vector2(0, fonts[(int)font].MeasureString(text).Y / 2) + offset, scale, SpriteEffects.None, 0);
                batch.DrawString(fonts[(int)font], text, new Vector2(0, height / 2f), color, 0, new Vector2(0, fonts[(int)font].MeasureString(text).Y / 2) + offset, scale, SpriteEffects.None, 0);
            }

            batch.End();
            batch.Dispose();

            Game.GraphicsDevice.DepthStencilBuffer = oldDepthStencil;
            Game.GraphicsDevice.SetRenderTarget(0, oldRenderTarget as RenderTarget2D);

            return renderTarget.GetTexture();
        }
    }
}
