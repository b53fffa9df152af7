using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Flood fill for the canvas texture.
/// </summary>
public static class TextureExtension
{
	/// <summary>
	/// The pixels joined (4 ways) to (x, y) that have its colour take color.
	/// </summary>
	public static void FloodFillArea(this Texture2D tex, int x, int y, Color color)
	{
		Color32[] pixels = tex.GetPixels32();
		int width = tex.width;
		Color32 target = pixels[y * width + x];
		if (Same(target, color))
		{
			return;
		}
		Stack<int> open = new Stack<int>();
		open.Push(y * width + x);
		while (open.Count > 0)
		{
			int i = open.Pop();
			if (!Same(pixels[i], target))
			{
				continue;
			}
			pixels[i] = color;
			if (i % width > 0) open.Push(i - 1);
			if (i % width < width - 1) open.Push(i + 1);
			if (i >= width) open.Push(i - width);
			if (i + width < pixels.Length) open.Push(i + width);
		}
		tex.SetPixels32(pixels);
	}

	public static bool Same(Color32 a, Color32 b)
	{
		return a.r == b.r && a.g == b.g && a.b == b.b && a.a == b.a;
	}
}
