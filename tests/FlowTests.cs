/*
 * Runs the app from scene 0 through its states. The preloader either loads scene 1 or shows its
 * error or info panel. The menu handles first-run sign-in, sound, panels, the store link and exit
 * confirmation. Play leads through the loading screen to the mode menu and a game. Clicks are in
 * world units, and each Wait is long enough to cover the animation or load it crosses.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using Xunit;

/// <summary>The app's flow from the preloader to the game and back, and the menu's jobs.</summary>
public class FlowTests
{
    [Fact]
    public void PreloaderCountsToAHundredPercentThenLoadsScene1()
    {
        EngineHost.Start(typeof(CMain).Assembly);
        // The count reads 50% at 2.5 s and is finished, with scene 1 loaded, by 5.1 s.
        Play.Wait(2.5f);
        Assert.Equal("50%", Play.Text("Preloader/Progress"));
        Play.Wait(2.6f);
        Assert.Null(Play.Obj("Preloader"));
        Assert.NotNull(Play.Obj("Main/LoadingScreen"));
        // A DataProvider is present after the switch to scene 1.
        Assert.NotNull(Object.FindObjectOfType<DataProvider>());
    }

    [Theory]
    [InlineData(NetworkStatus.Available, "ERROR")]
    [InlineData(NetworkStatus.NotIdentified, "INFO")]
    public void PreloaderWithUiSetShowsErrorOrInfoAndStays(NetworkStatus eStatus, string szShown)
    {
        EngineHost.Start(typeof(CMain).Assembly);
        // The status and the UI flag are set a moment after start, before the preloader reaches
        // its end.
        Play.Wait(0.1f);
        NetworkCheck.status = eStatus;
        Object.FindObjectOfType<SoliterAds>().dataSender._ui = 1;
        Play.Wait(5.5f);
        // With the flag set, an Available network shows ERROR and an unidentified one shows INFO;
        // scene 1 is never loaded.
        Assert.True(Play.Obj("Preloader/" + szShown).gameObject.activeSelf);
        Assert.False(Play.Obj("Preloader/" + (szShown == "ERROR" ? "INFO" : "ERROR")).gameObject.activeSelf);
        Assert.Null(Play.Obj("Main"));
    }

    [Fact]
    public void FirstMenuSignsInShowsButtonsAndPopupAndPlaysTheSoundtrack()
    {
        Play.Menu();
        Assert.Equal(settings.STATE_MENU, CMain.s_oMain.getState());
        // The first menu has signed the user in through Social and cleared the first-time flag.
        Assert.True(Social.localUser.authenticated);
        Assert.False(CMain.s_bFirstTimePlay);
        Assert.Null(Network.connectedTo);
        // Once sign-in is done, the play button is shown, the loading animation and the fade are
        // hidden, and "raguads" is shown.
        Assert.True(Play.Obj("Menu/but_play").gameObject.activeSelf);
        Assert.False(Play.Obj("Menu/preloader_anim").gameObject.activeSelf);
        Assert.True(Play.Obj("Menu/raguads").gameObject.activeSelf);
        Assert.False(Play.Obj("Menu/fade").gameObject.activeSelf);
        Assert.True(CSoundManager.s_aSounds["soundtrack"].isPlaying);
        // The info server's address does not resolve here.
        Assert.Contains(Play.Log, l => l.StartsWith("WWW Error: "));
    }

    [Fact]
    public void LaterMenuKeepsItsButtonsWhileSigningIn()
    {
        Play.Menu(false);
        Assert.True(Play.Obj("Menu/but_play").gameObject.activeSelf);
        // Only the first run sends a WWW request, so a later run logs none.
        Assert.DoesNotContain(Play.Log, l => l.StartsWith("WWW"));
    }

    [Fact]
    public void AudioToggleMutesAndUnmutes()
    {
        Play.Menu();
        // (15.3, 7) is the audio toggle, which sets the listener volume, the flag and the icon
        // sprite.
        Play.Click(15.3f, 7);
        Assert.Equal(0, AudioListener.volume);
        Assert.False(CMain.s_bAudioActive);
        Assert.Equal("audio_icon_off", Play.Obj("Menu/toggle_audio").GetComponent<SpriteRenderer>().sprite.name);
        Play.Click(15.3f, 7);
        Assert.Equal(1, AudioListener.volume);
        Assert.Equal("audio_icon_on", Play.Obj("Menu/toggle_audio").GetComponent<SpriteRenderer>().sprite.name);
    }

    [Theory]
    [InlineData(6.5f, "CreditsPanel")]
    [InlineData(8f, "MenuConfigPanel")]
    public void PanelOpensWithAnimationAndAClickClosesIt(float x, string szPanel)
    {
        Play.Menu();
        // Credits sit at x 6.5 and the config panel at x 8, both at y 1.5. The panel opens at once
        // and reaches full scale within 0.5 s.
        Play.Click(x, 1.5f);
        Transform oPanel = Play.Obj("Menu/" + szPanel);
        Assert.True(oPanel.gameObject.activeSelf);
        Play.Wait(0.5f);
        Assert.Equal(Vector3.one, oPanel.localScale);
        // A click at (8, 3.84) closes either panel.
        Play.Click(8, 3.84f);
        Assert.False(oPanel.gameObject.activeSelf);
    }

    [Fact]
    public void MoreGamesOpensTheStore()
    {
        Play.Menu();
        // More Games at (9.5, 1.5) opens the store URL, seen through the logged OpenURL line.
        Play.Click(9.5f, 1.5f);
        Assert.Contains("OpenURL: https://your.company.store/", Play.Log);
    }

    [Fact]
    public void BackKeyInMenuAsksToExitNoClosesYesQuits()
    {
        Play.Menu();
        // Escape in the menu brings up ConfirmPanel after its 0.5 s animation.
        Play.Key();
        Play.Wait(0.5f);
        Assert.NotNull(Play.Obj("ConfirmPanel"));
        // A second Escape and then the button at x 9.5 leave no panel and no quit.
        Play.Key();
        Play.Click(9.5f, 2.84f);
        Play.Wait(0.1f);
        Assert.Null(Play.Obj("ConfirmPanel"));
        Assert.False(EngineHost.Quit);

        Play.Key();
        Play.Wait(0.5f);
        // The button at x 6.5 confirms and quits.
        Play.Click(6.5f, 2.84f);
        Assert.True(EngineHost.Quit);
    }

    [Fact]
    public void PlayGoesThroughTheLoadingScreenToTheModesAndTheGameAndBackKeyReturnsOnlyFromModes()
    {
        Play.Menu();
        // Half a second after Play, the loading screen is up while the menu still exists. By 2.2 s
        // the mode menu has replaced it and the loading screen is hidden.
        Play.Click(8, 3.5f);
        Play.Wait(0.5f);
        Assert.True(Play.Obj("Main/LoadingScreen").gameObject.activeSelf);
        Assert.NotNull(Play.Obj("Menu"));
        Play.Wait(1.7f);
        Assert.Null(Play.Obj("Menu"));
        Assert.NotNull(Play.Obj("ModeMenu"));
        Assert.False(Play.Obj("Main/LoadingScreen").gameObject.activeSelf);
        Assert.Equal(settings.STATE_MODEKLONDIKE, CMain.s_oMain.getState());

        // Escape on the mode menu goes back to the menu.
        Play.Key();
        Play.Wait(2.2f);
        Assert.NotNull(Play.Obj("Menu"));
        Assert.Equal(settings.STATE_MENU, CMain.s_oMain.getState());

        Play.Click(8, 3.5f);
        Play.Wait(2.2f);
        // x 11 is the draw-three mode (Play.Game uses 5 for draw-one), so easy mode stays off.
        Play.Click(11, 3.84f);
        Play.Wait(2.2f);
        Assert.NotNull(Play.Obj("Game"));
        Assert.False(settings.s_bEasyMode);
        Assert.Equal(settings.STATE_GAMEKLONDIKE, CMain.s_oMain.getState());
        // Escape during a game neither leaves it nor opens ConfirmPanel.
        Play.Key();
        Play.Wait(2.2f);
        Assert.NotNull(Play.Obj("Game"));
        Assert.Null(Play.Obj("ConfirmPanel"));
    }
}
