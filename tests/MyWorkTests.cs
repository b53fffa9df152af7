/*
 * Plays saving, listing, reopening, overwriting and deleting drawings on the MyWork screen,
 * checking that the stored names, the files in the MyWork data folder and the visible list entries
 * all agree. Most tests start from SaveTwo, which stores Sample and then Shapes in that order.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MyWorkTests : Play
{
	/// <summary>
	/// A new SqliteManager on each call, so the tests read again after each command instead of
	/// keeping an array.
	/// </summary>
	static string[] Stored()
	{
		return new SqliteManager().GetSqliteString().ToArray();
	}

	static string[] Files()
	{
		// Only the file names, with the folder stripped, so they compare directly with the stored
		// names.
		return Directory.GetFiles(Path.Combine(Application.persistentDataPath, "MyWork")).Select(Path.GetFileName).ToArray();
	}

	static int Entries()
	{
		// A list entry counts only while it is active, so hidden entries are left out.
		return Engine.objects.Count(o => o.name == "Child" && o.activeInHierarchy);
	}

	// Sample filled red, then Shapes with one square filled red, both saved.
	void SaveTwo()
	{
		// Shapes.png has to exist before the paint command opens it.
		MakeShapes();
		Do("paint Sample", "down 100 100", "up", "click OPenSavePanel", "click SaveImage");
		Assert.Equal("Gallery", Application.loadedLevelName);
		Do("paint Shapes", "down 50 50", "up", "click OPenSavePanel", "click SaveImage", "mywork");
	}

	[Fact]
	public void SavedDrawingsAreListed()
	{
		SaveTwo();
		Assert.Equal(2, Stored().Length);
		Assert.StartsWith("Sample&", Stored()[0]);
		Assert.StartsWith("Shapes&", Stored()[1]);
		// Both sides are sorted because Directory.GetFiles has no set order; each stored name must
		// match a file of the same name.
		Assert.Equal(Stored().OrderBy(n => n), Files().OrderBy(n => n));
		Assert.Equal(2, Entries());
	}

	[Fact]
	public void ReopenedWorkHasItsPixelsAndSavesOverItself()
	{
		SaveTwo();
		// Index 1 is the second entry, which the name assert confirms is Shapes.
		Do("click OnButtonClick 1");
		Assert.Equal("PaintScene", Application.loadedLevelName);
		Assert.Equal("Shapes", GlobalValues.currentImage.name);
		Assert.Equal(Red, Pixel(50, 50));
		Assert.Equal(White, Pixel(150, 50));
		Assert.Equal(Black, Pixel(20, 50));

		// The right square is filled and saved again; two rows and two files afterwards mean the
		// save overwrote the entry.
		Do("down 150 50", "up", "click OPenSavePanel", "click SaveImage");
		Assert.Equal("MyWork", Application.loadedLevelName);
		Assert.Equal(2, Stored().Length);
		Assert.Equal(2, Files().Length);
		Do("click OnButtonClick 1");
		Assert.Equal(Red, Pixel(150, 50));
	}

	[Fact]
	public void DeleteRemovesRowFileAndEntry()
	{
		SaveTwo();
		Assert.Null(GameObject.Find("DeleteCurrentImage"));
		// Delete buttons appear only after ShowDeleteBtn, and a second ShowDeleteBtn hides them
		// again.
		Do("click ShowDeleteBtn", "click DeleteCurrentImage 1");
		Assert.Single(Stored());
		Assert.Equal(Stored(), Files());
		Assert.Equal(1, Entries());
		Do("click ShowDeleteBtn");
		Assert.Null(GameObject.Find("DeleteCurrentImage"));
	}

	[Fact]
	public void NameWithoutItsFileIsPassedOver()
	{
		SaveTwo();
		// The row stays but its file is gone, so reloading MyWork logs the error and lists one
		// entry.
		File.Delete(Path.Combine(Application.persistentDataPath, "MyWork", Stored()[0]));
		Assert.Contains("Image not found", Output("click BackButton", "mywork"));
		Assert.Equal(1, Entries());
	}

	[Fact]
	public void BlankSavesGoHomeAndReopenInBlank()
	{
		// A blank drawing saves back to HomeScene and reopens in the Blank scene rather than
		// PaintScene.
		Do("blank", "down 100 100", "up", "click OPenSavePanel", "click SaveImage");
		Assert.Equal("HomeScene", Application.loadedLevelName);
		Do("mywork", "click OnButtonClick");
		Assert.Equal("Blank", Application.loadedLevelName);
		Assert.Equal(Red, Pixel(100, 100));
		Do("click GoBack");
		Assert.Equal("MyWork", Application.loadedLevelName);
		Do("key Escape");
		Assert.Equal("HomeScene", Application.loadedLevelName);
	}
}
