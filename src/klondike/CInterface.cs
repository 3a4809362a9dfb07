/*
 * Awake stores the instance in s_oInterface and finds the score and time TextMeshes among its
 * children. Callers then push values that are already formatted through refreshScore and
 * refreshTime, and those methods only set the text.
 */
using UnityEngine;

namespace klondike
{
    /// <summary>
    /// The game's score and time display.
    /// </summary>
    public class CInterface : MonoBehaviour
    {
        public static CInterface s_oInterface;
        private TextMesh _oScoreText;
        private TextMesh _oTimeText;

        void Awake()
        {
            s_oInterface = this;
            _oScoreText = transform.Find("score").GetComponent<TextMesh>();
            _oTimeText = transform.Find("time").GetComponent<TextMesh>();
        }

        public void refreshScore(int iScore)
        {
            _oScoreText.text = iScore.ToString();
        }

        public void refreshTime(string szTime)
        {
            _oTimeText.text = szTime;
        }

        /// <summary>
        /// Where bonus popups fly to.
        /// </summary>
        public Vector2 getScorePos()
        {
            // This is the world position, and the conversion to Vector2 drops z.
            return _oScoreText.transform.position;
        }
    }
}
