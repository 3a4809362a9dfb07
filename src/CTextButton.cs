/*
 * Makes the text label under text_h2/Text a pressable button. Awake, and later saveStartCondition,
 * record the start position and the text and outline colours. enable either restores those colours
 * or greys the label out. setText truncates the string, sizes the collider to the text and shifts
 * the button by half its width for left or right alignment. Mouse messages on the collider scale
 * the button, run callbacks and play the press sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class CTextButton : MonoBehaviour {
    public delegate void ActionWithParam(params object[] aParam);
    private ActionWithParam[] _aCbCompleted = new ActionWithParam[6];
    public object[] _aParam;
    private UnityEngine.UI.Text _oText;
    private BoxCollider2D _oCollider;
    private Vector3 _pStartPos;
    private Color _oOriginalTextColor;
    private Color _oOriginalTextStrokeColor;
    private int _iCharacterLimit = 40;
    
    public bool _bScale = true;


    void Awake() {
        _bScale = true;
        _oText      = transform.Find("text_h2").Find("Text").GetComponent<Text>();
        _oCollider  = GetComponent<BoxCollider2D>();
        _pStartPos  = new Vector3(transform.localPosition.x, transform.localPosition.y, transform.localPosition.z);

        _oOriginalTextColor = transform.Find("text_h2").Find("Text").GetComponent<Text>().color;
        // These saved values are what enable(true) restores and what setText aligns from.
        _oOriginalTextStrokeColor = transform.Find("text_h2").Find("Text").GetComponent<Outline>().effectColor;
    }

    private void enableScale(bool bVal) {
        _bScale = bVal;
    }

    public void enable(bool bVal) {
        gameObject.GetComponent<BoxCollider2D>().enabled = bVal;

        if (bVal) {
            gameObject.transform.Find("text_h2").Find("Text").GetComponent<Text>().color = _oOriginalTextColor;
            gameObject.transform.Find("text_h2").Find("Text").GetComponent<Outline>().effectColor = _oOriginalTextStrokeColor;
        } else {
            gameObject.transform.Find("text_h2").Find("Text").GetComponent<Text>().color = new Color(0.1f, 0.1f, 0.1f, 1);
            gameObject.transform.Find("text_h2").Find("Text").GetComponent<Outline>().effectColor = new Color(1, 1, 1, 1);
        }
    }
    
	public void addEventListener(int iEvent, ActionWithParam cbCompleted, params object[] aParam) {
        _aCbCompleted[iEvent] = cbCompleted;
        if (aParam.Length > 0) {
            _aParam = aParam;
        }
    }

    /// <summary>
    /// Call this after moving or restyling the button; otherwise enable(true) and setText return it
    /// to the old values.
    /// </summary>
    public void saveStartCondition() {
        _pStartPos = new Vector3(transform.localPosition.x, transform.localPosition.y, transform.localPosition.z);

        _oOriginalTextColor = transform.Find("text_h2").Find("Text").GetComponent<Text>().color;
        _oOriginalTextStrokeColor = transform.Find("text_h2").Find("Text").GetComponent<Outline>().effectColor;
    }

    public void setText(string szText, string szAlign) {
        _oText      = transform.Find("text_h2").Find("Text").GetComponent<Text>();
        _oCollider  = GetComponent<BoxCollider2D>();

        // Example: with the default limit of 40, a 45-character string keeps its first 40
        // characters.
        if (szText.Length > _iCharacterLimit) {
            string szOriginalText = szText;
            szText = string.Empty;

            for (int i = 0; i < _iCharacterLimit; i++) {
                szText += szOriginalText[i];
            }

        }

        _oText.text = szText;

        // The collider size is the preferred text size divided by 100. Example: a preferred width
        // of 250 gives 2.5.
        float fWidth = _oText.preferredWidth   / 100.0f;
        float fHeight = _oText.preferredHeight / 100.0f;
        _oCollider.size = new Vector2(fWidth, fHeight);

        if (szAlign == "left") {
            // The position comes from the saved start x, not the current one, so repeated setText
            // calls do not drift. Example: a width of 2.5 with left alignment puts x at start +
            // 1.25. Other align values leave the position unchanged.
            transform.localPosition = new Vector3(_pStartPos.x + (fWidth / 2.0f), transform.localPosition.y, transform.localPosition.z);
        } else if (szAlign == "right") {
            transform.localPosition = new Vector3(_pStartPos.x - (fWidth / 2.0f), transform.localPosition.y, transform.localPosition.z);
        } 
    }

    public void setCharacterLimit(int iVal) {
        // Affects only later setText calls; the current text is not cut again.
        _iCharacterLimit = iVal;
    }

    private void OnMouseOver() {
        if (Input.GetMouseButtonDown(0)) {
            if (_bScale) {
                // This is an absolute scale, so a button whose rest scale is not 1 ends at 1 after
                // a press.
                gameObject.transform.localScale = new Vector2(0.9f, 0.9f);
            }
            if (_aCbCompleted[settings.ON_MOUSE_DOWN] != null) {
                _aCbCompleted[settings.ON_MOUSE_DOWN](_aParam);
            }
            CSoundManager.s_aSounds["press_button"].Play();
        }

        if (Input.GetMouseButtonUp(0)) {
            if (_bScale) {
                gameObject.transform.localScale = new Vector2(1f, 1f);
            }
            if (_aCbCompleted[settings.ON_MOUSE_UP] != null) {
                _aCbCompleted[settings.ON_MOUSE_UP](_aParam);
            }
        }
    }

    private void OnMouseExit() {
        // Exit only resets the scale; no out callback runs here.
        gameObject.transform.localScale = new Vector2(1f, 1f);
    }
}
