/*
 * Awake wires the child buttons but_yes and but_no to the two handlers, the caller stores the
 * callbacks with setConfirmBut and setNegateBut, and startScene shows the panel. Both callbacks
 * must be set before a button is released, because each handler calls its callback directly and
 * then destroys the whole panel object.
 */
using UnityEngine;

/// <summary>
/// Yes/no panel: each button calls its callback and the panel closes. Only the buttons take
/// clicks.
/// </summary>
public class CConfirmPanel : CPopupMessage {

    public delegate void ActionWithParam(params object[] aParam);
    private ActionWithParam _oCbConfirm;
    private ActionWithParam _oCbNegate;

    void Awake() {
        transform.Find("but_yes").GetComponent<CTextButton>().addEventListener(settings.ON_MOUSE_UP, _onConfirm);
        transform.Find("but_no").GetComponent<CTextButton>().addEventListener(settings.ON_MOUSE_UP, _onNegate);
    }

    public void setConfirmBut(ActionWithParam cbConfirm) {
        _oCbConfirm = cbConfirm;
    }

    public void setNegateBut(ActionWithParam cbNegate) {
        _oCbNegate = cbNegate;
    }

    public void startScene() {
        enterAnim();
    }

    private void _onConfirm(params object[] aParam) {
        _oCbConfirm(aParam);
        Destroy(gameObject);
    }

    private void _onNegate(params object[] aParam) {
        _oCbNegate(aParam);
        Destroy(gameObject);
    }
}
