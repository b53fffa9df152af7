/*
 * Sets up the paint screen's lock state for color swatches and the brush. Start logs a screen view
 * and a coloring event to analytics, then calls Refresh, which reloads the stored unlock flags and
 * shows or hides lock overlays to match. The rate and like handlers hide the prompt panels, log an
 * event, open an external page, set and save their flag, then call Refresh so the unlock shows at
 * once.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemsLocker : MonoBehaviour
{
	public GoogleAnalyticsV3 googleAnalytics;

	public float Like;
	public float Rate;
	public GameObject ColorList;
	public GameObject Brush;
	public GameObject FloodFill;

	public GameObject LikeImage;
	public GameObject RateImage;
	public GameObject LikeRate;
	void Start ()
	{
		print(UnlockSettings.Liked);
		print(UnlockSettings.Rated);

		googleAnalytics.LogScreen(new AppViewHitBuilder()
			.SetScreenName("Paint Screen"));

		googleAnalytics.LogEvent(new EventHitBuilder()
			.SetEventCategory("Levels Played")
			.SetEventLabel("User is coloring " + GlobalValues.currentImage.name));

		Refresh();
	}
	static int c = 0;
	private void Unlimited()
	{
		print("c: " + c);

		if(c == 0)
		{
			c++;
			UnlockSettings.Rated = 1;
			UnlockSettings.Liked = 1;
			return ;
		}
	}

	public void RateClicked()
	{
		googleAnalytics.LogEvent(new EventHitBuilder()
			.SetEventCategory("Rate")
			.SetEventAction("Colors Unlocked")
			.SetEventLabel("Unlock All Colors")
			.SetEventValue(1));

		// Prompt panels are hidden before the app hands off to the external link.
		CancelClicked();
		Application.OpenURL(GlobalValues.RateUSLink);
		
		UnlockSettings.Rated = 1;
		UnlockSettings.Save();
		
		Refresh();


	}
	public void LikeClicked()
	{
		googleAnalytics.LogEvent(new EventHitBuilder()
			.SetEventCategory("Like")
			.SetEventAction("Brush Unlocked")
			.SetEventLabel("Unlock Brush")
			.SetEventValue(2));

		CancelClicked();

		// The installed-package check picks GlobalValues.fb when the Facebook app is present, else
		// GlobalValues.facebook.
		if(CheckFacebookAppInstall.checkPackageAppIsPresent("com.facebook.katana"))
		{
			Application.OpenURL(GlobalValues.fb);
		}
		else 
		{
			
			Application.OpenURL(GlobalValues.facebook);
		}
		
		// The flag is set as soon as the page is opened, with no check of what the user does
		// there.
		UnlockSettings.Liked = 1;
		UnlockSettings.Save();
		
		Refresh();
		
		
	}
	public void CancelClicked()
	{
		LikeRate.SetActive(false);
		RateImage.SetActive(false);
		LikeImage.SetActive(false);
	}
	
	void Refresh()
	{
		// Loading first makes the loop below read the stored flags, including ones just saved by
		// the click handlers.
		UnlockSettings.Load();
		
		//Colors Lock 
		foreach(Transform childColor in ColorList.transform )
		{
			if(UnlockSettings.Rated == 0)
			{
				// Only swatches with a child are lockable: while locked, the swatch image is
				// hidden and its first child (the overlay) is shown.
				if(childColor.childCount > 0)
				{
					childColor.gameObject.GetComponent<Image>().enabled = false;
					childColor.GetChild(0).gameObject.SetActive(true);
					
				}
				
			}
			else
			{
				if(childColor.childCount > 0)
				{
					childColor.gameObject.GetComponent<Image>().enabled = true;
					childColor.GetChild(0).gameObject.SetActive(false);
					
				}
				
			}
			
		}

		//Brush Lock
		if(UnlockSettings.Liked == 0)
		{
			// The brush's first child is shown while Liked is 0 and hidden for any other value.
			Brush.transform.GetChild(0).gameObject.SetActive(true);
		}
		else
		{
			Brush.transform.GetChild(0).gameObject.SetActive(false);
		}



	}
}
