/*
 * Score popup. For a bonus it shows the points in blue at the card and tweens them to the score
 * display with a sound; for a penalty it applies the points and tweens toward the origin. When the
 * tween ends, it refreshes the displayed score and destroys itself.
 */
using UnityEngine;

namespace klondike
{
    public class CBonusScore : MonoBehaviour
    {
        
                
        public void add(int iPoint,Vector2 oStartPos,Vector2 oEndPos)
        {
            transform.localPosition = new Vector2(oStartPos.x+0.17f,oStartPos.y);
            // Positive values get a plus sign; zero and negatives print as they are, negatives
            // with their own minus.
            if(iPoint>0)
                GetComponent<TextMesh>().text= "+"+iPoint.ToString();
            else
                GetComponent<TextMesh>().text=iPoint.ToString();
                
            Color oColor = new Color();
            oColor.b = 1;
            oColor.g = 0;
            oColor.r = 0;
            oColor.a = 1;
            GetComponent<TextMesh>().color=oColor;

            GetComponent<AudioSource>().Play();
            GetComponent<CTweenTransform>().addMoveAndScaleTransform(transform.localPosition,new Vector2(0.15f,0.15f),oEndPos,null,0.5F,5,null);
        }

        public void removeScore(int iPoint)
        {
            // Unlike add, this applies the points to the game score itself.
            CGame.s_oGame.updateScore(iPoint);
            GetComponent<CTweenTransform>().addMoveAndScaleTransform(transform.localPosition,new Vector2(0.15f,0.15f),new Vector2(0,0),null,0.5F,5,null);
            GetComponent<TextMesh>().text=iPoint.ToString();
        }

        /// <summary>
        /// Called when the tween finishes: shows the new score and removes the popup.
        /// </summary>
        void OnWinTweenFinish()
        {
            CGame.s_oGame.updateVisualScore();
            Destroy(this.gameObject);
        }
        
      
    }
    
}
