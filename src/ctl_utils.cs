using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Small helpers shared by the game: rectangle overlap, time format and text styling.
/// </summary>
public static class ctl_utils {

    /// <summary>
    /// The overlap of two rectangles, or a rectangle of zero width and height when they do not
    /// overlap.
    /// </summary>
    public static Rect Intersect(Rect oRect1, Rect oRect2) {
        float fXMin = Math.Max(oRect1.xMin, oRect2.xMin);
        float fXMax = Math.Min(oRect1.xMax, oRect2.xMax);
        float fYMin = Math.Max(oRect1.yMin, oRect2.yMin);
        float fYMax = Math.Min(oRect1.yMax, oRect2.yMax);

        if (fXMax < fXMin || fYMax < fYMin) {
            return new Rect();
        }
        return new Rect(fXMin, fYMin, fXMax - fXMin, fYMax - fYMin);
    }

    /// <summary>
    /// Seconds as mm:ss, so 75.4 gives 01:15 and 5999 gives 99:59.
    /// </summary>
    public static string formatTime3(float fSeconds) {
        int iSeconds = (int)fSeconds;
        return (iSeconds / 60).ToString("00") + ":" + (iSeconds % 60).ToString("00");
    }

    /// <summary>
    /// Font from Resources, then text and outline colours as RRGGBBAA hex.
    /// </summary>
    public static void setTextProps(Text oText, string szFont, string szColor, string szStrokeColor) {
        oText.font = Resources.Load(szFont, typeof(Font)) as Font;
        oText.color = _hexToColor(szColor);
        oText.GetComponent<Outline>().effectColor = _hexToColor(szStrokeColor);
    }

    private static Color _hexToColor(string szHex) {
        float[] aChannel = new float[4];
        for (int i = 0; i < 4; i++) {
            aChannel[i] = Convert.ToInt32(szHex.Substring(i * 2, 2), 16) / 255f;
        }
        return new Color(aChannel[0], aChannel[1], aChannel[2], aChannel[3]);
    }
}
