/// <summary>
/// The menu's settings panel: grows in, and a click closes it.
/// </summary>
public class CMenuConfigPanel : CPopupMessage {

    public void startScene() {
        enterAnim();
    }
}
