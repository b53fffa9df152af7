using UnityEngine;

/// <summary>
/// The brush settings BrushType paints with: a width for each of three slots, the hardness,
/// the colour and the texture painted on.
/// </summary>
public class BrushProperties
{
	// Set here: PaintingScript reads it in a field initializer.
	public static BrushProperties current = new BrushProperties();

	public float[] widths = new float[3];
	public float hardness;
	public Color color;
	public Texture2D texture;

	public void SetTexture(Texture2D tex)
	{
		texture = tex;
	}

	public void SetBrushWidth(float width, int slot)
	{
		widths[slot] = width;
	}

	public void SetBrushHardnes(float value)
	{
		hardness = value;
	}

	public void SetBrushColor(Color col)
	{
		color = col;
	}
}
