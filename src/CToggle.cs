/*
 * While the mouse is over the sprite, a press plays the press sound. A release flips the state,
 * swaps the sprite and then runs the listener in the ON_MOUSE_UP slot with the stored parameters.
 * changeState sets the state and sprite without running any listener.
 */
using UnityEngine;

/// <summary>
/// Two-state sprite button: a release flips its state, shows the matching sprite and calls the
/// release listener (slot 1).
/// </summary>
public class CToggle : MonoBehaviour {

    public delegate void ActionWithParam(params object[] aParam);
    private ActionWithParam[] _aCbCompleted = new ActionWithParam[6];
    public object[] _aParam;
    public Sprite _oSpriteOn;
    public Sprite _oSpriteOff;
    private bool _bActive = true;

    public void addEventListener(int iEvent, ActionWithParam cbCompleted, params object[] aParam) {
        _aCbCompleted[iEvent] = cbCompleted;
        // Parameters given with a later listener replace the stored ones, and a call with none
        // keeps the earlier ones.
        if (aParam.Length > 0) {
            _aParam = aParam;
        }
    }

    public void changeState(bool bActive) {
        _bActive = bActive;
        GetComponent<SpriteRenderer>().sprite = bActive ? _oSpriteOn : _oSpriteOff;
    }

    private void OnMouseOver() {
        if (Input.GetMouseButtonDown(0)) {
            CSoundManager.s_aSounds["press_button"].Play();
        }

        if (Input.GetMouseButtonUp(0)) {
            changeState(!_bActive);
            if (_aCbCompleted[settings.ON_MOUSE_UP] != null) {
                _aCbCompleted[settings.ON_MOUSE_UP](_aParam);
            }
        }
    }
}
