using UnityEngine;

namespace klondike
{
    public class CEndPanel : MonoBehaviour
    {

        /// <summary>
        /// Fills in the final score and best score, fades the overlay in to 0.6 over 0.5 seconds,
        /// then shows the buttons.
        /// </summary>
        public void show(int iScore)
        {
            
            int iBestScore = Data.s_oData.getHighscore();
        
            TextMesh oKeyText2 = transform.Find("KeyText2").GetComponent<TextMesh>();
            oKeyText2.text = ""+iScore;

            TextMesh oKeyText5 = transform.Find("KeyText5").GetComponent<TextMesh>();
            oKeyText5.text = ""+iBestScore;

            transform.Find("Overlay").GetComponent<CTweenTransform>().addFadingTransform(0,0.6F, 2,0.5F,OnFinishTweenFading);

            CSoundManager.s_aSounds["game_over"].Play();
        }

        void OnFinishTweenFading()
        {
            transform.Find("Buttons").GetComponent<CTweenTransform>().addAppearTransform(0.2f, Vector3.zero, new Vector3(1, 1, 1), Vector3.zero, null, 0.01f);
            
        }

        void onRestart()
        {
            // Assumes the panel has been placed under the game object. The panel is destroyed
            // after the restart is asked for.
            transform.parent.GetComponent<CGame>().restartGame();
            Destroy(transform.gameObject);
            
        }
        
        void onQuit()
        {
            CMain.s_oMain.gotoMainMenu();
            Destroy(transform.gameObject);   
        }
    }
    
}
