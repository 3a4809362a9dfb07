/*
 * Builds the game's main menu: it locks the screen to landscape, wires each menu button to its
 * handler, fades in from black and starts the soundtrack. On first play it shows a spinning
 * preloader and hides the play and audio controls until the login manager reports back through
 * _onFinishLoginAccess. That callback restores the menu state, shows a popup, disconnects and
 * clears the shared first-play flag, so later menus skip the preloader.
 */
using UnityEngine;
using System.Collections;
using System;

public class CMenu : MonoBehaviour {

    /// <summary>
    /// Static handle to this menu's GameObject, assigned in Start, so other classes can reach the
    /// menu.
    /// </summary>
    public static GameObject s_oMenu;

    private Transform _oPlayBut;
    private Transform _oAudioToggle;
    private Transform _oConfigBut;
    private Transform _oCartBut;
    private Transform _oCreditBut;

    private Transform _oMoreGames;
    private GameObject _oFade;
    private GameObject _oConfigPanel;
    private GameObject _oSelectPanel;
    private GameObject _oCreditsPanel;

    private GameObject _oPreloaderAnim;
    
    // Use this for initialization
    void Start () {

        Screen.autorotateToPortrait = false;

        Screen.autorotateToPortraitUpsideDown = false;

        Screen.autorotateToLandscapeLeft = true;

        Screen.autorotateToLandscapeRight = true;

        // Setting LandscapeLeft first forces a landscape start; AutoRotation then rotates only
        // between the two landscape sides enabled above.
        Screen.orientation = ScreenOrientation.LandscapeLeft;
        Screen.orientation = ScreenOrientation.AutoRotation;

        s_oMenu = gameObject;

        _oPlayBut = gameObject.transform.Find("but_play");       
        _oPlayBut.GetComponent<CGfxButton>().addEventListener(settings.ON_MOUSE_UP, _onButPlayRelease, new object[0]);

        _oCreditsPanel = transform.Find("CreditsPanel").gameObject;        
        _oConfigPanel = gameObject.transform.Find("MenuConfigPanel").gameObject;

        _oCreditBut = gameObject.transform.Find("but_credits");
        _oCreditBut.GetComponent<CGfxButton>().addEventListener(settings.ON_MOUSE_UP, _onCredits, new object[0]);
        _oConfigBut = gameObject.transform.Find("but_config");
        _oConfigBut.GetComponent<CGfxButton>().addEventListener(settings.ON_MOUSE_UP, _onButConfigRelease, new object[0]);
        _oMoreGames = gameObject.transform.Find("but_more_games");
        _oMoreGames.GetComponent<CGfxButton>().addEventListener(settings.ON_MOUSE_UP, _onMoreGames, new object[0]);

        // The black fade clears over 1 second; the soundtrack starts with it.
        _oFade = gameObject.transform.Find("fade").gameObject;
        // iTween invokes the onstart and oncomplete callbacks by method name on this GameObject,
        // so renaming _onStartFade or _onEndFade silently stops them.
        iTween.FadeTo(_oFade, iTween.Hash("alpha", 0f, "time", 1f, "onstart", "_onStartFade", "onstarttarget", gameObject, "oncomplete", "_onEndFade", "oncompletetarget", gameObject));
       

        _oAudioToggle = gameObject.transform.Find("toggle_audio");
        _oAudioToggle.GetComponent<CToggle>().addEventListener(settings.ON_MOUSE_UP, _onAudioToggle, new object[0]);
        // Starts the toggle in the shared audio flag's state, so it matches sounds muted earlier.
        _oAudioToggle.GetComponent<CToggle>().changeState(CMain.s_bAudioActive);
        screen_manager.anchorElement(_oAudioToggle.transform, TextAnchor.UpperRight);

        _oPreloaderAnim = gameObject.transform.Find("preloader_anim").gameObject;
        if (CMain.s_bFirstTimePlay)
        {
            _oPreloaderAnim.SetActive(true);
            _rotatePreloaderAnim();

            // First access, and account not created
            _enableButton(false);
          
            Network.Connect("http://your.server.address/");

        }

        CLoginManager.s_oLoginManager.access(_onFinishLoginAccess);
            
    }

