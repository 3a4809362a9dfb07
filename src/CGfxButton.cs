/*
 * Makes a sprite a pressable button. Unity's mouse messages on its BoxCollider2D shrink it while
 * pressed, fire the registered callbacks and play the press sound from CSoundManager. Disabling it
 * swaps in a desaturating material, and two sprites back an on/off state. Two tween sequences give
 * either a looping shrink pulse or a bump that Update replays every three seconds after setPulse.
 */
using UnityEngine;

public class CGfxButton : MonoBehaviour {
    
    public delegate void ActionWithParam(params object[] aParam);
    private ActionWithParam[] _aCbCompleted = new ActionWithParam[6];
    public object[] _aParam;
    public bool _bScale = true;
    private Vector3 _iScale;
    public bool _bState = true;
    public Sprite _oButState0;
    public Sprite _oButState1;
    private bool _bAnimPulse;
    private float _iTimeElaps;

    void Awake() {
        _bScale = true;
        _bState = true;
        _bAnimPulse = false;
        _iTimeElaps = 0;
        // Captured once. Every press, exit and tween returns to this size, so a rest scale set
        // after Awake is overwritten by the next press or exit.
        _iScale = new Vector3(transform.localScale.x, transform.localScale.y, transform.localScale.z);
    }

    public void enableScale(bool bVal) {
        _bScale = bVal;
    }
	public void enable(bool bVal) {
        gameObject.GetComponent<BoxCollider2D>().enabled = bVal;
        desaturate(!bVal);
    }

    public void desaturate(bool bVal) {
        // The instance the last call assigned is destroyed first.
        Destroy(transform.gameObject.GetComponent<SpriteRenderer>().material);
        // Each call creates a fresh material, either with the Sprites/Default shader or copied
        // from the saturation resource.
        if (!bVal) {
            transform.gameObject.GetComponent<SpriteRenderer>().material = new Material(Shader.Find("Sprites/Default"));
        } else {
            transform.gameObject.GetComponent<SpriteRenderer>().material = Instantiate(Resources.Load("shaders/saturation", typeof(Material))) as Material;
        }
    }

	public void addEventListener(int iEvent, ActionWithParam cbCompleted, params object[] aParam) {
        _aCbCompleted[iEvent] = cbCompleted;
        if (aParam.Length > 0) {
            _aParam = aParam;
        }
    }

    /// <summary>
    /// Both states load the same path, so changeState afterwards shows the same sprite either way.
    /// </summary>
    public void changeSprite(string szPath) {
        _oButState0 = Instantiate(Resources.Load(szPath, typeof(Sprite))) as Sprite;
        _oButState1 = Instantiate(Resources.Load(szPath, typeof(Sprite))) as Sprite;
        gameObject.GetComponent<SpriteRenderer>().sprite = _oButState0;
    }

    public void changeState(bool bVal) {
        _bState = bVal;
        if (_bState) {
            gameObject.GetComponent<SpriteRenderer>().sprite = _oButState0;
        } else {
            gameObject.GetComponent<SpriteRenderer>().sprite = _oButState1;
        }
    }

    public void pulseAnimation() {
        // A 1.5 second cycle: shrink to 90% over 0.85 s, then after that delay grow back over 0.65
        // s. oncomplete calls this method again, so the cycle restarts each time it finishes.
        iTween.ScaleTo(gameObject,
                iTween.Hash("scale", new Vector3(_iScale.x * 0.9f, _iScale.y * 0.9f, _iScale.z * 0.9f), "time", 0.85, "easetype", "easeOutQuad"));
        iTween.ScaleTo(gameObject,
                iTween.Hash("scale", _iScale, "delay", 0.85, "time", 0.65, "easetype", "easeOutQuad", "oncompletetarget", gameObject, "oncomplete", "pulseAnimation"));
    }

    public void setPulse() {
        _bAnimPulse = true;
    }

    public void _pulse() {
        // Offsets are added, not multiplied: +0.1, +0.05 and +0.15 in 0.2 s steps, then back to
        // rest over 0.6 s starting at 0.6 s. One bump takes 1.2 s, and z is set to 1.
        iTween.ScaleTo(gameObject, iTween.Hash("scale", new Vector3(_iScale.x + 0.1f, _iScale.y + 0.1f, 1), "time", 0.2));
        iTween.ScaleTo(gameObject, iTween.Hash("scale", new Vector3(_iScale.x + 0.05f, _iScale.y + 0.05f, 1), "time", 0.2, "delay", 0.2));
        iTween.ScaleTo(gameObject, iTween.Hash("scale", new Vector3(_iScale.x + 0.15f, _iScale.y + 0.15f, 1), "time", 0.2, "delay", 0.4));
        iTween.ScaleTo(gameObject, iTween.Hash("scale", new Vector3(_iScale.x, _iScale.y, 1), "time", 0.6, "delay", 0.6, "easetype", "easeInCubic"));
    }

    private void OnMouseOver() {
        if (Input.GetMouseButtonDown(0)) {
            if (_bScale) {
                gameObject.transform.localScale = new Vector3(_iScale.x * 0.9f, _iScale.y * 0.9f, _iScale.z * 0.9f);
            }
            if (_aCbCompleted[settings.ON_MOUSE_DOWN] != null) {
                _aCbCompleted[settings.ON_MOUSE_DOWN](_aParam);
            }
            CSoundManager.s_aSounds["press_button"].Play();
        }

        if (Input.GetMouseButtonUp(0)) {
            if (_bScale) {
                gameObject.transform.localScale = _iScale;
            }

            if (_aCbCompleted[settings.ON_MOUSE_UP] != null) {
                _aCbCompleted[settings.ON_MOUSE_UP](_aParam);
            }
        }
    }

    private void OnMouseExit() {
        // Leaving while pressed restores the size here, since the mouse-up check in OnMouseOver no
        // longer runs once the pointer is outside.
        gameObject.transform.localScale = _iScale;
        if (_aCbCompleted[settings.ON_MOUSE_OUT] != null) {
            _aCbCompleted[settings.ON_MOUSE_OUT](_aParam);
        }
    }

    void Update() {
        if (_bAnimPulse) {
            // Elapsed time is kept in milliseconds. Overshoot past 3000 is dropped on reset, so
            // bumps come slightly more than three seconds apart.
            _iTimeElaps += Time.deltaTime * 1000;
            if (_iTimeElaps > 3000) {
                _iTimeElaps = 0;
                _pulse();
            }
        }
    }
}
