using System;
using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAdsProvider : MonoBehaviour
{
	[SerializeField] private string gameID = "YOUR_UNITY_ADS_GAME_ID";

	/// <summary>
	/// LandscapeLeft is set before AutoRotation so the app starts in landscape, then rotates only
	/// between the two landscape sides.
	/// </summary>
	private void Awake()
	{
		Screen.autorotateToPortrait = false;
		Screen.autorotateToPortraitUpsideDown = false;
		Screen.autorotateToLandscapeLeft = true;
		Screen.autorotateToLandscapeRight = true;
		Screen.orientation = ScreenOrientation.LandscapeLeft;
		Screen.orientation = ScreenOrientation.AutoRotation;
		DontDestroyOnLoad(this);
		// The second argument initializes Unity Ads in test mode.
		Advertisement.Initialize(gameID, true);

	}


	public static void ShowAd(string zone = "")
	{
		// An empty zone becomes null, which selects the default placement.
		if (string.Equals(zone, string.Empty))
		{
			zone = null;
		}
		ShowOptions options = new ShowOptions();
		options.resultCallback = AdCallbackhandler;
		// When no ad is ready, the call does nothing and no callback fires.
		if (Advertisement.IsReady(zone))
		{
			Advertisement.Show(zone, options);
		}
	}

	static void AdCallbackhandler(ShowResult result)
	{
	}
}
