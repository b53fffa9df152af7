// Stand-in for the ad plug-in's banner script: there is no ad network here, so no interstitial
// is ever loaded and showing one fails.
using System;
using UnityEngine;

public class AddBanner : MonoBehaviour
{
	public void Requestinter()
	{
		Debug.Log("No ad network: no interstitial requested");
	}

	public void ShowInterstital()
	{
		throw new InvalidOperationException("No interstitial loaded");
	}
}
