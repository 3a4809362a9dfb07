using UnityEngine;
using System.Collections.Generic;

public class CAdsManager : MonoBehaviour {
    public static CAdsManager s_oAdsManager;
    /// <summary>
    /// Banner and interstitial lookups index this list by the current provider IDs, so it must hold
    /// those entries first.
    /// </summary>
    private List<IAdsProvider> _aAdsProvider = new List<IAdsProvider>();

    public delegate void ActionWithParam(params object[] aParam);
    public ActionWithParam _oCbInterstitialClosed = null;


    private int _iCurBannerProviderID;
    private int _iCurInterstitialProviderID;
    private bool _bInterstitialLoaded;
    private bool _bBannerActive;
    private bool _bInterstitialActive = false;

    void Start() {
    }

    private void initNewAds(IAdsProvider oAds) {
    }

    public void _setNewBannerProvider() {
    }

    void onBannerLoaded(object[] aParam) {
    }

    void onBannerFailedToLoad(object[] aParam) {
    }

    public void _setNewInterstitialProvider() {
    }

    void onInterstitialLoaded(object[] aParam) {
    }

    void onInterstitialFailedToLoad(object[] aParam) {
        
    }

    void onInterstitialClosed(object[] aParam) {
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
        
    }

    /// <summary>
    /// cbCompleted is not stored or called here.
    /// </summary>
    public void showInterstitial(ActionWithParam cbCompleted) {
        UnityAdsProvider.ShowAd(string.Empty);
    }

    public void disableBanner() {
        
    }

    public void disableInterstitial() {
        _bInterstitialActive = false;
        _aAdsProvider[_iCurInterstitialProviderID].hideBanner();
    }

    /// <summary>
    /// Every registered provider is ticked each frame.
    /// </summary>
    void Update() {
        for (int i = 0; i < _aAdsProvider.Count; i++) {
            _aAdsProvider[i].update();
        }      
    }
}
