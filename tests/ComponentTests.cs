/*
 * Drives UI components and the board controller through the host's frame loop. Input sets the
 * mouse or touches for the next EngineHost.Frame, and the asserts then read transforms, colliders,
 * renderers, materials and texts. Most tests use objects from the menu layouts. The pinch test
 * starts the host directly and puts a CBoardController on a new object.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The UI components and the board controller, on the layouts' objects or on new ones.</summary>
public class ComponentTests
{
    [Fact]
    public void GfxButtonScalesOnPressCallsItsListenersAndEnablesDesaturatesSwapsAndPulses()
    {
        Play.Menu();
        CGfxButton oButton = Play.Obj("Menu/but_credits").GetComponent<CGfxButton>();
        string szEvents = "";
        oButton.addEventListener(settings.ON_MOUSE_DOWN, a => szEvents += "down" + a[0]);
        // The expected "downp" shows that the down listener, registered with no parameter, is
        // handed "p", the parameter given with this mouse-out listener.
        oButton.addEventListener(settings.ON_MOUSE_OUT, a => szEvents += ",exit", "p");
        // Input takes pixels: (650, 150) is world point (6.5, 1.5), where the credits button sits.
        // The press shrinks it to 0.9, and moving off to (100, 100) restores 1 and fires
        // mouse-out.
        Input.SetMouse(650, 150, true);
        EngineHost.Frame();
        Assert.Equal(0.9f, oButton.transform.localScale.x, 3);
        Input.SetMouse(100, 100);
        EngineHost.Frame();
        Assert.Equal(1f, oButton.transform.localScale.x, 3);
        Assert.Equal("downp,exit", szEvents);

        // Disabling turns off the collider and swaps in the "saturation" material; enabling puts
        // "Sprites/Default" back.
        oButton.enable(false);
        Assert.False(oButton.GetComponent<BoxCollider2D>().enabled);
        Assert.Equal("saturation", oButton.GetComponent<SpriteRenderer>().material.name);
        oButton.enable(true);
        Assert.Equal("Sprites/Default", oButton.GetComponent<SpriteRenderer>().material.name);

        // The sprite set by changeSprite is still shown after changeState(false).
        oButton.changeSprite("sprites/but_play");
        oButton.changeState(false);
        Assert.Equal("but_play", oButton.GetComponent<SpriteRenderer>().sprite.name);

        // The pulse has grown past 1.05 by 3.25 s and is back at exactly 1 about a second later.
        oButton.setPulse();
        Play.Wait(3.25f);
        Assert.True(oButton.transform.localScale.x > 1.05f);
        Play.Wait(1.05f);
        Assert.Equal(1f, oButton.transform.localScale.x, 3);
    }

    /// <summary>
    /// The expected x is the start x of 5 moved by half the cut text's width. 40 chars × 14 × 0.6 /
    /// 100 = 3.36 units, and half of that is 1.68, so left gives 6.68, right gives 3.32 and centre
    /// stays at 5.
    /// </summary>
    [Theory]
    [InlineData("left", 5 + 40 * 14 * 0.6f / 200)]
    [InlineData("right", 5 - 40 * 14 * 0.6f / 200)]
    [InlineData("centre", 5)]
    public void TextButtonCutsItsTextAtTheLimitAndAligns(string szAlign, float fX)
    {
        Play.Menu();
        // Play at (8, 3.5) plus 2.2 s brings up the mode menu, where the text buttons are.
        Play.Click(8, 3.5f);
        Play.Wait(2.2f);
        CTextButton oButton = Play.Obj("ModeMenu/but_one_card").GetComponent<CTextButton>();
        // A 45-character text is cut to 40 characters, and the collider width follows the cut
        // text.
        oButton.setText(new string('x', 45), szAlign);
        Text oText = oButton.transform.Find("text_h2/Text").GetComponent<Text>();
        Assert.Equal(new string('x', 40), oText.text);
        Assert.Equal(40 * 14 * 0.6f / 100, oButton.GetComponent<BoxCollider2D>().size.x, 3);
        Assert.Equal(fX, oButton.transform.localPosition.x, 3);
    }

    [Fact]
    public void TextButtonDisabledTurnsDarkAndEnabledGetsItsColoursBack()
    {
        Play.Menu();
        Play.Click(8, 3.5f);
        Play.Wait(2.2f);
        CTextButton oButton = Play.Obj("ModeMenu/but_three_cards").GetComponent<CTextButton>();
        Text oText = oButton.transform.Find("text_h2/Text").GetComponent<Text>();
        // Disabled, the text is dark (red 0.1) with a light outline (red 1); enabling restores red
        // 1 text with a black outline.
        oButton.enable(false);
        Assert.False(oButton.GetComponent<BoxCollider2D>().enabled);
        Assert.Equal(0.1f, oText.color.r, 3);
        Assert.Equal(1f, oText.GetComponent<Outline>().effectColor.r, 3);
        oButton.enable(true);
        Assert.Equal(1f, oText.color.r, 3);
        Assert.Equal(0f, oText.GetComponent<Outline>().effectColor.r, 3);
    }

    /// <summary>
    /// A Touch at pixel position (x, y) with an optional per-frame delta.
    /// </summary>
    static Touch T(float x, float y, TouchPhase ePhase, float dx = 0, float dy = 0) =>
        new Touch { position = new Vector2(x, y), deltaPosition = new Vector2(dx, dy), phase = ePhase };

    [Fact]
    public void BoardPinchZoomsBetween1And175AndBlocksPanUntilFingersLift()
    {
        // The host starts without the menu, so the controller is added to a new object left at the
        // origin.
        EngineHost.Start(typeof(CMain).Assembly);
        Transform oBoard = new GameObject("board").AddComponent<CBoardController>().transform;
        // Two fingers 200 px apart moving away by 20 px each: one frame grows the scale from 1 to
        // 1.2.
        Input.SetTouches(T(700, 384, TouchPhase.Moved, -20), T(900, 384, TouchPhase.Moved, 20));
        EngineHost.Frame();
        Assert.Equal(1.2f, oBoard.localScale.x, 3);
        // Ten more frames of the same spread stop at the 1.75 ceiling.
        for (int i = 0; i < 10; i++) EngineHost.Frame();
        Assert.Equal(1.75f, oBoard.localScale.x, 3);
        // Fingers moving together shrink the board and stop at the floor of 1.
        Input.SetTouches(T(700, 384, TouchPhase.Moved, 20), T(900, 384, TouchPhase.Moved, -20));
        for (int i = 0; i < 10; i++) EngineHost.Frame();
        Assert.Equal(1f, oBoard.localScale.x, 3);

        // One finger stays down after the pinch without a lift in between, so no pan happens.
        Input.SetTouches(T(800, 384, TouchPhase.Moved));
        EngineHost.Frame();
        Assert.Equal(Vector3.zero, oBoard.position);
        Input.SetTouches();
        EngineHost.Frame();

        // Only after all fingers lift can a new touch pan. The first 40 px move leaves the board
        // in place; after the second, x is 0.4, which is 40 px at 100 px per unit.
        Input.SetTouches(T(800, 384, TouchPhase.Began));
        EngineHost.Frame();
        Input.SetTouches(T(840, 384, TouchPhase.Moved));
        EngineHost.Frame();
        Assert.Equal(Vector3.zero, oBoard.position);
        Input.SetTouches(T(880, 384, TouchPhase.Moved));
        EngineHost.Frame();
        Assert.Equal(0.4f, oBoard.position.x, 3);
        Input.SetTouches();
    }

    [Fact]
    public void Rot39AppliedTwiceGivesTheInputBackAndKeepsOtherCharacters()
    {
        Play.Menu();
        CMenu oMenu = Play.Obj("Menu").GetComponent<CMenu>();
        string szOnce = oMenu.Rot39("Klondike 2024!");
        Assert.NotEqual("Klondike 2024!", szOnce);
        // Index 8 is the space, which Rot39 leaves alone.
        Assert.Equal(' ', szOnce[8]);
        Assert.Equal("Klondike 2024!", oMenu.Rot39(szOnce));
        // A null input gives the empty string rather than throwing.
        Assert.Equal("", oMenu.Rot39(null));
    }
}
