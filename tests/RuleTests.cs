using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules that the jobs rest on: paths, pulls, dead ends, best scores and unlocking.
/// </summary>
public class RuleTests {
    static bool Beside((int x, int y) a, (int x, int y) b) {
        return Math.Abs(a.x - b.x) + Math.Abs(a.y - b.y) == 1;
    }
    static bool Inside((int x, int y) cell) {
        return cell.x >= 2 && cell.x <= 13 && cell.y >= 2 && cell.y <= 7;
    }

    [Fact]
    public void PathsOfAtMostTwoTurnsThroughEmptyCellsJoinEqualTiles() {
        Play.Begin();
        Play.Run("click play", "click level1");
        var board = Play.Board();
        var pairs = (from a in board.Keys from b in board.Keys where a.CompareTo(b) < 0 && board[a] == board[b] select (a, b)).ToList();

        // Two different tiles, or equal ones inside with tiles all around, stay; the selection goes.
        var different = board.Keys.First(a => board.TryGetValue((a.x + 1, a.y), out int b) && b != board[a]);
        Assert.False(Play.TryPair(different, (different.x + 1, different.y)));
        Assert.False(Play.Shows("red1"));
        var (inA, inB) = pairs.First(p => Inside(p.a) && Inside(p.b) && !Beside(p.a, p.b));
        Assert.False(Play.TryPair(inA, inB));
        Assert.False(Play.Shows("red1"));

        // A pair side by side goes on a straight line, and empties a cell with two equal tiles beside it
        // at right angles: they go with one turn there.
        var turns = from p in pairs where Beside(p.a, p.b)
                    from emptied in new[] { p.a, p.b }
                    let around = new[] { (emptied.x - 1, emptied.y), (emptied.x + 1, emptied.y), (emptied.x, emptied.y - 1), (emptied.x, emptied.y + 1) }.Where(c => board.ContainsKey(c) && c != p.a && c != p.b)
                    from one in around from other in around
                    where one.Item1 != other.Item1 && one.Item2 != other.Item2 && board[one] == board[other]
                    select (p, one, other);
        var (side, first, second) = turns.First();
        Assert.True(Play.TryPair(side.a, side.b));
        Assert.True(Play.TryPair(first, second));

        // Both in row 1, or both in column 1: through the border, with two turns.
        var (r1, r2) = pairs.First(p => p.a.y == 1 && p.b.y == 1 && !Beside(p.a, p.b));
        Assert.True(Play.TryPair(r1, r2));
        var (c1, c2) = pairs.First(p => p.a.x == 1 && p.b.x == 1 && !Beside(p.a, p.b));
        Assert.True(Play.TryPair(c1, c2));
        Assert.Equal("Score : 80", Play.Text("score"));
    }

    [Fact]
    public void ClickingTheSelectedTileAgainClearsTheSelection() {
        Play.Begin();
        Play.Run("click play", "click level1");
        var (a, b) = Play.RowOnePair();
        Play.Run("tile " + a.x + " 1", "tile " + a.x + " 1");
        Assert.False(Play.Shows("red1"));
        Play.Run("tile " + a.x + " 1", "tile " + b.x + " 1");
        Assert.Null(Program.Tile(a.x, 1));
        Assert.Null(Program.Tile(b.x, 1));
        Assert.Equal("Score : 20", Play.Text("score"));
    }

    /// <summary>
    /// True when every tile has a tile in the cell that the pull (dx, dy) moves it to, between the
    /// columns from and to.
    /// </summary>
    static bool Packed(Dictionary<(int x, int y), int> board, int dx, int dy, int from = 1, int to = 14) {
        return board.Keys.Where(c => c.x >= from && c.x <= to).All(c => c.x + dx < from || c.x + dx > to || c.y + dy < 1 || c.y + dy > 8 || board.ContainsKey((c.x + dx, c.y + dy)));
    }

    [Theory]
    [InlineData(2)]
    [InlineData(3)]
    [InlineData(4)]
    public void AfterAMatchTheLevelPullsTheTilesAndKeepsThem(int level) {
        Play.Begin(("levelsUnlock", 4));
        Play.Run("click play", "click level" + level);
        // A pair away from every edge that a pull goes to, so that only a pull packs the board.
        Assert.True(Play.MatchAny(c => Inside(c) && c.x != 7 && c.x != 8));
        var board = Play.Board();
        Assert.Equal(new[] { 2 }.Concat(Enumerable.Repeat(4, 27)), board.Values.GroupBy(n => n).Select(g => g.Count()).OrderBy(n => n));
        Assert.All(Program.Tiles(), t => Assert.Equal(t.imageNumber.ToString(), t.GetComponent<SpriteRenderer>().sprite.name));
        switch (level) {
            case 2:
                Assert.True(Packed(board, 0, 1));
                break;
            case 3:
                Assert.True(Packed(board, -1, 0, 1, 7) && Packed(board, 1, 0, 8, 14));
                break;
            case 4:
                Assert.True(Packed(board, 0, 1) || Packed(board, 0, -1) || Packed(board, 1, 0) || Packed(board, -1, 0));
                break;
        }
    }

    [Fact]
    public void ADeadEndIsShuffledUntilAPairCanGo() {
        Play.Begin();
        Play.Run("click play", "click level1");
        int shuffles = 0;
        while (Program.Tiles().Count > 0) {
            var before = Program.Tiles().ToDictionary(t => t, t => (t.x, t.y));
            Assert.True(Play.MatchAny());
            var left = Program.Tiles();
            if (left.Any(t => before[t] != (t.x, t.y))) {
                shuffles++;
                Assert.Equal(before.Count - 2, left.Count);
                Assert.Equal(left.Count, Play.Board().Count);
                Assert.All(left, t => Assert.Equal(t.imageNumber.ToString(), t.GetComponent<SpriteRenderer>().sprite.name));
            }
        }
        // This board meets one dead end when its pairs are taken in this order.
        Assert.Equal(1, shuffles);
    }

    [Fact]
    public void TheBestScoreIsKeptOnlyWhenBeatenAndUnlockingNeverGoesDown() {
        Play.Begin(("levelsUnlock", 4), ("level1BestScore", 240));
        // Won with 299 s left: 9 * 30 = 270, which beats level 2's best of 0.
        Play.Run("click play", "click level2", "wait 1", "key space");
        Assert.True(Play.Shows("bestScore"));
        Assert.Equal(270, PlayerPrefs.GetInt("level2BestScore"));
        Assert.Equal(240, PlayerPrefs.GetInt("level1BestScore"));
        Assert.Equal(4, PlayerPrefs.GetInt("levelsUnlock"));
        // With 298 s left, 240 only equals level 1's best and does not beat it.
        Play.Run("click exit", "click play", "click level1", "wait 2", "key space");
        Assert.False(Play.Shows("bestScore"));
        // Level 4 has no next level to unlock.
        Play.Run("click exit", "click play", "click level4", "key space");
        Assert.Equal(4, PlayerPrefs.GetInt("levelsUnlock"));
    }
}
