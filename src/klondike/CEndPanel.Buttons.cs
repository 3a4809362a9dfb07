/*
 * End panel handlers: after the fade the buttons scale in; restart and quit reload the game or
 * open the menu, then destroy the panel.
 */
using UnityEngine;

namespace klondike
{
    public partial class CEndPanel : MonoBehaviour
    {

        void OnFinishTweenFading()
        {
            transform.Find("Buttons").GetComponent<CTweenTransform>().addAppearTransform(0.2f, Vector3.zero, new Vector3(1, 1, 1), Vector3.zero, null, 0.01f);
            
        }

        void onRestart()
        {
            // Needs the panel parented under the CGame object, as gameOver does.
            transform.parent.GetComponent<CGame>().restartGame();
            Destroy(transform.gameObject);
            
        }
        
        void onQuit()
        {
            CMain.s_oMain.gotoMenu();
            Destroy(transform.gameObject);   
        }
    }
    
}
