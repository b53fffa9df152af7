using UnityEngine;
using System;

/// <summary>
/// Finds the pixel of a sprite under the mouse pointer.
/// </summary>
public class SpriteProperties
{
	/// <summary>
	/// The mouse position goes through the main camera and the renderer's transform to a pixel
	/// of the sprite's texture; false when that pixel is outside the texture.
	/// </summary>
	public static bool GetSpritePixelColorUnderMousePointer(SpriteRenderer spriteRenderer, out Color color, out Vector2 pixel, GameObject go)
	{
		Sprite sprite = spriteRenderer.sprite;
		Vector2 local = spriteRenderer.transform.InverseTransformPoint(Camera.main.ScreenToWorldPoint(Input.mousePosition));
		pixel = new Vector2((float)Math.Floor(local.x * sprite.pixelsPerUnit + sprite.pivot.x + sprite.rect.x),
			(float)Math.Floor(local.y * sprite.pixelsPerUnit + sprite.pivot.y + sprite.rect.y));
		color = Color.clear;
		if (pixel.x < 0 || pixel.y < 0 || pixel.x >= sprite.texture.width || pixel.y >= sprite.texture.height)
		{
			return false;
		}
		color = sprite.texture.GetPixel((int)pixel.x, (int)pixel.y);
		return true;
	}
}
