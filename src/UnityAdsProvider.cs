/*
 * Unity Ads implementation of IAdsProvider. Awake limits autorotation to landscape, keeps the
 * object across scenes, stores it as the static instance used by the show callback and initializes
 * the SDK in test mode. The request methods load nothing; they raise the loaded or failed event at
 * once from the SDK's current state. Interstitials go through the static ShowAd, whose result
 * raises InterstitialHandleOnAdClosed.
 */
using System;
using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAdsProvider : MonoBehaviour, IAdsProvider
{
	[SerializeField] private string gameID = "YOUR_UNITY_ADS_GAME_ID";
	[SerializeField] private string bannerID = "banner";
	private static UnityAdsProvider s_oInstance;
	private bool _bBannerVisible;

	public event AdsEventHandler BannerHandleOnAdLoaded;
	public event AdsEventHandler BannerHandleOnAdFailedToLoad;
	public event AdsEventHandler InterstitialHandleOnAdLoaded;
	public event AdsEventHandler InterstitialHandleOnAdFailedToLoad;
	public event AdsEventHandler InterstitialHandleOnAdClosed;

	private void Awake()
	{
		Screen.autorotateToPortrait = false;
		Screen.autorotateToPortraitUpsideDown = false;
		Screen.autorotateToLandscapeLeft = true;
		Screen.autorotateToLandscapeRight = true;
		// Setting LandscapeLeft first puts the screen in landscape before AutoRotation limits
		// turning to the two landscape sides enabled above.
		Screen.orientation = ScreenOrientation.LandscapeLeft;
		Screen.orientation = ScreenOrientation.AutoRotation;
		DontDestroyOnLoad(this);
		s_oInstance = this;
		Advertisement.Initialize(gameID, true);

	}


	public static void ShowAd(string zone = "")
	{
		if (string.Equals(zone, string.Empty))
		{
			// An empty zone becomes null, the same placement that RequestInterstitial checks with
			// IsReady(null).
			zone = null;
		}
		ShowOptions options = new ShowOptions();
		options.resultCallback = AdCallbackhandler;
		// When no ad is ready, nothing is shown and no close event fires.
		if (Advertisement.IsReady(zone))
		{
			Advertisement.Show(zone, options);
		}
	}

	/// <summary>
	/// Whatever the result, the ad has closed.
	/// </summary>
	static void AdCallbackhandler(ShowResult result)
	{
		if (s_oInstance.InterstitialHandleOnAdClosed != null)
		{
			s_oInstance.InterstitialHandleOnAdClosed(result);
		}
	}

	/// <summary>
	/// A standard 50 dp banner, in pixels.
	/// </summary>
	public float calculateBannerHeight()
	{
		// Converts 50 dp using the 160 dpi baseline; at 320 dpi this gives 100 px.
		return 50 * Screen.dpi / 160;
	}

	// Unity Ads loads and refreshes its ads by itself.
	public void startUpdateBanner()
	{
	}

	public void startUpdateInterstitial()
	{
	}

	public void update()
	{
	}

	public void RequestBanner()
	{
		_raise(Advertisement.isInitialized ? BannerHandleOnAdLoaded : BannerHandleOnAdFailedToLoad);
	}

	public void RequestInterstitial()
	{
		_raise(Advertisement.IsReady(null) ? InterstitialHandleOnAdLoaded : InterstitialHandleOnAdFailedToLoad);
	}

	private void _raise(AdsEventHandler oEvent)
	{
		if (oEvent != null)
		{
			oEvent();
		}
	}

	public void showBanner()
	{
		Advertisement.Banner.Show(bannerID);
		// The flag records that the call was made, not whether a banner actually appeared.
		_bBannerVisible = true;
	}

	public void hideBanner()
	{
		Advertisement.Banner.Hide();
		_bBannerVisible = false;
	}

	public bool isBannerVisible()
	{
		return _bBannerVisible;
	}

	public void showInterstitial()
	{
		ShowAd(string.Empty);
	}

	// A Unity Ads interstitial closes itself.
	public void hideInterstitial()
	{
	}
}
