/*
 * Loads saved games and checks the printed board, slots, preview and score after drags, drops and
 * waits. Each board string holds 100 cells row by row, with '.' for empty, so a cell's index is
 * row * 10 + column.
 */
using Xunit;

/// <summary>Picking up, dragging and placing blocks, full lines and the end of a game.</summary>
public class BlockTests
{
	// Block9 is the 2×2 square; its colour number is 10, shown as sprite 9.
	static readonly string Board = Data.Board((row, column) => row == 4 && column == 5);

	[Fact]
	public void ABlockFillsItsCellsWhereItFitsAndGoesBackWhereItDoesNot()
	{
		using var game = new Launch(Data.Folder(Data.Saved(Board, 40, 9, -1, -1)));
		game.Start();
		// At 44 the square would cover 44, 45, 54 and 55, and 45 is filled; at 9 it would need
		// column 10, which is past the edge.
		Assert.False(game.Drop(0, 44));
		Assert.False(game.Drop(0, 9));
		var screen = game.Show("wait 1");
		Assert.Equal("9 - -", string.Join(" ", screen.Slots));
		Assert.Equal("40", screen.Text("_txtYOUR"));

		Assert.True(game.Drop(0, 22));
		screen = game.Show();
		var expected = Board.ToCharArray();
		foreach (var cell in new[] { 22, 23, 32, 33 })
			expected[cell] = '9';
		Assert.Equal(new string(expected), screen.Board);
		// The score rises by one per placed cell: 40 + 4 = 44.
		Assert.Equal("44", screen.Text("_txtYOUR"));
	}

	[Fact]
	public void ThePreviewStandsWhereTheHeldBlockFitsAndHidesWhereItDoesNot()
	{
		using var game = new Launch(Data.Folder(Data.Saved(Board, 40, 9, -1, -1)));
		game.Start();
		var screen = game.Show("press 0", "move 22");
		Assert.Equal("22", screen.Preview);
		Assert.Contains("MagicBlock", screen.Active);
		// At 44 the square would overlap 45, so the preview prints '-' and MagicBlock is hidden.
		screen = game.Show("move 44");
		Assert.Equal("-", screen.Preview);
		Assert.DoesNotContain("MagicBlock", screen.Active);
	}

	[Fact]
	public void ARowAndAColumnFilledByOneDropClearAndAddTheTwoLineBonus()
	{
		// Row 4 and column 4 are filled except their shared cell 44, so one single-cell drop there
		// completes both lines.
		var board = Data.Board((row, column) => (row == 4 || column == 4) && row * 10 + column != 44);
		using var game = new Launch(Data.Folder(Data.Saved(board, 100, 0, -1, -1)));
		game.Start();
		Assert.True(game.Drop(0, 44));
		Assert.Equal("101", game.Show().Text("_txtYOUR"));
		var screen = game.Show("wait 1.5");
		Assert.Equal(new string('.', 100), screen.Board);
		// After the clearing wait the board is empty and the two lines add 50: 101 + 50 = 151.
		Assert.Equal("151", screen.Text("_txtYOUR"));
	}

	[Fact]
	public void WhenNoBlockFitsTheGameEndsWithScoreAndBestAndPlayAgainStartsAnew()
	{
		var folder = Data.Folder(Data.Saved(Data.Board((row, column) => (row + column) % 2 == 0), 100, 0, 30, -1));
		using var game = new Launch(folder);
		game.Show("key X", "wait 2.5");
		Assert.True(game.Drop(0, 1));
		// The game-over panel is not up 1.5 seconds after the drop, but it is after 3.
		Assert.DoesNotContain("panelOver", game.Show("wait 1.5").Active);
		var screen = game.Show("wait 1.5");
		Assert.Contains("panelOver", screen.Active);
		Assert.Equal("101", screen.Text("_txtScore"));
		Assert.Equal("101", screen.Text("_txtBest"));
		Assert.Equal(101, Data.Prefs(folder).GetProperty("BEST_SCORE").GetInt32());

		screen = game.Show("click panelOver PlayAgain", "wait 1.5");
		Assert.DoesNotContain("panelOver", screen.Active);
		Assert.Equal(new string('.', 100), screen.Board);
		Assert.DoesNotContain("-", screen.Slots);
		Assert.Contains("panelOver", game.Show("key X", "wait 1.5").Active);
	}
}
