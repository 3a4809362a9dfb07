/// <summary>
/// The menu's credits panel: grows in, and a click closes it.
/// </summary>
public class CCreditsPanel : CPopupMessage {

    public void startScene() {
        enterAnim();
    }
}
