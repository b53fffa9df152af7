using UnityEngine;

/// <summary>
/// Paints a pattern, tiled from its texture, within a radius of a segment.
/// </summary>
public class PatternPaintBrush
{
	public static Texture2D PaintOutBoundryPatterns(Vector2 from, Vector2 to, float rad, float hardness, Texture2D pattern, Texture2D tex)
	{
		PixelPaintBrush.ForEachPixel(from, to, rad, tex, (x, y, distance) =>
		{
			tex.SetPixel(x, y, pattern.GetPixel(x % pattern.width, y % pattern.height));
		});
		tex.Apply();
		return tex;
	}
}
