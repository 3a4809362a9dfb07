/*
 * Plays Klondike on prepared deals. Start places chosen cards on the tableau and orders the stock
 * through Play.Deal, then Play.Game enters draw-one or draw-three mode. Each test clicks the
 * stock, drags cards between the waste, columns and suit piles, and then reads card positions, the
 * score text and the clock. A card is found by rank and suit among the face-up cards. A refused
 * move shows as the card still sitting where the drag began.
 */
using System.Collections.Generic;
using System.Linq;
using klondike;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using Xunit;
using static Play;

/// <summary>The game played through CGame on prepared deals: draws, moves, score, time, win.</summary>
public class GameTests
{
    /// <summary>
    /// Suit indices as Play.Card counts them (deck index = suit × 13 + rank − 1), so 5C is 3 × 13 +
    /// 4 = 43.
    /// </summary>
    const int H = 0, S = 1, D = 2, C = 3;

    static CGame Start(bool bOneCard, Dictionary<(int, int), int> aBoard, params int[] aStock) => Game(bOneCard, Deal(aBoard, aStock));

    /// <summary>
    /// The score is read from the shown text, so it leaves out points still flying in a popup.
    /// </summary>
    static int Score => int.Parse(Text("Game/Interface/score"));

    /// <summary>
    /// Counts active face-down cards within 0.1 of the stock spot.
    /// </summary>
    static int AtStock => CGame.s_oGame.transform.Find("Board/CardContainer").Cast<Transform>()
        .Count(t => t.gameObject.activeSelf && (Pos(t.GetComponent<CCard>()) - Stock).magnitude < 0.1f && t.GetComponent<SpriteRenderer>().sprite.name == "back");

    [Fact]
    public void DrawOneTurnsOneCardTurnsTheWasteBackAndTheWasteTopPlays()
    {
        // 8S is column 0's only card; 7H is the first card turned and 5C the second.
        Start(true, new Dictionary<(int, int), int> { [(0, 0)] = Card(8, S) }, Card(7, H), Card(5, C));
        Click(Stock.x, Stock.y);
        Wait(0.7f);
        Near(Waste, Pos(Shown(7, H)));
        Assert.Equal(23, AtStock);
        // 23 more clicks empty the 24-card stock. All waste cards share one spot, so Near only
        // shows that 5C is on the waste, not that it is on top.
        for (int i = 1; i < 24; i++) { Click(Stock.x, Stock.y); Wait(0.7f); }
        Assert.Equal(0, AtStock);
        Near(Waste, Pos(Shown(5, C)));

        // One click on the empty stock both turns the waste back and turns its first card again:
        // 23 stay, and 7H is back on the waste.
        Click(Stock.x, Stock.y);
        Wait(0.7f);
        Assert.Equal(23, AtStock);
        Near(Waste, Pos(Shown(7, H)));
        // Waste to column scores 5 in draw-one mode.
        Drag(Waste, Below(Shown(8, S)));
        Near(Below(Shown(8, S)), Pos(Shown(7, H)));
        Assert.Equal(5, Score);
    }

    [Fact]
    public void DrawThreeTurnsGroupsWithTheThirdPlayableThenTheRestAndRebuildsTheStock()
    {
        // The first group turned is 5C, 6C and 7H, in that order.
        Start(false, new Dictionary<(int, int), int> { [(0, 0)] = Card(8, S) }, Card(5, C), Card(6, C), Card(7, H));
        Click(Stock.x, Stock.y);
        Wait(0.7f);
        Near(Waste, Pos(Shown(5, C)));
        // The group fans out 0.2 right and 0.1 down from the waste spot. Only the last card laid
        // is playable, so 6C's collider stays off until 7H leaves.
        Near(new Vector2(4.43f, 5.27f), Pos(Shown(6, C)));
        Near(new Vector2(4.63f, 5.17f), Pos(Shown(7, H)));
        Assert.False(Shown(6, C).GetComponent<BoxCollider2D>().enabled);

        Drag(Pos(Shown(7, H)), Below(Shown(8, S)));
        Assert.True(Shown(6, C).GetComponent<BoxCollider2D>().enabled);
        Drag(Pos(Shown(6, C)), Below(Shown(7, H)));
        Near(Below(Shown(7, H)), Pos(Shown(6, C)));
        // Two waste-to-column moves at 10 each in draw-three mode make 20.
        Assert.Equal(20, Score);

        // 21 cards remain after the first group, so seven more clicks empty the stock.
        for (int i = 0; i < 7; i++) { Click(Stock.x, Stock.y); Wait(0.7f); }
        Assert.Equal(0, AtStock);
        // 24 − 2 played = 22 cards are rebuilt and 3 turned, leaving 19, with 5C first on the
        // waste again.
        Click(Stock.x, Stock.y);
        Wait(0.7f);
        Assert.Equal(19, AtStock);
        Near(Waste, Pos(Shown(5, C)));
    }

