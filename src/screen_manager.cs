using UnityEngine;

/// <summary>
/// Keeps screen elements in place whatever the screen's shape.
/// </summary>
public static class screen_manager {

    /// <summary>
    /// Puts the element at the same distance from the anchor's point of the screen as it has from
    /// that point of the canvas, so an UpperRight element stays in the upper right corner.
    /// </summary>
    public static void anchorElement(Transform oElement, TextAnchor eAnchor) {
        float fX = (int)eAnchor % 3 / 2f;
        float fY = 1 - (int)eAnchor / 3 / 2f;
        Vector3 pCanvasPoint = new Vector3(settings.CANVAS_WIDTH * fX, settings.CANVAS_HEIGHT * fY, 0);
        Vector3 pScreenPoint = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width * fX, Screen.height * fY, 0));
        oElement.position = pScreenPoint + (oElement.position - pCanvasPoint);
    }
}
