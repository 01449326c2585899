/*
 * With no stored preferences the tutorial runs; the test follows its three drops until SEEN_GUIDE
 * is stored.
 */
using Xunit;

/// <summary>The first-run tutorial, driven by the events between GameController and GuideController.</summary>
public class GuideTests
{
	[Fact]
	public void TheTutorialRunsItsThreeStepsThenStoresThatItWasSeen()
	{
		var folder = Data.Folder();
		using var game = new Launch(folder);
		var screen = game.Show("key X", "wait 1.5");
		Assert.Equal("0000.00000", screen.Board.Substring(40, 10));
		Assert.Equal("0 0 0", string.Join(" ", screen.Slots));
		Assert.Contains("_myhand", screen.Active);
		// Every slot holds block 0 and row 4 is open only at 44, so a drop on the filled cell 45
		// does nothing.
		Assert.False(game.Drop(0, 45));

		Assert.True(game.Drop(0, 44));
		screen = game.Show("wait 1.5");
		// Each finished step redraws the board for the next one: first column 4 open at 44, then
		// row 5 and column 5 open at 55.
		Assert.Equal(Data.Board((row, column) => column == 4 && row != 4, '0'), screen.Board);
		Assert.True(game.Drop(1, 44));
		screen = game.Show("wait 1.5");
		Assert.Equal(Data.Board((row, column) => (row == 5 || column == 5) && row * 10 + column != 55, '0'), screen.Board);
		Assert.False(Data.Prefs(folder).TryGetProperty("SEEN_GUIDE", out _));

		Assert.True(game.Drop(2, 55));
		screen = game.Show("wait 1.5");
		Assert.Equal(1, Data.Prefs(folder).GetProperty("SEEN_GUIDE").GetInt32());
		Assert.DoesNotContain("_myhand", screen.Active);
		Assert.NotEqual("0 0 0", string.Join(" ", screen.Slots));
	}
}