    [Fact]
    public void DrawThreeTurnsTheLastTwoCardsAgainAndTheOneLaidLastPlaysFirst()
    {
        // Each group turns (3, 2, A), (6, 5, 4), ... of hearts then spades; 10S and JS stay in the stock.
        int[] aStock = Enumerable.Range(0, 24).Select(i => 3 * (i / 3) + 3 - i % 3).Select(n => n <= 13 ? Card(n, H) : Card(n - 13, S)).ToArray();
        Start(false, new Dictionary<(int, int), int>(), aStock);
        for (int n = 1; n <= 24; n++)
        {
            // A click comes before every third card. At n 23 the stock is already empty after
            // eight groups, so this click turns the two waste cards left, 10S and JS, again.
            if (n % 3 == 1 || n == 23) { Click(Stock.x, Stock.y); Wait(0.7f); }
            // Aces (n 1 and 14) are skipped, since they go home by themselves. Otherwise rank is
            // (n − 1) % 13 + 1 and suit n / 14, so n 15 drags 2S to the spade pile.
            if (n % 13 != 1) Drag(Pos(Shown((n - 1) % 13 + 1, n / 14)), Pile(n / 14));
        }
        // JS, the last card dragged, ends on the spade pile.
        Near(Pile(S), Pos(Shown(11, S)));
    }

    [Fact]
    public void CardsAndRunsMoveOntoColumnsKingsOntoEmptyOnesAndTheCardBelowTurnsUp()
    {
        Start(true, new Dictionary<(int, int), int>
        {
            // Each pair is (row, column), and row c is the top of column c.
            [(0, 0)] = Card(8, S), [(1, 1)] = Card(7, H), [(0, 1)] = Card(2, C), [(2, 2)] = Card(9, D),
            [(3, 3)] = Card(13, C), [(4, 4)] = Card(12, H), [(5, 5)] = Card(4, S), [(6, 6)] = Card(3, D),
        });
        // Under a covering card, a card shows only a strip 0.26 high at its top, so runs are
        // dragged by a point 0.5 above the card's position.
        Vector2 oStrip = new Vector2(0, 0.5f);

        Drag(Pos(Shown(7, H)), Below(Shown(8, S)));
        Near(Below(Shown(8, S)), Pos(Shown(7, H)));
        // Moving 7H uncovers 2C at column 1, row 0, and it turns face up.
        Near(new Vector2(7.35f, 5.38f), Pos(Shown(2, C)));

        Drag(Pos(Shown(8, S)) + oStrip, Below(Shown(9, D)) + oStrip);
        Near(Below(Shown(9, D)), Pos(Shown(8, S)));
        Near(Below(Shown(8, S)), Pos(Shown(7, H)));

        Drag(Pos(Shown(12, H)), Below(Shown(13, C)));
        // Column 0 is empty since 8S left, so the king and the queen on it move there together.
        Drag(Pos(Shown(13, C)) + oStrip, new Vector2(6.24f, 5.38f) + oStrip);
        Near(new Vector2(6.24f, 5.38f), Pos(Shown(13, C)));
        Near(new Vector2(6.24f, 5.12f), Pos(Shown(12, H)));
        Assert.Equal(20, Score);

        Vector2 oFrom = Pos(Shown(4, S));
        // 4S is a rank above 3D, so the drag is refused; the card returns to where it started and
        // the score is unchanged.
        Drag(oFrom, Below(Shown(3, D)));
        Near(oFrom, Pos(Shown(4, S)));
        Assert.Equal(20, Score);
    }

    /// <summary>
    /// 8H takes 7C only: 7D has the same colour, and 6C and 8C have the wrong rank.
    /// </summary>
    [Theory]
    [InlineData(7, C, true)]
    [InlineData(7, D, false)]
    [InlineData(6, C, false)]
    [InlineData(8, C, false)]
    public void ColumnTakesOnlyOneRankLowerOfTheOtherColour(int iRank, int iSuit, bool bTaken)
    {
        Start(true, new Dictionary<(int, int), int> { [(0, 0)] = Card(8, H), [(6, 6)] = Card(iRank, iSuit) });
        Vector2 oFrom = Pos(Shown(iRank, iSuit));
        Drag(oFrom, Below(Shown(8, H)));
        Near(bTaken ? Below(Shown(8, H)) : oFrom, Pos(Shown(iRank, iSuit)));
    }

