// The board rules and the stage table that every stage rests on.
using System.Linq;
using System.Reflection;
using Xunit;

public class RuleTests
{
    /// <summary>
    /// The board is indexed [x, y], so each row string joins x across one y, and rows are separated
    /// by spaces as in the test data.
    /// </summary>
    static string Rows(GameStageBoard board) => string.Join(" ", Enumerable.Range(0, board.GetBoardHeight())
        .Select(y => string.Concat(Enumerable.Range(0, board.GetBoardWidth()).Select(x => board.GetBoard()[x, y]))));

    [Theory]
    [InlineData("111 111 111", 0, 0, "101 011 111")] // a corner: two neighbours on the board
    [InlineData("111 111 111", 1, 0, "010 101 111")] // an edge: three, the tapped tile stays
    [InlineData("121 101 111", 0, 1, "021 111 011")] // beside a rock: the rock stays
    public void ATapFlipsOnlyTheNeighboursOnTheBoard(string rows, int x, int y, string after)
    {
        // Tiles use 0 for zombie, 1 for human and 2 for rock.
        var board = new GameStageBoard(rows.Split(' '));
        board.changePointsNearBy(x, y, 1);
        Assert.Equal(after, Rows(board));
    }

    [Fact]
    public void AStageIsClearWhenEveryTileButRocksIsHuman()
    {
        var manager = new GameManager { board = new GameStageBoard(new[] { "12", "21" }) };
        // Rocks (2) are skipped, so "12 21" is clear, while a single 0 in "12 20" is not.
        Assert.True(manager.CheckStageClear());
        manager.board = new GameStageBoard(new[] { "12", "20" });
        Assert.False(manager.CheckStageClear());
    }

    [Fact]
    public void EveryStageHasEvenRowsStartsUnsolvedAndShowsItsHintBeforeTheLimit()
    {
        // The stage table is private and static, so reflection reads it.
        var stages = (string[])typeof(GameManager).GetField("stages", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        Assert.Equal(60, stages.Length);
        var manager = new GameManager();
        for (int i = 0; i < stages.Length; i++)
        {
            // The first two space-separated fields are not rows; every row after them must be the
            // same length.
            Assert.Single(stages[i].Split(' ').Skip(2).Select(row => row.Length).Distinct());
            manager.ChangeStage(i);
            manager.ResetBoard();
            Assert.False(manager.CheckStageClear(), "stage " + i);
            // The hint must come after at least one step and before the last one.
            Assert.InRange(manager.hintNo, 1, manager.gameOverNo - 1);
            // Only stage 0 is a tutorial.
            Assert.Equal(i == 0, manager.isTutorial);
        }
    }
}
