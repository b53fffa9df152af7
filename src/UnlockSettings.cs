using UnityEngine;
using System.IO;

/// <summary>
/// Liked unlocks the brush and Rated the locked colours; both are kept in a file under
/// persistentDataPath, 0 until saved.
/// </summary>
public static class UnlockSettings
{
	public static int Liked;
	public static int Rated;

	static string FilePath
	{
		get { return Path.Combine(Application.persistentDataPath, "UnlockSettings.txt"); }
	}

	public static void Save()
	{
		File.WriteAllLines(FilePath, new string[] { Liked.ToString(), Rated.ToString() });
	}

	public static void Load()
	{
		string[] values = File.Exists(FilePath) ? File.ReadAllLines(FilePath) : new string[] { "0", "0" };
		Liked = int.Parse(values[0]);
		Rated = int.Parse(values[1]);
	}
}
