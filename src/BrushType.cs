using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Paints one stroke segment with the brush PaintingScript hands over by number: -1 eraser,
/// 0 glow line, 1 dotted line, 2 coloured line, 3 pattern, 4 and above the texture brush.
/// </summary>
public class BrushType
{
	/// <summary>
	/// The segment runs from point back to previous; at a stroke's first point previous is
	/// Vector2.zero and the segment is the point alone.
	/// </summary>
	public void Brush(Vector2 point, Vector2 previous, int brushNo, Texture2D tex, List<Color> colors, Texture2D brushTexture)
	{
		BrushProperties brush = BrushProperties.current;
		Color col = GlobalValues.currentColor;
		Vector2 to = previous == Vector2.zero ? point : previous;
		switch (brushNo)
		{
			case -1:
				Drawing.Eraser(point, to, brush.widths[1], tex);
				break;
			case 0:
			case 1:
				Drawing.PaintLine(point, to, brush.widths[0], brush.widths[1], col, brush.hardness, tex, false, brushNo == 1);
				break;
			case 2:
				Drawing.PaintColoredLine(point, to, brush.widths[2], col, brush.hardness, tex, false);
				break;
			case 3:
				Drawing.PaintPatterns(point, to, brush.widths[2], brush.hardness, brushTexture, tex, false);
				break;
			default:
				Drawing.PaintTextureBrush(point, to, brush.widths[2], brushTexture, tex, col, GlobalValues.textureDistanceCheck);
				break;
		}
	}
}
