/*
 * Each frame, places the panel at AnimationVisiblePosition while GlobalValues.BannerAdded is true,
 * otherwise at NormalPosition.
 */
using UnityEngine;

public class PaintPanelAnimation : MonoBehaviour {

	
	public Vector2 NormalPosition;
	public Vector2 AnimationVisiblePosition;
	public bool isBannerVisible;
	
	void Update () 
	{
		if(GlobalValues.BannerAdded)
		{
			transform.localPosition = AnimationVisiblePosition;
		}
		else 
		{
			transform.localPosition = NormalPosition;
		}
	}
}
