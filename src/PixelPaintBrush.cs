using UnityEngine;
using System;

/// <summary>
/// Paints the pixels that lie within a radius of a segment.
/// </summary>
public class PixelPaintBrush
{
	/// <summary>
	/// Calls paint(x, y, distance) for each pixel of tex within rad of the segment from-to.
	/// </summary>
	public static void ForEachPixel(Vector2 from, Vector2 to, float rad, Texture2D tex, Action<int, int, float> paint)
	{
		int minX = Math.Max(0, (int)Math.Floor(Math.Min(from.x, to.x) - rad));
		int maxX = Math.Min(tex.width - 1, (int)Math.Ceiling(Math.Max(from.x, to.x) + rad));
		int minY = Math.Max(0, (int)Math.Floor(Math.Min(from.y, to.y) - rad));
		int maxY = Math.Min(tex.height - 1, (int)Math.Ceiling(Math.Max(from.y, to.y) + rad));
		Vector2 segment = to - from;
		float lengthSquared = segment.x * segment.x + segment.y * segment.y;
		for (int y = minY; y <= maxY; y++)
		{
			for (int x = minX; x <= maxX; x++)
			{
				float t = lengthSquared == 0 ? 0 : Math.Clamp(((x - from.x) * segment.x + (y - from.y) * segment.y) / lengthSquared, 0f, 1f);
				float distance = Vector2.Distance(new Vector2(x, y), from + segment * t);
				if (distance <= rad)
				{
					paint(x, y, distance);
				}
			}
		}
	}

	/// <summary>
	/// Every pixel within rad takes col; with boundryCheck black pixels stay.
	/// </summary>
	public static Texture2D PaintOutBoundryLine(Vector2 from, Vector2 to, float rad, Color col, float hardness, Texture2D tex, bool boundryCheck)
	{
		ForEachPixel(from, to, rad, tex, (x, y, distance) =>
		{
			if (!boundryCheck || !TextureExtension.Same(tex.GetPixel(x, y), Color.black))
			{
				tex.SetPixel(x, y, col);
			}
		});
		tex.Apply();
		return tex;
	}

	/// <summary>
	/// Pixels within rad move toward col: fully on the segment, not at all at rad. Pixels of
	/// the keep colour stay.
	/// </summary>
	public static Texture2D PaintGlow(Vector2 from, Vector2 to, float rad, Color col, Color keep, float hardness, Texture2D tex)
	{
		ForEachPixel(from, to, rad, tex, (x, y, distance) =>
		{
			Color pixel = tex.GetPixel(x, y);
			if (!TextureExtension.Same(pixel, keep))
			{
				tex.SetPixel(x, y, Color.Lerp(pixel, col, 1 - distance / rad));
			}
		});
		tex.Apply();
		return tex;
	}
}
