using UnityEngine;

/// <summary>
/// Root of scene 1: shows one screen at a time (menu, mode choice, game), each change behind the
/// loading screen, and keeps the app state that the back key reads.
/// </summary>
public class CMain : MonoBehaviour {

    public static CMain s_oMain;
    public static bool s_bAudioActive = true;
    public static bool s_bFirstTimePlay = true;

    private int _iState;
    private CLoadingScreen _oLoadingScreen;
    private GameObject _oCurScreen;

    void Awake() {
        s_oMain = this;
        _iState = settings.STATE_LOADING;
        _oLoadingScreen = transform.Find("LoadingScreen").GetComponent<CLoadingScreen>();
    }

    void Start() {
        gotoMenu();
    }

    public int getState() {
        return _iState;
    }

    public void setState(int iState) {
        _iState = iState;
    }

    public void gotoMenu() {
        _gotoScreen("prefab/Menu", settings.STATE_MENU);
    }

    public void gotoKlondikeMode() {
        _gotoScreen("prefab/Klondike/ModeMenu", settings.STATE_MODEKLONDIKE);
    }

    public void gotoKlondikeGame() {
        _gotoScreen("prefab/Klondike/Game", settings.STATE_GAMEKLONDIKE);
    }

    private void _gotoScreen(string szPrefab, int iState) {
        _oLoadingScreen.gameObject.SetActive(true);
        _oLoadingScreen.playAnimation(_onLoadingShown, szPrefab, iState);
    }

    /// <summary>
    /// Runs once the loading screen covers everything: the old screen goes, the new one comes.
    /// </summary>
    private void _onLoadingShown(params object[] aParam) {
        if (_oCurScreen != null) {
            Destroy(_oCurScreen);
        }
        _oCurScreen = Instantiate(Resources.Load((string)aParam[0])) as GameObject;
        setState((int)aParam[1]);
        _oLoadingScreen.completeAnimation();
    }
}
