/*
 * Invokes per-event callbacks for a 2D collider from Unity's mouse messages: mouse down and up
 * while the pointer is over it, and exit. enable toggles the BoxCollider2D those messages need.
 */
using UnityEngine;

public class CClickArea : MonoBehaviour {

    public const int ON_TOUCH_DOWN = 0;

    public delegate void ActionWithParam(params object[] aParam);
    private ActionWithParam[] _aCbCompleted = new ActionWithParam[6];
    public object[] _aParam;

	public void enable(bool bVal) {
        gameObject.GetComponent<BoxCollider2D>().enabled = bVal;
    }
    
	/// <summary>
	/// Holds one callback per event slot, six slots in all, and a later call replaces it. The
	/// parameters are shared by all events and are replaced only when some are passed.
	/// </summary>
	public void addEventListener(int iEvent, ActionWithParam cbCompleted, params object[] aParam) {
        _aCbCompleted[iEvent] = cbCompleted;
        if (aParam.Length > 0) {
            _aParam = aParam;
        }
    }
    private void OnMouseOver() {
        if (Input.GetMouseButtonDown(0)) {
            if (_aCbCompleted[ON_TOUCH_DOWN] != null) {
                _aCbCompleted[ON_TOUCH_DOWN](_aParam);
            }
        }

        if (Input.GetMouseButtonUp(0)) {
            if (_aCbCompleted[settings.ON_MOUSE_UP] != null) {
                _aCbCompleted[settings.ON_MOUSE_UP](_aParam);
            }
        }
    }

    private void OnMouseExit() {
        if (_aCbCompleted[settings.ON_MOUSE_OUT] != null) {
            _aCbCompleted[settings.ON_MOUSE_OUT](_aParam);
        }
    }
}
