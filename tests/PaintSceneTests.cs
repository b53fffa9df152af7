/*
 * Drives the paint screen through Play's commands: loading a picture, flood fill up to an outline,
 * undo and redo, brushes, stamp spacing, the eraser, and taps or drags off the canvas. Results are
 * read through Pixel on PaintingScript.current's texture and through the count in
 * GlobalValues.UndoBrushHistory. Brush tests call UnlockBrush first, because the brush panel is
 * locked until Like.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PaintSceneTests : Play
{
	[Fact]
	public void StartBuildsThePaintSceneAndFollowsLoadLevel()
	{
		// Output captures the analytics lines that are printed while the scene loads.
		string printed = Output("paint Sample");
		Assert.Equal("PaintScene", Application.loadedLevelName);
		Assert.Equal(200, PaintingScript.current.texture.width);
		Assert.Equal(200, PaintingScript.current.texture.height);
		Assert.Equal(White, Pixel(0, 0));
		Assert.Contains("Analytics screen: Paint Screen", printed);
		Assert.Contains("Analytics event: Levels Played |  | User is coloring Sample", printed);
		Do("key Escape");
		Assert.Equal("Gallery", Application.loadedLevelName);
		Assert.Contains("Analytics screen: My Work Screen", Output("mywork"));
		Assert.Equal("MyWork", Application.loadedLevelName);
	}

	[Fact]
	public void FillTakesTheRegionUpToTheOutlineAndUndoRedoTakeItBack()
	{
		MakeShapes();
		// SelectColor 1 is green; the tap at (50, 50) lands inside the left square.
		Do("paint Shapes", "click SelectColor 1", "down 50 50", "up");
		Color32 green = new Color(0, 0.5f, 0), blue = new Color(0, 0, 1);
		Assert.Equal(green, Pixel(50, 50));
		// (21, 79) is the inner corner beside the outline, so the fill reaches the edge; (150, 50)
		// in the other square and (100, 150) outside both squares stay white.
		Assert.Equal(green, Pixel(21, 79));
		Assert.Equal(Black, Pixel(20, 50));
		Assert.Equal(White, Pixel(150, 50));
		Assert.Equal(White, Pixel(100, 150));

		Do("click SelectColor 2", "down 150 50", "up");
		Assert.Equal(blue, Pixel(150, 50));
		// Undo takes back only the last fill, the blue one, and redo puts it back.
		Do("click UndoPaint");
		Assert.Equal(White, Pixel(150, 50));
		Assert.Equal(green, Pixel(50, 50));
		Do("click ReDoPaint");
		Assert.Equal(blue, Pixel(150, 50));
	}

	[Fact]
	public void TapOutsideTheCanvasChangesNothing()
	{
		Do("paint Sample");
		// x 250 is past the 200-pixel canvas, so the tap logs an error and adds no undo snapshot.
		string printed = Output("down 250 50", "up");
		Assert.Contains("Error getting color.", printed);
		Assert.Empty(GlobalValues.UndoBrushHistory);
		Assert.Equal(White, Pixel(199, 50));
	}

	[Fact]
	public void UndoKeepsFifteenSnapshots()
	{
		Do("paint Sample");
		// Colour indexes cycle 0, 1, 2, so each fill differs from the one before; after 17 fills
		// the history holds 15.
		for (int i = 0; i < 17; i++)
			Do("click SelectColor " + i % 3, "down 50 50", "up");
		Assert.Equal(15, GlobalValues.UndoBrushHistory.Count);
	}

	[Fact]
	public void EachStrokeIsUndoneOnItsOwn()
	{
		UnlockBrush();
		Do("paint Sample", "click showBrushPanel", "click brushIndex 2");
		// Each drag is its own snapshot, and undo removes the later stroke at row 150 first.
		Drag(100, 20, 100);
		Drag(150, 20, 100);
		Assert.Equal(2, GlobalValues.UndoBrushHistory.Count);
		Assert.Equal(Red, Pixel(50, 100));
		Assert.Equal(Red, Pixel(50, 150));
		Do("click UndoPaint");
		Assert.Equal(White, Pixel(50, 150));
		Assert.Equal(Red, Pixel(50, 100));
		Do("click UndoPaint");
		Assert.Equal(White, Pixel(50, 100));
	}

	[Fact]
	public void ClearLeavesAWhiteCanvasWithTheOutline()
	{
		MakeShapes();
		// NewImgae clears the fill but keeps the black outline, and it closes the erase dialog.
		Do("paint Shapes", "down 50 50", "up", "click ShowEraseDialog", "click NewImgae");
		Assert.Equal(White, Pixel(50, 50));
		Assert.Equal(Black, Pixel(20, 50));
		Assert.False(GameObject.Find("EraseDialog"));
	}

	[Fact]
	public void GlowLineHasAWhiteCoreThatTurnsPureWhiteAfterTheStroke()
	{
		UnlockBrush();
		// The pointer stays down so the stroke can be checked mid-drag: a near-white core on the
		// line, a red glow 15 pixels off it with green between 0 and 200, and plain white 30
		// pixels off.
		Do("paint Sample", "click showBrushPanel", "click brushIndex 0", "down 20 100", "move 60 100", "move 100 100", "move 140 100");
		Assert.Equal(new Color32(254, 254, 254, 255), Pixel(60, 100));
		Color32 glow = Pixel(60, 115);
		Assert.True(glow.r == 255 && glow.g < 200 && glow.g > 0);
		Assert.Equal(White, Pixel(60, 130));
		Do("up");
		Assert.Equal(White, Pixel(60, 100));
	}

	[Fact]
	public void FarSamplesOfBrushFiveAreFilledIn()
	{
		UnlockBrush();
		// The move from 20 jumps 100 pixels to 120; (60, 100) inside that gap must be red, while
		// (65, 100) stays white.
		Do("paint Sample", "click showBrushPanel", "click brushIndex 5", "down 20 100", "move 120 100", "move 130 100", "up");
		Assert.Equal(Red, Pixel(60, 100));
		Assert.Equal(White, Pixel(65, 100));
	}

	[Fact]
	public void SpacingSliderSpacesTheTextureBrushStamps()
	{
		UnlockBrush();
		// Texture width 40 and brush width 1, then moves every 5 pixels from 20 to 180: red at 65
		// and 110, with white at 20 and 88 between stamps.
		Do("paint Sample", "click showBrushPanel", "slider SetTextureWidth 40", "slider selected_Brush_Width 1");
		Drag(100, 20, 180, 5);
		Assert.Equal(White, Pixel(20, 100));
		Assert.Equal(Red, Pixel(65, 100));
		Assert.Equal(White, Pixel(88, 100));
		Assert.Equal(Red, Pixel(110, 100));
	}

	[Fact]
	public void EraserPaintsWhiteAlongTheDrag()
	{
		// A red fill comes first so the eraser's white path shows; row 120 stays red, off the
		// drag.
		Do("paint Sample", "down 100 100", "up", "click Eraser");
		Drag(100, 20, 100);
		Assert.Equal(White, Pixel(50, 100));
		Assert.Equal(Red, Pixel(50, 120));
	}

	[Fact]
	public void DragOutsideTheCanvasPaintsNothing()
	{
		UnlockBrush();
		Do("paint Sample", "click showBrushPanel", "click brushIndex 2");
		// The whole drag runs from x 210 to 300, right of the canvas.
		Drag(100, 210, 300);
		Assert.Empty(GlobalValues.UndoBrushHistory);
		Assert.Equal(White, Pixel(199, 100));
	}

	[Fact]
	public void BrushSizesLoadAndSelectTheStampTexture()
	{
		UnlockBrush();
		// Size 3 loads the 32-pixel stamp, greys its button to half alpha and turns size 0's
		// button transparent.
		Do("paint Sample", "click showBrushPanel", "click SelectBrush", "click SelectBrusSize 3");
		Assert.Equal(32, GlobalValues.brushSelectedTexture.width);
		Assert.Equal(new Color(0.5f, 0.5f, 0.5f, 0.5f), Named("SelectBrusSize", 3).GetComponent<UnityEngine.UI.Image>().color);
		Assert.Equal(new Color(0, 0, 0, 0), Named("SelectBrusSize", 0).GetComponent<UnityEngine.UI.Image>().color);
	}
}
