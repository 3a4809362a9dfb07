using UnityEngine;

/// <summary>
/// A popup that grows in when shown and closes when clicked.
/// </summary>
public class CPopupMessage : MonoBehaviour {

    public void enterAnim() {
        gameObject.SetActive(true);
        transform.localScale = Vector3.zero;
        iTween.ScaleTo(gameObject, iTween.Hash("scale", Vector3.one, "time", 0.4f, "easetype", "easeOutBack"));
    }

    private void OnMouseOver() {
        if (Input.GetMouseButtonUp(0)) {
            gameObject.SetActive(false);
        }
    }
}
