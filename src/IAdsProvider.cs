/// <summary>
/// Ad-provider contract: banner and interstitial request, show and hide calls, loaded, failed and
/// closed events, and enums for banner position and ad network.
/// </summary>
public enum AdsBannerPosition
{
    Bottom, Top
}
/// <summary>
/// Handlers receive untyped arguments. UnityAdsProvider passes a ShowResult on close and no
/// arguments for the other events.
/// </summary>
public delegate void AdsEventHandler(params object[] aParam);

//************************************************** Interface for elements

public interface IAdsProvider
{

    event AdsEventHandler BannerHandleOnAdLoaded;
    event AdsEventHandler BannerHandleOnAdFailedToLoad;

    event AdsEventHandler InterstitialHandleOnAdLoaded;
    event AdsEventHandler InterstitialHandleOnAdFailedToLoad;
    event AdsEventHandler InterstitialHandleOnAdClosed;

    float calculateBannerHeight();

    void startUpdateBanner();
    void startUpdateInterstitial();

    void RequestBanner();
    void RequestInterstitial();

    void showBanner();
    void showInterstitial();

    void hideBanner();
    void hideInterstitial();

    bool isBannerVisible();

    void update();
}

public enum AdsType {
    ADMOB, FACEBOOK
}
