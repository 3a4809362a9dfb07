using System;
using UnityEngine;

/// <summary>
/// Tweens its object's position, scale or sprite alpha and calls back when each tween ends.
/// </summary>
public class CTweenTransform : MonoBehaviour {
    private Action _oCbMove;
    private Action _oCbFade;
    private Action _oCbAppear;
    private GameObject _oMoveListener;

    /// <summary>
    /// Moves from pStartPos to pEndPos while scaling to vScale over fTime seconds. At the end
    /// cbCompleted runs and oListener (this object when null) is sent OnWinTweenFinish.
    /// </summary>
    public void addMoveAndScaleTransform(Vector3 pStartPos, Vector2 vScale, Vector2 pEndPos, GameObject oListener, float fTime, int iEaseType, Action cbCompleted) {
        _oCbMove = cbCompleted;
        _oMoveListener = oListener == null ? gameObject : oListener;
        transform.localPosition = pStartPos;
        iTween.ScaleTo(gameObject, iTween.Hash("x", vScale.x, "y", vScale.y, "time", fTime, "easetype", iEaseType));
        iTween.MoveTo(gameObject, iTween.Hash("x", pEndPos.x, "y", pEndPos.y, "time", fTime, "islocal", true, "easetype", iEaseType, "oncomplete", "_onMoveEnd"));
    }

    private void _onMoveEnd() {
        if (_oCbMove != null) {
            _oCbMove();
        }
        _oMoveListener.SendMessage("OnWinTweenFinish");
    }

    /// <summary>
    /// Takes the sprite's alpha from fFrom to fTo over fTime seconds, then calls cbCompleted.
    /// </summary>
    public void addFadingTransform(float fFrom, float fTo, int iEaseType, float fTime, Action cbCompleted) {
        _oCbFade = cbCompleted;
        iTween.ValueTo(gameObject, iTween.Hash("from", fFrom, "to", fTo, "time", fTime, "easetype", iEaseType, "onupdate", "_onFadeUpdate", "oncomplete", "_onFadeEnd"));
    }

    private void _onFadeUpdate(float fAlpha) {
        SpriteRenderer oSprite = GetComponent<SpriteRenderer>();
        oSprite.color = new Color(oSprite.color.r, oSprite.color.g, oSprite.color.b, fAlpha);
    }

    private void _onFadeEnd() {
        if (_oCbFade != null) {
            _oCbFade();
        }
    }

    /// <summary>
    /// After fDelay, grows from vFromScale to vToScale over fTime seconds, arriving at its place
    /// from vFromOffset away, then calls cbCompleted.
    /// </summary>
    public void addAppearTransform(float fTime, Vector3 vFromScale, Vector3 vToScale, Vector3 vFromOffset, Action cbCompleted, float fDelay) {
        _oCbAppear = cbCompleted;
        Vector3 pEndPos = transform.localPosition;
        transform.localScale = vFromScale;
        transform.localPosition = pEndPos + vFromOffset;
        iTween.MoveTo(gameObject, iTween.Hash("position", pEndPos, "time", fTime, "delay", fDelay, "islocal", true));
        iTween.ScaleTo(gameObject, iTween.Hash("scale", vToScale, "time", fTime, "delay", fDelay, "oncomplete", "_onAppearEnd"));
    }

    private void _onAppearEnd() {
        if (_oCbAppear != null) {
            _oCbAppear();
        }
    }
}
