/*
 * Covers the locked features and the prompts that unlock them. Colour 4 and the brush panel open a
 * rate or like prompt, and RateClicked or LikeClicked prints an OpenURL line, closes the prompt
 * and drops the matching Lock. Also checks sharing, Escape closing the topmost layer first, the
 * header and footer toggle, and the paint panel's position while a banner is shown.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class UnlockTests : Play
{
	[Fact]
	public void LockedColoursOpenTheRatePromptUntilRatedForGood()
	{
		// Colour 4 is locked, so the tap shows the rate prompt without the like image and the
		// colour stays red.
		Do("paint Sample", "click SelectColor 4");
		Assert.True(GameObject.Find("RateImage"));
		Assert.False(GameObject.Find("LikeImage"));
		Assert.Equal(Color.red, GlobalValues.currentColor);
		Assert.True(Named("Lock", 2).activeSelf);

		Do("click SelectColor 1");
		Assert.Equal(new Color(0, 0.5f, 0), GlobalValues.currentColor);
		// The chosen colour's button rises to y 10.
		Assert.Equal(10, Named("SelectColor", 1).transform.localPosition.y);
		string printed = Output("click RateClicked");
		Assert.Contains("OpenURL " + GlobalValues.RateUSLink, printed);
		Assert.False(GameObject.Find("LikeRate"));
		// Rating hides the third Lock object.
		Assert.False(Named("Lock", 2).activeSelf);

		// Even with Rated set back to 0 and not saved, reopening Sample lets colour 4 through with
		// no prompt.
		UnlockSettings.Rated = 0;
		Do("paint Sample", "click SelectColor 4");
		Assert.Equal(new Color(0.5f, 0, 0.5f), GlobalValues.currentColor);
		Assert.False(GameObject.Find("LikeRate"));
	}

	[Fact]
	public void LikeUnlocksTheBrush()
	{
		Do("paint Sample", "click showBrushPanel");
		Assert.True(GameObject.Find("LikeImage"));
		Assert.False(GameObject.Find("BrushPanel"));
		// Like opens the facebook link, closes the prompt and hides the brush's lock, Lock index
		// 0.
		Assert.Contains("OpenURL " + GlobalValues.facebook, Output("click LikeClicked"));
		Assert.False(GameObject.Find("LikeRate"));
		Assert.False(Named("Lock", 0).activeSelf);
		Do("click showBrushPanel");
		Assert.True(GameObject.Find("BrushPanel"));
		// CancelClicked must leave no prompt open.
		Do("click SelectColor 4", "click CancelClicked");
		Assert.False(GameObject.Find("LikeRate"));
	}

	[Fact]
	public void ShareWritesThePictureSendsItAndLeaves()
	{
		// Share writes one PNG into the data folder and prints the Android send-intent calls, then
		// goes to Gallery.
		string printed = Output("paint Sample", "click OPenSavePanel", "click ShareImage");
		Assert.Single(Directory.GetFiles(Application.persistentDataPath, "*.png"));
		Assert.Contains("setAction(ACTION_SEND)", printed);
		Assert.Contains("putExtra(EXTRA_STREAM, android.net.Uri.parse(file://" + Application.persistentDataPath, printed);
		Assert.Contains(GlobalValues.RateUSLink + ")", printed);
		Assert.Contains("setType(image/jpeg)", printed);
		Assert.Equal("Gallery", Application.loadedLevelName);
		// From the blank canvas, sharing returns to HomeScene instead.
		Do("blank", "click OPenSavePanel", "click ShareImage");
		Assert.Equal("HomeScene", Application.loadedLevelName);
	}

	[Fact]
	public void BackClosesTheTopmostLayerFirst()
	{
		UnlockBrush();
		// With the brush and save panels both open, each Escape closes one, the later one first; a
		// third Escape leaves the scene.
		Do("paint Sample", "click showBrushPanel", "click OPenSavePanel", "key Escape");
		Assert.False(GameObject.Find("BrushPanel"));
		Assert.True(GameObject.Find("SavePanel"));
		Do("key Escape");
		Assert.False(GameObject.Find("SavePanel"));
		Assert.Equal("PaintScene", Application.loadedLevelName);
		Assert.Contains("Interstitial not loaded", Output("key Escape"));
		Assert.Equal("Gallery", Application.loadedLevelName);
		Do("blank", "click GoBack");
		Assert.Equal("HomeScene", Application.loadedLevelName);
	}

	[Fact]
	public void HideShowFlipsHeaderAndFooter()
	{
		Do("paint Sample", "click HideShowButtons");
		// One click sets State on both animators, and a second click clears the header's.
		Assert.True(Named("Header").GetComponent<Animator>().GetBool("State"));
		Assert.True(Named("Footer").GetComponent<Animator>().GetBool("State"));
		Do("click HideShowButtons");
		Assert.False(Named("Header").GetComponent<Animator>().GetBool("State"));
	}

	[Fact]
	public void PanelSitsAtItsBannerPositionWhileTheBannerIsThere()
	{
		Do("paint Sample");
		Assert.Equal(Vector3.zero, Named("PaintPanel").transform.localPosition);
		// The flag is static, so it is set for one frame only and cleared before the assert; the
		// panel stays where that frame moved it.
		GlobalValues.BannerAdded = true;
		Do("frame");
		GlobalValues.BannerAdded = false;
		Assert.Equal(new Vector3(0, 100, 0), Named("PaintPanel").transform.localPosition);
	}
}
