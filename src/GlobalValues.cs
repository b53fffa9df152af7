using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Values shared by the scenes and scripts: the picture being painted, the scene to go back to,
/// the brush and colour in use and the undo/redo snapshots.
/// </summary>
public static class GlobalValues
{
	public static Sprite currentImage;
	public static string previousScene = "";
	public static string LoadedSpriteName = "";
	public static Color[] myWorkPixels;
	public static bool BannerAdded;

	public static Color currentColor;
	public static int BrushNo;
	public static bool BtnDownPaintDisable;
	public static Texture2D brushSelectedTexture;
	public static float brush_Texture_maxDistance;
	public static float textureDistanceCheck;

	public static List<Color32[]> UndoBrushHistory = new List<Color32[]>();
	public static List<Color32[]> RedoBrushHistory = new List<Color32[]>();

	// Placeholders: the real store and page links are not in the files.
	public static string RateUSLink = "https://example.com/placeholder-rate-link";
	public static string fb = "fb://page/placeholder-page-id";
	public static string facebook = "https://example.com/placeholder-facebook-page";
}
