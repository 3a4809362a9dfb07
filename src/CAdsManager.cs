/*
 * Routes ad requests to providers. Start registers the UnityAdsProvider found in the scene.
 * initNewAds subscribes to that provider's banner and interstitial events, adds it to the list and
 * requests both ad kinds at once. Banner and hide calls forward to the provider at the current
 * index, which starts at 0, the first one registered. Update ticks every registered provider each
 * frame. showInterstitial keeps a callback that the provider's closed event later fires.
 */
using UnityEngine;
using System.Collections.Generic;

public class CAdsManager : MonoBehaviour {
    public static CAdsManager s_oAdsManager;
    private List<IAdsProvider> _aAdsProvider = new List<IAdsProvider>();

    public delegate void ActionWithParam(params object[] aParam);
    public ActionWithParam _oCbInterstitialClosed = null;


    private int _iCurBannerProviderID;
    private int _iCurInterstitialProviderID;
    /// <summary>
    /// Set by the provider's loaded and failed-to-load events; they hold only the outcome of the
    /// last event.
    /// </summary>
    private bool _bInterstitialLoaded;
    private bool _bBannerActive;
    private bool _bInterstitialActive = false;

    void Start() {
        s_oAdsManager = this;
        initNewAds(FindObjectOfType<UnityAdsProvider>());
    }

    private void initNewAds(IAdsProvider oAds) {
        oAds.BannerHandleOnAdLoaded += onBannerLoaded;
        oAds.BannerHandleOnAdFailedToLoad += onBannerFailedToLoad;
        oAds.InterstitialHandleOnAdLoaded += onInterstitialLoaded;
        oAds.InterstitialHandleOnAdFailedToLoad += onInterstitialFailedToLoad;
        oAds.InterstitialHandleOnAdClosed += onInterstitialClosed;
        _aAdsProvider.Add(oAds);

        oAds.RequestBanner();
        oAds.RequestInterstitial();
    }

    public void _setNewBannerProvider() {
    }

    void onBannerLoaded(object[] aParam) {
        _bBannerActive = true;
    }

    void onBannerFailedToLoad(object[] aParam) {
        _bBannerActive = false;
    }

    public void _setNewInterstitialProvider() {
    }

    void onInterstitialLoaded(object[] aParam) {
        _bInterstitialLoaded = true;
    }

    void onInterstitialFailedToLoad(object[] aParam) {
        _bInterstitialLoaded = false;
    }

    /// <summary>
    /// Runs the callback that showInterstitial kept, once.
    /// </summary>
    void onInterstitialClosed(object[] aParam) {
        _bInterstitialActive = false;
        // The field is cleared before the call. A callback that starts another interstitial
        // therefore keeps its new callback, and a repeated closed event finds null.
        ActionWithParam cbClosed = _oCbInterstitialClosed;
        _oCbInterstitialClosed = null;
        if (cbClosed != null) {
            cbClosed(aParam);
        }
    }

    public bool isBannerVisible() {
        return _aAdsProvider[_iCurBannerProviderID].isBannerVisible();
    }

    public float getBannerHeight() {
        return _aAdsProvider[_iCurBannerProviderID].calculateBannerHeight();
    }

    public AdsBannerPosition getBannerPos() {
        return AdsBannerPosition.Bottom;
    }

    public void showBanner() {
        _aAdsProvider[_iCurBannerProviderID].showBanner();
    }

    /// <summary>
    /// cbCompleted is kept and called when the ad closes.
    /// </summary>
    public void showInterstitial(ActionWithParam cbCompleted) {
        _oCbInterstitialClosed = cbCompleted;
        _bInterstitialActive = true;
        // Showing goes through the static ShowAd of UnityAdsProvider, not through the entry in the
        // registered list.
        UnityAdsProvider.ShowAd(string.Empty);
    }

    public void disableBanner() {
        _aAdsProvider[_iCurBannerProviderID].hideBanner();
    }

    public void disableInterstitial() {
        _bInterstitialActive = false;
        _aAdsProvider[_iCurInterstitialProviderID].hideInterstitial();
    }

    void Update() {
        for (int i = 0; i < _aAdsProvider.Count; i++) {
            // Providers are ticked in the order they were registered.
            _aAdsProvider[i].update();
        }      
    }
}
