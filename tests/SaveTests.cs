/*
 * Runs the host up to three times on one data folder: a saved game returns only once, with its
 * colours, score and slots, and the music mute survives a quit.
 */
using Xunit;

/// <summary>Save and exit, the next launch's resume, and the stored mute.</summary>
public class SaveTests
{
	[Fact]
	public void ASavedGameComesBackWithItsColoursScoreAndSlotsOnce()
	{
		// Row 9 gets colours 0 to 8 in columns 0 to 8, so each colour must come back in its own
		// cell.
		var board = Data.Board((row, column) => row == 9 && column < 9).Remove(90, 9).Insert(90, "012345678");
		var folder = Data.Folder(Data.Saved(board, 42, 0, 9, 30));
		using (var game = new Launch(folder))
		{
			game.Show("key X", "wait 1.5");
			Assert.True(game.Drop(1, 22));
			Assert.True(game.Ends("click GameController BtnSetting", "click panelSetting SaveGame"));
		}
		var played = board.ToCharArray();
		foreach (var cell in new[] { 22, 23, 32, 33 })
			played[cell] = '9';

		using (var game = new Launch(folder))
		{
			var screen = game.Show("key X", "wait 0.2");
			Assert.Equal(new string(played), screen.Board);
			// Slot 1's square was placed before saving, so that slot comes back empty, and the
			// score is 42 + 4 = 46.
			Assert.Equal("0 - 30", string.Join(" ", screen.Slots));
			Assert.Equal("46", screen.Text("_txtYOUR"));
			game.Show("wait 1.5");
			// Shortly after loading, the stored map is emptied, so the third launch starts a new
			// game.
			Assert.Equal("", Data.Prefs(folder).GetProperty("SaveData_map").GetString());
		}
		using var fresh = new Launch(folder);
		Assert.Equal(new string('.', 100), fresh.Start().Board);
	}

	[Fact]
	public void TheMuteLastsAcrossALaunch()
	{
		var folder = Data.Folder(Data.Played());
		using (var game = new Launch(folder))
		{
			game.Start();
			Assert.True(game.Ends("click GameController BtnSetting", "toggle _btnMusic", "quit"));
		}
		using var again = new Launch(folder);
		var screen = again.Start();
		Assert.True(screen.Printed("sound: music volume 0"));
		Assert.True(again.Show("click GameController BtnSetting").Printed("sound: button volume 0"));
	}
}
