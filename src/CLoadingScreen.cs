/*
 * Fades its sprite in and out through iTween, which calls _changeColor by name with each alpha.
 * playAnimation fades in over a second, then calls the given callback with the stored parameters.
 * completeAnimation fades out, deactivates the object and re-enables the parent's
 * CAndroidGUIController.
 */
using UnityEngine;

public class CLoadingScreen : MonoBehaviour {
    public GameObject ERROR;
    public GameObject INFO;
    public delegate void ActionWithParam(params object[] aParam);
    private bool _bStartUpdate;
    private GameObject _oLoadingScreen;

    private ActionWithParam _aCbCompleted;
    public object[] _aParam;

    void Awake() {
        _bStartUpdate = false;
        _oLoadingScreen = gameObject;
    }

    public void playAnimation(ActionWithParam cbCompleted, params object[] aParam) {
        _aCbCompleted = cbCompleted;
        if (aParam.Length > 0) {
            _aParam = aParam;
        }

        _bStartUpdate = true;
        iTween.ValueTo(gameObject, iTween.Hash(
                "from", 0f, "to", 1f, "time", 1f,
                "onUpdate", "_changeColor", "oncomplete", "_onFinishFade"));
    }

    void _changeColor(float i) {
        // Only alpha changes; the colour channels are kept.
        GetComponent<SpriteRenderer>().color = new Color(GetComponent<SpriteRenderer>().color.r, GetComponent<SpriteRenderer>().color.g, GetComponent<SpriteRenderer>().color.b, i);
    }

    void _onFinishFade() {
        // Called with no null check, so playAnimation needs a callback.
        _aCbCompleted(_aParam);
    }

    public void completeAnimation() {
        // Without an earlier playAnimation nothing fades out, and the parent's controller is not
        // re-enabled.
        if (!_bStartUpdate) {
            return;
        }

        iTween.ValueTo(gameObject, iTween.Hash("from", 1f, "to", 0f, "time", 1f, "onUpdate", "_changeColor", "oncomplete", "_onFinishAnimation"));
    }

    public void _onFinishAnimation() {
        _bStartUpdate = false;

        gameObject.SetActive(false);
        transform.parent.GetComponent<CAndroidGUIController>().enable();
    }
}
