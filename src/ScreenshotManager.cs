using UnityEngine;
using System.IO;

/// <summary>
/// Writes a drawing to persistentDataPath/MyWork and lists it in My Work.
/// </summary>
public class ScreenshotManager
{
	/// <summary>
	/// Writes name.type and stores that file name unless it is stored already, so a reopened
	/// work saves over its own file.
	/// </summary>
	public static void SaveImage(Texture2D texture, string name, string type)
	{
		string fileName = name + "." + type;
		string folder = Path.Combine(Application.persistentDataPath, "MyWork");
		Directory.CreateDirectory(folder);
		File.WriteAllBytes(Path.Combine(folder, fileName), texture.EncodeToPNG());
		SqliteManager manager = new SqliteManager();
		if (!manager.GetSqliteString().Contains(fileName))
		{
			manager.InsertRow("storedImage", "Name", fileName);
		}
	}
}
