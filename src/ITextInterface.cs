/*
 * Renders text into new textures of a given width and height at a scale, optionally centred and
 * offset, in plain, drop-shadow or outlined styles with their own shadow or outline color.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BingoParty
{
	public interface ITextInterface
	{
		Texture2D CreateText(FontType font, int width, int height, float scale, string text, bool centered, Color color);
		
		Texture2D CreateText(FontType font, int width, int height, float scale, string text, bool centered, Color color, Vector2 offset);

		Texture2D CreateTextShadow(FontType font, int width, int height, float shadowOffset, float scale, string text, bool centered, Color color, Color shadowColor, Vector2 offset);

        Texture2D CreateTextOutline(FontType font, int width, int height, float outline, float scale, string text, bool centered, Color color, Color outlineColor, Vector2 offset);
	}
}
