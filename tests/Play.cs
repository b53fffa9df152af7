/*
 * Base for the test classes: each instance gets a new Player and a new temporary
 * persistentDataPath, and helpers turn Player commands into drags, captured console output, pixel
 * reads and prepared files. Parallel runs are turned off for the assembly because Engine.objects,
 * GlobalValues and Console are static and shared.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test plays the game through the start's Player, on a data folder of its own.
/// </summary>
public abstract class Play
{
	protected static readonly Color32 White = Color.white, Black = Color.black, Red = Color.red;
	protected readonly Player player = new Player();

	protected Play()
	{
		// A new temporary folder for each test, so nothing saved under it carries over to the next
		// test.
		Application.persistentDataPath = Directory.CreateTempSubdirectory("paint").FullName;
		// These static fields would otherwise keep the previous test's values.
		GlobalValues.RedoBrushHistory.Clear();
		GlobalValues.textureDistanceCheck = 0;
	}

	protected void Do(params string[] commands)
	{
		foreach (string command in commands)
			player.Do(command);
	}

	protected string Output(params string[] commands)
	{
		// The console is restored in finally, even when a command throws.
		TextWriter console = Console.Out;
		StringWriter printed = new StringWriter();
		Console.SetOut(printed);
		try
		{
			Do(commands);
		}
		finally
		{
			Console.SetOut(console);
		}
		return printed.ToString();
	}

	// A drag along the row y, one move every step pixels.
	protected void Drag(int y, int fromX, int toX, int step = 10)
	{
		Do("down " + fromX + " " + y);
		// Example: Drag(100, 20, 100) moves to 30, 40 and so on up to 100, eight moves in all; a
		// toX that is off the step is never reached.
		for (int x = fromX + step; x <= toX; x += step)
			Do("move " + x + " " + y);
		Do("up");
	}

	protected static Color32 Pixel(int x, int y)
	{
		// Row 0 is the bottom of the texture, so y counts up from the bottom.
		return PaintingScript.current.texture.GetPixel(x, y);
	}

	protected static GameObject Named(string name, int n = 0)
	{
		// n counts inactive objects too, in Engine.objects order; ElementAt throws if there are
		// too few.
		return Engine.objects.Where(o => o.name == name).ElementAt(n);
	}

	protected static void UnlockBrush()
	{
		// Saves the liked state so the brush panel opens without the like prompt.
		UnlockSettings.Liked = 1;
		UnlockSettings.Save();
	}

	// Images/Shapes: two closed squares, (20..80, 20..80) and (120..180, 20..80), on 200 × 200.
	protected static void MakeShapes()
	{
		Texture2D outline = new Texture2D(200, 200);
		// Each i draws one pixel of every side of both squares: the rows at y 20 and 80, and the
		// columns at left and left + 60.
		for (int i = 20; i <= 80; i++)
			foreach (int left in new[] { 20, 120 })
			{
				outline.SetPixel(left + i - 20, 20, Color.black);
				outline.SetPixel(left + i - 20, 80, Color.black);
				outline.SetPixel(left, i, Color.black);
				outline.SetPixel(left + 60, i, Color.black);
			}
		// Written under Resources.folder so the game finds it as Images/Shapes.
		File.WriteAllBytes(Path.Combine(Resources.folder, "Images", "Shapes.png"), outline.EncodeToPNG());
	}
}
