/*
 * Handles the Escape key. Update acts on a press only while enabled, and it disables itself first.
 * Further presses are then ignored until enable() is called, either by the exit panel's negate
 * button or by the loading screen after its fade-out. In the menu it opens a confirm panel,
 * instantiated from a prefab on first use; its confirm button quits the application.
 */
using UnityEngine;

public class CAndroidGUIController : MonoBehaviour {

    private bool _bEnabled;
    private GameObject _oConfirmPanel;

    void Start() {
        _bEnabled = true;
        _oConfirmPanel = null;
    }

    private void _setPanel() {
        // Reuses a panel that is still referenced; the panel is loaded from the prefab again only
        // after a negate.
        if (_oConfirmPanel != null) {
            return;
        }
        _oConfirmPanel = Instantiate(Resources.Load("prefab/ConfirmPanel")) as GameObject;
    }
    
    public void enable() {
        _bEnabled = true;
    }

    public void disable() {
        _bEnabled = false;
    }

    private void _setExit() {
        _oConfirmPanel.GetComponent<CConfirmPanel>().setConfirmBut(_onConfirmExit);
        _oConfirmPanel.GetComponent<CConfirmPanel>().setNegateBut(_onNegateExit);
        _oConfirmPanel.GetComponent<CConfirmPanel>().startScene();
    }

    private void _setBack() {
    }

    private void _onConfirmBack(params object[] aParam) {
    }

    private void _onConfirmExit(params object[] aParam) {
        Application.Quit();
    }

    private void _onNegateExit(params object[] aParam) {
        // Dropping the reference makes the next Escape in the menu instantiate a fresh panel.
        _oConfirmPanel = null;
        enable();
    }

    void Update() {
        if (Input.GetKeyDown(KeyCode.Escape)) {
            if (!_bEnabled){
                return;
            }
            disable();
            // The menu asks to confirm exit and the mode choice returns to the menu. The game and
            // other states leave the handler disabled until enable() is called.
            switch (CMain.s_oMain.getState()) {
                case settings.STATE_MENU:
                    _setPanel();
                    _setExit();
                    break;
                case settings.STATE_MODEKLONDIKE:
                    CMain.s_oMain.gotoMenu();
                    break;
                case settings.STATE_GAMEKLONDIKE:
                    break;
            }
        }
    }
}