    /// <summary>
    /// AH at column 5 goes home by itself. The hearts pile then takes 2H, while the spade pile
    /// refuses it and 3H has to wait for 2H.
    /// </summary>
    [Theory]
    [InlineData(2, H, H, true)]
    [InlineData(2, H, S, false)]
    [InlineData(3, H, H, false)]
    public void SuitPileTakesItsSuitInRankOrder(int iRank, int iSuit, int iPile, bool bTaken)
    {
        Start(true, new Dictionary<(int, int), int> { [(5, 5)] = Card(1, H), [(6, 6)] = Card(iRank, iSuit) });
        Vector2 oFrom = Pos(Shown(iRank, iSuit));
        Drag(oFrom, Pile(iPile));
        Near(bTaken ? Pile(iPile) : oFrom, Pos(Shown(iRank, iSuit)));
    }

    [Fact]
    public void AceGoesHomeByItselfAndAPileCardComesBackScoringOnce()
    {
        Start(true, new Dictionary<(int, int), int> { [(5, 5)] = Card(1, H), [(4, 5)] = Card(2, H), [(6, 6)] = Card(3, S) });
        Near(Pile(H), Pos(Shown(1, H)));
        // In draw-one mode an ace reaching its pile scores 15.
        Assert.Equal(15, Score);
        Drag(Pos(Shown(2, H)), Pile(H));
        Near(Pile(H), Pos(Shown(2, H)));
        Assert.Equal(30, Score);

        // 2H comes back from the pile onto 3S. Its return to the pile scores nothing, so the total
        // stays 30.
        Drag(Pile(H), Below(Shown(3, S)));
        Near(Below(Shown(3, S)), Pos(Shown(2, H)));
        Drag(Pos(Shown(2, H)), Pile(H));
        Near(Pile(H), Pos(Shown(2, H)));
        Assert.Equal(30, Score);
    }

    /// <summary>
    /// Draw-one scores 15 per suit card and 5 per column move; draw-three doubles both.
    /// </summary>
    [Theory]
    [InlineData(true, 15, 5)]
    [InlineData(false, 30, 10)]
    public void PointsFlyToTheScoreInAPopupThatIsThenRemoved(bool bOneCard, int iSuitPoints, int iColumnPoints)
    {
        Start(bOneCard, new Dictionary<(int, int), int> { [(0, 0)] = Card(8, S), [(5, 5)] = Card(1, H), [(6, 6)] = Card(7, H) });
        Assert.Equal(iSuitPoints, Score);
        // A 0.1 s wait catches the "+" popup while the score text still lacks its points; after
        // 0.5 s the popup is gone and the points are added.
        Drag(Pos(Shown(7, H)), Below(Shown(8, S)), 0.1f);
        Assert.Equal("+" + iColumnPoints, GameObject.Find("bonus_score").GetComponent<TextMesh>().text);
        Assert.Equal(iSuitPoints, Score);
        Wait(0.5f);
        Assert.Null(GameObject.Find("bonus_score"));
        Assert.Equal(iSuitPoints + iColumnPoints, Score);
    }

    [Fact]
    public void ClockShowsMinutesAndSecondsAndEvery30SecondsTakes8PointsDownToZero()
    {
        CGame oGame = Start(true, new Dictionary<(int, int), int> { [(5, 5)] = Card(1, H) });
        Assert.Equal(15, Score);
        // The wait is measured from the time already elapsed, so the check falls just after the 30
        // s mark: 15 − 8 = 7.
        Wait(30.6f - oGame.getTimeElaps());
        Assert.Equal(7, Score);
        // At the next mark 7 − 8 is floored at 0.
        Wait(30.5f);
        Assert.Equal(0, Score);
        // At 75 s elapsed the clock reads 01:15, and the score stays at 0.
        Wait(75.2f - oGame.getTimeElaps());
        Assert.Equal("01:15", Text("Game/Interface/time"));
        Assert.Equal(0, Score);
    }

