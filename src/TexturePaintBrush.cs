using UnityEngine;

/// <summary>
/// Stamps a brush texture onto the canvas.
/// </summary>
public class TexturePaintBrush
{
	/// <summary>
	/// The brush, at its own size, is centred on from; each pixel under it moves toward col by
	/// the brush pixel's alpha.
	/// </summary>
	public static Texture2D PaintOutBoundryPatterns(Vector2 from, Vector2 to, float rad, Texture2D brush, Texture2D tex, Color col)
	{
		int left = (int)from.x - brush.width / 2;
		int bottom = (int)from.y - brush.height / 2;
		for (int y = 0; y < brush.height; y++)
		{
			for (int x = 0; x < brush.width; x++)
			{
				int texX = left + x, texY = bottom + y;
				if (texX >= 0 && texY >= 0 && texX < tex.width && texY < tex.height)
				{
					tex.SetPixel(texX, texY, Color.Lerp(tex.GetPixel(texX, texY), col, brush.GetPixel(x, y).a));
				}
			}
		}
		tex.Apply();
		return tex;
	}
}
