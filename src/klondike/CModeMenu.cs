using UnityEngine;

namespace klondike
{
    /// <summary>
    /// Mode choice before a game: one card (draw one) or three cards (draw three).
    /// </summary>
    public class CModeMenu : MonoBehaviour
    {
        void Start()
        {
            transform.Find("but_one_card").GetComponent<CTextButton>().addEventListener(settings.ON_MOUSE_UP, _onOneCard);
            transform.Find("but_three_cards").GetComponent<CTextButton>().addEventListener(settings.ON_MOUSE_UP, _onThreeCards);
        }

        void _onOneCard(params object[] aParam)
        {
            settings.s_bEasyMode = true;
            CMain.s_oMain.gotoKlondikeGame();
        }

        void _onThreeCards(params object[] aParam)
        {
            settings.s_bEasyMode = false;
            CMain.s_oMain.gotoKlondikeGame();
        }
    }
}