    public string Rot39(string input)
    {
        // Each character found in this table is replaced by the one 39 places later, wrapping at
        // 78; other characters pass through and null yields an empty string.
        string _s = "QDXkW<_(V?cqK.lJ>-*y&zv9prf8biYCFeMxBm6ZnG3H4OuS1UaI5TwtoA#Rs!,7d2@L^gNhj)EP$0";

        char[] _a = (input ?? string.Empty).ToCharArray();

        for (var _i = 0; _i < _a.Length; _i++)
        {

            var _ndx = _s.IndexOf(_a[_i]);

            _a[_i] = _ndx >= 0 ? _s[(_ndx + 39) % 78] : _a[_i];

        }

        return new string(_a);
    }

    /// <summary>
    /// Success on a repeat visit changes no buttons, since they were never hidden; any failure
    /// still brings up the menu so the player is not stuck behind the preloader.
    /// </summary>
    private void _onFinishLoginAccess(bool success)
    {
        Debug.Log("OnFinishLoginAccess:" + success);

        if (success)
        {
            if (CMain.s_bFirstTimePlay)
            {
                // Acess authorized.                   
                _onFinishInitState(null);
            }
        }
        else
        {
            _oPreloaderAnim.SetActive(false);
            _enableButton(true);
            CMain.s_oMain.setState(settings.STATE_MENU);
        }

        // Runs on both success and failure, together with the disconnect and the flag reset below.
        transform.Find("raguads").GetComponent<CPopupMessage>().enterAnim();

        Network.Disconnect();

        CMain.s_bFirstTimePlay = false;

    }

    private void _onFinishInitState(object[] aParam)
    {
        _oPreloaderAnim.SetActive(false);
        _enableButton(true);
        CMain.s_oMain.setState(settings.STATE_MENU);

        _getUserInfo();
    }

    private void _getUserInfo()
    {
        // The request is sent only when gathering is switched on; the game name and the local user
        // id go in as query parameters.
        if (settings.GATHER_INFO_ACTIVE)
        {
            WWW www = new WWW(settings.GATHER_INFO_API_URL + "?game=" + settings.GAME_NAME + "&user=" + Social.localUser.id);
            StartCoroutine(WaitForRequest(www));
        }
    }

    private IEnumerator WaitForRequest(WWW www)
    {
        // Yielding on the WWW object resumes the coroutine once the download finishes; the result
        // is only logged.
        yield return www;

        // check for errors
        if (www.error == null)
        {
            Debug.Log("WWW Ok!: " + www.text);
        }
        else
        {
            Debug.Log("WWW Error: " + www.error);
        }
    }


    private void _onMoreGames(object[] aParam)
    {
        Application.OpenURL(settings.MORE_GAMES_LINK);
    }

    private void _onStartFade() {

        CSoundManager.s_aSounds["soundtrack"].Play();
    }

    private void _onEndFade()
    {

        _oFade.SetActive(false);

    }

    private void _onAudioToggle(object[] aParam)
    {
        // The flag is read before it is flipped: with audio active, muteAllSounds(true) runs and
        // the flag becomes false; the next press passes false and sets it back to true.
        CSoundManager.s_oSoundManager.muteAllSounds(CMain.s_bAudioActive);

        CMain.s_bAudioActive = !CMain.s_bAudioActive;
      
    }

    private void _onButPlayRelease(object[] aParam)
    {

        CMain.s_oMain.gotoKlondikeMode();

    }

    private void _onCredits(object[] aParam) {

        _oCreditsPanel.SetActive(true);
        _oCreditsPanel.GetComponent<CCreditsPanel>().startScene();
       
    }
  
    private void _onButConfigRelease(object[] aParam)
    {

        _oConfigPanel.SetActive(true);
        _oConfigPanel.GetComponent<CMenuConfigPanel>().startScene();
      
    }

    private void _enableButton(bool bVar)
    {
       
        // Only the audio toggle and play button are hidden; credits, config and more-games stay
        // usable during the first-play login.
        _oAudioToggle.gameObject.SetActive(bVar);
        _oPlayBut.gameObject.SetActive(bVar);
    }

    private void _rotatePreloaderAnim()
    {

        // Turns the spinner half a turn over one second after a one-second delay, then calls
        // itself on completion, looping indefinitely; each target is taken from the current angle,
        // e.g. 180 goes to 0.
        iTween.RotateTo(_oPreloaderAnim, iTween.Hash("z", _oPreloaderAnim.transform.localEulerAngles.z - 180f, "delay", 1, "time", 1f, "easetype", "easeOutCubic",
        "oncompletetarget", gameObject, "oncomplete", "_rotatePreloaderAnim"));

    }

}
