/*
 * Checks CAdsManager once the menu is up. The banner is registered but hidden, shows at height 50,
 * stays up when interstitials are disabled, and goes only when it is itself disabled. An
 * interstitial hands its callback ShowResult.Finished and calls it once.
 */
using UnityEngine.Advertisements;
using Xunit;

/// <summary>Ads through CAdsManager of scene 1 and the UnityAdsProvider it registers.</summary>
public class AdsTests
{
    [Fact]
    public void BannerShowsAndHidesThroughTheProvider()
    {
        Play.Menu();
        CAdsManager oAds = CAdsManager.s_oAdsManager;
        // The flag is already set while isBannerVisible is false, so registering the banner does
        // not show it.
        Assert.True(Play.Private<bool>(oAds, "_bBannerActive"));
        Assert.False(oAds.isBannerVisible());
        oAds.showBanner();
        Assert.True(oAds.isBannerVisible());
        Assert.Equal(50, oAds.getBannerHeight());
        oAds.disableInterstitial();
        Assert.True(oAds.isBannerVisible());
        oAds.disableBanner();
        Assert.False(oAds.isBannerVisible());
    }

    [Fact]
    public void InterstitialCallbackRunsOnceWhenTheAdCloses()
    {
        Play.Menu();
        CAdsManager oAds = CAdsManager.s_oAdsManager;
        Assert.True(Play.Private<bool>(oAds, "_bInterstitialLoaded"));
        int iCalls = 0;
        object oResult = null;
        // The callback gets an object array whose first element is the show result.
        oAds.showInterstitial(a => { iCalls++; oResult = a[0]; });
        Assert.Equal(1, iCalls);
        Assert.Equal(ShowResult.Finished, oResult);
        // A second show with a null callback must not call the earlier callback again, so the
        // count stays at 1.
        oAds.showInterstitial(null);
        Assert.Equal(1, iCalls);
    }
}
