/*
 * Deals a fixed order in draw-one mode and checks the opening layout. There are 52 card objects,
 * and the seven columns of the grid hold 1 to 7 cards with only the top face up. 24 face-down
 * cards stay in the stock, and the score starts at 0.
 */
using System.Collections.Generic;
using System.Linq;
using klondike;
using UnityEngine;
using Xunit;

public class DealTests
{
    [Fact]
    public void DealMakes52CardsWith28OnTheTableauAndTheColumnTopsFaceUp()
    {
        // No ace on a column top, so none leaves the tableau by itself.
        CGame oGame = Play.Game(true, Enumerable.Range(0, 52).Select(i => (i + 5) % 52).ToArray());

        // Every card object, stock included, is a child of the card container.
        Assert.Equal(52, oGame.transform.Find("Board/CardContainer").Cast<Transform>().Count());
        // The grid is indexed [row, column], and column c fills rows 0 to c.
        CGridMatrixCell[,] aGrid = Play.Private<CGridMatrixCell[,]>(oGame, "_aGridMatrix");
        for (int iCol = 0; iCol < 7; iCol++)
        {
            for (int iRow = 0; iRow < 19; iRow++)
            {
                CGridMatrixCell oCell = aGrid[iRow, iCol];
                // Status 2 marks the column's top card, 1 a covered card and 0 an empty cell.
                Assert.Equal(iRow == iCol ? 2 : iRow < iCol ? 1 : 0, oCell.status);
                if (iRow <= iCol)
                {
                    Assert.Equal(iRow == iCol, oCell.oCard.GetComponent<SpriteRenderer>().sprite.name != "back");
                    // Covered cards step 0.11 down per row and columns 1.11 apart from x 6.24, so
                    // column 6's top is near (12.9, 4.72).
                    Play.Near(new Vector2(6.24f + iCol * 1.11f, 5.38f - iRow * 0.11f), oCell.oCard.getPos());
                }
            }
        }
        // 52 − 28 = 24 cards stay in the stock, all face down.
        List<CCard> aStock = Play.Private<List<CCard>>(oGame, "_aDeckCard");
        Assert.Equal(24, aStock.Count);
        Assert.All(aStock, c => Assert.Equal("back", c.GetComponent<SpriteRenderer>().sprite.name));
        Assert.Equal("0", Play.Text("Game/Interface/score"));
    }
}
