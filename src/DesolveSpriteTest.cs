using UnityEngine;

/// <summary>
/// Sits on the outline object and writes the outline onto the canvas, so fills stop at it and
/// strokes over it are mended.
/// </summary>
public class DesolveSpriteTest : MonoBehaviour
{
	public SpriteRenderer ImageToFill;

	public void MergeImages()
	{
		Color32[] outline = GetComponent<SpriteRenderer>().sprite.texture.GetPixels32();
		Texture2D canvas = ImageToFill.sprite.texture;
		Color32[] pixels = canvas.GetPixels32();
		for (int i = 0; i < outline.Length; i++)
		{
			// Dark pixels with alpha of 0.5 or more are the outline.
			if (outline[i].a >= 128 && outline[i].r < 128 && outline[i].g < 128 && outline[i].b < 128)
			{
				pixels[i] = Color.black;
			}
		}
		canvas.SetPixels32(pixels);
		canvas.Apply();
	}
}