    /// <summary>Stock A-6 of each suit in order, the tableau 7-K so that each next card is a column top.</summary>
    static int[] WinnableDeal(out List<int> aStock, out List<int> aTableau)
    {
        aStock = (from r in Enumerable.Range(1, 6) from s in Enumerable.Range(0, 4) select Card(r, s)).ToList();
        aTableau = (from r in Enumerable.Range(7, 7) from s in Enumerable.Range(0, 4) select Card(r, s)).ToList();
        var aBoard = new Dictionary<(int, int), int>();
        int iNext = 0;
        for (int iCol = 0; iCol < 7; iCol++)
        {
            // Each column is filled from its top row down, so column 1 gets 7S on top at row 1 and
            // 7D under it at row 0.
            for (int iRow = iCol; iRow >= 0; iRow--) aBoard[(iRow, iCol)] = aTableau[iNext++];
        }
        return Deal(aBoard, aStock.ToArray());
    }

    [Fact]
    public void AllFourPilesToTheKingWinShowsTheEndPanelAndReports()
    {
        CGame oGame = Game(true, WinnableDeal(out List<int> aStock, out List<int> aTableau));
        foreach (int iCard in aStock)
        {
            Click(Stock.x, Stock.y);
            Wait(0.7f);
            // Aces (deck index % 13 == 0) go home by themselves and are not dragged.
            if (iCard % 13 != 0) Drag(Waste, Pile(iCard / 13));
        }
        foreach (int iCard in aTableau) Drag(Pos(Shown(iCard % 13 + 1, iCard / 13)), Pile(iCard / 13));
        Wait(1);

        int iScore = Private<int>(oGame, "_iScore");
        // 52 suit cards at 15 each make 780, less 8 for each 30 s that has passed.
        Assert.True(iScore > 700 && (780 - iScore) % 8 == 0);
        Transform oPanel = Obj("Game/EndPanel");
        // The end panel has slid in to y 3.84.
        Assert.Equal(3.84f, oPanel.Find("general_panel").localPosition.y, 2);
        Assert.Equal(CLang.TEXT_HELP1_PAGE2, oPanel.Find("general_panel/title/Text").GetComponent<UnityEngine.UI.Text>().text);
        Assert.Equal(iScore.ToString(), oPanel.Find("general_panel/Score/text/Text").GetComponent<UnityEngine.UI.Text>().text);
        Assert.Equal(iScore.ToString(), oPanel.Find("KeyText2").GetComponent<TextMesh>().text);
        Assert.Equal(iScore.ToString(), oPanel.Find("KeyText5").GetComponent<TextMesh>().text);

        // The win has reported the score to the one-card leaderboard through the platform that
        // Play.Menu resets.
        ILeaderboard oBoard = Social.CreateLeaderboard();
        oBoard.id = settings.LEADERBOARD_ID_ONECARD;
        oBoard.LoadScores(b => { });
        Assert.Equal(iScore, oBoard.localUserScore.value);
        IAchievement[] aDone = null;
        Social.LoadAchievements(a => aDone = a);
        // Only the one-card and fast achievements are complete, compared in reverse order of their
        // ids.
        Assert.Equal(new[] { settings.ACHIEVEMENTS_ID_ONE_CARD, settings.ACHIEVEMENTS_ID_FAST }, aDone.Where(a => a.completed).Select(a => a.id).OrderBy(i => i).Reverse());
    }

    /// <summary>
    /// End panel buttons: (2, 6) goes to the modes, (6.8, 2) restarts the mode with a new CGame,
    /// and (9.2, 2) goes to the menu.
    /// </summary>
    [Theory]
    [InlineData(2f, 6f, "ModeMenu")]
    [InlineData(6.8f, 2f, "Game")]
    [InlineData(9.2f, 2f, "Menu")]
    public void EndPanelGoesToModesOrRestartsTheModeOrQuitsToTheMenuAndKeepsTheBest(float x, float y, string szNext)
    {
        CGame oGame = Start(false, new Dictionary<(int, int), int>());
        // A best of 999 is above anything this deal can reach, so the panel must show the saved
        // best.
        PlayerPrefs.SetInt(SavedPram.HIGHSCORE, 999);
        // gameOver is private, so it is called through reflection on an empty draw-three deal.
        typeof(CGame).GetMethod("gameOver", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(oGame, null);
        Assert.Equal("999", Obj("Game/EndPanel/KeyText5").GetComponent<TextMesh>().text);
        Wait(1);
        Click(x, y);
        // 2.2 s covers the loading screen to the next state.
        Wait(2.2f);
        Assert.NotNull(Obj(szNext));
        Assert.Null(Obj("Game/EndPanel"));
        Assert.False(settings.s_bEasyMode);
        if (szNext == "Game") Assert.NotSame(oGame, CGame.s_oGame);
    }
}
